/*
 * One dialog entry: a speaker, a text sequence, a mood, and an event that DialogUI invokes when
 * the entry finishes or is skipped.
 */
using UnityEngine;
using UnityEngine.Events;
using VerticalSys;


[CreateAssetMenu(menuName = "Scriptables/Data/DialogData")]
public class DialogData : ScriptableObject
{
    public DialogCharacterVariable dialogCharacter;
    public DialogTextSequence dialogTextSequence;
    public DialogMoodType dialogMood;
    public UnityEvent onComplete;

    /// <summary>
    /// The mood selects the sprite index (Happy 0, Mad 1, Neutral 2), so charImage needs at least
    /// three sprites. Any other value falls back to index 2.
    /// </summary>
    public Sprite getDialogCharSprite()
    {
        switch (dialogMood) {
            case DialogMoodType.Happy:
                return dialogCharacter.dialogCharacter.charImage[0];
            case DialogMoodType.Mad:
                return dialogCharacter.dialogCharacter.charImage[1];
            case DialogMoodType.Neutral:
                return dialogCharacter.dialogCharacter.charImage[2];
        }
        return dialogCharacter.dialogCharacter.charImage[2];
    }

    public enum DialogMoodType { 
        Happy,
        Mad,
        Neutral
    }
}
