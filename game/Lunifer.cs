/*
 * Lunifer's boss behaviour: each round fires a volley when the shooter is ready, then plays one or
 * two melee animations picked at random from pools chosen by remaining HP. A separate coroutine
 * started in Awake makes the boss hop at random intervals while the application plays.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BossShooter))]
public class Lunifer : BossBase {
    [SerializeField] private ShotSettings Shots;
    [SerializeField] private float JumpForce = 10f;

    private string[] highHpAttacks = new string[] { "Attack1", "Attack2" };
    private string[] lowHpAttacks = new string[] { "Attack6", "Attack7" };
    private string[] ultralowHpAttacks = new string[] { "Attack5", "Attack2", "Attack7" };

    string getAttackName(string[] attackNames) {
        return attackNames[Random.Range(0, attackNames.Length)];
    }

    protected override void Awake() {
        base.Awake();
        StartCoroutine(Jump());
    }

    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {
        // At 10 HP or less both flags hold, so the round adds an extra attack from the ultra-low
        // pool before one from the low pool.
        bool lowHp = Health.hp <= 20;
        bool ultraLowHP = Health.hp <= 10;

        if(Shooter.CanShoot) {
            yield return StartCoroutine(Shooter.Shoot(Shots));
        }

        if(ultraLowHP) {
            yield return StartCoroutine(Attack(getAttackName(ultralowHpAttacks)));
            if (inverseFollowPlayer) {
                inverseFollowPlayer = false;
            }
        }

        yield return StartCoroutine(Attack(getAttackName(lowHp ? lowHpAttacks : highHpAttacks)));
    }

    public override void Stun() {
        base.Stun();
        // About a 40% chance per stun to switch between chasing and fleeing the player.
        if (Random.value >= 0.6f) {
            inverseFollowPlayer = !inverseFollowPlayer;
        }
    }

    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
        StartCoroutine(Shooter.Shoot(Shots));
    }

    IEnumerator Jump() {
        while (Application.isPlaying) {
            // Waits 3 to 7 seconds, then a physics step so the impulse is applied in fixed-update
            // timing.
            yield return new WaitForSeconds(Random.Range(3f, 7.0f));
            yield return new WaitForFixedUpdate();
            Rigidbody.AddForce(Vector2.up * JumpForce, ForceMode2D.Impulse);
        }
    }

    IEnumerator Attack(string animName) {
        enableFollowPlayer = false;
        enableFlip = false;
        yield return new WaitForSeconds(0.1f);
        
        Animation.state.SetAnimation(1, animName, false);
        yield return new WaitForSeconds(0.75f);

        enableFollowPlayer = true;
        enableFlip = true;
    }

    protected override void FixedUpdate() {
        FollowPlayer();
        if (!enableFollowPlayer) {
            Animation.state.ClearTrack(0);
        }
    }
}
