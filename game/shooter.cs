/*
 * From Start, a coroutine waits delay seconds and spawns projectile at this object's position. It
 * then sets the projectile's Rigidbody2D velocity to speedFactor along this object's negative
 * right axis, repeating for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using Object = UnityEngine.Object;

public class shooter : MonoBehaviour {

	public GameObject projectile;
	public float speedFactor;
	public float delay;


	// Use this for initialization
	void Start () {
		StartCoroutine(Shoots());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private IEnumerator Shoots()
    {
		while(true)
        {
			yield return new WaitForSeconds (delay);

			GameObject clone = (GameObject) Instantiate (projectile, this.transform.position, Quaternion.identity);
			clone.GetComponent<Rigidbody2D>().velocity = -1 * this.transform.right * speedFactor;
		}
	
	}
		
}
