/*
 * Shows one title's localized text and marks it collected. init binds the data and refreshes the
 * text, or hides the text when there is no data. collectTitle records an uncollected title once
 * with the subject manager, dims its text and plays a sound.
 */
using TMPro;
using UnityEngine;
using VerticalSys.Localization;

public class TitleController : MonoBehaviour
{
    public TitleData titleData;

    public LocalizedText titleText;

    public void init(TitleData titleData)
    {
        this.titleData = titleData;

        titleText.gameObject.SetActive(titleData != null);
        if (titleData != null)
        {
            titleText.key = titleData.titleId;
            titleText.OnLocalize();
            setCollected(titleData.isCollected);
        }
    }

    public void collectTitle()
    {
        if (!titleData.isCollected)
        {
            titleData.isCollected = true;
            SubjectManager.Instance.collectTitle(this);
            setCollected(true);
            AudioManager.Instance.playByName("CollectItem");
        }
    }

    public void setCollected(bool b)
    {
        TMP_Text text = titleText.GetComponent<TMP_Text>();
        Color c = text.color;
        // A collected title's text is drawn at 20% opacity; an uncollected one is fully opaque.
        c.a = b ? 0.2f : 1.0f;
        text.color = c;
    }
}
