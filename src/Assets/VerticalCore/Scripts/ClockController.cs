/*
 * Displays the day time, counted in minutes, as an HH:mm clock, updated on every change of
 * currentDayTime.
 */
using UnityEngine;
using UnityEngine.Events;
using VerticalSys;

public class ClockController : MonoBehaviour
{
    [Header("Refs")]
    public TMPro.TextMeshProUGUI clockText;

    void Start()
    {
        DayTimeManager.Instance.currentDayTime.register(onCurrentDayTimeChanged);
        onCurrentDayTimeChanged(DayTimeManager.Instance.currentDayTime.Value);
    }

    void OnDestroy()
    {
        DayTimeManager.Instance.currentDayTime.unregister(onCurrentDayTimeChanged);
    }

    void onCurrentDayTimeChanged(float val)
    {
        clockText.text = minutesToFormatedHour(Mathf.FloorToInt(val));
    }

    public string minutesToFormatedHour(int minutes)
    {
        // Fractions are floored first, so 754 minutes shows 12:34; TimeSpan.Hours wraps at 24, so
        // 1500 shows 01:00.
        System.TimeSpan t = System.TimeSpan.FromMinutes(minutes);

        return string.Format("{0:00}:{1:00}", t.Hours, t.Minutes);
    }
}
