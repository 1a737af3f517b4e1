/*
 * Homing shot: after 1.5 s, each physics step pushes it toward the local player with a steady
 * force and turns its transform.
 */
using UnityEngine;
using System.Collections;

public class BossShotFollow : BossShot {
	public float Force = 15;

	public PlayerControllerTouch Player {
		get { return GameMaster.instance.Localplayer; }
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(1.5f);
		while (Application.isPlaying) {
			yield return new WaitForFixedUpdate();
			var delta = (Vector2)(this.Player.transform.position - transform.position);
			delta = delta.normalized;
			var angle = Vector2.Angle(Vector2.right, delta);
			var cross = Vector3.Cross(Vector2.right, delta);

			// Vector2.Angle is unsigned (0 to 180). The sign of the cross product's z picks the
			// side, mapping angles toward the player above to 180 to 360.
			if (cross.z > 0)
				angle = 360 - angle;
			transform.Rotate(0, 0, angle * Time.deltaTime);
			RigidBody.AddForce(delta * Force, ForceMode2D.Force);
		}
	}

}
