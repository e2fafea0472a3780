/*
 * Holds a min/max Vector2 and the subjectsRepartition curve.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/DailyNewsParams")]
public class DailyNewsParams : ScriptableObject
{
    public Vector2 curveMinMax;
    public AnimationCurve subjectsRepartition;
}
