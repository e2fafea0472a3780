/*
 * Inspector settings holding a min/max pair, an AnimationCurve and characteristics parameters; it
 * has no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/SentenceParams")]
public class SentenceParams : ScriptableObject
{
    public Vector2 curveMinMax;
    public AnimationCurve repartition;
    public CaracteristicsParams caracteristicsParams;
}
