/*
 * Public fields, set in the Unity inspector: an AudioSource and a clip named jump.
 */
using UnityEngine;

public partial class PlayerAudioScript : MonoBehaviour
{
    public AudioSource Source;
    public AudioClip jump;
}
