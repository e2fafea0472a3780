/*
 * A menu node asset; parent links between nodes form the menu tree.
 */
using UnityEngine;

namespace VerticalSys.MenuFlow
{
    [CreateAssetMenu(menuName = "VerticalSys/MenuId")]
    public class MenuId : ScriptableObject
    {
        public MenuId parent;
    }
}
