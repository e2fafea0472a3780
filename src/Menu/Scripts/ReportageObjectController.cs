/*
 * Drives one reportage card. It shows the title, duration, required reputation rank and word
 * evaluations, lets the player order the reportage, and then tracks its progress against the
 * in-game day time until it finishes. prepareCommand hands the card to the CommandController, and
 * startReportage records the subject and start time and then redraws. Update recomputes progress
 * every frame, and reaching full completion resets the card through completeReportage. Title and
 * rank texts are rebuilt on a language change by a listener added in Start and removed in
 * OnDestroy.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;

public class ReportageObjectController : MonoBehaviour
{

    public TextMeshProUGUI titleText;
    public TextMeshProUGUI timeRequiredText;
    public TextMeshProUGUI reputationRequiredText;
    public ValueControlledColor reputControlledColor;
    public ValeurEvalController techWordsEval;
    public ValeurEvalController buzzWordsEval;
    public ValeurEvalController excluWordsEval;
    public Button commandButton;
    public GameObject waitingObject;
    public GameObject lockedObject;
    public Image bgImage;
    public Image fillImage;
    
    [Header("Injected")]
    public ReportageData reportageData;
    public CommandController commandController;

    /// <summary>
    /// Day time at which the reportage began; progress is measured from this point.
    /// </summary>
    private float startedTime = 0;
    private bool started = false;
    /// <summary>
    /// Completion from the previous frame, kept so that completion triggers only on the frame it
    /// first reaches 1.
    /// </summary>
    private float lastCompletion = 0;

    public SubjectData subjectData;

    void Start()
    {
        LocalizationManager.Instance.changedLangEvent.register(onChangedLang);
    }

    void Update()
    {
        computeProgression();
    }

    void OnDestroy()
    {
        LocalizationManager.Instance.changedLangEvent.unregister(onChangedLang);
    }

    public void refresh()
    {
        // The scaled duration is truncated to whole minutes, so 90 shows as "1H30" and 45 as "45
        // min".
        int requiredTimeInt = (int)(reportageData.requiredTime * ReportageManager.Instance.reportageTimeScale);
        if(requiredTimeInt >= 60)
        {
            timeRequiredText.text = minutesToFormatedHour(requiredTimeInt);
        }
        else
        {
            timeRequiredText.text = minutesToFormatedMinutes(requiredTimeInt);
        }
        

        onChangedLang();

        reputControlledColor.rangeValue = new Vector2(PlayerManager.Instance.reputation.minClampValue, PlayerManager.Instance.reputation.maxClampValue);
        // The colour reflects the reputation needed for the required level, not the player's own
        // reputation.
        reputControlledColor.refreshColor(PlayerManager.Instance.requiredReputForLvl(reportageData.requiredReputLvl));

        techWordsEval.gameObject.SetActive(reportageData.techWordsEval > 0);
        techWordsEval.setValue(reportageData.techWordsEval);
        buzzWordsEval.gameObject.SetActive(reportageData.buzzWordsEval > 0);
        buzzWordsEval.setValue(reportageData.buzzWordsEval);
        excluWordsEval.gameObject.SetActive(reportageData.excluWordsEval > 0);
        excluWordsEval.setValue(reportageData.excluWordsEval);

        computeProgression();

        // While the reportage runs, the order button is hidden and the waiting marker is shown.
        // Ordering also needs at least one command point, and the lock overlay appears when the
        // required reputation level is above the player's.
        commandButton.gameObject.SetActive(!started);
        commandButton.interactable = PlayerManager.Instance.commandPoints.Value > 0;
        waitingObject.SetActive(started);
        lockedObject.SetActive(reportageData.requiredReputLvl > PlayerManager.Instance.getPlayerReputLevel());
    }

    public string minutesToFormatedHour(int minutes)
    {
        TimeSpan t = TimeSpan.FromMinutes(minutes);
        return string.Format("{0:#}H{1:00}", t.Hours, t.Minutes);
    }
    
    public string minutesToFormatedMinutes(int minutes)
    {
        return string.Format("{0:##} min", minutes);
    }

    public void prepareCommand()
    {
        commandController.prepareCommand(this);
    }

    public void startReportage(SubjectData subjectData)
    {
        this.subjectData = subjectData;
        startedTime = DayTimeManager.Instance.currentDayTime.Value;
        // started is set before refresh so that its computeProgression resets lastCompletion to
        // near 0, which lets a repeated run complete again.
        started = true;
        refresh();
    }

    private void computeProgression()
    {
        if(started)
        {
            // Elapsed day time is divided by the scaled duration, so both must share a unit; a
            // start at 100 with a scaled duration of 30 gives 0.5 at day time 115.
            float completion = (DayTimeManager.Instance.currentDayTime.Value - startedTime) / (reportageData.requiredTime * ReportageManager.Instance.reportageTimeScale);
            fillImage.fillAmount = completion;
            if(completion >= 1 && lastCompletion < 1)
            {
                completeReportage();
            }
            lastCompletion = completion;
        }
        else
        {
            fillImage.fillAmount = 0;
        }
    }

    private void completeReportage()
    {
        started = false;
        refresh();
    }

    private void onChangedLang()
    {
        titleText.text = Localization.Get(reportageData.name);
        reputationRequiredText.text = Localization.Get("Rank_Reput_" + reportageData.requiredReputLvl);
    }
}
