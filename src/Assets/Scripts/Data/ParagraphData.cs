/*
 * One paragraph: its sentences in order plus a reference back to the owning ContentData.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/ParagraphData")]
public class ParagraphData : ScriptableObject
{
    public ContentData parent;
    public List<SentenceData> paragraphSentences = new List<SentenceData>();
}
