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
        SingletonScriptableObject<CursorManager>.Instance.cursorChangedEvent.register(onCursorChanged);
        onCursorChanged();
    }

    private void OnDestroy()
    {
        SingletonScriptableObject<CursorManager>.Instance.cursorChangedEvent.unregister(onCursorChanged);
    }

    public void onCursorChanged()
    {
        selected.gameObject.SetActive(VerticalSys.SingletonScriptableObject<CursorManager>.Instance.currentCursorId == id);
    }

    public void selectThisTool(bool b)
    {
        if (b)
        {
            VerticalSys.SingletonScriptableObject<CursorManager>.Instance.changeCursor(id);
        }
        else
        {
            VerticalSys.SingletonScriptableObject<CursorManager>.Instance.changeCursor(null);
        }
       
        
    }
}
