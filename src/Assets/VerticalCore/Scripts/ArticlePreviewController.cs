/*
 * Shows one article's title, picture and content by handing each part to its own child controller.
 */
using UnityEngine;

public class ArticlePreviewController : MonoBehaviour
{
    [Header("Injected")]
    public ArticleData articleData;

    [Header("References")]
    public TitleController titleController;
    public PictureController pictureController;
    public ContentController contentController;

    SiteController siteController;
    void Awake()
    {
        siteController = GetComponentInParent<SiteController>();
        // Drops any Inspector value, so articleData must be assigned after Awake and before
        // displayArticlePreview runs.
        articleData = null;
    }

    public void displayArticlePreview()
    {
        titleController.init(articleData.titleData);
        pictureController.init(articleData.pictureData);
        contentController.init(articleData.contentData);
    }
}
