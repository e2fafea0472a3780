/*
 * Keeps the article cards under articlesRoot in step with the parent SiteController's article
 * list. refreshArticlesUIDisplay runs on enable and whenever SiteManager raises
 * refreshArticlesEvent. It refreshes cards that already exist and creates cards only for articles
 * whose pop time has been reached. createNewArticleUI picks a random prefab, puts the card on top
 * and hands it the article and site, while resetDailyArticlesUI empties both the hierarchy and the
 * tracking list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class ArticleBrowserController : MonoBehaviour
{
    [Header("Refs")]
    public Transform articlesRoot;

    [Header("Params")]
    public int keepContentItem = 0;

    [Header("State")]
    public List<ArticleUIController> articleUICtrls = new List<ArticleUIController>();

    SiteController siteController;
    /// <summary>
    /// Cached in Awake, which runs before OnEnable, so the first refresh already has the site.
    /// </summary>
    void Awake()
    {
        siteController = GetComponentInParent<SiteController>();
    }

    void OnEnable()
    {
        refreshArticlesUIDisplay();
    }

    void Start()
    {
        SiteManager.Instance.refreshArticlesEvent.register(refreshArticlesUIDisplay);
    }

    void OnDestroy()
    {
        SiteManager.Instance.refreshArticlesEvent.unregister(refreshArticlesUIDisplay);
    }

    public void resetDailyArticlesUI()
    {
        // keepContentItem is passed straight to VerticUtils.destroyChildren. Clearing the list as
        // well means the next refresh recreates a card for every article already due.
        VerticUtils.destroyChildren(articlesRoot, keepContentItem);
        articleUICtrls.Clear();
    }

    public void refreshArticlesUIDisplay()
    {
        // Only the browser whose site is the one carried by siteChangedEvent rebuilds; the others
        // ignore the refresh.
        if (siteController.siteData.Equals(SiteManager.Instance.siteChangedEvent.parameterObject))
        {
            foreach (ArticleData articleData in siteController.articleDataList)
            {
                ArticleUIController articleUICtrl = articleUICtrls.Find(aui => aui.articleData == articleData);
                // Articles are matched to cards with ==. A missing card is created only when
                // dayTimePopTime is at or before the current day time, so an article popping at
                // 540 stays hidden until the clock reaches 540.
                if (articleUICtrl != null)
                {
                    updateArticleUI(articleUICtrl);
                }
                else if (articleData.dayTimePopTime <= DayTimeManager.Instance.currentDayTime.Value)
                {
                    createNewArticleUI(articleData);
                }
            }
        }
    }

    void updateArticleUI(ArticleUIController articleUICtrl)
    {
        articleUICtrl.refreshDisplay();
    }

    void createNewArticleUI(ArticleData articleData)
    {
        GameObject articleUIGO;
        if (articleData.pictureData != null)
        {
            // Random.Range with ints excludes the maximum, so any index from 0 to Count - 1 can be
            // chosen; pictured articles use the with-picture prefabs.
            articleUIGO = Instantiate(siteController.articleUIPrefabsWithPic[Random.Range(0, siteController.articleUIPrefabsWithPic.Count)]);
        }
        else
        {
            articleUIGO = Instantiate(siteController.articleUIPrefabsNoPic[Random.Range(0, siteController.articleUIPrefabsNoPic.Count)]);
        }
        articleUIGO.transform.SetParent(articlesRoot, false);
        // First sibling puts the newest card at the top of articlesRoot.
        articleUIGO.transform.SetAsFirstSibling();
        ArticleUIController articleUICtrl = articleUIGO.GetComponent<ArticleUIController>();
        articleUICtrl.articleData = articleData;
        articleUICtrl.siteCtrl = siteController;
        articleUICtrls.Add(articleUICtrl);
    }
}
