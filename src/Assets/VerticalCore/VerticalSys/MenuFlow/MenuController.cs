/*
 * Shows each panel only while its menu id is on the menu tree's current path, refreshing at Awake
 * and on each menu change.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VerticalSys.MenuFlow
{
    public class MenuController : MonoBehaviour
    {
        public MenuTree menuTree;
        public List<MenuId> menuIds = new List<MenuId>();
        public List<GameObject> panels = new List<GameObject>();

        void Awake()
        {
            menuTree.menuChanged += refresh;
            refresh();
        }

        void OnDestroy()
        {
            menuTree.menuChanged -= refresh;
        }

        void refresh()
        {
            for (int i = 0; i < panels.Count; i++)
            {
                // panels and menuIds are paired by index.
                panels[i].SetActive(menuTree.isShown(menuIds[i]));
            }
        }
    }
}
