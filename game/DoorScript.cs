using UnityEngine;

/// <summary>
/// The door's BoxCollider2D blocks the way while the door is closed.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class DoorScript : MonoBehaviour
{
	public void DoorOpens()
	{
		GetComponent<BoxCollider2D>().enabled = false;
	}

	public void DoorCloses()
	{
		GetComponent<BoxCollider2D>().enabled = true;
	}
}
