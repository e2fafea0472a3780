/*
 * Shows a bonus line whose reward is today's reward times the current objective, recomputed
 * whenever either of those GameInts changes.
 */
using UnityEngine;
using UnityEngine.Events;
using VerticalSys;

public class BonusUILineController : MonoBehaviour
{
    [Header("Refs")]
    public GameObject rootActive;
    public TMPro.TextMeshProUGUI currentObjectiveText;
    public TMPro.TextMeshProUGUI pointsText;
    public GameInt currentObjectiveValue;
    public GameInt todayRewardValue;
    public GameInt currentRewardValue;

    void Start()
    {
        currentObjectiveValue.register(refreshDisplay);
        todayRewardValue.register(refreshDisplay);
        refreshDisplay();
    }

    void OnDestroy()
    {
        currentObjectiveValue.unregister(refreshDisplay);
        todayRewardValue.unregister(refreshDisplay);
    }

    public void refreshDisplay()
    {
        // The product is written back to currentRewardValue, which this class does not listen to;
        // a reward of 5 with objective 3 shows "+15" and "x 3".
        currentRewardValue.Value = todayRewardValue.Value * currentObjectiveValue.Value;
        pointsText.text = "+" + currentRewardValue.Value;
        currentObjectiveText.text = "x " + currentObjectiveValue.Value.ToString();
        // Only a positive reward uses the plus material; zero or less uses the empty one.
        if (currentRewardValue.Value > 0)
        {
            pointsText.fontMaterial = WordManager.Instance.scorePlusMat;
        } else
        {
            pointsText.fontMaterial = WordManager.Instance.scoreEmptyMat;
        }
    }
}
