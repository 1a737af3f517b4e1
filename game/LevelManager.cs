/*
 * Moves the local player back to currentCheckpoint in a coroutine and ignores new requests while
 * one is running.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	public GameObject currentCheckpoint;
	
	private bool respawning = false;

	public PlayerControllerTouch player
    {
		get
        {
			return GameMaster.instance.Localplayer;
		}
    }

	IEnumerator doRespawnPlayer()
    {
		this.respawning = true;

        // Teleport the player into the checkpoint
		this.player.CachedRigidBody.isKinematic = true;
		// The body stays kinematic for one frame before and one frame after the teleport, so
		// physics doesn't act on it while it moves.
		yield return null;
        this.player.transform.position = this.currentCheckpoint.transform.position;
		yield return null;
		this.player.CachedRigidBody.isKinematic = false;

		yield return new WaitForFixedUpdate();

		// Acitvate the player
		this.player.gameObject.SetActive(true);
		this.player.ResetMovementControl();
		GameMaster.instance.Localplayer.PlayerAudio.PlayWelcomeSound();
        yield return new WaitForFixedUpdate();
        // respawning is cleared one physics step after the player is active again, so calls made
        // until then are ignored.
        this.respawning = false;
    }

    public void RespawnPlayer()
    {
		if (!this.respawning)
		{
			StartCoroutine(doRespawnPlayer());
		}

    }
}
