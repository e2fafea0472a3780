/*
 * Describes one tutorial page and asks TutorialManager to show it, only on the first request.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/TutoId")]
public class TutoId : ScriptableObject
{
    public bool isDone;

    [Header("Content")]
    public string titleKey;
    public string textKey;
    public Sprite image;

    public void requestShowTuto()
    {
        if (!isDone)
        {
            // The flag is set before raising, so a repeat request made during the event does
            // nothing.
            isDone = true;
            TutorialManager.Instance.showTuto.Value = true;
            TutorialManager.Instance.promptTutorialEvent.Raise(this);
        }
    }
}
