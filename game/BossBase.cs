/*
 * Abstract boss base. Awake caches the required components, subscribes to the shooter's Shooting
 * event if a shooter exists, and hides EnableObjects, which are shown again on KillEnemy. The
 * Start coroutine launches the FacePlayer and evalDPSTaken loops, waits 2 s, and enables
 * following. It then runs the subclass BossLogic once per cycle, each run awaited to the end.
 * Subclass FixedUpdate calls FollowPlayer, which sets a horizontal velocity clamped by LeftLimit
 * and RightLimit. Subclass attack coroutines turn off the enableFollowPlayer and enableFlip flags
 * to pause movement and facing.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SkeletonUtility))]
[RequireComponent(typeof(EnemyHealthScript))]
[RequireComponent(typeof(Flicker))]
[RequireComponent(typeof(BrightableSkeleton))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(SkeletonAnimation))]
public abstract class BossBase : EnemyBase {
	public Transform LeftLimit;
	public Transform RightLimit;
	public float Speed = 1;
	public string WalkAnimName = "Walk";
	public AudioClip[] HittedClips;
	public GameObject[] EnableObjects;

	[SerializeField] [ReadOnly] protected bool atLimit;
	[SerializeField] [ReadOnly] protected bool enableFollowPlayer;
	[SerializeField] [ReadOnly] protected bool inverseFollowPlayer;
	[SerializeField] protected float followOffset;
	/// <summary>
	/// Hp lost within one one-second sample that triggers DPSAboveThreshold.
	/// </summary>
	[SerializeField] protected int DPSThreshold = 2;

	public Rigidbody2D Rigidbody { get; private set; }
	public SkeletonAnimation Animation { get; private set; }
	public SkeletonUtility SkeletonUtility { get; private set; }
	public EnemyHealthScript Health { get; private set; }
	public BrightableSkeleton Brightable { get; private set; }
	public Flicker Flicker { get; private set; }
	public BossShooterBase Shooter { get; private set; }

	public PlayerControllerTouch Player {
		get { return GameMaster.instance.Localplayer; }
	}

	/// <summary>
	/// Copied from the Rigidbody each Update, only for display in the inspector.
	/// </summary>
	[ReadOnly]
	[SerializeField]
	protected Vector2 RigidbodyVelocity;
	[SerializeField] [ReadOnly] protected bool enableFlip = true;


	protected abstract IEnumerator BossLogic (Vector3 playerPos, Vector3 delta2Player);
	protected abstract void DPSAboveThreshold(int lastHp, int currentHp, int hpDelta);
	protected abstract void FixedUpdate ();

	protected virtual void Awake ()
	{
		this.Rigidbody = GetComponent<Rigidbody2D>();
		this.Animation = GetComponent<SkeletonAnimation>();
		this.SkeletonUtility = GetComponent<SkeletonUtility>();
		this.Health = GetComponent<EnemyHealthScript>();
		this.Brightable = GetComponent<BrightableSkeleton>();
		this.Flicker = GetComponent<Flicker>();
		this.Shooter = GetComponent<BossShooterBase>();

		if (this.Shooter != null) {
			this.Shooter.Shooting += Shooter_Shooting;
		}
		this.SetObjects(false);
	}

	protected virtual void OnDestroy()
	{
		this.Rigidbody = null;
		this.Animation = null;
		this.SkeletonUtility = null;
		this.Health = null;
		this.Brightable = null;
		this.Flicker = null;
		if (this.Shooter != null) {
			this.Shooter.Shooting -= Shooter_Shooting;
		}
		this.Shooter = null;
	}

	/// <summary>
	/// No-op by default; subclasses override it to react as each shot starts.
	/// </summary>
	protected virtual void Shooter_Shooting (BossShooterBase shooter) { }

	IEnumerator Start()
	{
		StartCoroutine(this.FacePlayer());
		StartCoroutine(this.evalDPSTaken());
		yield return new WaitForSeconds(2f);
		enableFollowPlayer = true;
		var playerPos = Vector3.zero;
		var delta = Vector3.zero;

		while (Application.isPlaying) {
			yield return null;
			playerPos = this.Player.transform.position;
			delta = this.Player.transform.position - transform.position;
			// The player's position is sampled fresh before each cycle. The preceding yield
			// guarantees at least one frame between cycles, even if BossLogic ends at once.
			yield return StartCoroutine(BossLogic(playerPos, delta));
		}
	}

	protected void SetObjects(bool active)
	{
		for (var i = 0; i < EnableObjects.Length; i++)
		{
			EnableObjects[i].SetActive(active);
		}
	}

	public override void Stun()
	{
		// The int overload of Random.Range excludes the max, so indices run from 0 to Length-1.
		PlaySFX(this.HittedClips[Random.Range(0, this.HittedClips.Length)]);
		this.Flicker.Flick();
	}

	public override void KillEnemy()
	{
		base.KillEnemy();
		this.SetObjects(true);
	}

	protected IEnumerator evalDPSTaken()
	{
		// Example: hp goes from 20 to 17 within a second, so hpDelta is 3, which is at least 2,
		// and the hook fires. Healing gives a negative delta and never fires it.
		int lastHp = Health.hp;
		int currentHp = 0;
		var hpDelta = 0;
		var wait = new WaitForSeconds(1f);

		while (Application.isPlaying) {
			yield return wait;
			currentHp = Health.hp;
			hpDelta = lastHp - currentHp;

			if (hpDelta >= DPSThreshold) {
				DPSAboveThreshold(lastHp, currentHp, hpDelta);
			}

			lastHp = currentHp;
		}
	}

	protected IEnumerator FacePlayer()
	{
		var delta = Vector3.zero;
		while (Application.isPlaying) {
			// While flipping is disabled the loop polls every frame. Otherwise facing updates only
			// every 0.3 s, so turning lags the player.
			if (!enableFlip) {
				yield return null;
				continue;
			}

			yield return new WaitForSeconds(0.3f);
			delta = this.Player.transform.position - transform.position;
			// Mathf.Sign(0) is 1, so a player directly above also sets FlipX to true.
			Animation.skeleton.FlipX = Mathf.Sign(delta.x) > 0 ? true : false;
		}
	}

	protected void FollowPlayer()
	{
		if (!enableFollowPlayer) {
			return;
		}

		// Set only when another animation is on, so the walk is not restarted every step.
		if (Animation.AnimationName != WalkAnimName) {
			Animation.state.SetAnimation(0, WalkAnimName, true);
		}

		var enemyPos = transform.position;
		var playerPos = this.Player.transform.position;

		if (followOffset > 0) {
			// Pulls the target toward world x 0, not toward the boss. Player x 5 with offset 2
			// gives 3, and x -5 gives -3.
			playerPos.x = (Mathf.Abs(playerPos.x) - followOffset) * Mathf.Sign(playerPos.x);
		}

		var deltaDir = playerPos - enemyPos;
		deltaDir.y = 0;

		// Within 0.09 units the boss stops. Otherwise it moves at constant Speed, and
		// inverseFollowPlayer reverses the direction.
		if (Mathf.Abs(deltaDir.x) < 0.09f) {
			deltaDir.x = 0;
		} else {
			deltaDir.x = Mathf.Sign(deltaDir.x) * Speed * (inverseFollowPlayer ? -1 : 1);
		}

		// A limit only blocks motion further outward, so moving back inward from a limit still
		// works.
		if (deltaDir.x < 0) {
			if (enemyPos.x <= LeftLimit.position.x) {
				deltaDir.x = 0;
				atLimit = true;
			}
		}

		if (deltaDir.x > 0) {
			if (enemyPos.x >= RightLimit.position.x) {
				deltaDir.x = 0;
				atLimit = true;
			}
		}

		// Y is zero, so this assignment replaces any vertical velocity every call.
		Rigidbody.velocity = deltaDir;
	}

	protected virtual void Update ()
	{
		RigidbodyVelocity = Rigidbody.velocity;
	}
}
