/*
 * Same shape as SentenceParams: a min/max pair, a curve and characteristics parameters.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/WordParams")]
public class WordParams : ScriptableObject
{
    public Vector2 curveMinMax;
    public AnimationCurve repartition;
    public CaracteristicsParams caracteristicsParams;
}
