using UnityEngine;

/// <summary>
/// Computes scale vectors so content fits the current resolution within the margins,
/// and tells whether the screen is wider than standard.
/// </summary>
public class MultiScreen : MonoBehaviour
{
	public const float margins_horizontal = 20.0f;
	public const float margins_vertical = 20.0f;

	/// <summary>
	/// This variable is returns true if the device has a screen wider than 3:2 aspect ratio
	/// </summary>
    public static bool SCREEN_WIDERTHANSTANDARD
	{
		get
		{
			Debug.Log((1.0f * Screen.width/Screen.height) + ":" + 1.5f);
			// Strict: 960x640 is exactly 1.5 and returns false; 1136x640 gives 1.775 and returns
			// true.
			if (1.0f * Screen.width/Screen.height > 1.5f)
				return true;
			else
				return false;
		}
	}
	
	public static Vector3 getScaleVectorOnHorizontalDifference(float aWidth)
	{
		// Never scales up. Width 1024 with content 1100 gives 1004/1100, about 0.913, on x and y
		// alike.
		if (Screen.width-margins_horizontal < aWidth)
		{
			return new Vector3((Screen.width - margins_horizontal) / aWidth, (Screen.width - margins_horizontal)  / aWidth, 1.0f);
		}
		else
		{
			return new Vector3(1.0f, 1.0f, 1.0f);
		}
	}
	
	public static Vector3 getScaleVectorOnVerticalDifference(float aHeight)
	{
		if (Screen.height - margins_vertical < aHeight)
		{
			return new Vector3((Screen.height - margins_vertical) / aHeight, (Screen.height - margins_vertical)  / aHeight, 1.0f);
		}
		else
		{
			return new Vector3(1.0f, 1.0f, 1.0f);
		}
	}
	
	public static Vector3 getScaleVectorOnVerticalDifference(float aHeight, bool aMargins)
	{
		if (!aMargins)
		{
			// Adds 20 to the height: screen 640, height 700 gives 620/720, about 0.861.
			return getScaleVectorOnVerticalDifference(aHeight + margins_vertical);
		}
		else
		{
			return getScaleVectorOnVerticalDifference(aHeight);
		}
	}
}
