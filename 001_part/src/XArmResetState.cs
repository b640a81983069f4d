/*
 * Reset state: reports idle frame data for every step and rewinds all of the puppet's animations
 * before the base entry logic, so the state's animation starts from its beginning.
 */
using UnityEngine;
using System.Collections;

public class XArmResetState : XArmPuppetState 
{
	#region Member Variables
	protected FrameData idleFrame;
	#endregion
	
	public XArmResetState(){}
	
	#region Initialization/Variables
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		idleFrame = ScriptableObject.CreateInstance<Frame_Idle>();	
	}
	
	// CURRENT FRAME DATA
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
