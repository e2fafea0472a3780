/*
 * Loads a word list from a text asset and generates random words whose length follows a curve in
 * WordParams.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Manager/WordManager", fileName = "WordManager")]
public class WordManager : VerticalSys.SingletonScriptableObject<WordManager> {
	public WordParams defaultWordParams;

	public TextAsset realWordsFile;

	public Material defaultMat;
	public Material techMat;
	public Material buzzMat;
	public Material excluMat;
	public Material wrongMaterial;
	public Material collectedMat;
	public Material scorePlusMat;
	public Material scoreMinusMat;
	public Material scoreEmptyMat;

	public Color defaultTextColor;
	public Color wrongTextColor;

	public List<string> realWordsList = new List<string>();

	public void initialize()
	{
		this.realWordsList.Clear();
		// One entry per '\n'-separated line: a trailing newline adds an empty last entry, and '\r'
		// stays on Windows line endings.
		this.realWordsList.AddRange(this.realWordsFile.text.Split('\n'));
	}

	public WordData generateDefaultWord()
	{
		return this.generateWord(this.defaultWordParams);
	}

	public WordData generateWord(WordParams wordParams)
	{
		// Created in memory with CreateInstance, not saved as an asset.
		WordData wordData = ScriptableObject.CreateInstance<WordData>();
		wordData.wordString = this.generateWordString(wordParams);
		return wordData;
	}

	public string generateDefaultWordString()
	{
		return this.generateWordString(this.defaultWordParams);
	}

	public string generateWordString(WordParams wordParams)
	{
		string wordString = "";
		// The curve maps a uniform random value to a length, rounded up: an output of 3.2 gives 4
		// letters, and zero or below gives an empty string.
		int wordLength = Mathf.CeilToInt(wordParams.repartition.Evaluate(Random.value));
		for (int i = 0; i < wordLength; i++)
		{
			wordString += LetterUtils.getRandomLetter();
		}
		return wordString;
	}
}
