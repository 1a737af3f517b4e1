using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out a SoundObject ready to play: an idle one when there is one, else a new one.
/// </summary>
public class SoundObjectPool : MonoBehaviour
{
    private static SoundObjectPool _instance;

    /// <summary>
    /// Made on first use, as GameMaster makes the EveryplayRecording object, so every scene has one.
    /// </summary>
    public static SoundObjectPool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("SoundObjectPool").AddComponent<SoundObjectPool>();
            }
            return _instance;
        }
    }

    private List<SoundObject> sounds = new List<SoundObject>();

    public SoundObject Get()
    {
        // Destroyed ones, such as those parented to a destroyed player, are never handed out.
        sounds.RemoveAll(sound => sound == null);
        foreach (SoundObject sound in sounds)
        {
            if (!sound.CachedAudioSource.isPlaying)
            {
                // Taken off the parent an earlier caller gave it.
                sound.CurrentTransform.parent = null;
                return sound;
            }
        }

        SoundObject created = new GameObject("SoundObject").AddComponent<SoundObject>();
        sounds.Add(created);
        return created;
    }
}
