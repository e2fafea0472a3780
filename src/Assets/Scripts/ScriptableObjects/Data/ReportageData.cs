/*
 * Inspector-edited asset holding integer requirements and evaluation values plus a ContentParams
 * reference; it has no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/Data/ReportageData")]
public class ReportageData : ScriptableObject
{
    public int requiredTime;
    public int requiredReputLvl;
    public int techWordsEval;
    public int buzzWordsEval;
    public int excluWordsEval;
    public ContentParams contentParams;
}
