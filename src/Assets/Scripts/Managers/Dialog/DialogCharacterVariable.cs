/*
 * Holds one DialogCharacter; dialogs reach their speaker through this asset.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/DialogCharacterVariable")]
public class DialogCharacterVariable : ScriptableObject
{
    public DialogCharacter dialogCharacter;
}
