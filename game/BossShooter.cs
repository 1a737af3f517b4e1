/*
 * Fires volleys aimed at the local player. Each shot raises Shooting, waits 0.15 s, spawns the
 * prefab at FireSource and gives it an impulse toward the player's position at that moment. It
 * waits another 0.15 s, then the volley delay. Starting a volley records the timestamp used by
 * CanShoot.
 */
using System.Collections;
using UnityEngine;

public class BossShooter : BossShooterBase {

	public override IEnumerator Shoot (ShotSettings settings, float? overrideForce=null)
	{
		var delayInstruction = new WaitForSeconds(settings.delay);
		lastShootTimestamp = Time.time;
		var howMany = Random.Range(settings.min, settings.max);
		for (int i = 0; i < howMany; i++) {
			yield return StartCoroutine(Shoot(overrideForce));
			yield return delayInstruction;
		}
	}

	protected override IEnumerator Shoot(float? overrideForce=null)
	{
		OnShooting();
		yield return new WaitForSeconds(.15f);
		var shot = Instantiate(this.ShotPrefab);
		shot.transform.position = this.FireSource.position;
		var delta = this.Player.transform.position - shot.transform.position;
		delta.Normalize();
		// A given overrideForce replaces ShotForce, as with BabyMoon's DPSShotForce.
		var force = overrideForce != null ? overrideForce.Value : ShotForce;
		shot.Shoot(delta * force);
		yield return new WaitForSeconds(.15f);
	}
}
