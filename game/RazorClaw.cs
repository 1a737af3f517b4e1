/*
 * RazorClaw's boss behaviour: the boss starts invisible and weightless and fades in on its first
 * round. Each round it fires its main volley, adds a second shooter's volley at low HP, and ends
 * with a random melee animation. Its death is reported to the SetupRazorClaw object.
 */
using UnityEngine;
using System.Collections;

public class RazorClaw : BossBase {

    [SerializeField] private ShotSettings NormalShots;
    [SerializeField] private ShotSettings AltShots;

    [SerializeField] private BossShooterBase AltShooter;

    [SerializeField] private SetupRazorClaw Setup;

    private bool showed;
    
    private string[] highHpAttacks = new string[] { "Attack1", "Attack2" };
    private string[] lowHpAttacks = new string[] { "Attack4", "Attack5" };

    protected override void Awake() {
        base.Awake();
        Brightable.A = 0;
        // Zero alpha and zero gravity keep the boss hidden and in place until Show runs.
        Rigidbody.gravityScale = 0f;
    }

    public override void KillEnemy() {
        base.KillEnemy();
        Setup.BossKilled();
    }
    
    string getAttackName(string[] attackNames) {
        return attackNames[Random.Range(0, attackNames.Length)];
    }

    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {

        if(!showed) {
            yield return StartCoroutine(Show());
        }

        // At 7 HP or less the alternate volley joins in and the melee pool switches to Attack4 and
        // Attack5.
        bool lowHp = Health.hp <= 7;

        if(Shooter.CanShoot) {
            yield return StartCoroutine(Shooter.Shoot(NormalShots));
        }

        if(lowHp && AltShooter.CanShoot) {
            yield return StartCoroutine(AltShooter.Shoot(AltShots));
        }

        yield return StartCoroutine(Attack(getAttackName(lowHp ? lowHpAttacks : highHpAttacks)));
    }

    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
        StartCoroutine(AltShooter.Shoot(AltShots));
    }

    public override void Stun() {
        base.Stun();
        // About a 40% chance per stun to switch between chasing and fleeing.
        if (Random.value >= 0.6f) {
            inverseFollowPlayer = !inverseFollowPlayer;
        }
    }

    IEnumerator Show() {
        showed = true;
        enableFollowPlayer = false;
        enableFlip = false;
        float fadeTime = 2.0f;
        float elapsedTime = 0.0f;
        while(elapsedTime <= fadeTime) {
            yield return null;
            elapsedTime += Time.deltaTime;
            // Alpha rises linearly over 2 seconds: 0.25 after half a second, clamped to 1 at the
            // end.
            Brightable.A = Mathf.Clamp01(elapsedTime / fadeTime);
        }
        Brightable.A = 1;
        yield return new WaitForFixedUpdate();
        // Gravity turns on only after the fade-in completes, so the boss then falls into place.
        Rigidbody.gravityScale = 5.8f;
        yield return new WaitForSeconds(1f);
        enableFollowPlayer = true;
        enableFlip = true;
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
        // showed is set at the start of Show, so FollowPlayer runs from then on, while following
        // stays disabled until Show finishes.
        if(!showed) {
            return;
        }
        FollowPlayer();
        if (!enableFollowPlayer) {
            Animation.state.ClearTrack(0);
        }
    }
}
