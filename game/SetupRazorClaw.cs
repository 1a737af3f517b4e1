/*
 * Toggles a blocking object and the boss. Execute hides both, StartBossFight shows both, and
 * BossKilled removes only the block.
 */
using UnityEngine;

public class SetupRazorClaw : SetupActionBase {
	public GameObject Block;
	public BossBase RazorClaw;

	public void DisableBoss()
	{
		this.Block.SetActive(false);
		this.RazorClaw.gameObject.SetActive(false);
	}

	public void StartBossFight()
	{
		this.Block.SetActive(true);
		this.RazorClaw.gameObject.SetActive(true);
	}

	public void BossKilled()
	{
		this.Block.SetActive(false);
	}

	public override void Execute () {
		DisableBoss();
	}
}
