/*
 * Holds an article's text as a tree of paragraphs, sentences and words, with queries and edits
 * over that tree. Every method walks it in the same order (paragraph, sentence, word), so the flat
 * index used by updateWordAtIndex matches positions in getAllWords.
 * distributeWordsTypeFromObjectiveData flags runs of consecutive words as buzz, tech or exclu to
 * meet an objective's per-article counts, and getWrongWordsCount feeds ArticleData's wrong-word
 * penalty.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/ContentData")]
public class ContentData : ScriptableObject
{
    public List<ParagraphData> contentParagraphs = new List<ParagraphData>();

    /// <summary>
    /// Returns the fraction of words marked collected, from 0 to 1. With no words at all, the float
    /// division 0/0 gives NaN.
    /// </summary>
    public float getCollectedWordPercentage()
    {
        int totalWords = 0;
        int collectWordsCount = 0;
        foreach (ParagraphData paragraph in contentParagraphs)
        {
            foreach(SentenceData sentence in paragraph.paragraphSentences)
            {
                foreach(WordData word in sentence.sentenceWords)
                {
                    totalWords ++;
                    collectWordsCount += word.isCollected ? 1 : 0;
                }
            }
        }
        return (float)collectWordsCount / totalWords;
    }

    /// <summary>
    /// The list is new, but it holds the article's own WordData objects, so setting a flag on an
    /// entry changes the article; distributeWordsTypeFromObjectiveData relies on this.
    /// </summary>
    public List<WordData> getAllWords()
    {
        List<WordData> words = new List<WordData>();
        foreach (ParagraphData paragraph in contentParagraphs)
        {
            foreach (SentenceData sentence in paragraph.paragraphSentences)
            {
                foreach (WordData word in sentence.sentenceWords)
                {
                    words.Add(word);
                }
            }
        }
        return words;
    }

    /// <summary>
    /// Each word is followed by a space and each paragraph by a blank line. Sentences get no
    /// separator of their own.
    /// </summary>
    public string getAllWordsToString()
    {
        string value = "";
        foreach (ParagraphData paragraph in contentParagraphs)
        {
            foreach (SentenceData sentence in paragraph.paragraphSentences)
            {
                foreach (WordData word in sentence.sentenceWords)
                {
                    value += word.wordString + " ";
                }
            }
            value += "\n\n";
        }
        return value;
    }

    public int getWrongWordsCount(){
        return getAllWords().FindAll((w)=>w.isWrong).Count;
    }

    /// <summary>
    /// The index is zero-based and counted across all paragraphs and sentences. A negative index,
    /// or one at or past the word count, changes nothing.
    /// </summary>
    public void updateWordAtIndex(WordData wordData, int index)
    {
        int i = 0;
        for(int p = 0; p < contentParagraphs.Count; p++)
        {
            for (int s = 0; s < contentParagraphs[p].paragraphSentences.Count; s++)
            {
                for (int w = 0; w < contentParagraphs[p].paragraphSentences[s].sentenceWords.Count; w++)
                {
                    if (i == index)
                    {
                        contentParagraphs[p].paragraphSentences[s].sentenceWords[w] = wordData;
                        return;
                    }
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Logs one token per word: "w" followed by "t", "b", "e" or "x" for tech, buzz, exclu and
    /// wrong, so "wbx" is a buzz word that is also wrong. Each sentence ends with ".", each
    /// paragraph with a blank line, and the totals close the message.
    /// </summary>
    public void logAllWordsDebugString()
    {
        string msg = "word count : " + getAllWords().Count + "\n";
        int techCount = 0;
        int buzzCount = 0;
        int exclCount = 0;
        int wrongCount = 0;
        foreach (ParagraphData paragraph in contentParagraphs)
        {
            foreach (SentenceData sentence in paragraph.paragraphSentences)
            {
                foreach (WordData word in sentence.sentenceWords)
                {
                    msg += "w";
                    if (word.isTech) { 
                        msg += "t"; 
                        techCount ++;
                    }
                    if (word.isBuzz) { 
                        msg += "b";
                        buzzCount ++;
                    }
                    if (word.isExclu) { 
                        msg += "e";
                        exclCount ++;
                    }
                    if (word.isWrong) { 
                        msg += "x";
                        wrongCount ++;
                    }
                    msg += " ";
                }
                msg += ".";
            }
            msg += "\n\n";
        }
        msg += "\n(t:"+techCount+", b:"+buzzCount+", e:"+exclCount+", x:"+wrongCount+")";
        Debug.Log(msg);
    }

    public void distributeWordsTypeFromObjectiveData(ObjectiveData objectiveData)
    {
        // The method works on a fresh ObjectiveDataValues copy, so its remaining-count fields can
        // be used up without touching the ObjectiveData variables.
        ObjectiveDataValues objectiveDataValues = ScriptableObject.CreateInstance<ObjectiveDataValues>();
        objectiveDataValues.getValuesFrom(objectiveData);
        List<WordData> allWords = getAllWords();
        // Words not reserved for buzz, tech or exclu count as basic and stay unflagged. Example:
        // total 50, buzz 10, tech 5 and exclu 0 give 35 basic words.
        int basicWordCount = objectiveDataValues.totalWordCountPerArticle - objectiveDataValues.buzzWordCountPerArticle - objectiveDataValues.techWordCountPerArticle - objectiveDataValues.excluWordCountPerArticle;
        // Each run is at most a fifth of its category's count; in the example, basic runs are 1 to
        // 7 words, buzz runs 1 to 2 and tech runs 1. The +1 below makes Random.Range's exclusive
        // upper bound inclusive. For a count under 5 the fifth is 0, Random.Range(1, 1) returns 1,
        // and runs are single words.
        int minValueBasic = basicWordCount / 5;
        int minValueBuzz = objectiveDataValues.buzzWordCountPerArticle / 5;
        int minValueTech = objectiveDataValues.techWordCountPerArticle / 5;
        int minValueExclu = objectiveDataValues.excluWordCountPerArticle / 5;
        int i = 0;
        while(i < allWords.Count)
        {
            // Stops once every category's remaining count reaches zero, leaving any later words
            // unflagged.
            if(objectiveDataValues.buzzWordCountPerArticle + objectiveDataValues.techWordCountPerArticle + objectiveDataValues.excluWordCountPerArticle + basicWordCount <= 0)
            {
                break;
            }
            // Picks a random starting category. The inner loop steps to the next category before
            // checking it (a start of 3 checks 0 first) and keeps rotating until it finds a
            // category with words left.
            int typ = Random.Range(0, 4);
            bool isValid = false;
            int step = 0;
            while (!isValid)
            {
                typ = (typ + 1) % 4;
                switch (typ) {
                    default:
                    case 0 :
                        // Basic runs only advance the index, so their words are skipped without
                        // being flagged.
                        if(basicWordCount > 0)
                        {
                            step = Random.Range(1, Mathf.Min(minValueBasic, basicWordCount) + 1);
                            i += step;
                            basicWordCount -= step;
                            isValid = true;
                            break;
                        }
                        break;
                    case 1:
                        if (objectiveDataValues.buzzWordCountPerArticle > 0)
                        {
                            step = Random.Range(1, Mathf.Min(minValueBuzz, objectiveDataValues.buzzWordCountPerArticle) + 1);
                            for(int j = 0; j < step; j++)
                            {
                                // Flags the next step words starting at i; i is then moved past
                                // them.
                                allWords[i + j].isBuzz = true;
                            }
                            i += step;
                            objectiveDataValues.buzzWordCountPerArticle -= step;
                            isValid = true;
                            break;
                        }
                        break;
                    case 2:
                        if (objectiveDataValues.techWordCountPerArticle > 0)
                        {
                            step = Random.Range(1, Mathf.Min(minValueTech, objectiveDataValues.techWordCountPerArticle) + 1);
                            for (int j = 0; j < step; j++)
                            {
                                allWords[i + j].isTech = true;
                            }
                            i += step;
                            objectiveDataValues.techWordCountPerArticle -= step;
                            isValid = true;
                            break;
                        }
                        break;
                    case 3:
                        if (objectiveDataValues.excluWordCountPerArticle > 0)
                        {
                            step = Random.Range(1, Mathf.Min(minValueExclu, objectiveDataValues.excluWordCountPerArticle) + 1);
                            for (int j = 0; j < step; j++)
                            {
                                allWords[i + j].isExclu = true;
                            }
                            i += step;
                            objectiveDataValues.excluWordCountPerArticle -= step;
                            isValid = true;
                            break;
                        }
                        break;
                }
            }
        }
    }
}
