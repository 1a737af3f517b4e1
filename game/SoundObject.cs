/*
 * Wraps an AudioSource for pooled playback. Each play replaces the clip and loop setting left over
 * from the previous use, and PlayAt moves the object before playing. The transform and source are
 * cached in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundObject : MonoBehaviour
{
    public Transform CurrentTransform { get; private set; }
    public AudioSource CachedAudioSource { get; private set; }

    public void Play(AudioClip clip, bool loop = false)
    {
        CachedAudioSource.loop = loop;
        CachedAudioSource.clip = clip;
        // Calling Play restarts the source from the beginning even if it was already playing.
        CachedAudioSource.Play();
    }

    public void PlayAt(Vector3 position, AudioClip clip, bool loop = false)
    {
        CurrentTransform.position = position;
        Play(clip, loop);
    }

    private void Awake()
    {
        CurrentTransform = transform;
        CachedAudioSource = GetComponent<AudioSource>();
    }

    void OnDestroy()
    {
        CurrentTransform = null;
        CachedAudioSource = null;
    }
}
