using UnityEngine;


//removes the test boss object
public class TestBossObj : MonoBehaviour
{
	private void Awake ()
    {
        // Destroys itself on Awake, so the test object never remains at runtime.
        Destroy(gameObject);
    }
}
