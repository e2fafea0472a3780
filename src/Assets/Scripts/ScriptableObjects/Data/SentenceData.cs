/*
 * Asset holding a sentence's words in list order and a reference to the paragraph that contains
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/Data/SentenceData")]
public class SentenceData : ScriptableObject
{
    public ParagraphData parent;
    public List<WordData> sentenceWords = new List<WordData>();
}
