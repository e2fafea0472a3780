/*
 * Turns a linear volume into decibels on one exposed AudioMixer parameter.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioMixerHelper : MonoBehaviour
{
    public AudioMixer audioMixer;
    public string exposedParam;
    public float multiplier;

    public void setVolume(float linearValue)
    {
        // Clamping to 0.0001..1 bounds the result to -80..0 dB; 0.5 with multiplier 1 gives about
        // -6 dB.
        audioMixer.SetFloat(exposedParam, Mathf.Log10(Mathf.Clamp(linearValue * multiplier, 0.0001f, 1f)) * 20f);
    }
}
