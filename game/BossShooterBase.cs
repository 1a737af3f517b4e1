/*
 * Shared state for boss shooters: prefab, force, fire point, cooldown timestamp and the Shooting
 * callback bosses subscribe to. Subclasses implement both the public volley Shoot and the
 * protected single-shot Shoot.
 */
using System;
using UnityEngine;
using System.Collections;

public abstract class BossShooterBase : MonoBehaviour {
	[SerializeField] protected float ShotForce;
	[SerializeField] protected BossShot ShotPrefab;
	[SerializeField] [Tooltip("Min elapsed time (in seconds) to be enable to Shoot again")]
	protected float minTimeBetweenShots = 3;

	protected float lastShootTimestamp;

	[SerializeField] protected Transform FireSource;
	public Action<BossShooterBase> Shooting;

	public PlayerControllerTouch Player {
		get { return GameMaster.instance.Localplayer; }
	}

	protected void OnShooting()
	{
		if (Shooting != null) {
			Shooting(this);
		}
	}

	public virtual bool CanShoot
	{
		get {
			// Example: with a 3 s minimum and the last volley at 10 s, CanShoot is true only after
			// 13 s. The timestamp starts at 0.
			return (Time.time - this.lastShootTimestamp) > this.minTimeBetweenShots;
		}
	}

	public abstract IEnumerator Shoot(ShotSettings settings, float? overrideForce=null);
	protected abstract IEnumerator Shoot(float? overrideForce=null);

	void OnDestroy ()
	{
		// Drops every subscriber along with the shooter.
		this.Shooting = null;
	}
}
