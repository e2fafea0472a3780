/*
 * Holds the day's pool of subjects, titles and pictures as three lists.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/DailyNewsData")]
public class DailyNewsData : ScriptableObject
{
	public List<SubjectData> dailySubjects = new List<SubjectData>();
	public List<TitleData> dailyTitles = new List<TitleData>();
	public List<PictureData> dailyPictures = new List<PictureData>();
}
