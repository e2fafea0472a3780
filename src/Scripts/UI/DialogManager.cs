/*
 * Holds the dialog assets for each game situation and turns them into a DialogDataList that is
 * raised on GameManager's startDialogEvent. Each start method calls a private builder that creates
 * a new list, stores it in currentDialogDataList and returns it for the raise. introDialogs, the
 * fake-news lists and chefDialogCharacters are read at the player's redaction index, so each needs
 * an entry for every index in use. The end-of-day builder also judges the daily objective and
 * updates PlayerManager's failure counter.
 */
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/DialogManager", fileName = "DialogManager")]
public class DialogManager : SingletonScriptableObject<DialogManager>
{
    [Header("Params")]
    public List<DialogCharacter> chefDialogCharacters = new List<DialogCharacter>();
    public DialogDataList fisrtDayObjectiveDialog;
    public DialogDataList newDayObjectiveDialog;
    public DialogDataList craftingTipDialog;
    public List<DialogData> introDialogs = new List<DialogData>();
    public DialogData endOfDayDialog;
    public DialogData dailyObjectivesOkDialog;
    public DialogData dailyObjectivesNotOkDialog;
    public DialogData dailyObjectivesFiredDialog;
    public DialogData reputWarningDialog;
    public DialogData reputaGameOverDialog;
    public DialogData alertEndOfDaySoonDialog;
    public DialogData gameCompleteDialog;
    /// <summary>
    /// Seconds GameManagerRuntime waits before both reputation dialogs, the warning as well as the
    /// game over.
    /// </summary>
    public float reputGameOverDelay = 10;
    public List<DialogData> fakeNewsAlertDialogs = new List<DialogData>();
    public float fakeNewsAlertDelay = 10;
    public List<DialogData> fakeNewsNoProbDialogs = new List<DialogData>();
    public float fakeNewsNoProbDelay = 3;

    [Header("State")]
    public DialogDataList currentDialogDataList;

    public void startPlayerIntroDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getPlayerIntroDialog());
    }

    public void startPlayerNewDayDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getPlayerNewDayDialog());
    }

    public void startAlertEndDaySoonDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getPlayerAlertEndDaySoonDialog());
    }

    public void startPlayerEndDayDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getPlayerEndDayDialog());
    }

    public void startPlayerReputGameOverDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getReputGameOverDialog());
    }

    public void startPlayerReputWarningDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getReputWarningDialog());
    }

    /// <summary>
    /// A null slot at the redaction's index means that redaction has no fake-news alert, and no
    /// dialog is raised. The index must still fall inside the list.
    /// </summary>
    public void startFakeNewsAlertDialog()
    {
        if(fakeNewsAlertDialogs[PlayerManager.Instance.playerRedaction.redactionIndex] != null)
        {
            GameManager.Instance.startDialogEvent.Raise(getFakeNewsAlertDialog());
        }
    }

    public void startFakeNewsNoProbDialog()
    {
        if(fakeNewsNoProbDialogs[PlayerManager.Instance.playerRedaction.redactionIndex] != null)
        {
            GameManager.Instance.startDialogEvent.Raise(getFakeNewsNoProbDialog());
        }
    }
    
    public void startCraftingtTipDialog()
    {
        GameManager.Instance.startDialogEvent.Raise(getCraftingTipDialog());
    }

    /// <summary>
    /// Reads by list position, so the characters must be ordered by redaction index.
    /// </summary>
    public DialogCharacter getChefDialogCharacterByRedactionId(int redactionIndex)
    {
        return chefDialogCharacters[redactionIndex];
    }

    private DialogDataList getPlayerIntroDialog()
    {
        currentDialogDataList = CreateInstance<DialogDataList>();
        // The redaction's own intro comes first, followed by the shared first-day objective lines.
        currentDialogDataList.dialogDataList.Add(introDialogs[PlayerManager.Instance.playerRedaction.redactionIndex]);
        currentDialogDataList.dialogDataList.AddRange(fisrtDayObjectiveDialog.dialogDataList);
        return currentDialogDataList;
    }

    private DialogDataList getPlayerNewDayDialog()
    {
        currentDialogDataList = CreateInstance<DialogDataList>();
        currentDialogDataList.dialogDataList.AddRange(newDayObjectiveDialog.dialogDataList);
        return currentDialogDataList;
    }

    private DialogDataList getCraftingTipDialog()
    {
        currentDialogDataList = CreateInstance<DialogDataList>();
        currentDialogDataList.dialogDataList.AddRange(craftingTipDialog.dialogDataList);
        return currentDialogDataList;
    }

    /// <summary>
    /// Building this list changes PlayerManager's failure counter, so it should run once per ended
    /// day. Example: the objective is 5 articles and the player wrote 3 with no earlier failure, so
    /// the list is end-of-day then not-ok, and the counter goes to 1. A second failed day picks the
    /// fired dialog instead.
    /// </summary>
    private DialogDataList getPlayerEndDayDialog()
    {
        currentDialogDataList = CreateInstance<DialogDataList>();
        currentDialogDataList.dialogDataList.Add(endOfDayDialog);

        bool willBeFired = false;

        // did the player did it daily objective ?
        if(PlayerManager.Instance.currentObjectiveData.articleCount.Value >= RedactionManager.Instance.todaysObjectiveData.articleCount.Value)
        {
            currentDialogDataList.dialogDataList.Add(dailyObjectivesOkDialog);
        }
        else
        {
            // The counter is read before it is incremented below, so a failure with the counter at
            // 0 only warns, and one with the counter above 0 fires.
            if(PlayerManager.Instance.dailyObjectiveFailedCount.Value <= 0)
            {
                currentDialogDataList.dialogDataList.Add(dailyObjectivesNotOkDialog);
            }
            else
            {
                willBeFired = true;
                currentDialogDataList.dialogDataList.Add(dailyObjectivesFiredDialog);
            }

            PlayerManager.Instance.dailyObjectiveFailedCount.changeValueBy(1);
        }

        // player win?
        if(DayTimeManager.Instance.currentDay.Value >= DayTimeManager.Instance.maxNumberOfDays && !willBeFired)
        {
            currentDialogDataList.dialogDataList.Add(gameCompleteDialog);
        }

        return currentDialogDataList;
    }

    private DialogDataList getReputGameOverDialog()
    {
        return makeDialogDataListFromDialogData(reputaGameOverDialog);
    }

    private DialogDataList getReputWarningDialog()
    {
        return makeDialogDataListFromDialogData(reputWarningDialog);
    }

    private DialogDataList getPlayerAlertEndDaySoonDialog()
    {
        return makeDialogDataListFromDialogData(alertEndOfDaySoonDialog);
    }

    private DialogDataList getFakeNewsAlertDialog()
    {
        return makeDialogDataListFromDialogData(fakeNewsAlertDialogs[PlayerManager.Instance.playerRedaction.redactionIndex]);
    }

    private DialogDataList getFakeNewsNoProbDialog()
    {
        return makeDialogDataListFromDialogData(fakeNewsNoProbDialogs[PlayerManager.Instance.playerRedaction.redactionIndex]);
    }

    /// <summary>
    /// params wraps the single DialogData that each caller passes into a one-entry list.
    /// </summary>
    private DialogDataList makeDialogDataListFromDialogData(params DialogData[] dialogData)
    {
        currentDialogDataList = CreateInstance<DialogDataList>();
        currentDialogDataList.dialogDataList.AddRange(dialogData);
        return currentDialogDataList;
    }
}
