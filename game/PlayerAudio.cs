/*
 * Plays the player's sound clips through SoundObject instances taken from SoundObjectPool, each
 * placed at the player's current position. The welcome and fell sounds also parent the sound
 * object to the player, so those two follow the player while playing; the others stay where they
 * started. CurrentTransform is cached in Awake and cleared in OnDestroy, so the play methods work
 * only between those two calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAudio : MonoBehaviour
{
    public AudioClip WelcomeSound;
    public AudioClip JumpSound;
    public AudioClip AttackSound;
    public AudioClip HurtSound;
    public AudioClip DeathSound;
    public AudioClip IdleSound;
    public AudioClip FellSound;

    public Transform CurrentTransform { get; private set; }

    public void PlayWelcomeSound()
    {
        // The timestamp and object name are logged only in development builds.
        if (Debug.isDebugBuild)
        {
            Debug.LogFormat("{0} {1}.PlayWelcomeSound()", Time.timeSinceLevelLoad, name);
        }
        var soundObject = SoundObjectPool.instance.Get();
        soundObject.CurrentTransform.parent = CurrentTransform;
        soundObject.PlayAt(CurrentTransform.position, WelcomeSound);
    }

    public void PlayJumpSound()
    {
        var soundObject = SoundObjectPool.instance.Get();
        soundObject.PlayAt(CurrentTransform.position, JumpSound);
    }

    public void PlayAttackSound()
    {
        var soundObject = SoundObjectPool.instance.Get();
        soundObject.PlayAt(CurrentTransform.position, AttackSound);
    }

    public void PlayHurtSound()
    {
        var soundObject = SoundObjectPool.instance.Get();
        soundObject.PlayAt(CurrentTransform.position, HurtSound);
    }

    public void PlayDeathSound()
    {
        var soundObject = SoundObjectPool.instance.Get();
        soundObject.PlayAt(CurrentTransform.position, DeathSound);
    }

    public void PlayIdleSound()
    {
        var soundObject = SoundObjectPool.instance.Get();
        soundObject.PlayAt(CurrentTransform.position, IdleSound);
    }

    public void PlayFellSound()
    {
        var soundObject = SoundObjectPool.instance.Get();
        // As with the welcome sound, the pooled object is attached to the player so the sound
        // moves with it.
        soundObject.CurrentTransform.parent = CurrentTransform;
        soundObject.PlayAt(CurrentTransform.position, FellSound);
    }

    private void Awake()
    {
        CurrentTransform = transform;
    }

    void OnDestroy()
    {
        CurrentTransform = null;
    }
}
