/*
 * Generates random text content as a tree of paragraphs, sentences and words, drawing each level's
 * count from the distributions in a ContentParams. While building, it keeps one CaracteristicsData
 * each for the current paragraph, sentence and word in fields. setWordCaracteristics merges those
 * three sets into each word, so it relies on generateContent having set them. A total word cap
 * cuts generation short across all levels.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/ContentManager")]
public class ContentManager : SingletonScriptableObject<ContentManager>
{
    // Default and craft empty content params
    public ContentParams defaultContentParams;
    public ContentParams craftEmptyContentParams;

    // Temporary caracteristics datas
    CaracteristicsData currentParagraphCaracData;
    CaracteristicsData currentSentenceCaracData;
    CaracteristicsData currentWordCaracData;


    public ContentData generateDefaultContent()
    {
        return generateContent(defaultContentParams);
    }

    public ContentData generateCraftEmptyContent(int maxWords = 10000)
    {
        return generateContent(craftEmptyContentParams, maxWords);
    }

    /// <summary>
    /// The cap counts words over the whole content: with maxWords 10 and sentences of 6 words, the
    /// first sentence gets 6, the second gets 4, and no further sentence or paragraph is started.
    /// </summary>
    public ContentData generateContent(ContentParams contentParams, int maxWords = 10000)
    {
        int wordCounter = 0;
        ContentData contentTmp = ScriptableObject.CreateInstance<ContentData>();

        int paragraphCount = RandomUtils.getRandomValueFromRepartition(contentParams.paragraphParams.repartition, contentParams.paragraphParams.curveMinMax);

        for (int n = 0; n < paragraphCount && wordCounter < maxWords; n++)
        {
            ParagraphData currentParagraph = generateParagraph();
            currentParagraph.parent = contentTmp;

            // A fresh set of flags for each paragraph; it stays in the field while all of that
            // paragraph's sentences and words are built.
            currentParagraphCaracData = ScriptableObject.CreateInstance<CaracteristicsData>();
            currentParagraphCaracData.assignBoolValues(contentParams.paragraphParams.caracteristicsParams);

            int sentenceCount = RandomUtils.getRandomValueFromRepartition(contentParams.sentenceParams.repartition, contentParams.sentenceParams.curveMinMax);

            for (int i = 0; i < sentenceCount && wordCounter < maxWords; i++)
            {
                SentenceData currentSentence = generateSentence();
                currentSentence.parent = currentParagraph;

                currentSentenceCaracData = ScriptableObject.CreateInstance<CaracteristicsData>();
                currentSentenceCaracData.assignBoolValues(contentParams.sentenceParams.caracteristicsParams);

                int wordCount = RandomUtils.getRandomValueFromRepartition(contentParams.wordParams.repartition, contentParams.wordParams.curveMinMax);

                // wordCounter grows with each word, and every enclosing loop also checks it, so
                // generation stops at all levels once the cap is reached.
                for (int j = 0; j < wordCount && wordCounter < maxWords; j++, wordCounter++)
                {
                    WordData currentWord = WordManager.Instance.generateWord(contentParams.wordParams);
                    currentWord.parent = currentSentence;

                    currentWordCaracData = ScriptableObject.CreateInstance<CaracteristicsData>();
                    currentWordCaracData.assignBoolValues(contentParams.wordParams.caracteristicsParams);

                    setWordCaracteristics(currentWord);

                    currentSentence.sentenceWords.Add(currentWord);
                }

                currentParagraph.paragraphSentences.Add(currentSentence);
            }

            contentTmp.contentParagraphs.Add(currentParagraph);
        }

        return contentTmp;
    }

    /// <summary>
    /// Each flag becomes true when the paragraph, sentence or word level has it. Flags are only
    /// ever set, never cleared, so a word that already has a flag keeps it.
    /// </summary>
    public void setWordCaracteristics(WordData wordData)
    {
        if (currentParagraphCaracData.isTech || currentSentenceCaracData.isTech || currentWordCaracData.isTech)
        {
            wordData.isTech = true;
        }
        if (currentParagraphCaracData.isBuzz || currentSentenceCaracData.isBuzz || currentWordCaracData.isBuzz)
        {
            wordData.isBuzz = true;
        }

        if (currentParagraphCaracData.isExclu || currentSentenceCaracData.isExclu || currentWordCaracData.isExclu)
        {
            wordData.isExclu = true;
        }

        if (currentParagraphCaracData.isWrong || currentSentenceCaracData.isWrong || currentWordCaracData.isWrong)
        {
            wordData.isWrong = true;
        }
    }

    /// <summary>
    /// Creates an empty paragraph; generateContent fills in its sentences and parent link.
    /// </summary>
    public ParagraphData generateParagraph()
    {
        return ScriptableObject.CreateInstance<ParagraphData>();
    }
    public SentenceData generateSentence()
    {
        return ScriptableObject.CreateInstance<SentenceData>();
    }
}
