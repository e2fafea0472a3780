/*
 * Holds the reference to the text asset that contains the game's credits.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/CreditsManager", fileName = "CreditsManager")]
public class CreditsManager : SingletonScriptableObject<CreditsManager>
{
    [Header("References")]
    public TextAsset creditsFile;
}
