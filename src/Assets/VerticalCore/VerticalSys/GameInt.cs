/*
 * An int game variable asset; every value assigned to it, including changeValueBy sums, is clamped
 * to its bounds before it is stored.
 */
using UnityEngine;

namespace VerticalSys
{
    [CreateAssetMenu(menuName = "VerticalSys/GameInt")]
    public class GameInt : GameVariable<int>
    {
        public int minClampValue = int.MinValue;
        public int maxClampValue = int.MaxValue;

        protected override int clamp(int value) { return Mathf.Clamp(value, minClampValue, maxClampValue); }

        public void changeValueBy(int delta) { Value += delta; }
    }
}
