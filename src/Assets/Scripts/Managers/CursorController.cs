/*
 * Shows activeRoot only while CursorManager's current cursor is this id, updating on each change
 * event and unregistering on destroy.
 */
using UnityEngine;

public class CursorController : MonoBehaviour
{

    public CursorId id;
    public GameObject activeRoot;

    // Start is called before the first frame update
    void Start()
    {
        CursorManager.Instance.cursorChangedEvent.register(onCursorChanged);
        // Called once directly so the state is correct from the start, before any change event.
        onCursorChanged();
    }

    private void OnDestroy()
    {
        CursorManager.Instance.cursorChangedEvent.unregister(onCursorChanged);
    }

    void onCursorChanged()
    {
        activeRoot.SetActive(CursorManager.Instance.currentCursorId == id);
    }

}
