/*
 * Tracks the player's hitpoints and raises HitpointsChanged with PersistentDataIdx and the new
 * value on every actual change. A non-lethal hit plays the hurt sound, flickers the sprite and
 * grants timed immunity. A lethal hit clamps hitpoints to 0, deactivates the object, spawns a
 * one-second effect and raises Killed. RestoreHP heals up to MaxHitpoints.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour {

    public const int MaxHitpoints = 10;

	[SerializeField]
	private int _hitpoints = 0;

    public bool IsImmune { get; private set; }
    [SerializeField]
    private float ImmunityTime = 1f;

    public System.Action<int,int> HitpointsChanged;
    public System.Action Killed;
	
	public Transform Effect;

    public int PersistentDataIdx { get; set; }
    public int Hitpoints { get { return _hitpoints; } }
    public PlayerAudio PlayerAudio { get; private set; }
    public Flicker FlickerVFX { get; private set; }
	
    public void SetHitpoints(int hp)
    {
        // Setting the same value raises no event.
        if (_hitpoints == hp)
        {
            return;
        }

        _hitpoints = hp;

        if (HitpointsChanged != null)
        {
            HitpointsChanged(PersistentDataIdx, _hitpoints);
        }
    }

	public void ApplyDamage(int damage, bool ignoreImmunity = false)
	{
        if (!ignoreImmunity && IsImmune)
        {
            return;
        }

		// Negative damage is made positive, so ApplyDamage never heals.
		damage = Mathf.Abs(damage);
		
        SetHitpoints(_hitpoints - damage);
		// E.g. 3 hitpoints and 5 damage first report -2 through the event, then report 0 again
		// from the clamp below.
		if (_hitpoints > 0)
        {
            PlayerAudio.PlayHurtSound();
            FlickerVFX.Flick();
            // While IsImmune is true, further ApplyDamage calls do nothing for ImmunityTime
            // seconds unless ignoreImmunity is passed.
            StartCoroutine(doImmunity());
        } else
		{
            SetHitpoints(0);
			Death();
		}
	}

    private IEnumerator doImmunity()
    {
        IsImmune = true;
        yield return new WaitForSeconds(ImmunityTime);
        IsImmune = false;
    }
	
	void Death()
	{
        PlayerAudio.PlayDeathSound();
       
        // The object is deactivated before the effect is spawned; the effect copy is destroyed
        // after 1 second.
        gameObject.SetActive(false);     

        var fxInstance = Instantiate(Effect, this.transform.position, this.transform.rotation) as Transform;
        Destroy(fxInstance.gameObject, 1);

        if (Killed != null)
        {
            Killed();
        }
	}
	
    public void RestoreHP(int hps)
    {
        hps = Mathf.Abs(hps);

        SetHitpoints(_hitpoints + hps);
        // Heals first and clamps afterwards, e.g. 9 + 3 reports 12 and then 10.
        if (Hitpoints > MaxHitpoints)
        {
            SetHitpoints(MaxHitpoints);
        }
    }

        private void Awake()
    {
        PlayerAudio = GetComponent<PlayerAudio>();
        FlickerVFX = GetComponent<Flicker>();
    }

    void OnDestroy()
    {
        Killed = null;

        PlayerAudio = null;
        FlickerVFX = null;
        HitpointsChanged = null;
    }
}
