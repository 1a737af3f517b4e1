/*
 * Each physics step, checks whether this object has dropped below MinY. If so, it asks
 * LevelManager to respawn the player and plays the fall sound.
 */
using UnityEngine;

public class MaxFall : MonoBehaviour
{
	[SerializeField]
	float MinY = -70;

	public LevelManager LevelManager
	{
		get;
		private set;
	}

	public PlayerAudio PlayerAudio
	{
		get;
		private set;
	}

	void Awake()
	{
		this.PlayerAudio = GetComponent<PlayerAudio>();
		this.LevelManager = GameObject.FindObjectOfType<LevelManager>();
	}

	void OnDestroy()
	{
		this.LevelManager = null;
		this.PlayerAudio = null;
	}

	void FixedUpdate()
    {
		if (this.transform.position.y < MinY)
		{
			this.LevelManager.RespawnPlayer();
			this.PlayerAudio.PlayFellSound();
		}

	}


}
