/*
 * Text sequence with one step per localized object in dialogVars, in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;
using VerticalSys.Localization;


[CreateAssetMenu(menuName = "Scriptables/Data/DialogTextSequenceVars")]
public class DialogTextSequenceVars : DialogTextSequence
{
    public List<LocalizedScriptableObject> dialogVars = new List<LocalizedScriptableObject>();

    public override bool hasStep(int step)
    {
        return step < dialogVars.Count;
    }

    /// <summary>
    /// Callers must check hasStep first, because a step outside the list throws.
    /// </summary>
    public override string getLocalizedDialogStep(int step)
    {
        return dialogVars[step].getLocalizedString();
    }
}
