/*
 * Lays out a ContentData's words in lines under wordsRoot. Each paragraph starts a new line, and
 * words wrap when the running width would reach layoutWidth. A forced layout rebuild then sizes
 * and stacks the lines, after which the layout components are switched off and every line
 * positions its own words. Full lines are justified, and a paragraph's last line is packed from
 * the left. wordControllers keeps words in creation order for getWordAtIndex, and contentLines
 * drives getAllWords and the positioning pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContentController : MonoBehaviour
{
    [Header("References")]
    public GameObject wordsRoot;
    public GameObject contentResizer;
    public GameObject wordsRootResizer;

    [Header("Prefabs")]
    public ContentLineController contentLinePrefab;
    public WordController wordPrefab;

    [Header("Computed vars")]
    float layoutWidth;
    float wordSpacing;
    ContentLineController currentContentLine;
    float currentContentWidth;

    List<ContentLineController> contentLines = new List<ContentLineController>();

    List<WordController> wordControllers = new List<WordController>();

    [ContextMenu("clearDisplay")]
    public void clearDisplay()
    {
        // Runs backwards because DestroyImmediate removes each child at once and shifts later
        // indices; the ContextMenu lets it run from the Inspector.
        for (int i = wordsRoot.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(wordsRoot.transform.GetChild(i).gameObject);
        }
    }

    public WordController getWordAtIndex(int index)
    {
        // The index follows creation order across all paragraphs; indices past the end give null.
        if (index < wordControllers.Count)
        {
            return wordControllers[index];
        }
        return null;
    }

    public void init(ContentData contentData)
    {
        // Null content returns early and leaves the current display in place.
        if (contentData == null) return;

        clearDisplay();
        contentLines.Clear();
        wordControllers.Clear();

        currentContentLine = null;

        RectTransform wordsRootRect = wordsRoot.GetComponent<RectTransform>();
        // The second offset is subtracted negated, so it is added: width 800, offsetMax.x -10,
        // offsetMin.x 10 and padding 5 + 5 give 800 + 10 + 10 - 10 = 810.
        layoutWidth = wordsRootRect.rect.width
            - wordsRootRect.offsetMax.x
            - -wordsRootRect.offsetMin.x
            - contentLinePrefab.padding.right
            - contentLinePrefab.padding.left;
        wordSpacing = contentLinePrefab.spacing;

        foreach (var paragraph in contentData.contentParagraphs)
        {
            currentContentLine = getNewContentLine();
            currentContentWidth = 0;
            foreach (var sentence in paragraph.paragraphSentences)
            {
                for (int k = 0; k < sentence.sentenceWords.Count; k++)
                {
                    WordController newWord = Instantiate(wordPrefab);
                    newWord.wordData = sentence.sentenceWords[k];
                    newWord.configureWordController();

                    // The running width includes spacing after each word: with layoutWidth 300 and
                    // spacing 10, words of 120 and 120 fit (130 + 120 = 250), and then a word of
                    // 100 meets 380 + 100 ≥ 300 and starts a new line.
                    if (currentContentWidth + newWord.getWidth() >= layoutWidth)
                    {
                        currentContentLine = getNewContentLine();
                        currentContentWidth = 0;
                    }

                    newWord.transform.SetParent(currentContentLine.transform, false);
                    currentContentLine.addWord(newWord);
                    wordControllers.Add(newWord);

                    currentContentWidth += newWord.getWidth() + wordSpacing;
                }
            }
            // Marks the paragraph's final line so it is packed, not justified. The line created
            // next is never filled, because the next paragraph starts its own, so every paragraph
            // is followed by an empty line.
            currentContentLine.isLastLine = true;
            currentContentLine = getNewContentLine();
        }

        // The layout group and size fitter are on only for this one forced rebuild. Switching them
        // off again keeps them from overriding the anchored positions set below.
        setWordsLayoutComponentsEnable(true);
        LayoutRebuilder.ForceRebuildLayoutImmediate(wordsRootRect);
        setWordsLayoutComponentsEnable(false);

        doAllUpdateRectTransform();

        foreach (ContentLineController contentLine in contentLines)
        {
            foreach (WordController wordController in contentLine.getWords())
            {
                wordController.deactivateLayoutElements();
            }

            // Lines not marked last are justified across the line width; last lines use the
            // prefab's fixed spacing.
            if (!contentLine.isLastLine)
                contentLine.distributeWords();
            else
                contentLine.spaceWords();
        }
    }

    public List<WordController> getAllWords()
    {
        List<WordController> list = new List<WordController>();
        foreach (ContentLineController line in contentLines)
        {
            list.AddRange(line.getWords());
        }
        return list;
    }

    public void doAllUpdateRectTransform()
    {
        // DontRequireReceiver stops SendMessage from logging an error when nothing on the resizer
        // defines doUpdateRectTransform.
        wordsRootResizer.SendMessage("doUpdateRectTransform", SendMessageOptions.DontRequireReceiver);
        contentResizer.SendMessage("doUpdateRectTransform", SendMessageOptions.DontRequireReceiver);
    }

    public void setWordsLayoutComponentsEnable(bool b)
    {
        wordsRoot.GetComponent<VerticalLayoutGroup>().enabled = b;
        wordsRoot.GetComponent<ContentSizeFitter>().enabled = b;
    }

    public ContentLineController getNewContentLine()
    {
        // Every line is parented under wordsRoot without keeping world position and is recorded in
        // contentLines.
        ContentLineController cl = Instantiate(contentLinePrefab);
        cl.transform.SetParent(wordsRoot.transform, false);
        contentLines.Add(cl);

        return cl;
    }
}
