using UnityEngine;

/// <summary>
/// Toolchest of different wrapper / helper functions. 
/// </summary>
public class Toolchest
{
	public static int POSORNEG
	{
		get{
		// Range(0,10) yields 0 to 9, so 1 comes 5 times in 10.
		if(UnityEngine.Random.Range(0,10) > 4)
			return 1;
		else
			return -1;
		}
	}
	
	public static string CONVERTBRSTOLINEBREAKS(string aString)
	{
		return aString.Replace("<br>","\n");
	}
}
