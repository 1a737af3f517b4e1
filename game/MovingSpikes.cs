/*
 * Hurts the local player on trigger contact, then ignores further contact for 1.5 seconds. A
 * surviving player is knocked back with an impulse and has input blocked for half a second.
 */
using UnityEngine;
using System.Collections;

public class MovingSpikes : MonoBehaviour {

	public int Damage2Player = 1;

    private bool _detectCollision = true;

    private IEnumerator doDisableDamage(float time)
    {
        yield return new WaitForSeconds(time);
        _detectCollision = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player") && _detectCollision)
        {
            _detectCollision = false;

            // Make some additional delay so that
            // we do not cause backlash
            StartCoroutine(doDisableDamage(1.5f));

            PlayerHealth hp = GameMaster.instance.Localplayer.Health;
            hp.ApplyDamage(Damage2Player);

            if (hp.Hitpoints > 0)
            {
                PlayerControllerTouch player = GameMaster.instance.Localplayer;

                // Reverses and doubles the player's current velocity, e.g. (3, -1) becomes (-6,
                // 2); if the x part is 0, a random push of 2 to 4.5 away from the spikes is used
                // instead.
                Vector2 pushAway = player.CachedRigidBody.velocity * -2;

                if (pushAway.x == 0)
                {
                    Vector3 delta = player.transform.position - transform.position;
                    pushAway.x = Random.Range(2,4.5f) * Mathf.Sign(delta.x);
                }

                // The push is computed before this call, because DisableInput zeroes the player's
                // velocity.
                player.DisableInput(0.5f);

                Vector2 force = pushAway * 1;

                player.CachedRigidBody.AddForce(force, ForceMode2D.Impulse);
            }
        }
    }
}
