using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public abstract class PlayerTriggerBase : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		// Only the player entering runs TriggerActivated, and subclasses decide the outcome.
		if (other.tag == "Player")
		{
			TriggerActivated();
		}
	}

	protected abstract void TriggerActivated();
}
