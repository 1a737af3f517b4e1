/*
 * A hazard on fixLayer that damages the local player by Settings.Damage when the player enters its
 * trigger. If the player still has hitpoints, LevelManager sends them back to the checkpoint.
 */
using UnityEngine;
using System.Collections;

public class KillPlayer : MonoBehaviour {
	[HideInInspector]
	public LevelManager levelManager;
	[SerializeField]
	int fixLayer = 20;
	public SpikeSettings Settings;

    void Awake()
    {
        this.gameObject.layer = fixLayer;
        this.levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
    }
	
	bool collisionDetected = false;

	IEnumerator doDamage()
	{
		// The flag stays set for two physics steps, so more trigger entries during the respawn
		// don't deal damage again.
		this.collisionDetected = true;
		PlayerHealth playerHealth = GameMaster.instance.Localplayer.Health;

		playerHealth.ApplyDamage(this.Settings.Damage, true);
		// Example: 3 hitpoints and Damage 1 leave 2, so a respawn starts; a player with no
		// hitpoints left is not respawned here.
		if (playerHealth.Hitpoints > 0)
		{
			this.levelManager.RespawnPlayer();
		}
		
		// Trials to ensure that the player will not respawn on an enemy  
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		collisionDetected = false;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (collisionDetected)
		{
			return;
		}

		if (other.tag == "Player")
        {
			// Kill the player
            if (!collisionDetected)
            {
				StartCoroutine(doDamage());
			}
        }
    }
}
