/*
 * Base for dialog text; DialogUI checks hasStep with a zero-based step before fetching that step's
 * text.
 */
using UnityEngine;

public abstract class DialogTextSequence : ScriptableObject
{
    public abstract bool hasStep(int step);
    public abstract string getLocalizedDialogStep(int step);
}
