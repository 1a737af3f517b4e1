/*
 * Gives a shot one impulse after the next physics step, then destroys it LifeSpan seconds later.
 * The shooted guard ignores any repeat Shoot calls.
 */
using UnityEngine;
using System.Collections;

public class BossShot : ShotBase {
	bool shooted;
	public float LifeSpan = 2;

	IEnumerator doShoot(Vector2 force)
	{
		this.shooted = true;
		yield return new WaitForFixedUpdate();
		this.RigidBody.AddForce(force, ForceMode2D.Impulse);
		Destroy(gameObject, this.LifeSpan);
	}

	public void Shoot(Vector2 force)
	{
		if (!this.shooted)
		{
			StartCoroutine(doShoot(force));
		}
	}
}
