/*
 * Drives the day loop from a scene object: enabling it resets the GameManager, PlayerManager,
 * DayTimeManager and TutorialManager singletons and, one second later, raises the prepare-new-day
 * event. Start subscribes handlers to nine day and player events, OnDestroy removes the same nine,
 * and Update advances game time each frame. Preparing a day resets the subject, site and player
 * managers before calling DayTimeManager.prepareNewDay. The other handlers mostly open dialogs
 * through DialogManager, some of them after a delay.
 */
using UnityEngine;
using VerticalSys;

public class GameManagerRuntime : MonoBehaviour
{
    private void OnEnable()
    {
        initGame();

        // The one-second Invoke lets Start run first, so onPrepareNewDay is already registered
        // when the event is raised. Raising it directly here would reach none of this object's
        // handlers.
        Invoke("raisePrepareEvent", 1);
    }

    void raisePrepareEvent()
    {
        DayTimeManager.Instance.prepareNewDayEvent.Raise();
    }

    void Start()
    {
        DayTimeManager.Instance.startNewDayEvent.register(onStartNewDay);
        DayTimeManager.Instance.prepareNewDayEvent.register(onPrepareNewDay);
        DayTimeManager.Instance.dayEndedEvent.register(onDayEnded);
        DayTimeManager.Instance.newDayAnimationCompleteEvent.register(onNewDayAnimComplete);
        DayTimeManager.Instance.alertEndDaySoonEvent.register(onAlertEndDaySoon);

        PlayerManager.Instance.reputIsGameOverEvent.register(onReputIsGameOver);
        PlayerManager.Instance.reputIsLowEvent.register(onReputIsLow);
        PlayerManager.Instance.fakeNewsAlertEvent.register(onFakeNewsAlert);
        PlayerManager.Instance.fakeNewsNoProbEvent.register(onFakeNewsNoProb);
    }

    /// <summary>
    /// Mirrors the nine registrations in Start one for one, so any handler added there needs its
    /// matching unregister here.
    /// </summary>
    void OnDestroy()
    {
        DayTimeManager.Instance.startNewDayEvent.unregister(onStartNewDay);
        DayTimeManager.Instance.prepareNewDayEvent.unregister(onPrepareNewDay);
        DayTimeManager.Instance.dayEndedEvent.unregister(onDayEnded);
        DayTimeManager.Instance.newDayAnimationCompleteEvent.unregister(onNewDayAnimComplete);
        DayTimeManager.Instance.alertEndDaySoonEvent.unregister(onAlertEndDaySoon);

        PlayerManager.Instance.reputIsGameOverEvent.unregister(onReputIsGameOver);
        PlayerManager.Instance.reputIsLowEvent.unregister(onReputIsLow);
        PlayerManager.Instance.fakeNewsAlertEvent.unregister(onFakeNewsAlert);
        PlayerManager.Instance.fakeNewsNoProbEvent.unregister(onFakeNewsNoProb);
    }

    private void Update()
    {
        DayTimeManager.Instance.doPassTime();        
    }

    private void initGame()
    {
        GameManager.Instance.init();
        PlayerManager.Instance.init();
        DayTimeManager.Instance.init();
        TutorialManager.Instance.init();
    }

    private void resetGameForNewDay()
    {
        // Runs on every prepare-new-day event, including the first one raised from OnEnable.
        SubjectManager.Instance.reset();
        SiteManager.Instance.init();
        PlayerManager.Instance.reset();      

        DayTimeManager.Instance.prepareNewDay();
    }

    /// <summary>
    /// Day 1 opens the intro dialog, and every later day opens the new-day objective dialog.
    /// </summary>
    public void onNewDayAnimComplete()
    {
        if(DayTimeManager.Instance.currentDay.Value == 1)
        {
            DialogManager.Instance.startPlayerIntroDialog();
        }
        else
        {
            DialogManager.Instance.startPlayerNewDayDialog();
        }
    }

    /// <summary>
    /// A time scale of 0 also freezes the pending Invoke calls for the delayed dialogs until the
    /// game is unpaused.
    /// </summary>
    public void pauseGame(bool pause)
    {
        if(pause)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void onAlertEndDaySoon()
    {
        DialogManager.Instance.startAlertEndDaySoonDialog();
    }

    public void onDayEnded()
    {
        DialogManager.Instance.startPlayerEndDayDialog();
    }

    public void onReputIsLow()
    {
        // Invoke finds its target by the name string, so renaming the delayed methods breaks these
        // calls without a compile error. The warning reuses the game-over delay.
        Invoke("startPlayerReputWarningDialogDelayed", DialogManager.Instance.reputGameOverDelay);
    }

    private void startPlayerReputWarningDialogDelayed()
    {
        DialogManager.Instance.startPlayerReputWarningDialog();
    }

    public void onReputIsGameOver()
    {
        Invoke("startPlayerReputGameOverDialogDelayed", DialogManager.Instance.reputGameOverDelay);
    }

    private void startFakeNewsAlertDelayed()
    {
        DialogManager.Instance.startFakeNewsAlertDialog();
    }

    public void onFakeNewsAlert()
    {
        Invoke("startFakeNewsAlertDelayed", DialogManager.Instance.fakeNewsAlertDelay);
    }

    private void startFakeNewsNoProbDelayed()
    {
        DialogManager.Instance.startFakeNewsNoProbDialog();
    }

    public void onFakeNewsNoProb()
    {
        Invoke("startFakeNewsNoProbDelayed", DialogManager.Instance.fakeNewsNoProbDelay);
    }

    private void startPlayerReputGameOverDialogDelayed()
    {
        DialogManager.Instance.startPlayerReputGameOverDialog();
    }

    public void onStartNewDay()
    {
        DayTimeManager.Instance.newDayStarted();
    }

    public void onPrepareNewDay()
    {
        resetGameForNewDay();
    }
}
