/*
 * Holds one site's articles and menu tree and routes browsing on that site. Opening an article
 * moves the site tree to its next sibling and fills the preview, going back undoes one tree step,
 * and a site-wide reset clears the article list and its UI. The subject given to SubjectManager is
 * set either directly or, when the site is refreshed while previewing, from the previewed article.
 */
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

public class SiteController : MonoBehaviour
{
    public SiteData siteData;

    [Header("Injected")]
    public List<ArticleData> articleDataList = new List<ArticleData>();
    public List<GameObject> articleUIPrefabsWithPic = new List<GameObject>();
    public List<GameObject> articleUIPrefabsNoPic = new List<GameObject>();

    [Header("References")]
    public ArticleBrowserController articleBrowserCtrl;
    public ArticlePreviewController articlePreviewCtrl;
    public Material titleDefaultMaterial;
    public Material titleCollectedMaterial;

    [Header("State")]
    public bool isOnPreview;
    
    private NewsFeedController newsFeedController;

    void Awake()
    {
        // Cached in Awake so the parent feed is known before any subject is set.
        newsFeedController = GetComponentInParent<NewsFeedController>();
    }

    void Start()
    {
        SiteManager.Instance.browsePreviousEvent.register(onBrowsePrevious);
        SiteManager.Instance.resetSitesEvent.register(resetSite);
    }

    void OnDestroy()
    {
        SiteManager.Instance.browsePreviousEvent.unregister(onBrowsePrevious);
        SiteManager.Instance.resetSitesEvent.unregister(resetSite);
    }
    
    public void resetSite()
    {
        articleBrowserCtrl.resetDailyArticlesUI();
        articleDataList.Clear();
    }

    public void displayArticlePreview(ArticleData articleData)
    {
        siteData.siteTree.GoToNextSibling();
        articlePreviewCtrl.articleData = articleData;
        articlePreviewCtrl.displayArticlePreview();
    }

    public void onBrowsePrevious()
    {
        // Every site receives the same back event, so only the current site undoes its tree.
        if(siteData == SiteManager.Instance.currentSite)
        {
            siteData.siteTree.Undo();
        }
    }

    public void refreshSite()
    {
        // Outside preview, a refresh leaves the current subject unchanged.
        if(isOnPreview)
        { 
            SubjectManager.Instance.setCurrentSubjectData(articlePreviewCtrl.articleData.subjectData);
        }
    }

    public void setOnPreview(bool b)
    {
        isOnPreview = b;
    }

    public void setCurrentSubjectData(SubjectData subjectData)
    {
        newsFeedController.currentSubject = subjectData;
        SubjectManager.Instance.setCurrentSubjectData(subjectData);
    }


}
