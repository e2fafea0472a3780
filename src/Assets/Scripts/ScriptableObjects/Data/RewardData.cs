/*
 * Holds thirteen reward entries as shared GameInt variables, mirroring the plain int fields of
 * RewardDataValues one for one. reset restores each entry through GameInt.reset. setValuesFrom
 * pushes a RewardDataValues snapshot into the variables; RewardDataValues.setValuesFrom reads them
 * back. Adding a reward means adding the field here and in RewardDataValues and extending all four
 * copy and reset lists; otherwise the new value is silently skipped in one direction.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/RewardData")]
public class RewardData : ScriptableObject
{
	public GameInt articleCountReward;
	public GameInt titleCountReward;
	public GameInt pictureCountReward;
	public GameInt totalWordCountPerArticleReward;
	public GameInt techWordCountPerArticleReward;
	public GameInt buzzWordCountPerArticleReward;
	public GameInt excluWordCountPerArticleReward;
	public GameInt styleScorePerArticleReward;
	public GameInt minSubjectTemperatureReward;
	public GameInt wrongWordPenaltyReward;
	public GameInt rubriqueReputReward;
	public GameInt titleReputReward;
	public GameInt pictureReputReward;

    /// <summary>
    /// Every GameInt reference must be assigned in the inspector; an unassigned one throws
    /// NullReferenceException and stops the remaining resets.
    /// </summary>
    public void reset()
    {
        articleCountReward.reset();
		titleCountReward.reset();
		pictureCountReward.reset();
		totalWordCountPerArticleReward.reset();
		techWordCountPerArticleReward.reset();
		buzzWordCountPerArticleReward.reset();
		excluWordCountPerArticleReward.reset();
		styleScorePerArticleReward.reset();
		minSubjectTemperatureReward.reset();
		wrongWordPenaltyReward.reset();
		rubriqueReputReward.reset();
        titleReputReward.reset();
        pictureReputReward.reset();
    }

    /// <summary>
    /// Copies field by field through the Value setter, so any behaviour GameInt attaches to setting
    /// Value runs once per entry.
    /// </summary>
    public void setValuesFrom(RewardDataValues values)
    {
        articleCountReward.Value = values.articleCountReward;
		titleCountReward.Value = values.titleCountReward;
		pictureCountReward.Value = values.pictureCountReward;
		totalWordCountPerArticleReward.Value = values.totalWordCountPerArticleReward;
		techWordCountPerArticleReward.Value = values.techWordCountPerArticleReward;
		buzzWordCountPerArticleReward.Value = values.buzzWordCountPerArticleReward;
		excluWordCountPerArticleReward.Value = values.excluWordCountPerArticleReward;
		styleScorePerArticleReward.Value = values.styleScorePerArticleReward;
		minSubjectTemperatureReward.Value = values.minSubjectTemperatureReward;
		wrongWordPenaltyReward.Value = values.wrongWordPenaltyReward;
		rubriqueReputReward.Value = values.rubriqueReputReward;
		titleReputReward.Value = values.titleReputReward;
		pictureReputReward.Value = values.pictureReputReward;
    }
}
