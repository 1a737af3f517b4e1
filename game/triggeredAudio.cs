/*
 * Plays the winner clip whenever something enters this object's 2D trigger.
 */
using System;
using UnityEngine;

[Serializable]
public partial class triggeredAudio : MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter2D()
    {
        // PlayOneShot mixes over any sound already playing rather than replacing it.
        GetComponent<AudioSource>().PlayOneShot(winner);
    }
}
