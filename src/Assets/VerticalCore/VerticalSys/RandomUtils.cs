/*
 * Draws an integer in minMax shaped by a curve: with (0, 10) and a curve value of 0.34, Lerp gives
 * 3.4, which rounds to 3.
 */
using UnityEngine;

namespace VerticalSys
{
    public static class RandomUtils
    {
        public static int getRandomValueFromRepartition(AnimationCurve repartition, Vector2 minMax)
        {
            return Mathf.RoundToInt(Mathf.Lerp(minMax.x, minMax.y, repartition.Evaluate(Random.value)));
        }
    }
}
