/*
 * A float game variable asset; every value assigned to it, including changeValueBy results, is
 * clamped to its min and max bounds before it is stored.
 */
using UnityEngine;

namespace VerticalSys
{
    [CreateAssetMenu(menuName = "VerticalSys/GameFloat")]
    public class GameFloat : GameVariable<float>
    {
        public float minClampValue = float.MinValue;
        public float maxClampValue = float.MaxValue;

        protected override float clamp(float value) { return Mathf.Clamp(value, minClampValue, maxClampValue); }

        public void changeValueBy(float delta) { Value += delta; }
    }
}
