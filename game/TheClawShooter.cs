/*
 * Fires each shot along a fixed Direction, normalized in Awake, with its x sign set toward the
 * player at each shot and y left unchanged. Example: (1,1) becomes (0.71,0.71), and with the
 * player to the left it becomes (-0.71,0.71).
 */
using UnityEngine;
using System.Collections;

public class TheClawShooter : BossShooterBase {
	public Vector2 Direction;

	void Awake()
	{
		this.Direction.Normalize();
	}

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
		// The Direction field is overwritten and keeps its sign between shots. Mathf.Sign(0) is 1,
		// so a player directly above gets positive x.
		this.Direction.x = Mathf.Abs(this.Direction.x) * Mathf.Sign(delta.x);
		var force = overrideForce != null ? overrideForce.Value : ShotForce;
		shot.Shoot(this.Direction * force);
		yield return new WaitForSeconds(.15f);
	}
}
