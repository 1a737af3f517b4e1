using UnityEngine;

public class CoinPickup : MonoBehaviour {

    public Transform coinEffect;

    // Amount to add to the coin count
    public int coinValue = 1;
    /// <summary>
    /// This uses the 3D trigger callback, so only 3D colliders set it off.
    /// </summary>
    void OnTriggerEnter(Collider info) {
        // If the thing that fell on the coin is the player
        if (info.tag == "Player") {
            // Add the coin value
            GameMaster.instance.CurrentScore += coinValue;
            Transform effect = Instantiate(coinEffect, transform.position, transform.rotation) as Transform;
            // The effect is removed after 1 second; the coin goes at once.
            Destroy(effect.gameObject, 1);
            // Kill the coin gameobject
            Destroy(gameObject);
        }
    }
}
