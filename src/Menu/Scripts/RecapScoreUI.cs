/*
 * Shows the player's experience and reputation progress as fill bars, a reputation colour, "value
 * / ceiling" counters, levels and localized rank names, all read from PlayerManager when it runs.
 * refresh redraws everything and runs on Start and on each OnEnable, so a newly activated panel is
 * current. A language change redraws only the level and rank labels through updateRankTexts,
 * because the numbers and fills do not depend on language. The listener added in Start is removed
 * in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using VerticalSys;
using VerticalSys.Localization;

public class RecapScoreUI : MonoBehaviour
{

    [Header("Refs")]
    public Image xpFillImage;
    public Image reputFillImage;
    public ValueControlledColor reputControlledColor;
    public TextMeshProUGUI xpLvlText;
    public TextMeshProUGUI reputLvlText;
    public TextMeshProUGUI xpRank;
    public TextMeshProUGUI xpRankNext;
    public TextMeshProUGUI reputRank;
    public TextMeshProUGUI reputRankNext;
    /// <summary>
    /// Every text in this list gets the same experience counter, and an empty list simply writes
    /// nothing.
    /// </summary>
    public List<TextMeshProUGUI> xpAmountTexts = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> reputAmountTexts = new List<TextMeshProUGUI>();

    void Start()
    {
        LocalizationManager.Instance.changedLangEvent.register(onChangedLang);
        // On first activation OnEnable has already run refresh before Start, so this call repeats
        // it.
        refresh();
    }

    void OnEnable()
    {
        refresh();
    }

    void OnDestroy()
    {
        LocalizationManager.Instance.changedLangEvent.unregister(onChangedLang);
    }

    public void refresh()
    {
        float visualXp = PlayerManager.Instance.experience.Value;
        float visualRep = PlayerManager.Instance.reputation.Value;
        float xpFillAmount = 0;
        float reputFillAmount = 0;
        float xpCeil = 0;
        float reputCeil = 0;
         
        xpFillAmount = PlayerManager.Instance.getXpCompletion(visualXp);
        reputFillAmount = PlayerManager.Instance.getReputCompletion(visualRep);
        xpCeil = PlayerManager.Instance.getCeilXpLevel(visualXp);
        reputCeil = PlayerManager.Instance.getCeilReputLevel(visualRep);

        xpFillImage.fillAmount = xpFillAmount;
        reputFillImage.fillAmount = reputFillAmount;

        // The colour range is reset to the reputation clamp bounds on each refresh, so the colour
        // maps the value within those bounds.
        reputControlledColor.rangeValue = new Vector2(PlayerManager.Instance.reputation.minClampValue, PlayerManager.Instance.reputation.maxClampValue);
        reputControlledColor.refreshColor(visualRep);

        updateRankTexts();

        xpAmountTexts.ForEach(t => 
        {
            // The 0 format rounds to whole numbers, so 1234.6 against a ceiling of 1500 reads
            // "1235 / 1500".
            t.text = string.Format("{0:0} / {1:0}", visualXp, xpCeil);
        });

        reputAmountTexts.ForEach(t =>
        {
            t.text = string.Format("{0:0} / {1:0}", visualRep, reputCeil);
        });

    }
    
    private void onChangedLang()
    {
        updateRankTexts();
    }

    private void updateRankTexts()
    {
        float visualXp = PlayerManager.Instance.experience.Value;
        float visualRep = PlayerManager.Instance.reputation.Value;
        int xpLevel = 0;
        int reputLevel = 0;

        xpLevel = PlayerManager.Instance.getPlayerLvlForXp(visualXp);
        reputLevel = PlayerManager.Instance.getPlayerLvlForRep(visualRep);

        xpLvlText.text = Localization.Get("Level") + " " + xpLevel;
        reputLvlText.text = Localization.Get("Level") + " " + reputLevel;

        // Rank keys are capped at the highest rank. With a cap of 5 and level 7, the current key
        // is Rank_Xp_5 and the next is Rank_Xp_6, because the next key caps at one above the
        // highest rank.
        xpRank.text = Localization.Get("Rank_Xp_" + Mathf.Min(xpLevel, PlayerManager.Instance.maxXpRankLevel));
        xpRankNext.text = Localization.Get("Rank_Xp_" + Mathf.Min(xpLevel+1, PlayerManager.Instance.maxXpRankLevel+1));
        reputRank.text = Localization.Get("Rank_Reput_" + Mathf.Min(reputLevel, PlayerManager.Instance.maxReputRankLevel));
        reputRankNext.text = Localization.Get("Rank_Reput_" + Mathf.Min(reputLevel+1, PlayerManager.Instance.maxReputRankLevel+1));
    }
}
