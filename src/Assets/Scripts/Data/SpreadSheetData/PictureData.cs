/*
 * Picture entry built from a tab-separated spreadsheet row, carrying its subject, image, redaction
 * affinities and a collected flag.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/PictureData")]
public class PictureData : SpreadsheetData
{
    public string pictureId;
    public SubjectData subject;
    public Texture2D imageFile;
    public List<RedactionData> affinityForRedaction = new List<RedactionData>();
    public List<RedactionAffinityData> affinities = new List<RedactionAffinityData>();
    public bool isCollected;

    /// <summary>
    /// Clears the collected flag each time the asset is enabled, so the picture starts uncollected
    /// on load.
    /// </summary>
    private void OnEnable()
    {
        isCollected = false;
    }

    public override void loadFromTextLine(string textLine)
    {
        // The columns are the id, a subject id resolved through GameManager, and the image name. A
        // row with fewer than three columns throws.
        string[] splitResult = Regex.Split(textLine, "\t");

        pictureId = splitResult[0];
        subject = GameManager.Instance.getSubjectById(splitResult[1]);
        // Only a new 1×1 texture is created, named after the trimmed third column; no pixel data
        // is read here.
        imageFile = new Texture2D(1, 1);
        imageFile.name = splitResult[2].Trim();

        Debug.Log("Creating : " + this.name);
    }
}
