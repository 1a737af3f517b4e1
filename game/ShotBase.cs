/*
 * Base for projectiles. Awake caches the transform and Rigidbody2D. When two shots collide, both
 * are destroyed; collisions with anything else are ignored here.
 */
using UnityEngine;

public abstract class ShotBase : MonoBehaviour {
	public bool isEnemyShot;
	public int damage = 1;
	public float PushForce = 1;

	public Transform CurrentTransform { get; private set; }
	public Rigidbody2D RigidBody { get; private set; }

	protected virtual void Awake ()
	{
		CurrentTransform = transform;
		RigidBody = GetComponent<Rigidbody2D>();
	}

	protected virtual void OnDestroy ()
	{
		CurrentTransform = null;
		RigidBody = null;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		var shot = col.gameObject.GetComponent<ShotBase>();
		if (shot == null) {
			return;
		}

		Destroy(shot.gameObject);
		Destroy(this.gameObject);
	}
}
