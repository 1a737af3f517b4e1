/*
 * IceAndFire's boss behaviour: it bites when the player is close and fires a volley otherwise. A
 * flight coroutine pushes the boss upward while the player stands above a height marker. Flight
 * runs alongside the attacks rather than blocking a round, and a cooldown timed from each landing
 * keeps flights apart. Stuns end a flight, and fast damage can start one.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BossShooter))]
public class IceAndFire : BossBase {

    [SerializeField] private Transform HeightLimit;
    [SerializeField] private Transform Attack3Range;
    [SerializeField] private ShotSettings Shots;
    
    [SerializeField] private float FlyForce = 1f;
    [SerializeField, Tooltip("Min elapsed time (in seconds) to be enable to Shoot again")] private float minTimeBetweenFlights = 5;

    [SerializeField, ReadOnly] private float attack3RangeX;
    [SerializeField, ReadOnly] private bool flying;
    [SerializeField, ReadOnly] private Vector2 Velocity;
    private float lastFlyTimestamp;

    protected override void Awake() {
        base.Awake();
        attack3RangeX = Mathf.Abs(Attack3Range.localPosition.x);
    }

    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {
        // Fly up when the player is above the height limit
        if (playerPos.y >= HeightLimit.position.y && !flying && Time.time - lastFlyTimestamp >= minTimeBetweenFlights) {
            // Started without yield, so the bite or volley below still runs this round while the
            // boss flies.
            StartCoroutine(Fly());
        }
        // Swipe bite
        if (Mathf.Abs(delta2Player.x) <= attack3RangeX) {
            yield return StartCoroutine(Attack3());
        }
        // Shots
        else if (Shooter.CanShoot) {
            yield return StartCoroutine(Shooter.Shoot(Shots));
        }
    }

    public override void Stun() {
        base.Stun();
        // Reset flying
        flying = false;
    }

    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
        // Fast damage starts a flight even when the player is below the marker; Fly then pushes
        // once and stops after that first step.
        if (!flying && Time.time - lastFlyTimestamp >= minTimeBetweenFlights) {
            StartCoroutine(Fly());
        }
    }

    IEnumerator Attack3() {
        enableFollowPlayer = false;
        enableFlip = false;
        yield return new WaitForFixedUpdate();
        Rigidbody.velocity = Vector2.zero;
        yield return new WaitForSeconds(0.1f);
        int howMany = Random.Range(1, 2);
        Animation.state.SetAnimation(1, "Attack3", false);

        yield return new WaitForSeconds(1f);
        enableFollowPlayer = true;
        enableFlip = true;
    }

    IEnumerator Fly() {
        Animation.state.SetAnimation(2, "Attack2", true);
        flying = true;
        Vector3 playerPos = Vector3.zero;
        // Guarantees at least one push on the first step, even when the boss is already above the
        // player.
        bool forceUp = true;

        while (flying) {
            yield return new WaitForFixedUpdate();
            playerPos = Player.transform.position;
            if (transform.position.y < playerPos.y || forceUp) {
                Rigidbody.AddForce(Vector2.up * FlyForce);
            }
            Velocity = Rigidbody.velocity;
            if (playerPos.y < HeightLimit.position.y) {
                flying = false;
            }
            forceUp = false;
        }
        // The cooldown counts from the landing: a flight ending at 30 s blocks new flights until
        // 35 s with the default 5 s gap.
        lastFlyTimestamp = Time.time;
        Animation.state.ClearTrack(2);
    }

    protected override void Shooter_Shooting(BossShooterBase shooter) {
        Animation.state.SetAnimation(1, "Attack1", false);
    }

    protected override void FixedUpdate() {
        FollowPlayer();
        if (!enableFollowPlayer) {
            Animation.state.ClearTrack(0);
        }
    }
}
