/*
 * Background music that persists across scenes. At Start it checks the other SoundTrack objects.
 * If one already plays the same clip, this one destroys itself so the music continues without a
 * restart. Otherwise it destroys the others, plays its own clip and survives loads.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundTrack : MonoBehaviour
{
    public AudioSource CachedAudioSource { get; private set; }

    private void Awake()
    {
        CachedAudioSource = GetComponent<AudioSource>();

        CachedAudioSource.playOnAwake = false;
        // A spatial blend of 0 makes the music fully 2D, so the object's position does not affect
        // it.
        CachedAudioSource.spatialBlend = 0;
        CachedAudioSource.priority = 0; // Maximum priority

    }

    void OnDestroy()
    {
        // Stopping here silences a replaced track at once when it is destroyed.
        CachedAudioSource.Stop();
        CachedAudioSource = null;
    }

    void Start()
    {
        foreach (var i in FindObjectsOfType<SoundTrack>())
        {
            if (i != this)
            {
                if (i.CachedAudioSource.clip == this.CachedAudioSource.clip)
                {
                    Destroy(gameObject); //Self Destruct
                    return;
                }
                else
                {
                    // Destroy is deferred, so the loop keeps going and removes every other track
                    // with a different clip.
                    Destroy(i.gameObject);
                }
            }
        }
        CachedAudioSource.Play();
        DontDestroyOnLoad(gameObject);
    }
}
