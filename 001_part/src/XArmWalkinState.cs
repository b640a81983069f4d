/*
 * Walk-in state: reports idle frame data for every step and rewinds all of the puppet's animations
 * before the base entry logic, so its animation starts from the beginning.
 */
using UnityEngine;
using System.Collections;

public class XArmWalkinState : XArmPuppetState 
{
	#region Member Variables
	protected FrameData idleFrame;
	#endregion
	
	public XArmWalkinState(){}
	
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
