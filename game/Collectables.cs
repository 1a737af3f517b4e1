using UnityEngine;

 public class Collectables : MonoBehaviour {


    public AudioClip itemSoundClip;

    /// <summary>
    /// The effect must be set; it is instantiated on every pickup.
    /// </summary>
    public Transform coinEffect;
    
    //Play the sound and destroy the gameobject to which this script is attached. This class is generic for all collectable
    //items
    //The audio clip effect is played from the position of the main camera
    public bool triggered;
    public float itemSoundVolume = 1;
    /// Value to add to the coin count
    public int coinValue = 1;

    public virtual void ApplyCollectable() {
        GameMaster.instance.CurrentScore += coinValue;
    }

    void OnTriggerEnter2D(Collider2D other) {
        // The triggered flag stops a second collider in the same frame from applying the pickup
        // twice.
        if (other.tag == "Player" && !triggered) {
            triggered = true;
            ApplyCollectable();
            AudioSource.PlayClipAtPoint(itemSoundClip, Camera.main.transform.position, itemSoundVolume);
            Transform effect = Instantiate(coinEffect, transform.position, transform.rotation) as Transform;
            Destroy(effect.gameObject, 1);
            // The object is deactivated, not destroyed, so it stays in the scene.
            gameObject.SetActive(false);
        }
    }
}
