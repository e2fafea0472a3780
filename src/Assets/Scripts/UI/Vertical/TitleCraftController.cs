/*
 * Lets a title entry in a crafting list hand its data to the craft panel when selected, and
 * rebuilds the layout of the entry's text on request.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys.Localization;

public class TitleCraftController : MonoBehaviour
{
    public TitleData titleData;

    public LocalizedText titleTextLocalized;

    [Header("Injected")]
    public CraftPanelController craftPanelController;

    public void updateLayout()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(titleTextLocalized.GetComponent<RectTransform>());
    }

    public void selectThisCraftTitle()
    {
        craftPanelController.setTitle(titleData);
    }
}
