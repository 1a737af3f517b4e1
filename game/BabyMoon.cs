/*
 * Baby Moon boss built on BossBase. Each BossLogic cycle picks one attack animation from two
 * facts: whether the player is at or above HeightLimit, and whether hp is 10 or less. It then
 * waits, and usually reverses the follow direction. Stun adds a volley of Shots. Losing hp fast
 * fires DPSShots with DPSShotForce in place of the shooter's own force.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BossShooter))]
public class BabyMoon : BossBase {
	[SerializeField] Transform HeightLimit;
	[SerializeField] ShotSettings Shots;
	[SerializeField] ShotSettings DPSShots;
	[SerializeField] float DPSShotForce = 30;

	protected override IEnumerator BossLogic (Vector3 playerPos, Vector3 delta2Player)
	{
		var lowHealth = this.Health.hp <= 10;
		// At low health there is a half chance of Attack6 before the regular attack, giving two
		// attacks in one cycle.
		if (lowHealth && UnityEngine.Random.value >= .5f) {
			yield return StartCoroutine(Attack("Attack6"));
		}

		if (playerPos.y >= this.HeightLimit.position.y) {
			if (!lowHealth) {
				yield return StartCoroutine(Attack("Attack2"));
			}
			else {
				yield return StartCoroutine(Attack("Attack5"));
			}
		} else {
			if (!lowHealth) {
				yield return StartCoroutine(Attack("Attack1"));
			} else {
				yield return StartCoroutine(Attack("Attack3"));
			}
		}

		yield return new WaitForSeconds(UnityEngine.Random.Range(.2f, 1.5f));

		// Random.value lies in 0..1, so the follow direction flips about 80% of the time.
		if (UnityEngine.Random.value >= .2f) {
			this.inverseFollowPlayer = !this.inverseFollowPlayer;
		}

		yield return new WaitForSeconds(UnityEngine.Random.Range(.2f, .5f));
	}

	public override void Stun ()
	{
		base.Stun();
		StartCoroutine(Shooter.Shoot(this.Shots));
	}

	protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta)
	{
		base.StartCoroutine(Shooter.Shoot(this.DPSShots, this.DPSShotForce));
	}

	/// <summary>
	/// Movement and facing freeze for about 0.85 s. The attack starts on track 1 after a 0.1 s
	/// pause and does not loop.
	/// </summary>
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

	protected override void FixedUpdate ()
	{
		FollowPlayer();

		// While an attack has following disabled, track 0 (the walk) is cleared so only the attack
		// track shows.
		if (!this.enableFollowPlayer) {
			Animation.state.ClearTrack(0);
		}
	}
}
