/*
 * Fills a tutorial page from a TutoId, calling OnLocalize right after each key change and swapping
 * the image sprite, while Show and Hide only toggle the root object.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys.Localization;

public class TutoPageController : MonoBehaviour
{
    [Header("Refs")]
    public GameObject root;
    public LocalizedText titleText;
    public LocalizedText contentText;
    public Image image;

    public void setContent(TutoId tutoId)
    {
        titleText.key = tutoId.titleKey;
        titleText.OnLocalize();
        contentText.key = tutoId.textKey;
        contentText.OnLocalize();
        image.sprite = tutoId.image;
    }

    public void Show()
    {
        root.SetActive(true);
    }

    public void Hide()
    {
        root.SetActive(false);
    }
}
