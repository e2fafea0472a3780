/*
 * Bundles a topic string with the paragraph, sentence and word parameter assets.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/ContentParams")]
public class ContentParams : ScriptableObject
{
    public string topic;
    public ParagraphParams paragraphParams;
    public SentenceParams sentenceParams;
    public WordParams wordParams;
}
