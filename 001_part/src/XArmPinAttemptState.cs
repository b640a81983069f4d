/*
 * Pin attempt state that reports idle frame data on every step and rewinds the puppet's animations
 * before the base entry logic runs, so its animation starts from the beginning.
 */
using UnityEngine;
using System.Collections;

public class XArmPinAttemptState : XArmPuppetState 
{
	#region Member Variables
	protected FrameData idleFrame;
	#endregion
	
	public XArmPinAttemptState(){}
	
	#region Initialization/Serialization
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		idleFrame = ScriptableObject.CreateInstance<Frame_Idle>();	
	}
	#endregion
	
	#region Accessors/Mutators
	public override FrameData currentFrameData
	{
		get
		{
			return idleFrame;	
		}	
	}
	#endregion
	
	#region FSM Functions
	public override void Enter()
	{
		mPuppet.animation.Rewind();	
		 base.Enter();

	}
	#endregion
}
