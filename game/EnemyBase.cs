/*
 * Base for killable enemies. Subclasses must implement Stun. PlaySFX plays a clip through a pooled
 * sound object. KillEnemy adds coinValue to the score, plays the death sound, spawns coinEffect at
 * the enemy's pose, and destroys the enemy after 0.1 s and the effect after 1 s.
 */
using UnityEngine;

public abstract class EnemyBase : MonoBehaviour {
	public int coinValue = 1;
	public Transform coinEffect;

	[Tooltip("Death sound SFX")]
	[UnityEngine.Serialization.FormerlySerializedAs("itemSoundClip")]
	public AudioClip DeathSoundClip;

	public abstract void Stun ();

	protected void PlaySFX(AudioClip clip)
	{
		PlaySFX(clip, transform.position);
	}

	protected void PlaySFX(AudioClip clip, Vector3 at)
	{
		var soundObj = SoundObjectPool.instance.Get();
		soundObj.PlayAt(at, clip, false);
	}

	public virtual void KillEnemy() {
		GameMaster.instance.CurrentScore += this.coinValue;
		PlaySFX(DeathSoundClip);

		Transform effect = Instantiate(this.coinEffect, transform.position, transform.rotation) as Transform;
		Destroy(this.gameObject, .1f);
		Destroy(effect.gameObject, 1f);
	}
}
