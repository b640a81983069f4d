/*
 * Win or lose state: plays its own animation from the start and reports idle frame data. On the
 * step equal to the state's animation length, it crossfades over 0.4 into the idle animation named
 * at construction.
 */
using UnityEngine;
using System.Collections;

public class XArmWinOrLoseState : XArmPuppetState 
{
	#region Member Variables
	protected FrameData idleFrame;
	protected string mIdleAnimationName;
	#endregion
	
	public XArmWinOrLoseState(){}
	
	#region Initialization/Variables
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		idleFrame = ScriptableObject.CreateInstance<Frame_Idle>();
		
		mIdleAnimationName = (string)aObject["idleAnimationName"];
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
	
	// STATE UPDATE FUNCTION
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		
		// An exact match with the length, so the crossfade starts once, on the step that equals
		// it.
		if(aStep == stateAnimationLength)
		{
			mPuppet.Animate(mIdleAnimationName, 0.4f);	
		}
	}
}
