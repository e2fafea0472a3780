using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/GameManager", fileName = "GameManager")]
public class GameManager : SingletonScriptableObject<GameManager>
{
    [Header("Global Variables")]
    public GameBool magnifierButtonUIOpen;
    public GameBool magnifierOpen;
    public GameBool dialogOpen;
    public GameBool tooltipOpen;

    [Header("Global Events")]
    public GameEvent magnifierInitilizedEvent;
    public GameEvent startDialogEvent;
    public GameEvent gameCompleteEvent;
    public GameEvent gameOverEvent;
    public GameEvent showTutoEvent;
    public GameEvent reportageReadyEvent;

    [Header("Parameters")]
    public TextAsset redactionsTextFile;
    public TextAsset rubriquesTextFile;
    public TextAsset subjectsTextFile;
    public TextAsset picturesTextFile;
    public TextAsset titlesTextFile;
    public bool cleanUpdate;

    [Header("State")]
    public List<SpreadsheetData> redactionsList = new List<SpreadsheetData>();
    public List<SpreadsheetData> rubriquesList = new List<SpreadsheetData>();
    public List<SpreadsheetData> subjectsList = new List<SpreadsheetData>();
    public List<SpreadsheetData> picturesList = new List<SpreadsheetData>();
    public List<SpreadsheetData> titlesList = new List<SpreadsheetData>();
    
    //==============================================================

    public void init()
    {
        magnifierButtonUIOpen.reset();
        magnifierOpen.reset();
        dialogOpen.reset();
    }

    //==============================================================

    [ContextMenu("UPDATE ALL")]
    public void updateAll()
    {
        updateRubriques();
        updateRedactions();
        updateSubjects();
        updatePictures();
        updateTitles();
    }

    [ContextMenu("Update Rubriques")]
    public void updateRubriques()
    {
        updateDataFromTextFile(typeof(RubriqueData), rubriquesList, rubriquesTextFile, "Assets/Resources/GameData/Rubriques/", cleanUpdate);
    }

    [ContextMenu("Update Redactions")]
    public void updateRedactions()
    {
        updateDataFromTextFile(typeof(RedactionData), redactionsList, redactionsTextFile, "Assets/Resources/GameData/Redactions/", cleanUpdate);
    }

    [ContextMenu("Update Subjects")]
    public void updateSubjects()
    {
        updateDataFromTextFile(typeof(SubjectData), subjectsList, subjectsTextFile, "Assets/Resources/GameData/Subjects/", cleanUpdate);
    }

    [ContextMenu("Update Pictures")]
    public void updatePictures()
    {
        updateDataFromTextFile(typeof(PictureData), picturesList, picturesTextFile, "Assets/Resources/GameData/Pictures/", cleanUpdate);
    }

    [ContextMenu("Update Titles")]
    public void updateTitles()
    {
        updateDataFromTextFile(typeof(TitleData), titlesList, titlesTextFile, "Assets/Resources/GameData/Titles/", cleanUpdate);
    }

    public RubriqueData getRubriqueById(string rubriqueId)
    {
        if(string.IsNullOrEmpty(rubriqueId))
        {
            return null;
        }

        return rubriquesList.Find(r => ((RubriqueData)r).rubriqueId.Trim() == rubriqueId.Trim()) as RubriqueData;
    }

    public SubjectData getSubjectById(string subjectId)
    {
        return subjectsList.Find(s => ((SubjectData)s).subjectId.Trim() == subjectId.Trim()) as SubjectData;
    }

    public RedactionData getRedactionById(string redactionId)
    {
        return redactionsList.Find(r => ((RedactionData)r).redactionId.Trim() == redactionId.Trim()) as RedactionData;
    }

    public RedactionData getRedactionByIndex(int index)
    {
        return redactionsList.Find(r => ((RedactionData)r).redactionIndex == index) as RedactionData;
    }

    public List<RedactionData> getAllRedactions()
    {
        return redactionsList.Cast<RedactionData>().ToList();
    }

    public PictureData getPictureByFileName(string fileName)
    {
        return picturesList.Find(p => ((PictureData)p).imageFile.name.Trim() == fileName.Trim()) as PictureData;
    }

    public List<TitleData> getTitlesBySubjectId(string subjectId)
    {
        return titlesList.FindAll(t => ((TitleData)t).subject.subjectId.Trim() == subjectId.Trim()).Cast<TitleData>().ToList();
    }

    public List<PictureData> getPicturesBySubjectId(string subjectId)
    {
        return picturesList.FindAll(p => ((PictureData)p).subject.subjectId.Trim() == subjectId.Trim()).Cast<PictureData>().ToList();
    }

    //==============================================================

    public void updateDataFromTextFile(Type dataType, List<SpreadsheetData> list, TextAsset textAsset, string folderPath, bool clean=false)
    {
        if (clean)
        {
            list.Clear();
        }

        string[] lines = textAsset.text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            string dataName = line.Split('\t')[0].Trim();
            SpreadsheetData data = list.Find(d => d.name == dataName);
            if (data == null)
            {
                data = (SpreadsheetData)ScriptableObject.CreateInstance(dataType);
                data.name = dataName;
                list.Add(data);
            }
            data.loadFromTextLine(line);
#if UNITY_EDITOR
            if (!UnityEditor.AssetDatabase.Contains(data))
            {
                UnityEditor.AssetDatabase.CreateAsset(data, folderPath + dataName + ".asset");
            }
#endif
        }
    }
}
