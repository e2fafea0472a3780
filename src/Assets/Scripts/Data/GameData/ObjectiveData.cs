/*
 * Groups the objective targets as GameInt variables: an article count plus per-article counts for
 * titles, pictures, words by type, style score and minimum subject temperature. resetAll resets
 * every one of them, while resetArticleObjectives resets all but articleCount. setValuesFrom
 * writes a plain ObjectiveDataValues snapshot into the variables, the reverse of
 * ObjectiveDataValues.getValuesFrom.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/ObjectiveData")]
public class ObjectiveData : ScriptableObject
{
    public GameInt articleCount;

    public GameInt titleCount;
    public GameInt pictureCount;
    public GameInt totalWordCountPerArticle;
    public GameInt techWordCountPerArticle;
    public GameInt buzzWordCountPerArticle;
    public GameInt excluWordCountPerArticle;
    public GameInt styleScorePerArticle;

    public GameInt minSubjectTemperature;

    public void resetAll() {
        articleCount.reset();
        resetArticleObjectives();
    }

    public void resetArticleObjectives() {
        titleCount.reset();
        pictureCount.reset();
        totalWordCountPerArticle.reset();
        techWordCountPerArticle.reset();
        buzzWordCountPerArticle.reset();
        excluWordCountPerArticle.reset();
        styleScorePerArticle.reset();
        minSubjectTemperature.reset();
    }

    /// <summary>
    /// This must copy the same nine fields as ObjectiveDataValues.getValuesFrom, so adding a target
    /// means updating both types and both copy methods.
    /// </summary>
    public void setValuesFrom(ObjectiveDataValues values)
    {
        articleCount.Value = values.articleCount;
        titleCount.Value = values.titleCount;
        pictureCount.Value = values.pictureCount;
        totalWordCountPerArticle.Value = values.totalWordCountPerArticle;
        techWordCountPerArticle.Value = values.techWordCountPerArticle;
        buzzWordCountPerArticle.Value = values.buzzWordCountPerArticle;
        excluWordCountPerArticle.Value = values.excluWordCountPerArticle;
        styleScorePerArticle.Value = values.styleScorePerArticle;
        minSubjectTemperature.Value = values.minSubjectTemperature;
    }
    
}
