/*
 * On Awake, sets all character health in a surviving PersistentGameplayData back to the default.
 * It does nothing when none exists.
 */
using UnityEngine;

public class ResetPersistentGameplayData : MonoBehaviour
{
	void Awake()
	{
		PersistentGameplayData gameplay = GameObject.FindObjectOfType<PersistentGameplayData>();
		if (gameplay == null)
		{
			return;
		}

		gameplay.Reset();
	}
}
