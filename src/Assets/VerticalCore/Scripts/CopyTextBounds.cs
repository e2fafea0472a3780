/*
 * Sizes and places its RectTransform to cover the drawn characters of refText, measured after a
 * forced mesh update.
 */
using UnityEngine;

public class CopyTextBounds : MonoBehaviour
{
    public TMPro.TextMeshProUGUI refText;

    RectTransform thisRect;
    float maxX, minY, sizeX, sizeY;

    void Awake()
    {
        thisRect = GetComponent<RectTransform>();
    }

    void Update()
    {
    }

    public void updateSize()
    {
        refText.ForceMeshUpdate();

        maxX = 0;
        minY = float.PositiveInfinity;

        // Expects refText to have at least one line. Spaces (32) and line feeds (10) are skipped
        // so they do not stretch the box.
        int lastCharIndex = refText.textInfo.lineInfo[refText.textInfo.lineCount - 1].lastCharacterIndex;
        for (int i = 0; i <= lastCharIndex; i++)
        {
            var info = refText.textInfo.characterInfo[i];
            if (info.character != 32 && info.character != 10)
            {
                maxX = Mathf.Max(maxX, info.bottomRight.x);
                minY = Mathf.Min(minY, info.bottomRight.y);
            }
        }

        // Margins are TMP's left and top: maxX 210 with left margin 10 gives width 200, and minY
        // -60 with top margin 10 gives sizeY -50, set as height 50.
        sizeX = maxX - refText.margin.x;
        sizeY = minY + refText.margin.y;
        thisRect.sizeDelta = new Vector2(sizeX, -sizeY);
        thisRect.anchoredPosition = new Vector2(refText.margin.x, -refText.margin.y);
    }
}
