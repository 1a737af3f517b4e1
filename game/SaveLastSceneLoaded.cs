/*
 * On Awake, records the loaded scene's name as the last level in the saved game and writes it to
 * disk.
 */
using UnityEngine;

public class SaveLastSceneLoaded : MonoBehaviour
{
	void Awake()
	{
		SavedGame.Instance.LastLevelLoaded = Application.loadedLevelName;
		SavedGame.Instance.Save();
	}
}
