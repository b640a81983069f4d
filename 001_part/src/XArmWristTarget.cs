/*
 * Stores the object's position at start and can put the object back there through ResetPosition.
 * The two arm transforms are public fields for other code to set and read.
 */
using UnityEngine;

public class XArmWristTarget : UpdateableBehaviour 
{
#region Member Variables
	public Transform leftArmTransform;
	public Transform rightArmTransform;
	protected Vector3 mStartingPosition;
	#endregion
	
	#region Accessors/Mutators
	/*** ACCESSORS/MUTATORS ***/
	public Vector3 startingLocation
	{
		get
		{
			return mStartingPosition;	
		}	
	}
	#endregion
	
	protected override void OnStart ()
	{
		base.OnStart ();
		
		// We need to store our starting location
		mStartingPosition = transform.position;
	}
	

	#region Member Functions
	// Reset position
	public void ResetPosition()
	{
		// Uses the world position captured in OnStart; if called before OnStart, the field still
		// holds Vector3.zero and the object moves there.
		transform.position = mStartingPosition;
	}
	#endregion
}
