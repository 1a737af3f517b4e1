/*
 * Hubbo's boss behaviour: each BossLogic round picks one move from the player's offset. It swings
 * upward when the player is close and at or above a marker, strikes the ground when the player is
 * close, and otherwise fires a volley from the BossShooter. Attack coroutines pause following and
 * flipping, then hand control back to FollowPlayer in FixedUpdate.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BossShooter))]
public class Hubbo : BossBase {

    public Transform Attack1Range;
    public Transform Attack3Range;

    [SerializeField, ReadOnly] private float attack1RangeX;
    [SerializeField, ReadOnly] private float attack3RangeX;

    [Tooltip("Shots at hook")]
    public ShotSettings Shots;

    protected override void Awake() {
        base.Awake();

        // Only the horizontal offsets of the two range markers are kept, as absolute distances, so
        // one range covers both sides of the boss.
        attack1RangeX = Mathf.Abs(Attack1Range.localPosition.x);
        attack3RangeX = Mathf.Abs(Attack3Range.localPosition.x);
    }
    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {
        if (Mathf.Abs(delta2Player.x) <= attack1RangeX) {
            if (playerPos.y >= Attack1Range.position.y) {
                yield return StartCoroutine(Attack1());
                // Ends the round here, so a high, close player gets Attack1 only and never Attack3
                // or a volley in the same round.
                yield break;
            }
        }
        if (Mathf.Abs(delta2Player.x) <= attack3RangeX) {
            yield return StartCoroutine(Attack3());
        }
        else if (Shooter.CanShoot) {
            yield return StartCoroutine(Shooter.Shoot(Shots));
        }
    }
    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
    }

    IEnumerator Attack1() {
        enableFollowPlayer = false;
        enableFlip = false;
        yield return new WaitForSeconds(0.1f);
        // One or two swings: int Random.Range excludes its upper bound.
        int howMany = Random.Range(1, 3);
        for (int i = 0; i < howMany; i++) {
            Animation.state.SetAnimation(1, "Attack1", false);
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.5f);
        enableFollowPlayer = true;
        enableFlip = true;
    }

    IEnumerator Attack3() {
        enableFollowPlayer = false;
        enableFlip = false;
        yield return new WaitForFixedUpdate();
        // Velocity is cleared after a physics step, so the boss stops before the strike animation
        // starts.
        Rigidbody.velocity = Vector2.zero;
        yield return new WaitForSeconds(0.1f);
        int howMany = Random.Range(1, 2);
        Animation.state.SetAnimation(1, "Attack3", false);

        yield return new WaitForSeconds(1f);
        enableFollowPlayer = true;
        enableFlip = true;
    }

    protected override void Shooter_Shooting(BossShooterBase shooter) {
        Animation.state.SetAnimation(1, "Attack2", false);
    }

    protected override void FixedUpdate() {
        FollowPlayer();
        if (!enableFollowPlayer) {
            Animation.state.ClearTrack(0);
        }
    }
}
