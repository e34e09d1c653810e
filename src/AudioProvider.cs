/*
 * Looks up sounds by name and applies each entry's clip, pitch and volume to a given AudioSource.
 * GetSoundIsAvailable throttles sounds that share a group name, remembering per group when a play
 * was last accepted so rapid repeats are thinned out. Only one instance survives, and only once
 * StartFlag.isStart is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioProvider : MonoBehaviour
{
    public static AudioProvider Instance;

    public float repeatTimeWindow = 0.5f;
    public float repeatMinimumInterval = 0.1f;

    /// <summary>
    /// Maps each group name to the realtime of its last accepted play; it is created lazily on
    /// first use.
    /// </summary>
    public Dictionary<string, float> audioGroupCount;
    public DCAudioData[] audioData;

    void Awake()
    {
        if (Instance != null || StartFlag.isStart == false) {
            Destroy(gameObject);
        }
        else {
            Instance = this;
        }
    }

    public bool GetSoundIsAvailable(DCAudioData data)
    {
        if (audioGroupCount == null) {
            audioGroupCount = new Dictionary<string, float>();
        }

        if (string.IsNullOrEmpty(data.groupName)) {
            return true;
        }

        if (audioGroupCount.ContainsKey(data.groupName) == false) {
            // The first play of a group is always allowed and starts that group's timer.
            audioGroupCount[data.groupName] = Time.realtimeSinceStartup;
            return true;
        }
        float last = Time.realtimeSinceStartup - audioGroupCount[data.groupName];
        // Adds random slack in [0, window − minimum interval] to the elapsed time, and the sound
        // is refused while that sum is under the window. With the defaults 0.5 and 0.1, an elapsed
        // time under 0.1 s is always refused and one of 0.5 s or more is always allowed. At 0.3 s,
        // a play passes only if the random pick is at least 0.2.
        if (UnityEngine.Random.Range(0f, repeatTimeWindow - repeatMinimumInterval) + last < repeatTimeWindow) {
            return false;
        }
        else {
            // Only accepted plays reset the timer, so refused attempts do not lengthen the block.
            audioGroupCount[data.groupName] = Time.realtimeSinceStartup;
            return true;
        }
    }

    /// <summary>
    /// Returns the first entry with a matching name, or null if there is none.
    /// </summary>
    public DCAudioData GetAudioData(string name)
    {
        for (int i = 0; i < audioData.Length; i++) {
            if (audioData[i].name == name) {
                return audioData[i];
            }
        }
        return null;
    }

    public AudioClip GetAudioClip(string name)
    {
        DCAudioData data = GetAudioData(name);
        return data == null ? null : data.clip;
    }

    /// <summary>
    /// Returns false without touching the source when the name is unknown.
    /// </summary>
    public bool PlayAudioSource(AudioSource audio, string name)
    {
        DCAudioData data = GetAudioData(name);

        if (data == null) {
            return false;
        }

        audio.clip = data.clip;
        audio.pitch = data.pitch;
        audio.volume = data.volume;
        audio.Play();

        return true;
    }
}
