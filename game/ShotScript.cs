using UnityEngine;

/// <summary>
/// The player's shot; WeaponScript aims it through its MoveScript.
/// </summary>
public class ShotScript : ShotBase {
	public MoveScript MoveScript { get; private set; }

	protected override void Awake ()
	{
		base.Awake();
		MoveScript = GetComponent<MoveScript>();
	}
}
