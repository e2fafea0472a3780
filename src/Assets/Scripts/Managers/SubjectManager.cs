/*
 * Holds one folder per subject and routes collected words, pictures and titles into the current
 * subject's folder, raising an event for each. Folders are created on first lookup. A current
 * subject must be set before collecting: with none, the folder is null and collecting throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/SubjectManager", fileName = "SubjectManager")]
public class SubjectManager : SingletonScriptableObject<SubjectManager> {
	public List<SubjectFolder> subjectFolders = new List<SubjectFolder>();
	SubjectData currentSubjectData;

	[Header("Params")]
	public int subjectTemperatureVariation = 25;

	public GameEvent currentSubjectDataChangedEvent;
	public GameEvent subjectDataSelectedForCraftEvent;
	public GameEvent subjectDataSelectedForCommandEvent;
	public GameEvent wordAddedEvent;
	public GameEvent wordUsedEvent;
	public GameEvent pictureAddedEvent;
	public GameEvent pictureUsedEvent;
	public GameEvent titleAddedEvent;
	public GameEvent titleUsedEvent;

	public TutoId tutoGoCraft;

	public void reset()
	{
		this.subjectFolders.Clear();
		this.currentSubjectData = null;
	}

	public SubjectData getCurrentSubjectData()
	{
		return this.currentSubjectData;
	}

	public void setCurrentSubjectData(SubjectData subjectData)
	{
		this.currentSubjectData = subjectData;
		this.currentSubjectDataChangedEvent.Raise();
	}

	public SubjectFolder GetCurrentSubjectFolder()
	{
		return GetSubjectFolder(this.currentSubjectData);
	}
	public SubjectFolder GetSubjectFolder(SubjectData subjectData)
	{
		if(subjectData != null)
		{
			// Destroyed folder objects compare equal to null in Unity, so they are purged before
			// searching.
			this.subjectFolders.RemoveAll(s => s == null);

			SubjectFolder findSubjectFolder = this.subjectFolders.Find(sf => sf.subjectData == subjectData);
			if(findSubjectFolder == null)
			{
				// A new folder is created in memory, initialised and kept in the list, so later
				// lookups for the same subject return it.
				findSubjectFolder = ScriptableObject.CreateInstance<SubjectFolder>();
				findSubjectFolder.subjectData = subjectData;
				findSubjectFolder.init();
				this.subjectFolders.Add(findSubjectFolder);
			}

			return findSubjectFolder;
		}
		return null;
	}

	public void collectWord(WordController wordCtrl)
	{
		GetCurrentSubjectFolder().addWord(wordCtrl.wordData);
		// Once the current folder holds 30 or more words, every further word collected requests
		// the craft tutorial again.
		if(GetCurrentSubjectFolder().getAllWords().Count >= 30)
		{
			this.tutoGoCraft.requestShowTuto();
		}
		this.wordAddedEvent.Raise(wordCtrl);
	}

	public void collectPicture(PictureController pictureCtrl)
	{
		GetCurrentSubjectFolder().addPicture(pictureCtrl.pictureData);
		this.pictureAddedEvent.Raise(pictureCtrl);
	}

	public void collectTitle(TitleController titleCtrl)
	{
		GetCurrentSubjectFolder().addTitle(titleCtrl.titleData);
		this.titleAddedEvent.Raise(titleCtrl);
	}

	public void randomizeSubjectTemperature(SubjectData subjectData)
	{
		// Random.value lies in 0..1 inclusive, so the drop ranges from 0 to
		// subjectTemperatureVariation: start 80 with value 0.5 gives 80 - 12 = 68 after
		// truncation.
		subjectData.currentTemperature = subjectData.startTemperature - (int)(this.subjectTemperatureVariation * UnityEngine.Random.value);
	}
}
