/*
 * A ScriptableObject asset holding a list of AudioSource components.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/AudioClipHolder")]
public class AudioClipHolder : ScriptableObject
{
    public List<AudioSource> audioSources = new List<AudioSource>();
}
