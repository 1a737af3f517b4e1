/// <summary>
/// A burst of boss shots: Random.Range(min, max) shots, delay seconds apart.
/// </summary>
[System.Serializable]
public struct ShotSettings {
	public int min;
	public int max;
	public float delay;
}
