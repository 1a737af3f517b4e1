/*
 * Touch-driven 2D player controller. StartMoving and Jump only record input. FixedUpdate then
 * tests for ground with a linecast to the child "tag_ground" and applies that input through Move.
 * Update chooses an animation from the grounded state and the body's velocity. An enemy shot
 * entering the trigger deals damage and pushes the player away from the shot. DisableInput blocks
 * Move and Jump for a while, and the weapon's ShotFired event plays the attack sound.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AnimatorController))]
[RequireComponent(typeof(PlayerHealth))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(WeaponScript))]
[RequireComponent(typeof(PlayerAudio))]
public class PlayerControllerTouch : MonoBehaviour
{
    public FacingDirection Facing { get; private set; }
    public WeaponScript Weapon { get; private set; }
         
    public LayerMask playerMask;
    public float speed = 10.0f;
    public float jumpVelocity = 10f;
    public bool canMoveInAir = true;
    
    private Transform myTrans;
    private Transform tagGround;
    private Rigidbody2D myBody;
	public PlayerAudio PlayerAudio { get; private set; }
    private bool isGrounded = false;
    private float hInput = 0;

    private AnimatorController myAnim;
    private bool doJump = false;

    [SerializeField]
    private Vector3 Velocity;
    [SerializeField]
    private Vector3 MaxVelocity;

    bool IsInputDisabled;

    public Rigidbody2D CachedRigidBody { get { return myBody; } }
    public PlayerHealth Health { get; private set; }

    private void Awake()
    {
        myTrans = this.transform;

        Weapon = GetComponent<WeaponScript>();
        Weapon.ShotFired += Weapon_ShotFired;

        myAnim = GetComponent<AnimatorController>();
        myBody = GetComponent<Rigidbody2D>();
		PlayerAudio = GetComponent<PlayerAudio>();
        Health = GetComponent<PlayerHealth>();
    }

    void OnDestroy()
    {
        myTrans = null;

        Weapon.ShotFired -= Weapon_ShotFired;
        Weapon = null;

        myAnim = null;
        myBody = null;
        PlayerAudio = null;
        Health = null;
        tagGround = null;
    }

    private void Weapon_ShotFired()
    {
        PlayerAudio.PlayAttackSound();
    }

    void Start()
	{
        // The ground marker is found by this object's name plus "/tag_ground". Start runs before
        // the first FixedUpdate, so tagGround is set before the linecast needs it.
        tagGround = GameObject.Find(this.name + "/tag_ground").transform;
    }

	void Update()
	{
        if (isGrounded)
        {
            // The check is for exact zero, so any horizontal drift plays the walk animation.
            if (myBody.velocity.x == 0)
            {
                myAnim.PlayIdleAnimation();
            }
            else
            {
                myAnim.PlayWalkAnimation();
            }
        } else
        {
            // While airborne, rising plays Jump2; falling or zero vertical speed plays the fall
            // animation.
            if (myBody.velocity.y > 0)
            {
                myAnim.PlayJump2Animation();
            } else
            {
                myAnim.PlayFallAnimation();
            }
        }
    }
	
	void FixedUpdate()
	{

        // Velocity and MaxVelocity are serialized to record the current speed and the peak speed,
        // compared by squared magnitude. Movement does not read them.
        Velocity = CachedRigidBody.velocity;
        if (Velocity.sqrMagnitude > MaxVelocity.sqrMagnitude)
        {
            MaxVelocity = Velocity;
        }

        // The player is grounded when any collider on playerMask lies on the segment from the
        // player to the marker.
        isGrounded = Physics2D.Linecast(myTrans.position, tagGround.position, playerMask);
        myAnim.UpdateIsGrounded(isGrounded);

        Move(hInput);
	}
		
	private void HandleSimpleShot(ShotBase shot)
	{
		// Only enemy shots are handled; the player's own shots pass through and are left intact.
		if (!shot.isEnemyShot)
		{
            return;
        }
		
		// The damage is read before Destroy, and Destroy is deferred to the end of the frame, so
		// shot.RigidBody can still be read by PushedBy below.
		int damage = shot.damage;
		Destroy(shot.gameObject);

        Health.ApplyDamage(damage);
        // The shot's PushForce becomes the impulse magnitude in the rigidbody overload.
        PushedBy(shot.RigidBody, shot.PushForce);
    }

	void OnTriggerEnter2D(Collider2D other)
	{
		var shotComp = other.gameObject.GetComponent<ShotBase>();
		if (shotComp != null)
		{			
			HandleSimpleShot(shotComp);
			return;
		}
	}
	
	void Move(float horizonalInput)
	{
        if (IsInputDisabled)
        {
            // Skip input
            return;
        }

        // Block movement when jumping
        if (!canMoveInAir && !isGrounded)
        {
            return;
        }

        var velocity = myBody.velocity;
		// Only the horizontal velocity is replaced each step, and the vertical part is kept; e.g.
		// input 0.5 with speed 10 gives x = 5.
		velocity.x = horizonalInput * speed;
		myBody.velocity = velocity;

		// doJump is set only while grounded, and it is used by the next FixedUpdate that gets past
		// the two checks above. It adds jumpVelocity upward on top of the current vertical
		// velocity.
		if (doJump)
		{
            myBody.velocity += jumpVelocity * Vector2.up;

            myAnim.PlayJumpAnimation();
			PlayerAudio.PlayJumpSound();
			
            doJump = false;
			return;
		}
	}

    public void Jump()
	{
        if (IsInputDisabled)
        {
            // Skip input
            return;
        }

		// Block jump when in air
		if (isGrounded)
		{
            doJump = true;		
		}
	}

    public void Shoot()
	{
		Weapon.Attack(false, Facing);
		myAnim.PlayAttackAnimation();
	}

    public void StartMoving(float horizonalInput)
	{
		hInput = horizonalInput;
		myAnim.UpdateSpeed(horizonalInput);

        // Zero input leaves the previous facing unchanged, so shots keep going the last way the
        // player moved.
        if (hInput > 0)
        {
            Facing = FacingDirection.Right;
        } else if (hInput < 0)
        {
            Facing = FacingDirection.Left;
        }
	}

    public void PushedBy(Vector2 force, float inputDelay = 0.1f)
    {
        // Input is blocked first, and DisableInput zeroes the velocity, so the impulse acts on a
        // body at rest.
        DisableInput(inputDelay);

        CachedRigidBody.AddForce(force, ForceMode2D.Impulse);

        Debug.Log(string.Format("{0}.PushedBy({1}) => {2}", name, force, CachedRigidBody.velocity));
    }

    public void PushedBy(Rigidbody2D rigidBody, float magnitude = 1.0f)
    {
        // Direction from the other body's center of mass toward the player, flattened and
        // normalized. E.g. other at (1,0), player at (0,0), magnitude 3 gives a force of (-3,0).
        Vector3 delta = CachedRigidBody.worldCenterOfMass - rigidBody.worldCenterOfMass;
        delta.z = 0;
        delta.Normalize();

        Debug.Log(string.Format("{0}.PushedBy({1}) => delta: {2}", name, rigidBody.name, delta));

        Vector2 force = delta * magnitude;

        // Note that delay is fixed
        PushedBy(force, 0.1f);
    }

    public void DisableInput(float delay = 0.5f)
    {
        IsInputDisabled = true;

        // Reset the velocity to 0
        CachedRigidBody.velocity = Vector2.zero;

        // The re-enable timer runs only while the component is active; otherwise input stays
        // disabled until ResetMovementControl.
        if (isActiveAndEnabled)
        {
            StartCoroutine(doDisableDelay(delay));
        }
    }

    /// <summary>
    /// Overlapping calls each start their own timer, and the first one to finish re-enables input.
    /// </summary>
    private IEnumerator doDisableDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        IsInputDisabled = false;
    }

    public void ResetMovementControl()
    {
        CachedRigidBody.velocity = Vector3.zero;
        CachedRigidBody.angularVelocity = 0;
        CachedRigidBody.inertia = 0;

        CachedRigidBody.isKinematic = true;
        CachedRigidBody.isKinematic = false;

        // This also clears the disable flag while a timer may still be pending; that timer later
        // sets the flag false again with no further effect.
        IsInputDisabled = false;
    }

}
