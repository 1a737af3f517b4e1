using UnityEngine;

/// <summary>
/// Checks if it has collided with a player and upon doing so, it registers itself as the last checkpoint which the player has
/// reached
/// </summary>
public class Checkpoints : MonoBehaviour {
    public LevelManager levelManager;


    void Start() {
        // The manager is looked up at Start, so a trigger before Start would find none.
        levelManager = FindObjectOfType<LevelManager>();
    }

    void OnDestroy() {
        levelManager = null;
    }

    void OnTriggerEnter2D(Collider2D other) {
        // Check that the other object is the player and check if this isn't the current checkpoint.
        if (other.tag == "Player"
              && levelManager.currentCheckpoint != gameObject) {
            levelManager.currentCheckpoint = gameObject;
            Log.Message("set currentCheckpoint: {0}", levelManager.currentCheckpoint.name);
        }
    }
}
