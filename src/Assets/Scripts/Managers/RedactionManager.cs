/*
 * Builds the day's objective and reward data from the player's assigned redaction. The redaction's
 * objective and reward values are copied first. The article target is then replaced by one that
 * grows with the current day.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/RedactionManager", fileName = "RedactionManager")]
public class RedactionManager : SingletonScriptableObject<RedactionManager> {

	public ObjectiveData todaysObjectiveData;
	public RewardData todaysRewardData;

	[Header("Params")]
	public int baseArticleCount = 3;
	public int articleCountPerDay = 2;

	public int titleCount = 0;
	public int pictureCount = 0;
	public int baseTotalWords = 30;
	public float wordCountPercentByImportance = 0.2f;
	public int wrongWordPenaltyByImportance = -10;
	public float styleWordPercentByImportance = 0.15f;
	public float minTemperatureByImportance = 20;

	public int baseTitleXpReward = 25;
	public int basePictureXpReward = 25;
	public int baseTotalWordsReward = 10;
	public int baseTechWordsReward = 10;
	public int baseBuzzWordsReward = 10;
	public int baseExcluWordsReward = 10;
	public int baseStyleReward = 10;
	public int baseTempReward = 10;

	public int baseRubriqueReputReward = 20;
	public int baseTitleReputCoherenceReward = 50;
	public int basePictureReputReward = 20;
	public float perfectPictureMultiplier = 1.5f;
	public float noTitleRepPenaltyFactor = -3.0f;

	public void updateTodaysObjectiveAndReward()
	{
		// objective
		this.todaysObjectiveData.setValuesFrom(PlayerManager.Instance.playerRedaction.redactionObjectivesValues);
		// Runs after setValuesFrom, so this count replaces the copied one: with defaults, day 1
		// needs 3 articles and day 3 needs 3 + 2 * 2 = 7.
		this.todaysObjectiveData.articleCount.Value = baseArticleCount + (articleCountPerDay * (DayTimeManager.Instance.currentDay.Value - 1));

		//reward
		this.todaysRewardData.setValuesFrom(PlayerManager.Instance.playerRedaction.redactionRewardValues);
	}
}
