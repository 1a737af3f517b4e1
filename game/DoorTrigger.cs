/*
 * Passes a boolean on to a door, opening it on true and closing it on false. In the editor it
 * draws the door's box collider in red and, unless ignoreTrigger is set, its own box collider in
 * white.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
	public DoorScript door;
	public bool ignoreTrigger = false;

	public void Toggle(bool state)
	{
		if (state)
		{
			door.DoorOpens();
		}
		else
		{
			door.DoorCloses();
		}
	}

	void OnDrawGizmos () 
	{
		BoxCollider2D col = door.GetComponent<BoxCollider2D>();

		Gizmos.color = Color.red;
		Matrix4x4 temp = Gizmos.matrix;
		// Drawing in the door's local space lets the cube use the collider's offset and size as
		// they are. The saved matrix is put back at the end so later gizmos are not drawn in this
		// space.
		Gizmos.matrix = door.transform.localToWorldMatrix;

		Gizmos.DrawWireCube(Vector3.zero + (Vector3)col.offset, new Vector2(col.size.x, col.size.y));

		if (!ignoreTrigger)
		{
			col = GetComponent<BoxCollider2D>();
			Gizmos.color = Color.white;
			Gizmos.matrix = this.transform.localToWorldMatrix;
		
			
			Gizmos.DrawWireCube(Vector3.zero + (Vector3)col.offset, new Vector2(col.size.x, col.size.y));
		}

		Gizmos.matrix = temp;

	}
}
