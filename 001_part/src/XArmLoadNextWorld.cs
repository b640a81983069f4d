/*
 * Loading scene: shows a tip from the app settings on start and, by counting Update calls, loads
 * Globals.NEXTLEVEL on the 98th frame.
 */
using UnityEngine;

public class XArmLoadNextWorld : MonoBehaviour 
{
	public TextMesh loadingText;
	public TextMesh tipText;
	
	protected int mCount;

	void Start () 
	{
		tipText.text = XArmAppSettings.GET_TIP();
	}

	void Update () 
	{
		mCount++;
		
		// Equality rather than >= means the load is requested on one frame only.
		if (mCount == 98)
		{
			Application.LoadLevel(Globals.NEXTLEVEL);
		}
	}
}
