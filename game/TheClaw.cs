/*
 * TheClaw's boss behaviour: each round it either taunts, charges and retreats, or fires a volley.
 * It then idles for a random time and may flip between chasing and fleeing. Update rescales
 * animation and movement speed from HP every frame, so the boss grows faster as it weakens.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TheClawShooter))]
public class TheClaw : BossBase {

    [SerializeField, ReadOnly] private bool forceCharge;

    [SerializeField] private ShotSettings Shots;

    /// <summary>
    /// HP endpoints for the speed scaling in Update.
    /// </summary>
    private float maxHealth = 20;
    private float minHealth = 1;
    [SerializeField] private float initAnimSpeed = 0.5f;
    [SerializeField] private float endAnimSpeed = 5f;
    [SerializeField] private float initMoveSpeed = 1f;
    [SerializeField] private float endMoveSpeed = 5f;
    [SerializeField] private float ChargeForce = 220f;

    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {

        // && binds before ||, so a charge happens on a forced charge, or below 10 HP on a coin
        // flip.
        if (Health.hp < 10 && Random.value >= 0.5f || forceCharge ) {
            yield return StartCoroutine(Taunt());
            yield return StartCoroutine(Charge(delta2Player));
            yield return StartCoroutine(Retreat());
        }
        else if (Shooter.CanShoot) {
            yield return StartCoroutine(Shooter.Shoot(Shots));
        }

        if (!inverseFollowPlayer) {
            // Chasing waits 1 to 5 seconds and fleeing waits 0.2 to 2.5 seconds; after a charge,
            // Retreat has left the boss fleeing, so the short wait applies.
            yield return new WaitForSeconds(Random.Range(1.0f, 5.0f));
        }else {
            yield return new WaitForSeconds(Random.Range(0.2f, 2.5f));
        }
        
        if (Random.value >= 0.5f) {
            // Even odds of switching direction each round.
            inverseFollowPlayer = !inverseFollowPlayer;
        }
    }
    
    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
        forceCharge = true;
    }

    IEnumerator Retreat() {
        enableFollowPlayer = true;
        enableFlip = true;
        inverseFollowPlayer = true;
        float elapsedTime = 0.0f;
        do
        {
            yield return null;
            elapsedTime += Time.deltaTime;
            // A damage burst during the retreat ends it at once, so the next round charges again.
            if (forceCharge)
            { break; }
        } while (elapsedTime <= 2.0f);
    }

    IEnumerator Taunt() {
        enableFollowPlayer = false;
        enableFlip = false;
        // All animation tracks are cleared for the half-second pause before the charge.
        Animation.state.ClearTracks();
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator Charge(Vector3 delta2Player) {
        enableFollowPlayer = false;
        enableFlip = false;
        forceCharge = false;
        yield return new WaitForFixedUpdate();
        Animation.state.SetAnimation(1, "Attack", false);
        Vector2 delta = delta2Player;
        if (delta.y < 0) {
            // Downward aim is dropped and the direction normalized, so each impulse has the size
            // of ChargeForce unless the offset is zero or straight down.
            delta.y = 0.0f;
        }
        delta.Normalize();
        Vector2 force = delta * ChargeForce;
        Rigidbody.AddForce(force, ForceMode2D.Impulse);
        yield return new WaitForSeconds(1f);
        enableFollowPlayer = true;
        enableFlip = true;
    }

    public override void Stun() {
        base.Stun();
        if (Random.value >= 0.5f) {
            // Half of all stuns fire a volley that runs alongside the stun without delaying it.
            StartCoroutine(Shooter.Shoot(Shots));
        }
    }
    
    protected override void Shooter_Shooting(BossShooterBase shooter) {
    }

    // Update is called once per frame
    void Update() {
        // Animation and move speed scale with HP: slowest at 20 HP, fastest at 1. Lerp clamps HP to
        // that range.
        Animation.timeScale = Utility.Lerp(initAnimSpeed, endAnimSpeed, maxHealth, minHealth, Health.hp);
        Speed = Utility.Lerp(initMoveSpeed, endMoveSpeed, maxHealth, minHealth, Health.hp);
    }

    protected override void FixedUpdate() {
        FollowPlayer();
        if (!enableFollowPlayer) {
            Animation.state.ClearTrack(0);
        }
    }
}
