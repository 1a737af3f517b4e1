/// <summary>
/// Divides with a zero divisor yielding 0, so dividing 5 by 0 returns 0.
/// </summary>
public static class SpHelper
{
	public static float Divide (float a, float b) 
	{
		return b != 0 ? a/b : 0;
	} 

}
