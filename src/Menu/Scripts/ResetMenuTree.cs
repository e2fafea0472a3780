/*
 * At each new-day preparation event, sends the menu tree of this object's MenuController back to
 * its root; RequireComponent makes sure that controller exists.
 */
using UnityEngine;
using VerticalSys;
using VerticalSys.MenuFlow;

[RequireComponent(typeof(MenuController))]
public class ResetMenuTree : MonoBehaviour
{

    void Start()
    {
        DayTimeManager.Instance.prepareNewDayEvent.register(onPrepareNewDay);
    }

    void OnDestroy()
    {
        DayTimeManager.Instance.prepareNewDayEvent.unregister(onPrepareNewDay);
    }
    
    private void onPrepareNewDay()
    {
        GetComponent<MenuController>().menuTree.GoToRoot();
    }
}
