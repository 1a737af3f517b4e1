/*
 * Holds per-character health, the current character index and the score across scene loads, since
 * DontDestroyOnLoad keeps its object alive. Registered PlayerHealth components write their
 * hitpoints into it through HitpointsChanged, keyed by character index.
 */
using UnityEngine;



public class PersistentGameplayData : MonoBehaviour
{

	public const int DEFAULT_HP = 10;
	public int CurrentCharacterIdx;
	public int CurrentScore;

	[SerializeField] int[] PlayableCharactersHealth = null;


	public void Reset()
	{
		// Reset fills each existing slot with DEFAULT_HP and keeps the array size, while
		// InitializeFor allocates a new array.
		for (int i = 0; i < PlayableCharactersHealth.Length; i++)
		{
			PlayableCharactersHealth[i] = PersistentGameplayData.DEFAULT_HP;
		}
	}

	public void InitializeFor(int count = 3)
	{
		PlayableCharactersHealth = new int[count];
		for (int i = 0; i < count; i++)
		{
			PlayableCharactersHealth[i] = PersistentGameplayData.DEFAULT_HP;
		}
	}

	void SetHealth(int idx, int health)
	{
		PlayableCharactersHealth[idx] = health;
	}

	public int GetHealth(int idx)
	{
		return PlayableCharactersHealth[idx];
	}

	void PlayerHealth_HitpointsChanged(int idx, int hp)
	{
		this.SetHealth(idx, hp);
	}

	public void Register(PlayerHealth playerHealth)
	{
		playerHealth.HitpointsChanged += PlayerHealth_HitpointsChanged;
	}

	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this.gameObject);
	}



}
