/*
 * Fills the article feedback panel. For each of title, picture, rubrique and wrong words, it picks
 * a localized verdict from the article's state and shows the matching reputation reward with a
 * material chosen by sign, then shows the total. refreshDisplay reads articleData, the player's
 * redaction and the reward values already stored on the article, so articleData must be set before
 * it is called. It is also registered for language changes, so the texts are fetched again in the
 * new language.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;
using TMPro;

public class OpinionController : MonoBehaviour
{
    public ArticleData articleData;

    public TextMeshProUGUI titleOpinionText;
    public TextMeshProUGUI pictureOpinionText;
    public TextMeshProUGUI rubriqueOpinionText;
    public TextMeshProUGUI wrongWordOpinionText;

    public TextMeshProUGUI titleRewardText;
    public TextMeshProUGUI pictureRewardText;
    public TextMeshProUGUI rubriqueRewardText;
    public TextMeshProUGUI wrongWordRewardText;
    public TextMeshProUGUI totalRewardText;

    public Material scorePosMat;
    public Material scoreZeroMat;
    public Material scoreNegMat;

    void Start()
    {
        // Only the language hook is set up here, so the first display depends on refreshDisplay
        // being called from elsewhere.
        LocalizationManager.Instance.changedLangEvent.register(refreshDisplay);
    }

    void OnDestroy()
    {
        LocalizationManager.Instance.changedLangEvent.unregister(refreshDisplay);
    }

    public void refreshDisplay()
    {
        if (articleData.titleData != null)
        {
            // Finds the affinity entry for the player's redaction among the title's affinities;
            // its value becomes part of the key, e.g. affinity 2 gives "Title_Rank_2".
            RedactionAffinityData redactionAffinityData = articleData.titleData.affinities.Find(aff => aff.redaction == PlayerManager.Instance.playerRedaction);
            titleOpinionText.text = Localization.Get("Title_Rank_" + redactionAffinityData.affinity);
        }
        else
        {
            titleOpinionText.text = Localization.Get("Title_NoTitle");
        }
        displayScoreStringWithMat(articleData.obtainedRewardDataValues.titleReputReward, titleRewardText);

        if (articleData.pictureData != null)
        {
            // Best is checked before Ok, so a picture that meets both conditions gets the "best"
            // verdict.
            if (articleData.pictureIsBestForTitle())
            {
                pictureOpinionText.text = Localization.Get("PictureIsBest");
            }
            else if (articleData.pictureIsOkForTitle())
            {
                pictureOpinionText.text = Localization.Get("PictureIsOk");
            }
            else
            {
                pictureOpinionText.text = Localization.Get("PictureIsMeh");
            }
        }
        else
        {
            pictureOpinionText.text = Localization.Get("PictureIsMissing");
        }
        displayScoreStringWithMat(articleData.obtainedRewardDataValues.pictureReputReward, pictureRewardText);

        // Favorite takes precedence over not-interesting, and a rubrique that is neither gets the
        // neutral verdict.
        if (articleData.isFavoriteRubrique())
        {
            rubriqueOpinionText.text = Localization.Get("RubriqueIsFavorite");
        }
        else if (articleData.isNotInterestingRubrique())
        {
            rubriqueOpinionText.text = Localization.Get("RubriqueIsNotInteresting");
        }
        else
        {
            rubriqueOpinionText.text = Localization.Get("RubriqueIsFine");
        }
        displayScoreStringWithMat(articleData.obtainedRewardDataValues.rubriqueReputReward, rubriqueRewardText);

        // Any non-positive count reads as none and exactly one has its own string. Two or more put
        // the count into the "#many#" placeholder, e.g. 3 wrong words replaces it with "3".
        if (articleData.contentData.getWrongWordsCount() <= 0)
        {
            wrongWordOpinionText.text = Localization.Get("WrongWords_None");
        }
        else if (articleData.contentData.getWrongWordsCount() == 1)
        {
            wrongWordOpinionText.text = Localization.Get("WrongWords_One");
        }
        else
        {
            wrongWordOpinionText.text = Localization.Get("WrongWords_Some").Replace("#many#", articleData.contentData.getWrongWordsCount().ToString());

            // The flag on the player manager limits the alert to the first article with several
            // wrong words; later ones only change the text.
            if (!PlayerManager.Instance.fakeNewsAlertHasBeenRaised)
            {
                PlayerManager.Instance.fakeNewsAlertEvent.Raise();
                PlayerManager.Instance.fakeNewsAlertHasBeenRaised = true;
            }
        }
        displayScoreStringWithMat(articleData.obtainedRewardDataValues.wrongWordPenaltyReward, wrongWordRewardText);

        displayScoreStringWithMat(articleData.obtainedRewardDataValues.getTotalReputRewardValue(), totalRewardText);
    }

    /// <summary>
    /// Writes a reward as text and material by sign. 5 shows "+5" with the positive material, 0
    /// shows "-" with the zero material, and -3 shows "-3", with the sign from ToString, using the
    /// negative material.
    /// </summary>
    private void displayScoreStringWithMat(int score, TextMeshProUGUI targetText)
    {
        if (score > 0)
        {
            targetText.text = "+" + score;
            targetText.fontMaterial = scorePosMat;
        }
        else if (score == 0)
        {
            targetText.text = "-";
            targetText.fontMaterial = scoreZeroMat;
        }
        else
        {
            targetText.text = score.ToString();
            targetText.fontMaterial = scoreNegMat;
        }
    }
}
