/*
 * Every physics step, adds torque of Force times the fixed time step to the Rigidbody2D on this
 * object, which is cached in Awake.
 */
using UnityEngine;

//simple object spinner
[RequireComponent (typeof (Rigidbody2D))]
public class Spin : MonoBehaviour
{
    public float Force = 1f;
    public Rigidbody2D RigidBody { get; protected set; }

    private void Awake()
    {
        RigidBody = GetComponent<Rigidbody2D>();
    }

    private void OnDestroy()
    {
        RigidBody = null;
    }

    void FixedUpdate()
    {
        RigidBody.AddTorque(Force * Time.fixedDeltaTime);
    }
}
