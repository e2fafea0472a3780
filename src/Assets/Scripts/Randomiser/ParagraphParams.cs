/*
 * Holds a min/max Vector2, a repartition curve, and the CaracteristicsParams whose percentages
 * CaracteristicsData rolls against.
 */
using UnityEngine;


[System.Serializable]
[CreateAssetMenu(menuName = "Scriptables/ParagraphParams")]
public class ParagraphParams : ScriptableObject
{
    public Vector2 curveMinMax;
    public AnimationCurve repartition;
    public CaracteristicsParams caracteristicsParams;
}
