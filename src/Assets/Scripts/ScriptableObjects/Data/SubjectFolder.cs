/*
 * Sorts words for one subject into four category lists, chosen by the word's flags, and keeps the
 * titles and pictures collected for it. The getters hand out the live internal lists, so a caller
 * that edits a returned list edits the folder itself. Only getAllWords returns a separate combined
 * list. The remove*Word methods take from the front, so words leave each category in the order
 * they were added. creationDate is set only by init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/SubjectFolder")]
public class SubjectFolder : ScriptableObject
{
    /// <summary>
    /// These lists are private and lack SerializeField, so Unity does not save them with the asset;
    /// their contents exist only at runtime.
    /// </summary>
    private List<PictureData> pictures = new List<PictureData>();
    private List<TitleData> titles = new List<TitleData>();
    private List<WordData> basicWords = new List<WordData>();
    private List<WordData> buzzWords = new List<WordData>();
    private List<WordData> techWords = new List<WordData>();
    private List<WordData> excluWords = new List<WordData>();

    public SubjectData subjectData;
    public DateTime creationDate;

    /// <summary>
    /// Until init is called, creationDate keeps default(DateTime), which is DateTime.MinValue.
    /// </summary>
    public void init()
    {
        creationDate = DateTime.Now;
    }

    /// <summary>
    /// Returns a new list, ordered basic, tech, buzz, then exclusive; the list is new but the
    /// WordData objects are shared.
    /// </summary>
    public List<WordData> getAllWords()
    {
        List<WordData> words = new List<WordData>();
        words.AddRange(basicWords);
        words.AddRange(techWords);
        words.AddRange(buzzWords);
        words.AddRange(excluWords);

        return words;
    }

    public List<WordData> getDefaultWords()
    {
        return basicWords;
    }

    public List<WordData> getTechWords()
    {
        return techWords;
    }

    public List<WordData> getBuzzWords()
    {
        return buzzWords;
    }

    public List<WordData> getExcluWords()
    {
        return excluWords;
    }

    public List<PictureData> GetPictures()
    {
        return pictures;
    }

    public List<TitleData> GetTitles()
    {
        return titles;
    }

    /// <summary>
    /// Each word goes through addWord, so the same category rules apply to bulk adds.
    /// </summary>
    public void addAllWords(List<WordData> words)
    {
        foreach (WordData wordData in words)
        {
            addWord(wordData);
        }
    }

    public void addAllTitles(List<TitleData> titles)
    {
        this.titles.AddRange(titles);
    }

    public void addAllPictures(List<PictureData> pictures)
    {
        this.pictures.AddRange(pictures);
    }

    /// <summary>
    /// Flags are checked in priority order buzz, tech, exclusive: a word marked both buzz and tech
    /// lands only in buzzWords, and a word with no flag set goes to basicWords. A null word throws
    /// NullReferenceException.
    /// </summary>
    public void addWord(WordData word)
    {
        if (word.isBuzz)
        {
            buzzWords.Add(word);
        }
        else if (word.isTech)
        {
            techWords.Add(word);
        }
        else if (word.isExclu)
        {
            excluWords.Add(word);
        }
        else
        {
            basicWords.Add(word);
        }
    }

    public void addTitle(TitleData titleData)
    {
        titles.Add(titleData);
    }

    public void addPicture(PictureData pictureData)
    {
        pictures.Add(pictureData);
    }

    /// <summary>
    /// Remove drops only the first matching entry, so a title added twice stays once after one
    /// call; a missing title is ignored.
    /// </summary>
    public void removeTitle(TitleData titleData)
    {
        if (titles.Contains(titleData))
        {
            titles.Remove(titleData);
        }
    }

    public void removePicture(PictureData pictureData)
    {
        if (pictures.Contains(pictureData))
        {
            pictures.Remove(pictureData);
        }
    }

    /// <summary>
    /// Takes the oldest basic word; an empty list throws ArgumentOutOfRangeException, as do the
    /// three methods below.
    /// </summary>
    public WordData removeBasicWord()
    {
        WordData removedWordData = basicWords[0];
        basicWords.RemoveAt(0);
        return removedWordData;
    }

    public WordData removeTechWord()
    {
        WordData removedWordData = techWords[0];
        techWords.RemoveAt(0);
        return removedWordData;
    }

    public WordData removeBuzzWord()
    {
        WordData removedWordData = buzzWords[0];
        buzzWords.RemoveAt(0);
        return removedWordData;
    }

    public WordData removeExcluWord()
    {
        WordData removedWordData = excluWords[0];
        excluWords.RemoveAt(0);
        return removedWordData;
    }
}
