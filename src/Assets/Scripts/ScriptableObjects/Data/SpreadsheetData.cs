/*
 * Abstract base for assets whose subclasses fill their fields from a single spreadsheet text line.
 */
using UnityEngine;

public abstract class SpreadsheetData : ScriptableObject
{
    public abstract void loadFromTextLine(string textLine);
}
