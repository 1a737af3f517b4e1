/*
 * On Awake, sets the saved lives to NumberOfLives and saves them. With IfLessThanEnabled, this
 * happens only when lives are below IfLessThan; for example, 2 lives with IfLessThan 3 get
 * replaced.
 */
using UnityEngine;

public class SetNumberOfLives : MonoBehaviour
{
	[SerializeField]
	bool IfLessThanEnabled = false;
	[SerializeField]
	int NumberOfLives = 3;
	[SerializeField]
	int IfLessThan = 3;
	void Awake()
	{
		if (IfLessThanEnabled)
		{
			if (SavedGame.Instance.Lives >= IfLessThan)
			{
				return;
			}
		}
		SavedGame.Instance.Lives = NumberOfLives;
		SavedGame.Instance.Save();
	}
}
