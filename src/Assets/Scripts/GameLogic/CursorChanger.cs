/*
 * Switches to cursorOnEnter while the pointer is over this element, and back to CursorManager's
 * lastCursor when it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using VerticalSys;

public class CursorChanger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public CursorId cursorOnEnter;

    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorManager.Instance.changeCursor(cursorOnEnter);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CursorManager.Instance.changeCursor(CursorManager.Instance.lastCursor);
    }
}
