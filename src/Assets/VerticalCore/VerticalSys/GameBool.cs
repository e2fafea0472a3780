/*
 * A bool game variable asset, with no clamping, creatable from the menu.
 */
using UnityEngine;

namespace VerticalSys
{
    [CreateAssetMenu(menuName = "VerticalSys/GameBool")]
    public class GameBool : GameVariable<bool> { }
}
