/*
 * Builds the day's article list from the pools that DayTimeManager.generateDailyNews fills, then
 * hands each article to SiteManager. generateDailyArticles spreads each daily subject over the
 * work day and calls generateAvailableArticle repeatedly. Each call takes a random title, and
 * maybe a picture, for the subject and removes them from the shared pools, so later calls cannot
 * reuse them. dailyNewsData must exist before generateDailyArticles runs, and
 * dispatchArticlesIntoSites only sends what the last generation produced.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/ArticleManager", fileName = "ArticleManager")]
public class ArticleManager : SingletonScriptableObject<ArticleManager>
{
    public ArticleData currentArticle;

    public List<ArticleData> dailyArticles = new List<ArticleData>();

    [Header("Params")]
    public int reservedTitlesForReportage = 1;
    public int reservedPicturesForReportage = 1;

    [ContextMenu("Generate daily articles")]
    public void generateDailyArticles()
    {
        dailyArticles.Clear();
        List<ArticleData> articles = new List<ArticleData>();
        // Generate daily articles
        float timeMargin = (DayTimeManager.Instance.workDayEndTime - DayTimeManager.Instance.workDayStartTime) / DayTimeManager.Instance.dailyNewsData.dailySubjects.Count;

        // Gets the time of the new article paps
        float dayTimeTmp = DayTimeManager.Instance.workDayStartTime - DayTimeManager.Instance.minArticleCountAtStart * timeMargin;
        int subjectIterator = 1;

        foreach (SubjectData dailySubject in DayTimeManager.Instance.dailyNewsData.dailySubjects)
        {
            // Subject n is centred at start − minArticleCountAtStart × slot + n × slot. With the
            // field defaults (540, 1080, 2) and three subjects, the slot is 180, so the centres
            // are 360, 540 and 720.
            float subjectPopTime = dayTimeTmp + (timeMargin * subjectIterator);
            int availableTitlesCount = DayTimeManager.Instance.dailyNewsData.
                dailyTitles.FindAll(t => t.subject == dailySubject).Count;

            // Leaves reservedTitlesForReportage titles per subject unused: the count is taken
            // before the loop and each call removes its title, so 4 titles with a reserve of 1
            // give 3 articles, and fewer titles than the reserve give none.
            for (int i = 0; i < availableTitlesCount - reservedTitlesForReportage; i++)
            {
                // Pop times only move earlier than the centre, by up to slot ×
                // popTimeRepartitionAmplitude; with a 180 slot and amplitude 3, that is up to 540
                // earlier.
                float a = subjectPopTime - Random.value * timeMargin * DayTimeManager.Instance.popTimeRepartitionAmplitude;
                ArticleData articleTmp = generateAvailableArticle(dailySubject, a, false);
                articles.Add(articleTmp);
            }

            subjectIterator++;
        }

        dailyArticles = articles;

    }

    // Generates an article that can be published using a given subject data and a given pop time parameter
    public ArticleData generateAvailableArticle(SubjectData subjectData, float popTime, bool useAllPictures = true)
    {
        ArticleData tmpArticleData = ScriptableObject.CreateInstance<ArticleData>();
        tmpArticleData.dayTimePopTime = popTime;
        tmpArticleData.subjectData = subjectData;

        List<TitleData> tmpTitleDatas = DayTimeManager.Instance.dailyNewsData.dailyTitles.FindAll(t => t.subject == subjectData);
        List<PictureData> tmpPictureDatas = DayTimeManager.Instance.dailyNewsData.dailyPictures.FindAll(p => p.subject == subjectData);

        // With no title left for the subject, the article is still returned, with only its pop
        // time and subject set.
        if (tmpTitleDatas.Count > 0)
        {
            tmpArticleData.titleData = tmpTitleDatas[Random.Range(0, tmpTitleDatas.Count)];
            DayTimeManager.Instance.dailyNewsData.dailyTitles.Remove(tmpArticleData.titleData);

            // With useAllPictures false, a picture is taken only while the subject has more than
            // reservedPicturesForReportage pictures left; with 2 pictures and a reserve of 1, the
            // first article gets one and the next gets none.
            if (tmpPictureDatas.Count > (useAllPictures ? 0 : reservedPicturesForReportage))
            {
                tmpArticleData.pictureData = tmpPictureDatas[Random.Range(0, tmpPictureDatas.Count)];
                DayTimeManager.Instance.dailyNewsData.dailyPictures.Remove(tmpArticleData.pictureData);
            }
        }

        return tmpArticleData;
    }

    public void dispatchArticlesIntoSites()
    {
        foreach (ArticleData articleData in dailyArticles)
        {
            SiteManager.Instance.assignArticle(articleData);
        }
    }
}
