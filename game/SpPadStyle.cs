/// <summary>
/// How an SpAtlas pads its sprites.
/// </summary>
public enum SpPadStyle
{
}
