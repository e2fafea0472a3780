/*
 * Reads a tab-separated row with the subject id, a rubrique id resolved through GameManager, and
 * the start temperature. Loading never sets currentTemperature.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/SubjectData")]
public class SubjectData: SpreadsheetData
{

	[Header ("Parameters")]
	public string subjectId;
	public RubriqueData rubrique;
	[Range (0,100)]
	public int startTemperature;
	
	[Header ("State")]
	public int currentTemperature;

    override public void loadFromTextLine(string textLine)
	{
		string[] splitResult = Regex.Split(textLine, "\t");

        Debug.Log ("Loading line " + textLine);
				
		subjectId = splitResult[0];
		rubrique = GameManager.Instance.getRubriqueById(splitResult[1]);

		// A non-numeric cell gives 0, and the parsed value is not clamped to the 0 to 100 Range.
		int.TryParse(splitResult[2], out startTemperature);

        Debug.Log ("Creating : "+this.name);
    }

}
