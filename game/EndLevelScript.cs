/*
 * Marks a level's exit zone. When the player enters, enemies are switched off. If the slaves
 * controller reports Saved, a success message shows, a sound plays and jump is rerouted so that
 * pressing it loads nextLevel; otherwise a fail message shows. When the player leaves, all of this
 * is undone.
 */
using UnityEngine;

public class EndLevelScript : MonoBehaviour
{
	public string nextLevel;

	private bool hasEnded;

	AudioSource CachedAudioSource;

	void Awake()
	{
		// Time scale carries over between scenes, so it is forced back to normal speed when this
		// scene starts.
		Time.timeScale = 1.0f;
		CachedAudioSource = GetComponent<AudioSource>();
		SlavesController = GameObject.FindObjectOfType<SlavesController>();
		InputController = GameObject.FindObjectOfType<InputController>();

	}
	void OnDestroy()
	{
		CachedAudioSource = null;
		SlavesController = null;
		InputController = null;
	}

	public SlavesController SlavesController
	{
		get;
		private set;
	}

	public InputController InputController 
	{ 
		get;
		private set;
	}
	
	void Input_JumpPressed()
	{
		if (hasEnded)
		{
			// Recording metadata is attached only while a recording is in progress, just before
			// the scene changes.
			if (Everyplay.IsRecording())
			{
				Everyplay.SetMetadata("level_name", Application.loadedLevelName);
				Everyplay.SetMetadata("score", GameMaster.instance.CurrentScore);
			}

			SceneLoader.Load(nextLevel, true);
		}
	}




	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			SimpleEnemyScript.IsActive = false;
			if (SlavesController.Saved)
			{
				// InputController calls OverrideJump in place of the player's own jump whenever it
				// is set. The exit handler removes this subscription again.
				this.InputController.OverrideJump += Input_JumpPressed;
				this.InputController.SuccessMsg.SetActive(true);
				this.hasEnded = true;
				this.CachedAudioSource.Play();
			}
			else
			{
				this.InputController.FailMsg.SetActive(true);
				this.hasEnded = false;
			}


		}

	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			SimpleEnemyScript.IsActive = true;
			this.InputController.OverrideJump -= Input_JumpPressed;
			this.InputController.SuccessMsg.SetActive(false);
			this.InputController.FailMsg.SetActive(false);
			this.hasEnded = false;
			this.CachedAudioSource.Stop();
		}
	}
}
