using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public abstract class PlayerTriggerBase : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		// Any collider entering runs TriggerActivated, and subclasses decide the outcome.
		TriggerActivated();
	}

	protected abstract void TriggerActivated();
}
