/*
 * NoIpi's boss behaviour runs the same four steps every round: back away from the player, close in
 * until within range, taunt, then charge with an impulse. Taking damage too fast sets forceCharge,
 * which cuts the retreat or approach short so the charge comes sooner.
 */
using UnityEngine;
using System.Collections;

public class NoIpi : BossBase {

    [SerializeField] private Transform Range;
    [SerializeField] private float ChargeForce = 220f;

    [SerializeField, ReadOnly] private float rangeX;
    [SerializeField, ReadOnly] private bool forceCharge;

    protected override void Awake() {
        base.Awake();
        rangeX = Mathf.Abs(Range.localPosition.x);
    }
    protected override IEnumerator BossLogic(Vector3 playerPos, Vector3 delta2Player) {

        yield return StartCoroutine(Retreat());
        yield return StartCoroutine(Follow());
        yield return StartCoroutine(Taunt());
        // The charge aims along the offset passed in at the start of the round, not the player's
        // position after following.
        yield return StartCoroutine(Charge(delta2Player));

    }
    protected override void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta) {
        forceCharge = true;
        Debug.LogWarning("DPSAboveThreshold");
    }

    IEnumerator Retreat() {
        enableFollowPlayer = true;
        enableFlip = true;
        inverseFollowPlayer = true;
        float elapsedTime = 0.0f;
        do {
            yield return null;
            elapsedTime += Time.deltaTime;
            // The retreat lasts about 2 seconds of frame time unless a forced charge is pending.
            if (forceCharge) { break; }
        } while (elapsedTime <= 2.0f);
    }

    IEnumerator Follow() {
        enableFollowPlayer = true;
        enableFlip = true;
        inverseFollowPlayer = false;
        Vector3 delta2Player = Vector3.zero;
        do {
            yield return null;
            delta2Player = Player.transform.position - transform.position;
            if (forceCharge) { break; }
        } while (Mathf.Abs(delta2Player.x) > rangeX);
    }
    
    IEnumerator Taunt() {
        Animation.state.SetAnimation(1, "Attack1", false);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator Charge(Vector3 delta2Player) {
        enableFollowPlayer = false;
        enableFlip = false;
        forceCharge = false;
        yield return new WaitForFixedUpdate();
        Animation.state.SetAnimation(1, "Attack4", false);
        Vector2 delta = delta2Player;
        if (delta.y < 0) {
            // Downward aim is dropped, so the charge never pushes down. An offset of (3, -4)
            // becomes (1, 0), giving a push of (220, 0), while (3, 4) gives (132, 176).
            delta.y = 0.0f;
        }
        delta.Normalize();
        Vector2 force = delta * ChargeForce;
        Rigidbody.AddForce(force, ForceMode2D.Impulse);
        yield return new WaitForSeconds(1f);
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
