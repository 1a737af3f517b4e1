/*
 * Has no members; marking it obsolete with false makes any use a warning rather than an error.
 */
using UnityEngine;

[System.Obsolete("PlayerShootsScript is Obsolete use PlayerControllerTouch instead", false)]
public class PlayerShootsScript : MonoBehaviour 
{
}
