/*
 * Runs the reportage ordering panel. initialize builds one coloured ReportageObjectController per
 * available reportage, and refreshAll updates them together with the command points text.
 * prepareCommand records the chosen reportage and lists the subject folders. When SubjectManager
 * later raises the subject-selected event, the prepared reportage starts, one command point is
 * spent and an alert is scheduled for its ready time. A generated article carrying that ready time
 * is added to the site's list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class CommandController : MonoBehaviour
{
    public ReportageObjectController reportageControllerPrefab;
    public Transform reportagesRoot;
    public TMPro.TextMeshProUGUI commandPointsText;
    public Transform openWindowContentRoot;
    public GameObject subjectFolderPrefab;

    [Header("Param")]
    public Gradient bgObjectColor;

    [Header("State")]
    public List<ReportageObjectController> reportageObjectControllers = new List<ReportageObjectController>();
    public ReportageObjectController preparedReportageCtrl;

    [Header("Injected")]
    public SiteController siteController;

    void Awake()
    {
        siteController = GetComponentInParent<SiteController>();
    }

    void OnEnable()
    {
        // On the first enable this runs before Start, so only the points text changes because the
        // reportage list is still empty.
        refreshAll();
    }

    void Start()
    {
        SubjectManager.Instance.subjectDataSelectedForCommandEvent.register(selectSubjectFolder);
        PlayerManager.Instance.commandPoints.register(refreshAll);
        initialize();
    }

    void OnDestroy()
    {
        SubjectManager.Instance.subjectDataSelectedForCommandEvent.unregister(selectSubjectFolder);
        PlayerManager.Instance.commandPoints.unregister(refreshAll);
    }

    public void initialize()
    {
        reportageObjectControllers.Clear();

        // Float counts make i / total a fraction: with 4 reportages the colours come from 0, 0.25,
        // 0.5 and 0.75, never the gradient's end. An empty list skips the loop, so the division
        // never runs.
        float total = ReportageManager.Instance.availableReportageData.Count;
        float i = 0;

        foreach (ReportageData reportageData in ReportageManager.Instance.availableReportageData)
        {
            ReportageObjectController reportageObjectController = Instantiate(reportageControllerPrefab);
            reportageObjectController.transform.SetParent(reportagesRoot, false);
            reportageObjectController.reportageData = reportageData;
            reportageObjectController.commandController = this;
            reportageObjectController.bgImage.color = bgObjectColor.Evaluate(i / total);
            i++;

            reportageObjectControllers.Add(reportageObjectController);
        }

        refreshAll();
    }

    public void refreshAll()
    {
        refreshCommandPoints();
        reportageObjectControllers.ForEach(r => { r.refresh(); });
    }

    public void refreshCommandPoints()
    {
        commandPointsText.text = PlayerManager.Instance.commandPoints.Value + " / " + PlayerManager.Instance.getMaxCommandPoints();
    }

    void clearOpenWindowContentRoot()
    {
        VerticUtils.destroyChildren(openWindowContentRoot, 0);
    }

    public void addSubjectFoldersInOpenWindow()
    {
        clearOpenWindowContentRoot();
        foreach (SubjectFolder subjectFolder in SubjectManager.Instance.subjectFolders)
        {
            GameObject subjectFolderGO = Instantiate(subjectFolderPrefab);
            subjectFolderGO.transform.SetParent(openWindowContentRoot, false);
            SubjectFolderController subjectFolderController = subjectFolderGO.GetComponent<SubjectFolderController>();
            subjectFolderController.subjectFolder = subjectFolder;
            subjectFolderController.updateSubjectFolderDisplay();
        }
    }

    /// <summary>
    /// Must run before selectSubjectFolder, which uses preparedReportageCtrl.
    /// </summary>
    public void prepareCommand(ReportageObjectController reportageCtrl)
    {
        preparedReportageCtrl = reportageCtrl;
        addSubjectFoldersInOpenWindow();
    }

    /// <summary>
    /// Raised through subjectDataSelectedForCommandEvent; uses SubjectManager's current folder.
    /// </summary>
    public void selectSubjectFolder()
    {
        startReportageWithSubject(SubjectManager.Instance.GetCurrentSubjectFolder());
    }

    

    void startReportageWithSubject(SubjectFolder subjectFolder)
    {
        preparedReportageCtrl.startReportage(subjectFolder.subjectData);
        PlayerManager.Instance.commandPoints.changeValueBy(-1);

        // Ready time is now plus requiredTime scaled by reportageTimeScale: at 600 with
        // requiredTime 30 and scale 2 it is 660.
        float popTime = DayTimeManager.Instance.currentDayTime.Value + preparedReportageCtrl.reportageData.requiredTime * ReportageManager.Instance.reportageTimeScale;
        // When the clock reaches popTime, the alert raises reportageReadyEvent and
        // refreshArticlesEvent, so ArticleBrowserController re-checks the site's list.
        DayTimeManager.Instance.createAlertAt(popTime, delegate {
            GameManager.Instance.reportageReadyEvent.Raise();
            SiteManager.Instance.refreshArticlesEvent.Raise();
        });
        // The article enters the site list right away with popTime and the reportage's content
        // parameters, which ArticleUIController.onClic prefers when it generates content.
        ArticleData article = ArticleManager.Instance.generateAvailableArticle(preparedReportageCtrl.subjectData, popTime, true);
        article.contentParams = preparedReportageCtrl.reportageData.contentParams;
        siteController.articleDataList.Add(article);
    }
}
