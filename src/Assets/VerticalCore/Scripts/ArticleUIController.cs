/*
 * Draws one article card from its ArticleData and opens the article when clicked. The picture is
 * faded once collected, and the title is localized with a material that marks whether it is
 * collected. Filler words have their face texture shifted by the collected-word percentage, and
 * the border takes the subject's rubrique colour. onClic selects the subject, generates content on
 * first use and asks the site to show the preview.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;

public class ArticleUIController : MonoBehaviour
{
    public ArticleData articleData;

    [Header("Injected")]
    public SiteController siteCtrl;

    [Header("References")]
    public RawImage pictureImage;
    public TMPro.TextMeshProUGUI titleText;
    public TMPro.TextMeshProUGUI randomText;
    public Image border;

    [Header("Params")]
    public int randomWordsCount = 50;

    void Start()
    {
        // Fills the filler text once, with randomWordsCount generated words each followed by a
        // space.
        randomText.text = "";
        for(int i = 0; i < randomWordsCount; ++i)
        {
            randomText.text += WordManager.Instance.generateDefaultWordString() + " ";
        }

        refreshDisplay();
    }

    public void refreshDisplay()
    {
        if (articleData.pictureData != null)
        {
            pictureImage.texture = articleData.pictureData.imageFile;
            // A collected picture is drawn at 0.2 alpha.
            if (articleData.pictureData.isCollected)
            {
                Color imageColor = pictureImage.color;
                imageColor.a = 0.2f;
                pictureImage.color = imageColor;
            }
        }

        titleText.gameObject.SetActive(articleData.titleData != null);
        if (articleData.titleData != null)
        {
            // Setting the key and calling OnLocalize shows the translated title at once; the
            // collected state then picks the site's font material.
            LocalizedText localizedText = titleText.GetComponent<LocalizedText>();
            localizedText.key = articleData.titleData.titleId;
            localizedText.OnLocalize();
            if (articleData.titleData.isCollected)
            {
                titleText.fontMaterial = siteCtrl.titleCollectedMaterial;
            }
            else
            {
                titleText.fontMaterial = siteCtrl.titleDefaultMaterial;
            }
        }

        if (articleData.contentData != null)
        {
            setRandomWordsCompletionPercentage(articleData.contentData.getCollectedWordPercentage());
        }

        border.color = articleData.subjectData.rubrique.color;
    }

    void setRandomWordsCompletionPercentage(float percent)
    {
        // Percent 1 gives offset 0, and percent 0.25 gives 0.51 × 0.75 = 0.3825; only the x offset
        // of the face texture moves.
        float offset = 0.51f * (1f - percent);
        randomText.fontMaterial.SetTextureOffset("_FaceTex", new Vector2(offset, 0));
    }

    public void onClic()
    {
        siteCtrl.setCurrentSubjectData(articleData.subjectData);

        // Content is generated once, from the article's own parameters or else the site's, and
        // stored on the article so later clicks reuse it.
        if (articleData.contentData == null)
        {
            if (articleData.contentParams == null)
            {
                articleData.contentData = ContentManager.Instance.generateContent(siteCtrl.siteData.contentParams, 10000);
            }
            else
            {
                articleData.contentData = ContentManager.Instance.generateContent(articleData.contentParams, 10000);
            }
        }

        siteCtrl.displayArticlePreview(articleData);
    }
}
