/*
 * Builds each step's localization key from a base key and the step number, then looks it up.
 */
using TMPro;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/DialogTextSequenceKeys")]
public class DialogTextSequenceKeys : DialogTextSequence
{
    public string dialogKey;
    public int dialogSteps = 1;
    public int stepOffset = 1;

    /// <summary>
    /// Valid steps run from 0 to dialogSteps - 1.
    /// </summary>
    public override bool hasStep(int step)
    {
        return step < dialogSteps;
    }

    /// <summary>
    /// The key is dialogKey, an underscore, then step plus stepOffset. For example, base "intro" at
    /// step 0 with the default offset 1 gives "intro_1".
    /// </summary>
    private string getDialogStepKey(int step){
        return dialogKey + "_" + (step + stepOffset);
    }

    public override string getLocalizedDialogStep(int step)
    {
        return VerticalSys.Localization.Localization.Get(getDialogStepKey(step));
    }
}
