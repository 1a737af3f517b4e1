/*
 * Each physics step sets the body's velocity to speed times direction, multiplied per component;
 * the defaults give (10*-1, 10*0) = (-10, 0).
 */
using UnityEngine;

public class MoveScript : MonoBehaviour {

	private Vector2 movement;
	
	public Vector2 speed = new Vector2(10, 10);
	public Vector2 direction = new Vector2(-1, 0);

    public Rigidbody2D CurrentRigidBody { get; private set; }
    private void Awake()
    {
        CurrentRigidBody = GetComponent<Rigidbody2D>();
    }
    private void OnDestroy()
    {
        CurrentRigidBody = null;
    }


	void FixedUpdate () {
		movement = Vector2.Scale( speed , direction);
		
		CurrentRigidBody.velocity = movement;
	}
}
