/*
 * Drives a Spine skeleton's animations for one character. Idle, second jump, fall and walk loop by
 * replacing the skeleton's current animation name. Jump and attack play once on tracks 2 and 1, on
 * top of that base animation. Every non-idle call clears the idle flag, which ends the coroutine
 * that plays an idle sound every four seconds. UpdateSpeed mirrors the art through the transform's
 * x scale. Awake caches the transform, scale and components before Start subscribes to the
 * Complete event, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System.Collections;
using Spine;

[RequireComponent(typeof(SkeletonAnimation))]
public class AnimatorController : MonoBehaviour
{
	public SkeletonAnimation Skeleton { get; private set; }
	public PlayerAudio PlayerAudio { get; private set; }

	[SerializeField] string Idle = "Idle";
	[SerializeField] string Jump = "Jump";
	[SerializeField] string Jump2 = "Jump2";
	[SerializeField] string Fall = "Fall1";
	[SerializeField] string Walk = "Walk";
	[SerializeField] string Attack = "Attack1";

	private Transform myTrans;
	private Vector3 artScaleCache;
	private bool idle;
	private Coroutine idleSFX;

	void Skeleton_Complete (Spine.AnimationState state, int trackIndex, int loopCount)
	{
	}

	public void PlayIdleAnimation()
	{
		// Skips while Idle is set and its sounds run. Back to Idle after a layered jump or attack,
		// the old idle-sound coroutine is stopped before a new one starts, so only one runs.
		if (Skeleton.AnimationName == Idle && idle) {
			return;
		}

		this.idle = true;
		Skeleton.loop = true;
		Skeleton.AnimationName = Idle;
		if (idleSFX != null) {
			StopCoroutine(idleSFX);
		}
		idleSFX = StartCoroutine(doIdleSFX());
	}

	IEnumerator doIdleSFX()
	{
		var elapsedTime = 0f;

		// The flag is re-checked once per frame, so a non-idle call ends this loop on the next
		// frame. At 60 fps about 240 frames pass between sounds.
		while (Application.isPlaying && idle) {
			yield return null;
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 4)
			{
				elapsedTime = 0;
				this.PlayerAudio.PlayIdleSound();
			}
		}
	}

	public void PlayJumpAnimation()
	{
		// Track 2 runs over the base track without replacing it, so the looping base animation
		// keeps playing underneath.
		Skeleton.state.SetAnimation(2, Jump, false);
		this.idle = false;
	}

	public void PlayJump2Animation()
	{
		Skeleton.loop = true;
		Skeleton.AnimationName = Jump2;
		this.idle = false;
	}

	public void PlayFallAnimation()
	{
		Skeleton.loop = true;
		Skeleton.AnimationName = Fall;
		this.idle = false;
	}

	public void PlayWalkAnimation()
	{
		Skeleton.loop = true;
		Skeleton.AnimationName = Walk;
		this.idle = false;
	}

	public void PlayAttackAnimation()
	{
		// Track 1 is separate from the jump's track 2, so an attack and a jump can overlap.
		Skeleton.state.SetAnimation(1, Attack, false);
		this.idle = false;
	}

	void FlipArt(float currentSpeed)
	{
		// Flips only when the speed's sign disagrees with the facing. Zero speed keeps the current
		// facing, and an x scale other than exactly 1 or -1 never flips. Example: speed -3 with x
		// 1 gives x -1.
		if ((currentSpeed < 0 && artScaleCache.x == 1) || (currentSpeed > 0 && artScaleCache.x == -1))
		{
			artScaleCache.x *= -1;
			myTrans.localScale = artScaleCache;
		}
	}

	public void UpdateSpeed(float currentSpeed)
	{
		FlipArt(currentSpeed);
	}

	public void UpdateIsGrounded(bool isGrounded)
	{
		
	}

	void Awake()
	{
		myTrans = this.transform;
		// The whole scale is cached so y and z are written back unchanged when only x is negated.
		artScaleCache = myTrans.localScale;
		Skeleton = GetComponent<SkeletonAnimation>();
		this.PlayerAudio = GetComponent<PlayerAudio>();
	}

	void Start()
	{
		Skeleton.state.Complete += Skeleton_Complete;
	}

	void OnDestroy()
	{
		Skeleton.state.Complete -= Skeleton_Complete;
		Skeleton = null;
		myTrans = null;
		this.PlayerAudio = null;
	}
}
