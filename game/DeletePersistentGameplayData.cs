/*
 * Awake destroys every PersistentGameplayData object in the scene, together with its whole
 * GameObject.
 */
using UnityEngine;

public class DeletePersistentGameplayData : MonoBehaviour {

    // Use this for initialization
    void Awake() {
        PersistentGameplayData[] array = FindObjectsOfType<PersistentGameplayData>();
        foreach (PersistentGameplayData data in array) {
            Destroy(data.gameObject);
        }
    }
}
