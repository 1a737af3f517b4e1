/*
 * Electric Mendoza boss built on BossBase. Each BossLogic cycle either flies the waypoint path or
 * waits 1 s, plays Attack2 or Attack5, and waits 1 s. Fly pushes the body toward each point in
 * turn while ChangeAttacksOnTheFly loops flight attacks on track 1 and fires volleys when the
 * shooter allows. Losing hp fast sets forceFly. A finished flight clears both flags and restarts
 * the flight cooldown.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BossShooter))]
public class ElectricMendoza : BossBase {

	[SerializeField] private Waypoints waypoints;
	readonly int defaultWaypointIdx = -1;
	[SerializeField] [ReadOnly] int currentwaypointIdx = -1;

	[SerializeField] [ReadOnly] bool flying;
	float lastFlyTimestamp;
	[SerializeField] ShotSettings Shots;
	[SerializeField] [ReadOnly] bool forceFly;

	[SerializeField] [Tooltip("Min elapsed time (in seconds) to be enable to Shoot again")]
	float minTimeBetweenFlights = 5;
	[SerializeField] float FlyForce = 1;

	bool CanFly
	{
		get {
			return (Time.time - this.lastFlyTimestamp) > this.minTimeBetweenFlights;
		}
	}

	protected override IEnumerator BossLogic (Vector3 playerPos, Vector3 delta2Player)
	{
		var attackNames = new string[] {"Attack2", "Attack5"};

		// forceFly bypasses both the cooldown and the coin flip.
		if ((CanFly && Random.value >= .5f) || this.forceFly) {
			yield return StartCoroutine(Fly());
		} else {
			yield return new WaitForSeconds(1);
			yield return StartCoroutine(Attack(attackNames[Random.Range(0, attackNames.Length)]));
			yield return new WaitForSeconds(1);
		}
	}

	protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta)
	{
		forceFly = true;
	}

	/// <summary>
	/// Passing idx resets the counter before the increment. Example with 3 points: Fly passes -1
	/// and gets point 0, later calls give points 1 and 2, and the next call returns null and resets
	/// the counter to -1.
	/// </summary>
	Transform GetNextWaypoint(int? idx=null)
	{
		if (idx != null) {
			this.currentwaypointIdx = idx.Value;
		}
		this.currentwaypointIdx++;
		if (this.currentwaypointIdx >= this.waypoints.Points.Length) {
			this.currentwaypointIdx = defaultWaypointIdx;
			return null;
		}

		if (this.currentwaypointIdx < 0)
			return null;

		return this.waypoints.Points[this.currentwaypointIdx];
	}

	IEnumerator ChangeAttacksOnTheFly()
	{
		var attackNames = new string[] {"Attack1", "Attack4"};
		// flying is checked only between iterations. A wait or volley in progress finishes after
		// the flight ends, and then track 1 is cleared.
		while (this.flying) {
			Animation.state.SetAnimation(1, attackNames[Random.Range(0, attackNames.Length)], true);
			yield return new WaitForSeconds(Random.Range(1f, 3f));
			if (Shooter.CanShoot) {
				yield return StartCoroutine(Shooter.Shoot(Shots));
			}
		}
		Animation.state.ClearTrack(1);
	}

	IEnumerator Fly()
	{
		this.flying = true;
		this.StartCoroutine(ChangeAttacksOnTheFly());
		var point = this.GetNextWaypoint(defaultWaypointIdx);
		while (point != null) {
			yield return new WaitForFixedUpdate();
			var delta = point.position - transform.position;
			// Compares squared lengths, so a point counts as reached within 0.25 units.
			if (delta.sqrMagnitude < (.25f * .25f))
			{
				point = GetNextWaypoint();
			} else {
				delta = delta.normalized;
				this.Rigidbody.AddForce(delta * FlyForce, ForceMode2D.Force);
			}
		}

		this.flying = false;
		this.forceFly = false;
		this.lastFlyTimestamp = Time.time;
	}

	IEnumerator Attack(string animName)
	{
		this.enableFollowPlayer = false;
		this.enableFlip = false;
		yield return new WaitForSeconds(.1f);
		Animation.state.SetAnimation(1, animName, false);
		yield return new WaitForSeconds(.75f);
		this.enableFollowPlayer = true;
		this.enableFlip = true;
	}

	protected override void Shooter_Shooting (BossShooterBase shooter)
	{
		// Each shot interrupts the looping flight animation with a single Attack3 on the same
		// track.
		Animation.state.SetAnimation(1, "Attack3", false);
	}

	protected override void FixedUpdate ()
	{
		FollowPlayer();

		if (!this.enableFollowPlayer) {
			Animation.state.ClearTrack(0);
		}
	}
}
