/*
 * Shows one icon per remaining life, read from the SavedGame singleton taken in Awake. Each frame,
 * icons below the Lives count are active and the rest are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesController : MonoBehaviour
{
    public SavedGame SavedGame { get; private set; }

    public GameObject[] Icons;

    private int lastLiveCount = -1;

    private void Awake()
    {
        SavedGame = global::SavedGame.Instance;
    }

    // Update is called once per frame
    void Update ()
    {
        if (lastLiveCount == SavedGame.Lives) { return; }

        for (int i = 0; i  < Icons.Length; i++)
        {
            Icons[i].SetActive(i < SavedGame.Lives);
        }
	}
}
