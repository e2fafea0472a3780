/*
 * Maps a value linearly from rangeValue.x..rangeValue.y onto 0..1 and colors the graphic from the
 * gradient at that point.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValueControlledColor : MonoBehaviour
{
    public Graphic graphic;
    public Gradient colorGradient;
    public Vector2 rangeValue;

    public void refreshColor(float value)
    {
        // For example, range (10, 20) and value 15 give (15 - 10) / (20 - 10) = 0.5, the
        // gradient's middle.
        graphic.color = colorGradient.Evaluate((value - rangeValue.x) / (rangeValue.y - rangeValue.x));
    }
}
