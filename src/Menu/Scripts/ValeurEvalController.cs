/*
 * Shows the first value marks and hides the rest; value 3 with 5 marks shows marks 0 to 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValeurEvalController : MonoBehaviour
{
    public List<GameObject> marks = new List<GameObject>();

    public void setValue(int value)
    {
        for (int i = 0; i < marks.Count; i++)
        {
            marks[i].SetActive(i < value);
        }
    }
}
