/*
 * Static helpers: a clamped linear remap, and Rigidbody2D extensions giving relative velocity as a
 * Vector3 with z set to 0.
 */
using UnityEngine;

public static class Utility
{
	public static float Lerp(float from, float to, float from2, float to2, float value)
	{
		if (from2 < to2)
		{
			if (value < from2) {
				value = from2;
			} else if (value > to2){
				value = to2;
			}
		} else if (value < to2) {
			value = to2;
		} else if (value > from2){
			value = from2;
		}
		// Remapping 5 from 0–10 onto 100–200 gives 150, and 15 is clamped to 10 and gives 200.
		return (to - from) * ((value - from2) / (to2 - from2)) + from;
	}

	public static Vector3 GetRelativeVelocity( this Rigidbody2D body, Rigidbody2D other )
    {
		var rVel = body.velocity - other.velocity;
		return new Vector3(rVel.x, rVel.y, 0);
    }

	public static Vector3 GetRelativeVelocityAtPoint( this Rigidbody2D body, Rigidbody2D other, Vector2 point )
    {
		var rVel = body.GetPointVelocity(point) - other.GetPointVelocity(point);
		return new Vector3(rVel.x, rVel.y, 0);
	}
}
