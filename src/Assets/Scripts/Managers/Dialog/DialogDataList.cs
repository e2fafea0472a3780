/*
 * An ordered batch of dialogs that DialogUI's start handler loads or appends as one.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/DialogDataList")]
public class DialogDataList : ScriptableObject
{
    public List<DialogData> dialogDataList = new List<DialogData>();
}
