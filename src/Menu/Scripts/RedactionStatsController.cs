/*
 * Fills a stats panel from one RedactionData: the summary text, the word-importance evaluations,
 * the objective's minimum temperature, and the favourite and uninteresting rubrique labels.
 * refresh runs on each enable. If no data was assigned, it takes the player's redaction and keeps
 * it in the field, so later refreshes show that same object unless it is replaced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using VerticalSys;
using VerticalSys.Localization;

public class RedactionStatsController : MonoBehaviour
{
    public RedactionData currentRedac;
    public List<TextMeshProUGUI> rubriquesPlusTexts = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> rubriquesMinusTexts = new List<TextMeshProUGUI>();
    public LocalizedText resumeText;
    public ValeurEvalController valeur1;
    public ValeurEvalController valeur2;
    public ValeurEvalController valeur3;
    public ValeurEvalController valeur4;
    public ValeurEvalController valeur5;
    public TextMeshProUGUI temperatureText;

    void OnEnable()
    {
        refresh();
    }

    public void refresh()
    {
        if(currentRedac == null)
        {
            currentRedac = PlayerManager.Instance.playerRedaction;
        }

        if(resumeText != null)
        {
            // The summary is localized by using the redaction id as its key, and OnLocalize
            // applies the new key at once.
            resumeText.key = currentRedac.redactionId;
            resumeText.OnLocalize();
        }

        valeur1.setValue(currentRedac.techWordImportance);
        valeur2.setValue(currentRedac.buzzWordImportance);
        valeur3.setValue(currentRedac.wrongWordImportance);
        valeur4.setValue(currentRedac.excluWordImportance);

        if(temperatureText != null)
            temperatureText.text = string.Format("> {0}°C", RedactionManager.Instance.todaysObjectiveData.minSubjectTemperature.ToString());
        
        for(int i = 0; i < rubriquesPlusTexts.Count; i++)
        {
            // Only as many labels as the redaction has rubriques are filled, and each extra label
            // is emptied; with three labels and one rubrique, the last two show nothing.
            if(i < currentRedac.favoriteRubriques.Count)
            {
                // Each label needs a LocalizedText on the same object; its key becomes the
                // rubrique id and the text takes the rubrique colour.
                LocalizedText lText = rubriquesPlusTexts[i].GetComponent<LocalizedText>();
                lText.key = currentRedac.favoriteRubriques[i].rubriqueId;
                lText.OnLocalize();
                rubriquesPlusTexts[i].color = currentRedac.favoriteRubriques[i].color;
            }
            else
            {
                rubriquesPlusTexts[i].text = "";
            }
        }

        for(int i = 0; i < rubriquesMinusTexts.Count; i++)
        {
            if(i < currentRedac.notInterestingRubriques.Count)
            {
                LocalizedText lText = rubriquesMinusTexts[i].GetComponent<LocalizedText>();
                lText.key = currentRedac.notInterestingRubriques[i].rubriqueId;
                lText.OnLocalize();
                rubriquesMinusTexts[i].color = currentRedac.notInterestingRubriques[i].color;
            }
            else
            {
                rubriquesMinusTexts[i].text = "";
            }
        }
    }
}
