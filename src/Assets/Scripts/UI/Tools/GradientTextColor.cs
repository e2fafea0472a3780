/*
 * Colours a TextMeshPro text by placing a GameFloat's value within its clamp bounds and sampling a
 * gradient at that point.
 */
using TMPro;
using UnityEngine;
using VerticalSys;

public class GradientTextColor : MonoBehaviour
{
    public TextMeshProUGUI text;
    public Gradient colorGradient;
    public GameFloat floatVariable;

    [ContextMenu("Evaluate")]
    public void evaluate()
    {
        evaluate(floatVariable);
    }

    public void evaluate(GameFloat clampedFloat)
    {
        // Normalises to 0..1, so a value of 30 with bounds 0 and 60 samples the gradient at 0.5.
        // Equal bounds make the divisor zero.
        float value = (clampedFloat.Value - clampedFloat.minClampValue) / (clampedFloat.maxClampValue - clampedFloat.minClampValue);
        Color col = colorGradient.Evaluate(value);
        text.color = col;
    }
}
