/*
 * Plays sound effects by instantiating a randomly chosen AudioSource object from an
 * AudioClipHolder and destroying it after the clip has had time to finish. Sounds with no parent
 * go under a GameObject that initializeIfNotAlready creates on first use. The delayed playByName
 * overload also runs its coroutine on that object, because a ScriptableObject cannot start
 * coroutines itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/AudioManager", fileName = "AudioManager")]
public class AudioManager : SingletonScriptableObject<AudioManager>
{
    public AudioMixer audioMixer;
    public List<AudioClipHolder> gameAudioClips = new List<AudioClipHolder>();
    GameObject prefabInstance;

    // If null, is put in default audioManager, which is instantiated on game startup
    public void play(AudioClipHolder gameAudioClip, Transform audioParent = null)
    {
        initializeIfNotAlready();
        int rand = UnityEngine.Random.Range(0, gameAudioClip.audioSources.Count);
        GameObject instance = Instantiate(gameAudioClip.audioSources[rand].gameObject);
        DontDestroyOnLoad(instance);

        if (audioParent == null)
        {
            audioParent = prefabInstance.transform;
        }
        instance.transform.SetParent(audioParent, false);
        instance.GetComponent<AudioSource>().Play();
        Destroy(instance, gameAudioClip.audioSources[rand].clip.length + 1f); // + 1f to make sure that sound is not too short
    }

    public void playByName(string soundName)
    {
        // Only the requested name is trimmed, so holder names must match exactly; an unknown name
        // plays nothing.
        AudioClipHolder clip = gameAudioClips.Find(c => c.name == soundName.Trim());
        if (clip != null)
        {
            play(clip);
        }
    }

    public void playByName(string soundName, float delay = 0)
    {
        initializeIfNotAlready();
        BasicMonobehaviour comp = prefabInstance.GetComponent<BasicMonobehaviour>();
        if (comp == null)
        {
            comp = prefabInstance.AddComponent<BasicMonobehaviour>();
        }
        comp.StartCoroutine(playDelayedRoutine(soundName, delay));
    }

    void initializeIfNotAlready()
    {
        if (prefabInstance == null)
        {
            prefabInstance = new GameObject("AudioManager");
        }

    }

    System.Collections.IEnumerator playDelayedRoutine(string soundName, float delay)
    {
        yield return new WaitForSeconds(delay);
        // A one-argument call resolves to the overload without the optional delay, so this plays
        // immediately rather than recursing.
        playByName(soundName);
    }

}
