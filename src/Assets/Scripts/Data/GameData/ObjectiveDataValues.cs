/*
 * Plain-int mirror of ObjectiveData's nine targets, with matching reset methods that set the
 * fields to 0. ContentData creates a fresh instance, fills it through getValuesFrom and then
 * decrements its word counts as it assigns word types, leaving the source variables unchanged.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/Data/ObjectiveDataValues")]
public class ObjectiveDataValues : ScriptableObject
{
    public int articleCount;

    public int titleCount;
    public int pictureCount;
    public int totalWordCountPerArticle;
    public int techWordCountPerArticle;
    public int buzzWordCountPerArticle;
    public int excluWordCountPerArticle;
    public int styleScorePerArticle;

    public int minSubjectTemperature;

    public void resetAll()
    {
        articleCount = 0;
        resetArticleObjectives();
    }

    public void resetArticleObjectives()
    {
        titleCount = 0;
        pictureCount = 0;
        totalWordCountPerArticle = 0;
        techWordCountPerArticle = 0;
        buzzWordCountPerArticle = 0;
        excluWordCountPerArticle = 0;
        styleScorePerArticle = 0;
        minSubjectTemperature = 0;
    }

    /// <summary>
    /// Reads each GameInt's current Value, field for field, in step with
    /// ObjectiveData.setValuesFrom.
    /// </summary>
    public void getValuesFrom(ObjectiveData objectiveData)
    {
        articleCount = objectiveData.articleCount.Value;
        titleCount = objectiveData.titleCount.Value;
        pictureCount = objectiveData.pictureCount.Value;
        totalWordCountPerArticle = objectiveData.totalWordCountPerArticle.Value;
        techWordCountPerArticle = objectiveData.techWordCountPerArticle.Value;
        buzzWordCountPerArticle = objectiveData.buzzWordCountPerArticle.Value;
        excluWordCountPerArticle = objectiveData.excluWordCountPerArticle.Value;
        styleScorePerArticle = objectiveData.styleScorePerArticle.Value;
        minSubjectTemperature = objectiveData.minSubjectTemperature.Value;
    }
}
