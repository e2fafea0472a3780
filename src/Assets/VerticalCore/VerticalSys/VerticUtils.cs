/*
 * Small helpers for signed number labels, random lowercase strings and clearing a Transform's
 * children.
 */
using UnityEngine;

namespace VerticalSys
{
    public static class VerticUtils
    {
        public static string plusOrMinusStringValue(int value)
        {
            // 5 gives "+5" and 0 gives "+0"; -3 gives "-3", with the sign taken from the number
            // itself.
            return (value >= 0 ? "+" : "") + value;
        }

        public static string getRandomString(int length)
        {
            string s = "";
            for (int i = 0; i < length; i++)
            {
                s += LetterUtils.getRandomLetter();
            }
            return s;
        }

        public static void destroyChildren(Transform root, int keep)
        {
            // Keeps the first keep children. Object.Destroy is deferred to the end of the frame,
            // so childCount stays the same during the loop.
            for (int i = root.childCount - 1; i >= keep; i--)
            {
                Object.Destroy(root.GetChild(i).gameObject);
            }
        }
    }
}
