/*
 * Each LateUpdate, which runs after every Update, puts this object at Target's position plus
 * Offset. With no Target it stays where it is.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
	public Transform Target;

	public Vector3 Offset = Vector3.zero;

	public Transform CurrentTransform
	{
		get;
		private set;
	}

	void Awake()
	{
		this.CurrentTransform = this.transform;
	}

	void LateUpdate()
	{
		if (this.Target == null)
		{
			return;
		}

		var targetPosition = this.Target.position;
		this.CurrentTransform.position = targetPosition + Offset;
	}


}
