using System.Collections.Generic;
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

    private void OnEnable()
    {
        isCollected = false;
    }

    public override void loadFromTextLine(string textLine)
    {
    }
}
