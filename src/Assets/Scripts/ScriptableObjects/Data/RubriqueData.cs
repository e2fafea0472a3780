/*
 * Reads one tab-separated row: cell 0 is the rubrique id and cell 1 an HTML color string parsed
 * into color.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/RubriqueData")]
public class RubriqueData : SpreadsheetData
{
    public string rubriqueId;
    public Color color;

	override public void loadFromTextLine(string textLine)
	{
		string[] splitResult = Regex.Split(textLine, "\t");
				
		rubriqueId = splitResult[0];

		Color col;
        // Trim strips surrounding whitespace, such as a trailing carriage return when this is the
        // row's last cell, before the color is parsed.
        ColorUtility.TryParseHtmlString(splitResult[1].Trim(), out col);
		color = col;

		Debug.Log ("Creating : "+this.name);
	}
}
