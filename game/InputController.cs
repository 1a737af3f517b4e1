/*
 * Routes on-screen buttons to the local player that GameMaster holds. Jump and shoot can be
 * overridden by delegates, and the class also opens and closes the pause and recording dialogs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Entry point for on-screen buttons; while paused every control but pause, exit and stop does
/// nothing. A stop still counts, so a move button released while paused doesn't keep moving.
/// </summary>
public class InputController : MonoBehaviour {
	[SerializeField]
	public GameObject SuccessMsg;
	[SerializeField]
	public GameObject FailMsg;
	[SerializeField]
	public GameObject PauseDialog;

	/// <summary>
	/// When OverrideShoot is set, it replaces the player's shoot. EndLevelScript uses OverrideJump
	/// to turn a jump into loading the next level.
	/// </summary>
	public System.Action OverrideShoot;
	public System.Action OverrideJump;

	public PlayerControllerTouch PlayerController
	{
		get
		{
			// The player is read through GameMaster on each access, so after NextCharacter input
			// reaches the new character.
			return GameMaster.instance.Localplayer;
		}
	}

    public PauseController PauseController { 
		get;
		private set;
	}

	public SoundTrack Soundtrack
	{
		get;
		private set;
	}

	[SerializeField]
	private GameObject EveryplayPanel;
	[SerializeField]
	GameObject RecIndicator;
	[SerializeField]
	GameObject EveryPlayDialog;
	
	void Awake()
	{
		this.ResetMessages();
		this.PauseController = GameObject.FindObjectOfType<PauseController>();
		Soundtrack = GameObject.FindObjectOfType<SoundTrack>();
	}

	// Use this for initialization
	void Start () 
	{
		this.PauseDialog.SetActive(false);
		EveryPlayDialog.SetActive(false);
		// The recording panel shows only when recording is available, and the indicator coroutine
		// is started only in that case.
		EveryplayPanel.SetActive(EveryplayRecording.Instance.RecordingAvailable);
		this.RecIndicator.SetActive(false);
		if (EveryplayRecording.Instance.RecordingAvailable)
		{
			StartCoroutine(doRecIndicator());
		}
	}

	void OnDestroy()
	{
		OverrideJump = null;
		OverrideShoot = null;
		this.PauseController = null;
		this.FailMsg = null;
		this.SuccessMsg = null;
		this.PauseDialog = null;
		this.Soundtrack = null;
	}

	
	public void MoveLeft (float axisValue = 1)
	{
        if (this.PauseController.Paused)
		{
			return;
		}
		// Taking the absolute value and negating it makes any input move left: 0.7 and -0.7 both
		// become -0.7.
		axisValue = Mathf.Abs(axisValue) * -1;
		this.PlayerController.StartMoving(axisValue);
	}

	public void MoveRight (float axisValue = 1)
	{
		if (this.PauseController.Paused)
		{
			return;
		}
		// The absolute value forces a rightward move, so -0.5 becomes 0.5.
		axisValue = Mathf.Abs(axisValue);
		this.PlayerController.StartMoving(axisValue);
	}

	public void StopMoving ()
	{
		this.PlayerController.StartMoving(0);
	}

	public void Jump ()
	{
		if (this.PauseController.Paused)
		{
			return;
		}

		// A set override takes the press entirely, and the player doesn't also jump.
		if (OverrideJump != null)
		{
			OverrideJump();
		}
		else
		{
			this.PlayerController.Jump();
		}
	}

	public void Shoot ()
	{
		if (this.PauseController.Paused)
		{
			return;
		}

		if (OverrideShoot != null)
		{
			OverrideShoot();
		}
		else
		{
			this.PlayerController.Shoot();
		}
	}

	public void ResetMessages()
	{
		this.FailMsg.SetActive(false);
		this.SuccessMsg.SetActive(false);
	}

	public void TogglePause()
	{
		if (this.PauseController.Paused)
		{
			this.PauseController.Unpause();
		}
		else
		{
			this.PauseController.Pause();
		}
		// The dialog follows the pause state after the toggle, not the state before it.
		this.PauseDialog.SetActive(this.PauseController.Paused);
	}

	public void Exit()
	{
		SceneLoader.Load("02Main Menu", true);
	}

	public void ShowEveryPlayDialog()
	{
		// Opening the dialog pauses the game, and HideEveryPlayDialog calls Unpause, so closing
		// the dialog resumes play.
		this.PauseController.Pause();
		EveryPlayDialog.SetActive(true);
	}

	public void HideEveryPlayDialog()
	{
		EveryPlayDialog.SetActive(false);
		this.PauseController.Unpause();
	}

	IEnumerator doRecIndicator()
	{
		// Checks once per frame while the component lives and mirrors the current recording state
		// on the indicator.
		while (Application.isPlaying)
		{
			yield return null;
			RecIndicator.SetActive(Everyplay.IsRecording());
		}
	}
}
