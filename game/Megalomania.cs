/*
 * Megalomania's boss behaviour: each round may answer fast player damage with a forced volley. The
 * boss runs under a hook when the player climbs above it or on an HP-based random chance, and
 * otherwise attacks in melee or fires from its movement limit. The hook trip is a hand-off:
 * GetUnderHook raises a flag, and WalkUnderHook in FixedUpdate walks the boss toward the hook and
 * clears the flag on arrival. GetToHook then moves the boss onto the hook, shoots, and drops it
 * back under.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(MegalomaniaShooter))]
public class Megalomania : BossBase {
    #region External Objects
    public Transform UnderHook;
    public Transform Hook;
    public Transform FireSource;
    public Transform Range;
    public Collider2D[] Colliders;

    [Tooltip("Shots at hook")]
    public ShotSettings AtHookShots;

    [Tooltip("Shots forced to break player damage streak")]
    public ShotSettings ForceShots;

    [Tooltip("Shots fires when player is outof range and boss is at movement limit")]
    public ShotSettings AtLimitShots;
    #endregion

    #region Internal Stuff
    [SerializeField, ReadOnly] private float xRange;
    /// <summary>
    /// Set by DPSAboveThreshold and cleared only when a forced volley fires, so it carries across
    /// rounds while the shooter is busy.
    /// </summary>
    [SerializeField, ReadOnly] private bool forceShoot;
    private float random;
    private float initialHookProbability;
    private float hookProbability;
    private float lastHookTimeStamp;
    private bool enableWalkUnderHook;
    private float defaultHookProbability = 0.2f;
    private float lowHealthHookProbability = 0.6f;
    private float minHookTimeDelta = 5.0f;
    #endregion

    #region Main Callbacks
    protected override void Awake() {
        base.Awake();
        Vector3 delta = Range.position - transform.position;
        // World-space horizontal gap to the Range marker, measured once in Awake.
        xRange = Mathf.Abs(delta.x);
        SetObjects(false);
    }

    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {
        // Check if we should shoot to increase DPS above threshold. Don't wait for it, get under hook instead.
        if(forceShoot && Shooter.CanShoot) {
            forceShoot = false;
            yield return StartCoroutine(Shooter.Shoot(ForceShots));
        }

        if(playerPos.y > Hook.position.y) {
            // Player went up, do a run under hook
            yield return StartCoroutine(GetUnderHook());
        }

        // Update probability
        if(Health.hp >= 18) {
            // HP of 18 and above uses initialHookProbability, 10 to 17 uses 0.2, and below 10 uses
            // 0.6.
            hookProbability = initialHookProbability;
        }
        else if(Health.hp < 18 && Health.hp >= 10) {
            hookProbability = defaultHookProbability;
        }
        else if(Health.hp < 10) {
            hookProbability = lowHealthHookProbability;
        }

        random = Random.value;
        // Player is still at the position (smaller y) we ended last encounter
        // Go to the hook with the current hook probability
        if(random <= hookProbability && (Time.time - lastHookTimeStamp > minHookTimeDelta)) {
            // Example: at 8 HP the chance is 0.6, so a roll of 0.45 sends the boss to the hook if
            // more than 5 seconds have passed since the last trip began, while a roll of 0.7
            // attacks instead. Right after a climb-triggered trip the timestamp is fresh, so this
            // check fails unless that trip took over 5 seconds.
            yield return StartCoroutine(GetUnderHook());
        }
        // Attack 
        else {
            yield return StartCoroutine(Attack(delta2Player));
        }
    }

    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
        // Player dealt bigger damage than threshold, Boss will respond in the next round
        forceShoot = true;
    }

    protected override void Shooter_Shooting(BossShooterBase shooter) {
        Animation.state.SetAnimation(1, "Attack3", false);
    }
    #endregion

    #region Coroutines
    IEnumerator Attack(Vector3 delta) {
        // If player is in range, do attacks and ignore other stuff in a row that maximizes player engagement
        if (Mathf.Abs(delta.x) <= xRange) {
            enableFollowPlayer = false;
            enableFlip = false;

            yield return new WaitForSeconds(0.1f);

            // One to three swings, because the int Random.Range excludes 4; Attack1 plays when the
            // player is more than one unit above, otherwise Attack2.
            int howMany = Random.Range(1, 4);
            for(int i = 0; i < howMany; i++) {
                if (delta.y > 1.0f) {
                    Animation.state.SetAnimation(1, "Attack1", false);
                }
                else {
                    Animation.state.SetAnimation(1, "Attack2", false);
                }
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0.5f);
            enableFollowPlayer = true;
            enableFlip = true;
        }

       // If player left the range, and boss is at the limit, use at limit shots
       // Using atLimit from FollowPlayer()
       else if(atLimit && Shooter.CanShoot) {
            Debug.Log("AtlimitShots!");
            yield return StartCoroutine(Shooter.Shoot(AtLimitShots));
            yield return new WaitForSeconds(1.0f);
        }
    }

    void SetColliders(bool enabled) {
        for (int i = 0; i < Colliders.Length; i++) {
            Colliders[i].enabled = enabled;
        }
    }

    #endregion

    #region Hook Control Coroutines
    IEnumerator GetUnderHook() {
        enableFollowPlayer = false;
        enableWalkUnderHook = true;
        while (enableWalkUnderHook) {
            // Waits frame by frame until WalkUnderHook, running in FixedUpdate, gets within 0.3
            // units of the hook and clears the flag.
            yield return null;
        }
        yield return StartCoroutine(GetToHook());
    }

    IEnumerator GetToHook() {
        WaitForFixedUpdate fixedUpdate = new WaitForFixedUpdate();
        // Stamped when the trip starts; the 5-second gap in BossLogic is measured from this value.
        lastHookTimeStamp = Time.time;
        yield return fixedUpdate;
        Brightable.R = 0.5f;
        Brightable.G = 0.5f;
        Brightable.B = 2.5f;
        Rigidbody.velocity = Vector2.zero;
        // A kinematic body and disabled colliders keep gravity and collisions off the boss at the
        // hook; the extra fixed step lets physics apply this before the move.
        Rigidbody.isKinematic = true;
        SetColliders(false);
        yield return fixedUpdate;
        transform.position = Hook.position;
        Animation.skeleton.FlipY = true;
        yield return StartCoroutine(Shooter.Shoot(AtHookShots));
        Animation.skeleton.FlipY = false;
        transform.position = UnderHook.position;
        SetColliders(true);
        Brightable.R = 1f;
        Brightable.G = 1f;
        Brightable.B = 1f;
        yield return fixedUpdate;
        // Physics comes back one step after the drop under the hook, with the colliders already
        // re-enabled.
        Rigidbody.isKinematic = false;
        enableFollowPlayer = true;
        yield return new WaitForSeconds(1f);
    }

    #endregion

    #region Update Call
    void WalkUnderHook() {
        // Reset on each step; FollowPlayer, called right after in FixedUpdate, may set it again.
        atLimit = false;
        if (!enableWalkUnderHook) {
            return;
        }
        if (Animation.AnimationName != WalkAnimName) {
            Animation.state.SetAnimation(0, WalkAnimName, true);
        }
        Vector3 position = transform.position;
        Vector3 delta = Hook.position - position;
        delta.y = 0;
        // Within 0.3 units horizontally the walk ends and GetUnderHook resumes.
        if (Mathf.Abs(delta.x) < 0.3f) {
            enableWalkUnderHook = false;
            return;
        }
        // Full walking speed toward the hook, zeroed when the boss already stands at the left or
        // right limit in that direction.
        delta.x = Mathf.Sign(delta.x) * Speed;
        if (delta.x < 0) {
            if (position.x <= LeftLimit.position.x) {
                delta.x = 0;
            }
        }
        if (delta.x > 0) {
            if (position.x >= RightLimit.position.x) {
                delta.x = 0;
            }
        }
        Rigidbody.velocity = delta;
    }
    #endregion

    protected override void FixedUpdate() {
        WalkUnderHook();
        FollowPlayer();
        // Track 0 is cleared only when the boss is neither following nor walking, so the walk
        // animation set above survives.
        if (!enableFollowPlayer && !enableWalkUnderHook) {
            Animation.state.ClearTrack(0);
        }
    }
}
