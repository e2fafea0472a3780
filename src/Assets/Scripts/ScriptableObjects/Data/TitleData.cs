/*
 * Builds one title from a tab-separated row. The row gives an id, a subject resolved through
 * GameManager, four percentage affinities bound to the redactions at indices 0 to 3, and a best
 * and an acceptable picture looked up by file name. Each percentage is reduced to a band by
 * RedactionAffinityData. isCollected is cleared in OnEnable, so it always starts false when the
 * asset is enabled.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/TitleData")]
public class TitleData : SpreadsheetData
{
	public string titleId;
	public SubjectData subject;
	public List<RedactionAffinityData> affinities = new List<RedactionAffinityData>();
	public PictureData bestPictureData;
	public PictureData okPictureData;
	public bool isCollected;

	/// <summary>
	/// Unity calls OnEnable when the asset is loaded or created, so a collected flag left over from
	/// play does not carry into the next load.
	/// </summary>
	private void OnEnable()
	{
		isCollected = false;
	}

	public override void loadFromTextLine(string textLine)
	{
		string[] splitResult = Regex.Split(textLine, "\t");

        Debug.Log("Loading line " + textLine);
				
		titleId = splitResult[0];
		subject = GameManager.Instance.getSubjectById(splitResult[1]);
		// The "%" sign is stripped before float.Parse, which, unlike the TryParse calls elsewhere,
		// throws on text it cannot read; "75%" becomes 75 and then band 1.
		RedactionAffinityData red1Affinity = new RedactionAffinityData(GameManager.Instance.getRedactionByIndex(0), float.Parse(splitResult[2].Replace("%", string.Empty)));
		RedactionAffinityData red2Affinity = new RedactionAffinityData(GameManager.Instance.getRedactionByIndex(1), float.Parse(splitResult[3].Replace("%", string.Empty)));
		RedactionAffinityData assocAffinity = new RedactionAffinityData(GameManager.Instance.getRedactionByIndex(2), float.Parse(splitResult[4].Replace("%", string.Empty)));
		RedactionAffinityData edAffinity = new RedactionAffinityData(GameManager.Instance.getRedactionByIndex(3), float.Parse(splitResult[5].Replace("%", string.Empty)));
        // Clearing before adding keeps exactly four entries, in redaction index order, across
        // repeated loads.
        affinities.Clear();
        affinities.Add(red1Affinity);
        affinities.Add(red2Affinity);
        affinities.Add(assocAffinity);
        affinities.Add(edAffinity);
		bestPictureData = GameManager.Instance.getPictureByFileName(splitResult[6]);
		okPictureData = GameManager.Instance.getPictureByFileName(splitResult[7]);

        Debug.Log ("Creating : "+this.name);
    }
}
