/*
 * Builds one redaction profile from a tab-separated spreadsheet row. The row supplies an id, an
 * index, six importance levels, and two comma-separated lists of rubrique ids, which are resolved
 * through GameManager. The importances then drive two freshly created value objects, using tuning
 * numbers read from RedactionManager. The word, style and temperature objectives scale with
 * importance. The reward side multiplies base rewards by importance or applies the same scaling
 * helper. Both update methods read the importance fields, so they must run after those fields are
 * set; loadFromTextLine calls them last for that reason.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using VerticalSys;

[System.Serializable]
[CreateAssetMenu(menuName = "Scriptables/Data/RedactionData")]
public class RedactionData : SpreadsheetData
{
	[Header ("Parameters")]
    public string redactionId;
    public int redactionIndex;

	/// <summary>
	/// The 1 to 5 Range limits only inspector edits; values read by loadFromTextLine are stored
	/// without clamping.
	/// </summary>
	[Range (1,5)]
	public int techWordImportance = 1;
	[Range (1,5)]
	public int buzzWordImportance = 1;
	[Range (1,5)]
	public int wrongWordImportance = 1;
	[Range (1,5)]
	public int excluWordImportance = 1;
	[Range (1,5)]
	public int styleImportance = 1;
	[Range (1,5)]
	public int temperatureImportance = 1;

	public List<RubriqueData> favoriteRubriques = new List<RubriqueData>();
	public List<RubriqueData> notInterestingRubriques = new List<RubriqueData>();

	public ObjectiveDataValues redactionObjectivesValues;
	public RewardDataValues redactionRewardValues;

	public override void loadFromTextLine(string textLine)
	{
		// Expected columns: 0 id, 1 index, 2–7 the six importances in field order, 8 favourite
		// rubrique ids, 9 uninteresting rubrique ids; a row with fewer than ten cells throws
		// IndexOutOfRangeException.
		string[] splitResult = Regex.Split(textLine, "\t");

		redactionId = splitResult[0];
		// int.TryParse writes 0 into the field when the cell is not a number, so a blank
		// importance cell becomes 0 rather than keeping the default of 1.
		int.TryParse(splitResult[1], out redactionIndex);
		int.TryParse(splitResult[2], out techWordImportance);
		int.TryParse(splitResult[3], out buzzWordImportance);
		int.TryParse(splitResult[4], out wrongWordImportance);
		int.TryParse(splitResult[5], out excluWordImportance);
		int.TryParse(splitResult[6], out styleImportance);
		int.TryParse(splitResult[7], out temperatureImportance);

		// Clearing first means reloading a row replaces the lists instead of appending duplicates.
		favoriteRubriques.Clear();
		// Splitting an empty cell still yields one empty id, which is passed to getRubriqueById
		// like any other id.
		foreach (string rubriqueId in splitResult[8].Split(','))
		{
			favoriteRubriques.Add(GameManager.Instance.getRubriqueById(rubriqueId));
		}
		notInterestingRubriques.Clear();
		foreach (string rubriqueId in splitResult[9].Split(','))
		{
			notInterestingRubriques.Add(GameManager.Instance.getRubriqueById(rubriqueId));
		}

		// Uses the manager's base word count, so objectives follow whatever RedactionManager holds
		// at load time.
		updateRedactionObjectiveValues(RedactionManager.Instance.baseTotalWords);
		updateRedactionRewardValues();

		Debug.Log ("Creating : "+this.name);
	}

    public void updateRedactionObjectiveValues(int baseTotalWords)
    {
        // A new ObjectiveDataValues instance is created on every call and replaces the reference;
        // earlier instances are not reused.
        redactionObjectivesValues = ScriptableObject.CreateInstance<ObjectiveDataValues>();

        redactionObjectivesValues.titleCount = RedactionManager.Instance.titleCount;
        redactionObjectivesValues.pictureCount = RedactionManager.Instance.pictureCount;
        redactionObjectivesValues.totalWordCountPerArticle = baseTotalWords;
        redactionObjectivesValues.techWordCountPerArticle = getObjectiveFromImportance(techWordImportance, 0, baseTotalWords, RedactionManager.Instance.wordCountPercentByImportance);
        redactionObjectivesValues.buzzWordCountPerArticle = getObjectiveFromImportance(buzzWordImportance, 0, baseTotalWords, RedactionManager.Instance.wordCountPercentByImportance);
        // Exclusive words scale against a third of the base total using integer division, e.g. 100
        // words gives a range of 33.
        redactionObjectivesValues.excluWordCountPerArticle = getObjectiveFromImportance(excluWordImportance, 0, baseTotalWords /3, RedactionManager.Instance.wordCountPercentByImportance);
        redactionObjectivesValues.styleScorePerArticle = getObjectiveFromImportance(styleImportance, 0, baseTotalWords, RedactionManager.Instance.styleWordPercentByImportance);
        // Here the range is passed as min 10 and max 1, so the result is
        // floor((importance-1)*factor + 10); importance 1 always gives 10.
        redactionObjectivesValues.minSubjectTemperature = getObjectiveFromImportance(temperatureImportance, 10, 1, RedactionManager.Instance.minTemperatureByImportance);
    }

    public void updateRedactionRewardValues()
    {
        redactionRewardValues = ScriptableObject.CreateInstance<RewardDataValues>();

        redactionRewardValues.titleCountReward = RedactionManager.Instance.baseTitleXpReward;
        redactionRewardValues.pictureCountReward = RedactionManager.Instance.basePictureXpReward;
        redactionRewardValues.totalWordCountPerArticleReward = RedactionManager.Instance.baseTotalWordsReward;
        // Importance acts as a plain multiplier here: a base reward of 20 with importance 3 gives
        // 60.
        redactionRewardValues.techWordCountPerArticleReward = RedactionManager.Instance.baseTechWordsReward * techWordImportance;
        redactionRewardValues.buzzWordCountPerArticleReward = RedactionManager.Instance.baseBuzzWordsReward * buzzWordImportance;
        redactionRewardValues.excluWordCountPerArticleReward = RedactionManager.Instance.baseExcluWordsReward * excluWordImportance;
        redactionRewardValues.styleScorePerArticleReward = RedactionManager.Instance.baseStyleReward;
        redactionRewardValues.minSubjectTemperatureReward= RedactionManager.Instance.baseTempReward * temperatureImportance;
        // With rangeMin 0 and rangeMax 1, the penalty is floor((importance-1)*factor); importance
        // 1 gives 0.
        redactionRewardValues.wrongWordPenaltyReward = getObjectiveFromImportance(wrongWordImportance, 0, 1, RedactionManager.Instance.wrongWordPenaltyByImportance);
        redactionRewardValues.rubriqueReputReward = RedactionManager.Instance.baseRubriqueReputReward;
        redactionRewardValues.titleReputReward = RedactionManager.Instance.baseTitleReputCoherenceReward;
        redactionRewardValues.pictureReputReward = RedactionManager.Instance.basePictureReputReward;
    }

    /// <summary>
    /// Maps importance 1 to rangeMin and adds (importance-1)*factor*rangeMax on top. For example,
    /// importance 3, factor 0.1 and rangeMax 200 give floor(2*0.1*200 + 0) = 40. An importance of 0
    /// from a failed parse makes the scaled part negative.
    /// </summary>
    public int getObjectiveFromImportance(int importance, int rangeMin, int rangeMax, float importanceFactor) {
        return Mathf.FloorToInt((importance-1) * importanceFactor * rangeMax + rangeMin);
    }
}
