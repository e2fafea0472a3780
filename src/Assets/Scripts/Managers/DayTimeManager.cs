/*
 * Drives the game day: it picks the day's subjects along with their titles and pictures, advances
 * the clock while passTime is set, fires timed alerts and raises events at day boundaries. init
 * runs first to refill availableSubjects and reset the clock. prepareNewDay then generates the
 * news and has ArticleManager build and dispatch articles from it. newDayStarted starts the clock,
 * and doPassTime, called repeatedly, ends the day at workDayEndTime. Subjects removed from
 * availableSubjects stay unavailable until the next init.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/DayTimeManager", fileName = "DayTimeManager")]
public class DayTimeManager : SingletonScriptableObject<DayTimeManager>
{

    public GameEvent startNewDayEvent;
    public GameEvent dayEndedEvent;
    public GameEvent prepareNewDayEvent;
    public GameEvent newDayAnimationCompleteEvent;
    public GameEvent alertEndDaySoonEvent;

    public GameInt currentDay;
    public GameFloat currentDayTime;
    public GameFloat minutesPerSec;

    public float workDayStartTime = 540;
    public float workDayEndTime = 1080;

    public float alertEndDaySoonTime = 980;

    public float minArticleCountAtStart = 2;
    public float popTimeRepartitionAmplitude = 3;

    public int maxNumberOfDays = 3;

    public DailyNewsData dailyNewsData;

    public List<SubjectData> availableSubjects = new List<SubjectData>();

    public bool passTime;

    public Dictionary<float, UnityAction> alerts = new Dictionary<float, UnityAction>();

    [Header("Test")]
    public DailyNewsParams testNewsParams;
    [ContextMenu("Test generate dailyNews")]
    public void testGenerateDailyNews()
    {
        init();
        generateDailyNews(testNewsParams);
    }

    public void init()
    {
        minutesPerSec.reset();
        currentDay.reset();

        availableSubjects.Clear();
        availableSubjects.AddRange(GameManager.Instance.subjectsList.Cast<SubjectData>().ToList());

        currentDayTime.Value = workDayStartTime;

        passTime = false;
        alerts.Clear();
    }

    public void generateDailyNews(DailyNewsParams newsParams)
    {
        // Generate all the titles and mark them as available
        dailyNewsData = ScriptableObject.CreateInstance<DailyNewsData>();


        // Generate subjects that can be made
        int subjectCount = RandomUtils.getRandomValueFromRepartition(newsParams.subjectsRepartition, newsParams.curveMinMax);
        List<SubjectData> subjectList = new List<SubjectData>();

        // Loops until subjectCount distinct subjects are picked, so availableSubjects must hold at
        // least that many. Each pick is removed from the list, and its titles and pictures are
        // added to the daily pools.
        while (subjectList.Count < subjectCount)
        {
            SubjectData tmpSubject = availableSubjects[UnityEngine.Random.Range(0, availableSubjects.Count)];
            SubjectManager.Instance.randomizeSubjectTemperature(tmpSubject);

            if (!subjectList.Contains(tmpSubject))
            {
                subjectList.Add(tmpSubject);
                availableSubjects.Remove(tmpSubject);

                dailyNewsData.dailyTitles.AddRange(GameManager.Instance.getTitlesBySubjectId(tmpSubject.subjectId));
                dailyNewsData.dailyPictures.AddRange(GameManager.Instance.getPicturesBySubjectId(tmpSubject.subjectId));
            }

        }

        // Get folders for each subject 
        foreach (SubjectData subject in subjectList)
        {
            SubjectManager.Instance.GetSubjectFolder(subject);
        }

        dailyNewsData.dailySubjects = subjectList;
    }

    public void prepareNewDay()
    {
        currentDay.Value += 1;
        currentDayTime.Value = workDayStartTime;

        RedactionManager.Instance.updateTodaysObjectiveAndReward();

        PlayerManager.Instance.currentObjectiveData.articleCount.reset();

        SiteManager.Instance.resetAllSites();

        // Runs before the article steps because generateDailyArticles reads the dailyNewsData
        // built here, and dispatch sends the articles that step produces.
        generateDailyNews(testNewsParams);

        ArticleManager.Instance.generateDailyArticles();
        ArticleManager.Instance.dispatchArticlesIntoSites();
    }

    public void checkPrepareNewDay()
    {
        // Once currentDay reaches maxNumberOfDays, no further day is prepared.
        if (currentDay.Value < maxNumberOfDays)
        {
            prepareNewDayEvent.Raise();
        }
    }

    public void newDayStarted()
    {
        passTime = true;
        // Clearing first stops an earlier day's alert at alertEndDaySoonTime from clashing with
        // the new one, because the dictionary rejects a duplicate time.
        alerts.Clear();

        // Call end day soon event
        createAlertAt(alertEndDaySoonTime, () => alertEndDaySoonEvent.Raise());
    }

    public void createAlertAt(float time, UnityAction action)
    {
        // Keys are times, so adding a second alert at the same time throws instead of adding it.
        alerts.Add(time, action);
    }

    public void endDay()
    {
        passTime = false;
        dayEndedEvent.Raise();
    }

    public void doPassTime()
    {
        if (passTime)
        {
            // Advances by minutesPerSec per real second; with minutesPerSec 10 and a 0.02 s frame,
            // the clock gains 0.2.
            currentDayTime.Value += minutesPerSec.Value * Time.deltaTime;

            // Alerts are not checked on the frame the day ends, so an alert at or after
            // workDayEndTime never fires.
            if (currentDayTime.Value >= workDayEndTime)
            {
                endDay();
            }
            else
            {
                // Each alert is removed right after it runs, so it fires once.
                for (int i = alerts.Count - 1; i >= 0; i--)
                {
                    var pair = alerts.ElementAt(i);
                    if (currentDayTime.Value >= pair.Key)
                    {
                        pair.Value.Invoke();
                        alerts.Remove(pair.Key);
                    }
                }
            }

        }
    }

    public float getRandomPopTimeBetween(float min, float max)
    {
        // Uniform between min and max; for 600 and 700, it returns 600 plus up to 100.
        return UnityEngine.Random.value * (max - min) + min;
    }

    public void goToEndOfDay()
    {
        // The next doPassTime call with passTime set then ends the day.
        currentDayTime.Value = workDayEndTime;
    }

}
