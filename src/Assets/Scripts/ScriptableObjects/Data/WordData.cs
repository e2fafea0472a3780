/*
 * Word asset with its text, parent sentence and flags. resetType clears all five flags, including
 * isCollected, not only the type flags.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/Data/WordData")]
public class WordData : ScriptableObject
{
    public SentenceData parent;
	public string wordString;
	public bool isTech;
	public bool isBuzz;
	public bool isExclu;
	public bool isWrong;
	public bool isCollected;

    public void resetType()
    {
        isTech = false;
        isBuzz = false;
        isExclu = false;
        isWrong = false;
		isCollected = false;
    }
}
