/// <summary>
/// Right comes first, so it is the default: the player's art faces right at the start.
/// </summary>
public enum FacingDirection
{
	Right,
	Left
}
