/*
 * Base for scene setup steps that a caller runs through Execute.
 */
using UnityEngine;

public abstract class SetupActionBase : MonoBehaviour {
	public abstract void Execute();
}
