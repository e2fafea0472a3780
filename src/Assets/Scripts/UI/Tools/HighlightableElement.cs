/*
 * Flags a UI element as highlighted and fires onHighlight. HighlightableRect uses the cached
 * RectTransform to test overlap.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(RectTransform))]
public class HighlightableElement : MonoBehaviour
{
    public UnityEvent onHighlight;
    public bool isHighlighted;
    private RectTransform thisRect;

    void Awake()
    {
        thisRect = GetComponent<RectTransform>();
    }

    public void highlight()
    {
        isHighlighted = true;
        onHighlight.Invoke();
    }

    public RectTransform getRect()
    {
        return thisRect;
    }
}
