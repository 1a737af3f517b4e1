/*
 * When the player enters, starts the boss fight through Setup and deactivates the trigger so it
 * fires only once.
 */
using UnityEngine;

public class RazorClawTrigger : PlayerTriggerBase {
	[SerializeField] private SetupRazorClaw Setup;

	protected override void TriggerActivated()
	{
		this.Setup.StartBossFight();
		this.gameObject.SetActive(false);
	}
}
