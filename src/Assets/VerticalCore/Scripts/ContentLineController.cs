/*
 * Holds one line of words and places them by anchored x. The line is either justified, so the last
 * word ends at the right padding, or packed from the left with fixed spacing; other y values are
 * left as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContentLineController : MonoBehaviour
{
    [Header("Parameters")]
    public RectOffset padding;
    public float spacing;
    public bool isLastLine = false;

    [Header("Computed")]
    List<WordController> words = new List<WordController>();
    RectTransform thisRect;
    HighlightableRect highlightableRect;

    void Awake()
    {
        thisRect = GetComponent<RectTransform>();

        highlightableRect = GetComponent<HighlightableRect>();
    }

    public void distributeWords()
    {
        float totalWidth = 0;
        foreach (WordController word in words)
        {
            totalWidth += word.rectTransform.rect.width;
        }
        float spacing = (thisRect.rect.width - padding.left - padding.right - (totalWidth)) / (words.Count - 1);
        float posX = padding.left;
        foreach (WordController word in words)
        {
            word.rectTransform.anchoredPosition = new Vector2(posX, word.rectTransform.anchoredPosition.y);
            posX += word.rectTransform.rect.width + spacing;
        }
    }

    public void spaceWords()
    {
        float posX = padding.left;
        foreach (WordController word in words)
        {
            word.rectTransform.anchoredPosition = new Vector2(posX, word.rectTransform.anchoredPosition.y);
            posX += word.rectTransform.rect.width + spacing;
        }
    }

    public void addWord(WordController word)
    {
        words.Add(word);
        // Each word's HighlightableElement is also registered with a HighlightableRect on this
        // line, when one is present.
        if (highlightableRect != null)
        {
            highlightableRect.addHighlightableElement(word.GetComponent<HighlightableElement>());
        }
    }

    public List<WordController> getWords()
    {
        // Returns the live list, not a copy.
        return words;
    }
}
