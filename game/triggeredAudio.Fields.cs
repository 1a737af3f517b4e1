/*
 * One public AudioClip field, winner, set in the Unity inspector for triggeredAudio.
 */
using UnityEngine;

public partial class triggeredAudio : MonoBehaviour
{
    public AudioClip winner;
}
