/*
 * Fires shots in two phases. Each shot spawns at FireSource and is carried to FireTarget over
 * about 0.25 s with MovePosition. It is then given an impulse toward the player using ShotForce.
 */
using System.Collections;
using UnityEngine;

public class MegalomaniaShooter : BossShooterBase {

	public Transform FireTarget;

	public override IEnumerator Shoot (ShotSettings settings, float? overrideForce=null)
	{
		var delayInstruction = new WaitForSeconds(settings.delay);
		lastShootTimestamp = Time.time;
		var howMany = Random.Range(settings.min, settings.max);
		for (int i = 0; i < howMany; i++) {
			yield return StartCoroutine(Shoot());
			yield return delayInstruction;
		}
	}

	protected override IEnumerator Shoot(float? overrideForce=null)
	{
		OnShooting();
		yield return new WaitForSeconds(.15f);
		var delta = this.FireTarget.position - this.FireSource.position;

		var shot = Instantiate(this.ShotPrefab);
		shot.transform.position = this.FireSource.position;
		var elapsedTime = 0f;
		var totalTime = .25f;
		var normalizedTime = 0f;

		// Speed is set so the trip takes 0.25 s. Example: 2 units gives 8 units/s, about 0.16
		// units per 0.02 s step, and MoveTowards never overshoots.
		var maxSpeed = delta.magnitude / totalTime;
		while (normalizedTime < 1) {
			yield return new WaitForFixedUpdate();
			elapsedTime += Time.fixedDeltaTime;

			normalizedTime = Mathf.Clamp01(elapsedTime / totalTime);

			// If the shot is destroyed mid-trip, the coroutine ends before touching it.
			if (shot == null)
				yield break;

			shot.RigidBody.MovePosition(Vector2.MoveTowards(shot.transform.position, this.FireTarget.position, maxSpeed * Time.fixedDeltaTime));
		}

		// Aims from where the shot now is, not from FireSource.
		delta = this.Player.transform.position - shot.transform.position;
		delta.Normalize();
		shot.Shoot(delta * this.ShotForce);
		yield return new WaitForSeconds(.15f);
	}
}
