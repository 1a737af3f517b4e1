/*
 * Runs a level's session. Awake makes the first instance the static instance, spawns camera and
 * listener followers, finds or creates the persistent data, activates the current character and
 * wires up health, score and input. Score goes through CurrentScore, which turns PointsPerLive
 * points into a saved extra life. The local player's Killed event costs a life, then either
 * respawns the player or loads the game over scene. NextCharacter moves the follow targets and the
 * Killed subscription to the newly active player.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ControllableCharacters))]
[RequireComponent(typeof(PlayerRespawner))]
public class GameMaster : MonoBehaviour
{
	// PREFABS

	[SerializeField]
	FollowObject CameraPrefab = null;

	[SerializeField]
	FollowObject ListenerPrefab = null;

	[SerializeField]
	AudioClip LifeUpClip = null;

	[SerializeField]
	int PointsPerLive = 100;

	// WORLD INSTANCES

	

	public FollowObject CurrentCamera
	{
		get;
		private set;
	}

	public FollowObject CurrentListener
	{
		get;
		private set;
	}


	public ScoreController ScoreController
	{
		get;
		private set;
	}

	public InputController InputController
	{
		get;
		private set;
	}

	public int CurrentScore
	{
		get
		{
			return this.PersistentData.CurrentScore;
		}
		set
		{
			int score = value;

			// Only one life is granted per assignment. With PointsPerLive 100, setting 130 adds a
			// life and stores 30, but setting 250 stores 150.
			if (score >= PointsPerLive)
			{
				SavedGame.Instance.Lives++;
				SavedGame.Instance.Save();
				score -= PointsPerLive;

				SoundObject currentSound = SoundObjectPool.instance.Get();
				// Parenting the sound to the player makes it move with them while it plays.
				currentSound.CurrentTransform.parent = this.Localplayer.transform;
				currentSound.PlayAt(Localplayer.transform.position, LifeUpClip, loop:false); 
			}
			if (score < 0)
            {
				score = 0;
			}

			this.PersistentData.CurrentScore = score;
			this.ScoreController.UpdateScore(score);
		}
	}

	public PersistentGameplayData PersistentData 
	{ 
		get; 
		private set;
	}

	public ControllableCharacters ControllableCharacters
	{
		get;
		private set;
	}

	PlayerControllerTouch _localPlayer;
	public PlayerControllerTouch Localplayer 
	{ 
		get
		{
			return _localPlayer;
		}
	}
		

	public HealthbarController HealthbarController
	{
		get; 
		private set;
	}

	public PlayerRespawner Respawner
	{
		get;
		private set;
	}

	IEnumerator doPlayerKilled()
	{
		// Clearing the targets stops the camera and listener from following the dead player during
		// the delay.
		CurrentCamera.Target = null;
		CurrentListener.Target = null;

		// The lost life is saved before the wait. SavedGame clamps Lives, so at 0 it stays 0.
		SavedGame.Instance.Lives--;
		SavedGame.Instance.Save();
		

		yield return new WaitForSeconds(1.5F);

		// Example: a death with 1 life left leaves 0, which loads game over instead of respawning.
		if (SavedGame.Instance.Lives > 0)
		{
			this.Respawner.RespawnPlayer();
		}
		else
		{
			SceneLoader.Load("ZGameOver", true);
		}
	}

	void LocalPlayer_Killed()
	{
		StartCoroutine(doPlayerKilled());	
		this.InputController.ResetMessages();
	}

	

	void SetLocalPlayer(PlayerControllerTouch newPlayer)
	{
		// Unsubscribing the old player before subscribing the new one keeps one handler on the
		// active player, even when the same player is set again.
		if (Localplayer != null)
		{
			Localplayer.Health.Killed -= LocalPlayer_Killed;
		}

		_localPlayer = newPlayer;
		
		// These null checks matter because OnDestroy clears the camera and listener before calling
		// SetLocalPlayer(null).
		if (CurrentCamera != null)
		{
			CurrentCamera.Target = this._localPlayer.transform;
		}

		if (CurrentListener != null)
		{
			CurrentListener.Target = this._localPlayer.transform;
		}

		if (Localplayer != null)
		{
			Localplayer.Health.Killed += LocalPlayer_Killed;
		}
	}

	void InitializePersistentData()
	{
		// An instance from an earlier scene is reused, since DontDestroyOnLoad keeps it alive.
		// Only when none exists is one created, with one health slot per character prefab.
		this.PersistentData = GameObject.FindObjectOfType<PersistentGameplayData>();
		if (this.PersistentData == null)
		{
			var go = new GameObject("PersistentGameplayData");
			this.PersistentData = go.AddComponent<PersistentGameplayData>();
			this.PersistentData.InitializeFor(this.ControllableCharacters.ControllableCharacterPrefabs.Length);
	
		}

	}

	void Initialize()
	{
		instance = this;
		SimpleEnemyScript.IsActive = true;
		CurrentCamera = Instantiate<FollowObject>(CameraPrefab);

		CurrentListener = Instantiate<FollowObject>(ListenerPrefab);
		ScoreController = GameObject.FindObjectOfType<ScoreController>();

		ControllableCharacters = GetComponent<ControllableCharacters>();

		// ControllableCharacters must be fetched first, because this call reads its prefab count.
		// The persistent data must exist before Set and before the score and health bar read it.
		InitializePersistentData();

		ControllableCharacters.Set(this.PersistentData);

		// This runs after the camera and listener exist, so both start out following the current
		// character.
		SetLocalPlayer(ControllableCharacters.GetCurrent());

		Localplayer.gameObject.SetActive(true);

		this.HealthbarController = GameObject.FindObjectOfType<HealthbarController>();
		this.HealthbarController.SetPlayer(this.PersistentData.CurrentCharacterIdx);

		this.Respawner = GetComponent<PlayerRespawner>();
		this.InputController = GameObject.FindObjectOfType<InputController>();

		this.ScoreController.UpdateScore(this.PersistentData.CurrentScore);

		// The recording helper is created only when no instance exists yet.
		if (EveryplayRecording.Instance == null)
		{
			new GameObject() 
			{ 
				name = "EveryPlayRecording"
			}.AddComponent<EveryplayRecording>();
		}
	}

	/// <summary>
	/// Hides the current character and makes the next one local. It stores the new index so the
	/// persistent data and health bar match the choice.
	/// </summary>
	public void NextCharacter()
	{
		if (this.Localplayer != null)
		{
			this.Localplayer.gameObject.SetActive(false);
		}
		SetLocalPlayer(ControllableCharacters.GetNext());

		
		PersistentData.CurrentCharacterIdx = ControllableCharacters.CurrentCharacter;

		this.HealthbarController.SetPlayer(PersistentData.CurrentCharacterIdx);
	
	}

	void LateUpdate()
	{
		// Runs after all Updates, so the health bar shows the local player's hitpoints from this
		// frame.
		this.HealthbarController.SetHitpointsDisplay(Localplayer.Health.Hitpoints);
	}


	#region Awake & Start

	public static GameMaster instance
	{get;
		private set;}

	void Awake()
	{
		// A second GameMaster removes only its own component and skips initialization, so the
		// first one stays as instance.
		if (GameMaster.instance != null)
		{
			GameObject.Destroy(this);
			return;
		}

		this.Initialize();
	}

	IEnumerator doWelcome()
	{
		// Render Frame
		yield return null;
		
		// Physics
		yield return new WaitForFixedUpdate();
		
		// SOund Loading 
		yield return null;
		GameMaster.instance.Localplayer.PlayerAudio.PlayWelcomeSound();
	}

	IEnumerator Start()
	{
		yield return null; // Let the player and the camera Awake

		StartCoroutine(doWelcome());

		
	}



	void OnDestroy()
	{
		CurrentCamera = null;
		CurrentListener = null;
		Respawner = null;
		ScoreController = null;
		PersistentData = null;

		// Passing null unsubscribes from the old player's Killed event. The camera and listener
		// were cleared just above, so neither is touched.
		SetLocalPlayer(null);

		// Only the holder clears instance, so destroying a duplicate doesn't reset it.
		if (instance == this)
		{
			instance = null;
		}
	}

	#endregion Awake & Start
}
