/*
 * Plays the jump clip through Source, but only when that source is not already playing.
 */
using System;
using UnityEngine;

[Serializable]
public partial class PlayerAudioScript : MonoBehaviour
{
    public virtual void PlayJumpSound()
    {
        if (!Source.isPlaying)
        {
            Source.clip = jump;
            Source.Play();
        }
    }
}
