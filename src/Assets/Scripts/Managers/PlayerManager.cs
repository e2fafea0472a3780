/*
 * Keeps the player's progression on a shared asset: experience, reputation, the competence points
 * they unlock, upgrade levels for preview, magnifier and reporter, command points and the current
 * objective and reward data. Callbacks registered in OnEnable react to value changes. An
 * experience change recomputes earned competence points. A reputation change raises a warning or
 * game-over event when it crosses a threshold going down. Both curves turn a value into a level by
 * walking thresholds up from startingLevel, and the floor, ceiling and completion helpers reuse
 * those thresholds. Upgrades spend competence points, and their levels feed the preview, magnifier
 * and command point formulas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/PlayerManager", fileName = "PlayerManager")]
public class PlayerManager : SingletonScriptableObject<PlayerManager> {

	public RedactionData playerRedaction;
	public DialogCharacterVariable playerChefDialogCharacterVariable;

	public GameFloat experience;
	public GameFloat reputation;
	public GameInt competencePoints;
	public GameInt competencePointsUsed;
	public GameInt commandPoints;
	public GameInt dailyObjectiveFailedCount;

	/// <summary>
	/// Visual counters kept apart from the real ones; useCompetencePoint decrements
	/// competencePointsVisual alongside each real spend.
	/// </summary>
	public GameFloat experienceVisual;
	public GameFloat reputationVisual;
	public GameInt competencePointsVisual;
	public GameInt salary;

	public GameEvent playerLevelUpXpEvent;
	public GameEvent resetObjectivesEvent;
	public GameEvent reputIsLowEvent;
	public GameEvent reputIsGameOverEvent;

	public GameEvent fakeNewsAlertEvent;
	public GameEvent fakeNewsNoProbEvent;

	public GameInt previewLevel;
	public GameInt magnifierLevel;
	public GameInt reporterLvl;

	public ObjectiveData currentObjectiveData;
	public RewardData currentRewardData;
	public GameInt currentTotalReward;

	/// <summary>
	/// computeSalary maps reputation's clamp range linearly onto minRepFactor..maxRepFactor.
	/// </summary>
	public float minRepFactor = 1.0f;
	public float maxRepFactor = 3.0f;
	public float xpSalaryFactor = 3.0f;

	public List<ArticleData> publishedArticles = new List<ArticleData>();
	/// <summary>
	/// Experience thresholds grow geometrically: each level needs baseLevelExperience plus
	/// nextLevelExperienceIncrease times the previous threshold.
	/// </summary>
	public float baseLevelExperience = 100;
	public float nextLevelExperienceIncrease = 1.5f;

	/// <summary>
	/// Reputation thresholds grow by a linear step: each level adds (level - startingLevel) *
	/// nextLevelReputationIncrease to the previous threshold.
	/// </summary>
	public float baseLevelReputation = 100;
	public float nextLevelReputationIncrease= 1.5f;

	public bool fakeNewsAlertHasBeenRaised = false;

    [Header("Params")]
    public int startingLevel = 1;
    public int maxXpRankLevel = 5;
    public int maxReputRankLevel = 5;

	public GameInt previewExtentPerLevel;
	public int startingPreviewExtent = 1;

	public float startingMagnifierTrailTime = 1.0f;
	public float magnifierTrailPerLevel = 2.0f;

	public float startingMagnifierRevealTime = 1.0f;
	public float magnifierRevealPerLevel = 1.0f;

	public int startingCommandPoints;
	public GameInt commandPointsPerLevel;

	/// <summary>
	/// checkPlayerReput compares these against reputation's previous value, so an event fires only
	/// on the change that goes at or below the threshold, not on every change while below it.
	/// </summary>
	public float reputWarningThreshold;
	public float reputGameOver;

    [Header("Test")]
    public int testLvl = 0;


	/// <summary>
	/// Registration here is paired with the unregistration in OnDestroy.
	/// </summary>
	void OnEnable()
	{
		experience.register(checkPlayerLvlUpXp);
		reputation.register(checkPlayerReput);
	}

	void OnDestroy()
	{
		experience.unregister(checkPlayerLvlUpXp);
		reputation.unregister(checkPlayerReput);
	}

	/// <summary>
	/// Full wipe for a new game: published articles, all counters, upgrade levels and the fake news
	/// flag. Objective data and command points are left to reset.
	/// </summary>
	public void init()
	{
		publishedArticles.Clear();
		experience.reset();
		reputation.reset();
		competencePoints.reset();
		competencePointsUsed.reset();
		commandPoints.reset();
		dailyObjectiveFailedCount.reset();

		experienceVisual.reset();
		reputationVisual.reset();
		competencePointsVisual.reset();

		previewLevel.reset();
		magnifierLevel.reset();
		reporterLvl.reset();

		fakeNewsAlertHasBeenRaised = false;
	}

	/// <summary>
	/// Starts a new objective period: clears objective and reward progress and refills command
	/// points to the current maximum.
	/// </summary>
	public void reset()
	{
		currentObjectiveData.resetAll();
		currentRewardData.reset();
		currentTotalReward.reset();
		claimCommandPoints();
	}

	public void assignPlayerRedaction(int redactionIndex = -1)
	{
		// -1 picks a random redaction; the int overload of Random.Range excludes its upper bound,
		// so the index stays below redactionsList.Count.
		if (redactionIndex == -1) {
			playerRedaction = GameManager.Instance.getAllRedactions()[UnityEngine.Random.Range(0, GameManager.Instance.redactionsList.Count)];
		} else {
			playerRedaction = GameManager.Instance.getAllRedactions()[redactionIndex];
		}
		playerChefDialogCharacterVariable.dialogCharacter = DialogManager.Instance.getChefDialogCharacterByRedactionId(playerRedaction.redactionIndex);
	}

	void checkPlayerLvlUpXp()
	{
		// Earned points are recomputed as level minus one rather than added to: with default
		// thresholds, 300 xp is level 3 and gives 2 points. Spent points stay in
		// competencePointsUsed.
		int newXpLvl = getPlayerXpLevel();
		this.competencePoints.Value = newXpLvl - 1;
	}

	void checkPlayerReput()
	{
		// Game over is checked first and returns, so a drop past both thresholds in one change
		// raises only the game-over event.
		if (reputation.Value <= reputGameOver && reputation.lastValue > reputGameOver) {
			reputIsGameOverEvent.Raise();
			return;
		}
		if (reputation.Value <= reputWarningThreshold && reputation.lastValue > reputWarningThreshold) {
			reputIsLowEvent.Raise();
		}
	}

	[ContextMenu("GetPlayerLvl")]
	public int getPlayerXpLevel()
	{
		return getPlayerLvlForXp(experience.Value);
	}

	public int getPlayerReputLevel()
	{
		return this.getPlayerLvlForRep(reputation.Value);
	}

	public float getPlayerXpValue()
	{
		return experience.Value;
	}

	public float getPlayerReputValue()
	{
		return reputation.Value;
	}

	public void addPlayerXp(float val)
	{
		experience.changeValueBy(val);
	}

	public void addPlayerReput(float val)
	{
		reputation.changeValueBy(val);
	}

	void claimCommandPoints()
	{	
		// Sets the count to the maximum rather than adding to it.
		commandPoints.Value = getMaxCommandPoints();
	}

	public void addArticleToCompletion()
	{
		this.currentObjectiveData.articleCount.Value += 1;
	}

	public void addBasicWordToCompletion()
	{
		this.currentObjectiveData.totalWordCountPerArticle.Value += 1;
	}

	public void addTechWordToCompletion()
	{
		// A tech word also counts as a basic word, so totalWordCountPerArticle includes tech and
		// buzz words.
		this.currentObjectiveData.techWordCountPerArticle.Value += 1;
		this.addBasicWordToCompletion();
	}

	public void addBuzzWordToCompletion()
	{
		this.currentObjectiveData.buzzWordCountPerArticle.Value += 1;
		this.addBasicWordToCompletion();
	}

	public void addStyleToCompletion()
	{
		this.currentObjectiveData.styleScorePerArticle.Value += 1;
	}

	public float getCurrentFloorXpLevel()
	{
		return getFloorXpLevel(this.experience.Value);
	}

	public float getCurrentCeilXpLevel()
	{
		return getCeilXpLevel(this.experience.Value);
	}

	public float getXpCompletion(float xp)
	{
		// Fraction of the way from the current level's threshold to the next: with defaults, 300
		// xp lies between 250 and 475, giving 50 / 225 ≈ 0.22.
		return ((xp - getFloorXpLevel(xp)) / (getCeilXpLevel(xp) - getFloorXpLevel(xp)));
	}

	public float getCurrentXpCompletion()
	{
		return getXpCompletion(this.experience.Value);
	}

	public float getFloorXpLevel(float currentXp)
	{
		// floor stays 0 until the value reaches the second level's threshold, then takes each
		// reached threshold in turn.
		int playerLvl = startingLevel;
		float floor = 0.0f;
		while (currentXp >= requiredXpForLvl(playerLvl + 1))
		{
			playerLvl ++;
			floor = requiredXpForLvl(playerLvl);
		}
		return floor;
	}

	public float getCeilXpLevel(float currentXp)
	{
		// Starts at the startingLevel threshold (0) and climbs to the first threshold above the
		// value; a value exactly on a threshold yields the next one, e.g. 250 gives 475.
		int playerLvl = startingLevel;
		float ceiling = requiredXpForLvl(playerLvl);
		while (currentXp >= ceiling)
		{
			playerLvl ++;
			ceiling = requiredXpForLvl(playerLvl);
		}
		return ceiling;
	}

	public float getCurrentFloorReputLevel()
	{
		return getFloorReputLevel(this.reputation.Value);
	}

	public float getCurrentCeilReputLevel()
	{
		return getCeilReputLevel(this.reputation.Value);
	}

	public float getReputCompletion(float reput)
	{
		return ((reput - getFloorReputLevel(reput)) / (getCeilReputLevel(reput) - getFloorReputLevel(reput)));
	}

	public float getCurrentReputCompletion()
	{
		return getReputCompletion(this.reputation.Value);
	}

	public float getFloorReputLevel(float currentReput)
	{
		int playerLvl = startingLevel;
		float floor = 0.0f;
		while (currentReput >= requiredReputForLvl(playerLvl + 1))
		{
			playerLvl ++;
			floor = requiredReputForLvl(playerLvl);
		}
		return floor;
	}

	public float getCeilReputLevel(float currentReput)
	{
		int playerLvl = startingLevel;
		float ceiling = requiredReputForLvl(playerLvl);
		while (currentReput >= ceiling)
		{
			playerLvl ++;
			ceiling = requiredReputForLvl(playerLvl);
		}
		return ceiling;
	}

	/// <summary>
	/// A value equal to a threshold already counts as that level; each step recomputes thresholds
	/// recursively from the bottom.
	/// </summary>
	public int getPlayerLvlForRep(float rep)
	{
		int playerLvl = startingLevel;
		while (rep >= requiredReputForLvl(playerLvl + 1)) {
			playerLvl ++;
		}
		return playerLvl;
	}

	public float requiredReputForLvl(int level)
	{
		// Levels at or below startingLevel need nothing, which also ends the recursion.
		if (level <= startingLevel) {
			return 0;
		}
		if (level == startingLevel + 1) {
			return baseLevelReputation;
		}
		// With defaults: level 2 needs 100, level 3 needs 100 + 2 * 1.5 = 103, level 4 needs 103 +
		// 3 * 1.5 = 107.5.
		return requiredReputForLvl(level - 1) + ((level - startingLevel) * nextLevelReputationIncrease);
	}

	public int getPlayerLvlForXp(float xp)
	{
		int playerLvl = startingLevel;
		while (xp >= requiredXpForLvl(playerLvl + 1)) {
			playerLvl ++;
		}
		return playerLvl;
	}

	public float requiredXpForLvl(int level)
	{
		if (level <= startingLevel) {
			return 0.0f;
		}
		if (level == startingLevel + 1) {
			return baseLevelExperience;
		}
		// With defaults: level 2 needs 100, level 3 needs 100 + 100 * 1.5 = 250, level 4 needs 100
		// + 250 * 1.5 = 475.
		return baseLevelExperience + ((requiredXpForLvl(level - 1)) * nextLevelExperienceIncrease);
	}

	[ContextMenu("testRequiredRepForLvl")]
	public void testRequiredRepForLvl()
	{
		// Logs levels 0 to testLvl - 1; levels at or below startingLevel log 0.
		for (int i = 0; i < testLvl; i++)
		{
			Debug.Log("required rep for lvl " + i + " = " + requiredReputForLvl(i));
		}
	}

	[ContextMenu("unitTestPlayerLvl")]
	public void unitTestPlayerLvl()
	{
		// Probes just below, on and just above each threshold from level 2 to 5, logging the
		// expected level next to the computed one.
		Debug.Log("reputation " + (requiredReputForLvl(2) - 1) + ", expected lvl 1" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(2) - 1));
		Debug.Log("reputation " + (requiredReputForLvl(2) ) + ", expected lvl 2" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(2)));
		Debug.Log("reputation " + (requiredReputForLvl(2) + 1) + ", expected lvl 2" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(2) + 1));
		Debug.Log("reputation " + (requiredReputForLvl(3) - 1) + ", expected lvl 2" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(3) - 1));
		Debug.Log("reputation " + (requiredReputForLvl(3) ) + ", expected lvl 3" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(3)));
		Debug.Log("reputation " + (requiredReputForLvl(3) + 1) + ", expected lvl 3" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(3) + 1));
		Debug.Log("reputation " + (requiredReputForLvl(4) - 1) + ", expected lvl 3" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(4) - 1));
		Debug.Log("reputation " + (requiredReputForLvl(4) ) + ", expected lvl 4" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(4)));
		Debug.Log("reputation " + (requiredReputForLvl(4) + 1) + ", expected lvl 4" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(4) + 1));
		Debug.Log("reputation " + (requiredReputForLvl(5) - 1) + ", expected lvl 4" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(5) - 1));
		Debug.Log("reputation " + (requiredReputForLvl(5) ) + ", expected lvl 5" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(5)));
		Debug.Log("reputation " + (requiredReputForLvl(5) + 1) + ", expected lvl 5" + ", lvl = " + getPlayerLvlForRep(requiredReputForLvl(5) + 1));
	}

	public void upgradeMgnifierLvl()
	{
		// Each upgrade spends one point only when some remain; otherwise nothing changes.
		if (hasCompetencePoints()) {
			useCompetencePoint();
			this.magnifierLevel.Value += 1; 
		}
	}

	public void upgradePreviewLvl()
	{
		if (hasCompetencePoints()) {
			useCompetencePoint();
			this.previewLevel.Value += 1;
		}
	}

	public void upgradeReporterLvl()
	{
		if (hasCompetencePoints()) {
			useCompetencePoint();
			this.reporterLvl.Value += 1; 
			// A higher reporter level raises getMaxCommandPoints by commandPointsPerLevel, and
			// current points gain the same amount at once instead of waiting for the next refill.
			this.commandPoints.changeValueBy(commandPointsPerLevel.Value);
		}
	}

	bool hasCompetencePoints()
	{
		return getRemainingCompPoints() > 0;
	}

	public int getRemainingCompPoints()
	{
		// Earned minus spent; earned points come from the experience level in checkPlayerLvlUpXp.
		return (competencePoints.Value - competencePointsUsed.Value);
	}	

	void useCompetencePoint()
	{
		this.competencePointsUsed.Value += 1;
		this.competencePointsVisual.Value -= 1;
	}

	public int getPreviewExtent()
	{
		// Linear in level: with previewExtentPerLevel at 2, level 3 gives 3 * 2 + 1 = 7.
		return previewLevel.Value * previewExtentPerLevel.Value + startingPreviewExtent;
	}

	public float getMagnifierTrailTime()
	{
		return (magnifierLevel.Value * magnifierTrailPerLevel) + startingMagnifierTrailTime;
	}

	public float getMagnifierRevealTime()
	{
		// Reciprocal of a linear rate, so it shrinks as the level rises: with defaults, level 0
		// gives 1 / 1 = 1 and level 2 gives 1 / 3.
		return 1.0f / ((magnifierLevel.Value * magnifierRevealPerLevel) + startingMagnifierRevealTime);
	}

	public int getMaxCommandPoints()
	{
		return startingCommandPoints + (commandPointsPerLevel.Value * reporterLvl.Value);
	}

	public void computeSalary()
	{
		// Reputation is scaled to 0..1 over its clamp range, then mapped onto the factor range:
		// with a 0..100 clamp and reputation 50, the factor is 0.5 * 2 + 1 = 2.
		float repFactor = (((this.reputation.Value - this.reputation.minClampValue) / (this.reputation.maxClampValue - this.reputation.minClampValue)) * (maxRepFactor - minRepFactor)) + minRepFactor;
		// The int cast truncates: factor 2, xpSalaryFactor 3 and 100 xp give 600.
		this.salary.Value = (int)(repFactor * xpSalaryFactor * this.experience.Value);
	}
}
