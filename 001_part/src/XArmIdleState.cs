/*
 * Idle state that reports the same Frame_Idle data for every step; everything else comes from the
 * base puppet state.
 */
using UnityEngine;
using System.Collections;

public class XArmIdleState : XArmPuppetState 
{
	#region Member Variables
	protected FrameData idleFrame;
	#endregion
	
	public XArmIdleState(){}
	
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
		base.Enter();	
	}
	#endregion
}
