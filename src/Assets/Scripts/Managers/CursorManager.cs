/*
 * Keeps track of the current cursor, applies its texture and hotspot through Unity's Cursor API,
 * and raises cursorChangedEvent after every change.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/CursorManager", fileName = "CursorManager")]
public class CursorManager : SingletonScriptableObject<CursorManager>
{
    public CursorId defaultCursorId;
    public CursorId currentCursorId;

    public GameEvent cursorChangedEvent;

    public CursorId selectCursorId;
    public CursorId verifCursorId;

    public CursorId lastCursor;

    public bool isCursorVisible = true;

    public void initialize()
    {
        Cursor.visible = isCursorVisible;
        changeCursor(defaultCursorId);
    }

    /// <summary>
    /// Records the previous cursor in lastCursor first. A null id falls back to defaultCursorId.
    /// </summary>
    public void changeCursor(CursorId id)
    {
        lastCursor = currentCursorId;

        if (id != null)
        {
            currentCursorId = id;
        }
        else
        {
            currentCursorId = defaultCursorId;
        }

        Cursor.SetCursor(currentCursorId.cursorTexture, currentCursorId.hotspotOffset, CursorMode.ForceSoftware);
        cursorChangedEvent.Raise();
    }

}
