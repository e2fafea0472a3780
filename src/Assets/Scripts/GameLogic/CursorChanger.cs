using UnityEngine;
using UnityEngine.EventSystems;
using VerticalSys;

public class CursorChanger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public CursorId cursorOnEnter;

    public void OnPointerEnter(PointerEventData eventData)
    {
        SingletonScriptableObject<CursorManager>.Instance.changeCursor(cursorOnEnter);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SingletonScriptableObject<CursorManager>.Instance.changeCursor(SingletonScriptableObject<CursorManager>.Instance.lastCursor);
    }
}
