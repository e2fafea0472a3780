/*
 * Cursor picker driven by a toggle: turning it on selects this id, and turning it off passes null
 * to changeCursor. The selected marker follows the current cursor through the change event.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class CursorControllerUI : MonoBehaviour
{

    public CursorId id;
    public Image selected;
    public Toggle toggle;

    // Start is called before the first frame update
    void Start()
    {
        CursorManager.Instance.cursorChangedEvent.register(onCursorChanged);
        onCursorChanged();
    }

    private void OnDestroy()
    {
        CursorManager.Instance.cursorChangedEvent.unregister(onCursorChanged);
    }

    public void onCursorChanged()
    {
        selected.gameObject.SetActive(CursorManager.Instance.currentCursorId == id);
    }

    public void selectThisTool(bool b)
    {
        if (b)
        {
            CursorManager.Instance.changeCursor(id);
        }
        else
        {
            // Turning the toggle off clears the cursor rather than restoring a previous one.
            CursorManager.Instance.changeCursor(null);
        }
       
        
    }
}
