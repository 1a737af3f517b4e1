/// <summary>
/// A source entry of an SpAtlas.
/// </summary>
[System.Serializable]
public class SpSource
{
}
