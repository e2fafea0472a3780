/*
 * Plain int snapshot of the thirteen rewards, filled either by
 * RedactionData.updateRedactionRewardValues or from a RewardData through setValuesFrom. It splits
 * its fields into two totals: experience and reputation.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/Data/RewardDataValues")]
public class RewardDataValues : ScriptableObject
{
	public int articleCountReward;
	public int titleCountReward;
	public int pictureCountReward;
	public int totalWordCountPerArticleReward;
	public int techWordCountPerArticleReward;
	public int buzzWordCountPerArticleReward;
	public int excluWordCountPerArticleReward;
	public int styleScorePerArticleReward;
	public int minSubjectTemperatureReward;
	public int wrongWordPenaltyReward;
	public int rubriqueReputReward;
	public int titleReputReward;
	public int pictureReputReward;

    /// <summary>
    /// Reads each GameInt.Value once at call time; later changes to the RewardData are not
    /// reflected until this is called again.
    /// </summary>
    public void setValuesFrom(RewardData data)
    {
        articleCountReward = data.articleCountReward.Value;
		titleCountReward = data.titleCountReward.Value;
		pictureCountReward = data.pictureCountReward.Value;
		totalWordCountPerArticleReward = data.totalWordCountPerArticleReward.Value;
		techWordCountPerArticleReward = data.techWordCountPerArticleReward.Value;
		buzzWordCountPerArticleReward = data.buzzWordCountPerArticleReward.Value;
		excluWordCountPerArticleReward = data.excluWordCountPerArticleReward.Value;
		styleScorePerArticleReward = data.styleScorePerArticleReward.Value;
		minSubjectTemperatureReward = data.minSubjectTemperatureReward.Value;
		wrongWordPenaltyReward = data.wrongWordPenaltyReward.Value;
		rubriqueReputReward = data.rubriqueReputReward.Value;
		titleReputReward = data.titleReputReward.Value;
		pictureReputReward = data.pictureReputReward.Value;
    }

	/// <summary>
	/// Sums eight fields as experience; articleCountReward and the four reputation-side fields are
	/// excluded. Values of 5, 5, 10, 0, 0, 0, 5 and 0 give 25.
	/// </summary>
	public int getTotalXpRewardValue()
	{
		return titleCountReward
		+ pictureCountReward
		+ totalWordCountPerArticleReward
		+ techWordCountPerArticleReward
		+ buzzWordCountPerArticleReward
		+ excluWordCountPerArticleReward
		+ styleScorePerArticleReward
		+ minSubjectTemperatureReward;
	}

	/// <summary>
	/// The penalty is added, not subtracted, so it lowers the total only if it holds a negative
	/// value.
	/// </summary>
	public int getTotalReputRewardValue()
	{
		return wrongWordPenaltyReward
			+ rubriqueReputReward
			+ titleReputReward
			+ pictureReputReward;
	}
}
