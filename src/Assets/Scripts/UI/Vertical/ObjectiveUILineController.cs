/*
 * Shows one objective line as the current value against today's target, plus a reward label, and
 * tracks whether the target is met. Changes to either objective value call refreshDisplay, which
 * runs checkComplete before it styles the points text and the check mark. Only the transitions
 * between incomplete and complete grant or reset the current reward and fire onComplete or
 * onUncomplete. The player manager's reset event clears both flags, so the next refresh can fire
 * onComplete again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using VerticalSys;
using TMPro;
using VerticalSys.Localization;

public class ObjectiveUILineController : MonoBehaviour
{
	[Header("Refs")]
	public GameObject rootActive;
	public Image checkMark;
	public TextMeshProUGUI currentObjectiveText;
	public TextMeshProUGUI todaysObjectiveText;
	public TextMeshProUGUI pointsText;

	public GameInt todaysObjectiveValue;
	public GameInt currentObjectiveValue;
	public GameInt todayRewardValue;
	public GameInt currentRewardValue;

	public UnityEvent onComplete;
	public UnityEvent onUncomplete;

	/// <summary>
	/// complete holds the state from the latest checkComplete and wasComplete holds the one before
	/// it, so that transitions can be detected.
	/// </summary>
	bool complete;
	bool wasComplete;

	void Start()
	{
        todaysObjectiveValue.register(refreshDisplay);
        currentObjectiveValue.register(refreshDisplay);
        PlayerManager.Instance.resetObjectivesEvent.register(reset);

        // The flags are cleared before the first refresh, so a line that already starts at or
        // above its target fires onComplete and grants the reward at once.
        reset();
        refreshDisplay();
	}

    void OnDestroy()
    {
        todaysObjectiveValue.unregister(refreshDisplay);
        currentObjectiveValue.unregister(refreshDisplay);
        PlayerManager.Instance.resetObjectivesEvent.unregister(reset);
    }

    public void reset()
    {
        wasComplete = false;
        complete = false;
    }

	public void refreshDisplay()
	{
		todaysObjectiveText.text = "/ " + todaysObjectiveValue.Value;
        pointsText.text = "+" + todayRewardValue.Value;
		currentObjectiveText.text = currentObjectiveValue.Value.ToString();

        // This must run before the isComplete checks below, or the material and check mark would
        // show the state from the previous values.
        checkComplete();

        if (isComplete())
        {
            pointsText.fontMaterial = WordManager.Instance.scorePlusMat;
        }
        else
        {
            pointsText.fontMaterial = WordManager.Instance.scoreEmptyMat;
        }

        checkMark.enabled = isComplete();
	}

    public bool isComplete()
    {
        return complete;
    }

    void checkComplete()
    {
        // Reaching the target exactly counts: current 3 against today's 3 is complete.
        complete = (currentObjectiveValue.Value >= todaysObjectiveValue.Value);

        if (wasComplete &&
            !complete)
        {
            currentRewardValue.reset();
            onUncomplete.Invoke();
        }
        if (!wasComplete &&
            complete)
        {
            currentRewardValue.Value = todayRewardValue.Value;
            onComplete.Invoke();
        }

        // Storing the state here means that repeated refreshes with unchanged values fire nothing.
        wasComplete = complete;
    }
}
