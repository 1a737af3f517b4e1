/*
 * Destroys its own object destroyTime seconds after Start, or sooner when it enters a trigger
 * whose tag isn't "shooter".
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

	public bool byTime;
	public bool byContact;
	public float destroyTime;

	public LayerMask detectWhat;

	void Start()
	{
		Destroy(this.gameObject, this.destroyTime);
	}

	void Update()
	{
	
	}

	void OnTriggerEnter2D (Collider2D other) 
	{

		if(other.tag != "shooter")
		{
			Destroy(this.gameObject);
		}
	}


}
