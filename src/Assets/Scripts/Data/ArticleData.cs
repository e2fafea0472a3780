/*
 * Holds the pieces chosen for one article (content, subject, picture, title and words) and
 * computes the reputation rewards it earns for the player's redaction. computeReputRewardValues
 * reads tuning values from RedactionManager and the player's redaction from PlayerManager, then
 * writes four fields of obtainedRewardDataValues. A field that no branch sets keeps whatever value
 * it held before.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/ArticleData")]
public class ArticleData : ScriptableObject
{
    public ContentData contentData;
    public SubjectData subjectData;
    public PictureData pictureData;
    public TitleData titleData;
    public List<WordData> wordDataList = new List<WordData>();
    public ContentParams contentParams;
    public RewardDataValues obtainedRewardDataValues;
    public bool isRevealed;
    public float dayTimePopTime;

    public void computeReputRewardValues()
    {
        if(titleData != null)
        {
            RedactionAffinityData affinity = titleData.affinities.Find((aff) => aff.redaction == PlayerManager.Instance.playerRedaction);
            // The title reward is the base coherence reward times the int value of the affinity
            // that the title lists for the player's redaction. For example, base 10 with an
            // affinity worth 2 gives 20.
            obtainedRewardDataValues.titleReputReward = RedactionManager.Instance.baseTitleReputCoherenceReward * (int)affinity.affinity;
            // A best-picture match wins over an ok match. With base 10 and multiplier 1.5 the best
            // match yields 15, truncated to int. If neither matches, pictureReputReward is left
            // unchanged.
            if (pictureIsBestForTitle())
            {
                obtainedRewardDataValues.pictureReputReward = (int)(RedactionManager.Instance.basePictureReputReward * RedactionManager.Instance.perfectPictureMultiplier);
            }
            else if (pictureIsOkForTitle())
            {
                obtainedRewardDataValues.pictureReputReward = RedactionManager.Instance.basePictureReputReward;
            }
        }
        else
        {
            obtainedRewardDataValues.titleReputReward = (int)(RedactionManager.Instance.noTitleRepPenaltyFactor * RedactionManager.Instance.baseTitleReputCoherenceReward);
        }
        // This runs after the title block, so a missing picture replaces any picture reward set
        // above with the negative base.
        if(pictureData == null) 
        { 
            obtainedRewardDataValues.pictureReputReward = -RedactionManager.Instance.basePictureReputReward;
        }
        // A rubrique that is in neither list leaves rubriqueReputReward unchanged.
        if (isFavoriteRubrique())
        {
            obtainedRewardDataValues.rubriqueReputReward = RedactionManager.Instance.baseRubriqueReputReward;
        }else if (isNotInterestingRubrique())
        {
            obtainedRewardDataValues.rubriqueReputReward = -RedactionManager.Instance.baseRubriqueReputReward;
        }
        // The redaction's per-word penalty is multiplied by the number of words flagged wrong in
        // the content.
        obtainedRewardDataValues.wrongWordPenaltyReward = PlayerManager.Instance.playerRedaction.redactionRewardValues.wrongWordPenaltyReward * contentData.getWrongWordsCount();
    }

    public bool pictureIsBestForTitle()
    {
        return (titleData != null && titleData.bestPictureData != null && titleData.bestPictureData == pictureData);
    }

    public bool pictureIsOkForTitle()
    {
        return (titleData != null && titleData.okPictureData != null && titleData.okPictureData == pictureData);
    }

    public bool isFavoriteRubrique()
    {
        return PlayerManager.Instance.playerRedaction.favoriteRubriques.Contains(subjectData.rubrique);
    }

    public bool isNotInterestingRubrique()
    {
        return PlayerManager.Instance.playerRedaction.notInterestingRubriques.Contains(subjectData.rubrique);
    }
}
