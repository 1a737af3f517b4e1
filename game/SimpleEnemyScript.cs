/*
 * A patrolling enemy that moves only while the shared IsActive flag is true. Each physics step
 * sets its horizontal speed and casts a line from sightStart to sightEnd. A hit flips the sprite
 * and reverses direction. Stun turns it toward the local player. Touching the player damages the
 * player once, pushes a surviving player away and then kills the enemy.
 */
using UnityEngine;

public class SimpleEnemyScript : EnemyBase
{
    /// <summary>
    /// Static, so one flag starts or halts every instance at once.
    /// </summary>
    public static bool IsActive = false;

    public Transform sightStart;

    public Transform sightEnd;

    public LayerMask detectWhat;

    private bool colliding;

    public int Damage2Player = 2;

    public float velocity = 3.0f;

    public bool CanBeStunned = true;
    private bool stunned = false;

    private bool detectCollisions = true;

    public Rigidbody2D CachedRigidBody { get; private set; }

    private void Awake()
    {
        CachedRigidBody = GetComponent<Rigidbody2D>();
    }

    void OnDestroy()
    {
        CachedRigidBody = null;
    }

    void FixedUpdate()
    {
        if (!IsActive)
        {
            return;
        }

        // Reset the velocity
        CachedRigidBody.velocity = new Vector2(velocity, CachedRigidBody.velocity.y);

        RaycastHit2D hit = Physics2D.Linecast(sightStart.position, sightEnd.position, detectWhat);
        colliding = hit ? true : false;
        if (colliding)
        {
            // The sprite scale and the velocity are negated together, so the enemy faces the way
            // it moves.
            transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
            velocity *= -1;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(sightStart.position, sightEnd.position);
    }

	public override void Stun()
	{
		if (!CanBeStunned)
		{
            return;
        }
		
		var playerPos = GameMaster.instance.Localplayer.transform.position;
		var delta = playerPos - transform.position;
		
		// E.g. velocity -3 with the player to the right gives 3. When delta.x is 0, Mathf.Sign
		// returns 1, so the enemy turns right.
		velocity = Mathf.Abs(velocity) * Mathf.Sign(delta.x);
        transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x) * Mathf.Sign(delta.x), transform.localScale.y);
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        if (!detectCollisions)
        {
            return;
        }
		
        if (col.gameObject.tag == "Player")
        {
            // Currently only first player gets the damage
            // Disable flipping back and forth on collision
            detectCollisions = false; 

            var health = GameMaster.instance.Localplayer.Health;
            
            health.ApplyDamage(Damage2Player);
            if (health.Hitpoints > 0)
            {
                var player = GameMaster.instance.Localplayer;
                player.DisableInput(0.5f);

                // The push follows the collision's relative velocity scaled to length 10; a zero
                // relative velocity gives no push.
                var force = col.relativeVelocity.normalized * 10;
                player.CachedRigidBody.AddForce(force, ForceMode2D.Impulse);
            }

            KillEnemy();
        }
    }
}
