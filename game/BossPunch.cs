/*
 * Damages the local player when an object tagged Player enters the trigger. If the player
 * survives, it pushes them away after the next physics step. collisionDetected blocks further hits
 * until 0.5 s after the push.
 */
using System.Collections;
using UnityEngine;

public class BossPunch : MonoBehaviour {
	[System.Serializable]
	public struct BossPunchSettings {
		public int Damage;
		public float PunchForce;
	}

	[SerializeField] internal BossPunchSettings Settings;
	bool collisionDetected;

	IEnumerator doDamage()
	{
		this.collisionDetected = true;
		var player = GameMaster.instance.Localplayer;
		var playerHealth = player.Health;

		playerHealth.ApplyDamage(this.Settings.Damage, false);

		if (playerHealth.Hitpoints > 0)
		{
			yield return new WaitForFixedUpdate();
			var delta = player.transform.position - transform.position;
			// Vertical distance is cut to 30% before normalizing so the push is mostly sideways.
			// Example: (2,2) becomes (2,0.6), about (0.96,0.29).
			delta.y *= 0.3f;
			delta.z = 0;
			delta = delta.normalized;
			Debug.Log(string.Format("{0}.doDamage({1} * {2} => {3})", name, delta, Settings.PunchForce, delta * Settings.PunchForce));
			player.PushedBy(delta * Settings.PunchForce, .7f);
		}

		yield return new WaitForSeconds(.5f);
		this.collisionDetected = false;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (this.collisionDetected) { return; }

		if (other.tag == "Player" && !this.collisionDetected) {
			StartCoroutine(doDamage());
		}
	}
}
