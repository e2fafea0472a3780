using UnityEngine;

public class CursorController : MonoBehaviour
{

    public CursorId id;
    public GameObject activeRoot;

    // Start is called before the first frame update
    void Start()
    {
        VerticalSys.SingletonScriptableObject<CursorManager>.Instance.cursorChangedEvent.register(onCursorChanged);
        onCursorChanged();
    }

    private void OnDestroy()
    {
        VerticalSys.SingletonScriptableObject<CursorManager>.Instance.cursorChangedEvent.unregister(onCursorChanged);
    }

    void onCursorChanged()
    {
        activeRoot.SetActive(VerticalSys.SingletonScriptableObject<CursorManager>.Instance.currentCursorId == id);
    }

}
