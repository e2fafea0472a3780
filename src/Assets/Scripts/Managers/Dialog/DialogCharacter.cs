/*
 * Speaker definition: a localization key for the name, a name color, and sprites that DialogData
 * picks by mood index.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/DialogCharacter")]
public class DialogCharacter : ScriptableObject
{
    public string charNameKey;
    public Color charColor;
    public List<Sprite> charImage = new List<Sprite>();
}
