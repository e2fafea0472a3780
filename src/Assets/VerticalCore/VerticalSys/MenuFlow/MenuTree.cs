/*
 * Tracks the current menu among MenuId assets and keeps a history stack, so Undo returns to
 * earlier menus; every change fires menuChanged. A menu counts as shown when it is the current
 * menu or one of its ancestors through parent links.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VerticalSys.MenuFlow
{
    [CreateAssetMenu(menuName = "VerticalSys/MenuTree")]
    public class MenuTree : ScriptableObject
    {
        public MenuId root;
        public List<MenuId> menus = new List<MenuId>();

        [NonSerialized] public MenuId current;
        public event Action menuChanged;

        readonly Stack<MenuId> history = new Stack<MenuId>();

        void OnEnable()
        {
            current = root;
            history.Clear();
        }

        public void GoTo(MenuId menuId)
        {
            history.Push(current);
            current = menuId;
            menuChanged?.Invoke();
        }

        public void GoToRoot()
        {
            history.Clear();
            current = root;
            menuChanged?.Invoke();
        }

        public void GoToNextSibling()
        {
            // Siblings are the menus that share the current menu's parent, kept in their order in
            // menus; at the last sibling nothing happens. Moving on pushes history, so Undo steps
            // back.
            List<MenuId> siblings = menus.FindAll(m => m.parent == current.parent);
            int index = siblings.IndexOf(current);
            if (index >= 0 && index + 1 < siblings.Count)
            {
                GoTo(siblings[index + 1]);
            }
        }

        public void Undo()
        {
            if (history.Count > 0)
            {
                current = history.Pop();
                menuChanged?.Invoke();
            }
        }

        public bool isShown(MenuId menuId)
        {
            for (MenuId m = current; m != null; m = m.parent)
            {
                if (m == menuId) return true;
            }
            return false;
        }
    }
}
