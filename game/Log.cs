using UnityEngine;



// A logging source for Unity.
public static class Log
{
	/// <summary>
	/// Discards every message; callers still build the args array.
	/// </summary>
	public static void Message(string format, params object[] args)
	{
	}
}
