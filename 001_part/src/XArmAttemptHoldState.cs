/*
 * Builds an attack whose hit frame is a hold attack: startup frames up to attackFrame, the hold
 * frame on attackFrame, and recovery frames to the end of the animation. Entering resets the hold
 * attack.
 */
using UnityEngine;
using System.Collections;

public class XArmAttemptHoldState : XArmAttackState 
{
	#region Initialization
	/*** INITIALIZATION FUNCTIONS ***/
	public XArmAttemptHoldState(){}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		// The table has one entry per step from 0 to mStateAnimationLength inclusive, so
		// attackFrame must fall in that range or the indexing throws. E.g. length 30 and
		// attackFrame 12 give startup 0–11, hold 12, recover 13–30.
		mFrameData = new FrameData[mStateAnimationLength + 1];
		
		int i = 0;
		int tempAttackFrame =(int)aObject["attackFrame"];
		for(i = 0; i < tempAttackFrame; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}
		
		mAttackFrameData = ScriptableObject.CreateInstance<XArmFrame_AttackHold>();
		
		mAttackFrameData.Constructor(new Hashtable()
		{ 
			{"holdName", (string)aObject["holdName"]},
			{"joint", (Transform)aObject["joint"]}
		});
		
		mFrameData[tempAttackFrame] = mAttackFrameData;
		
		for(i = tempAttackFrame + 1; i <= mStateAnimationLength; i++)
		{
			mFrameData[i] = XArmFrame_AttackRecover.ATTACKRECOVER;
		}
	}
	
	#endregion	
	
	#region FSM Functions
	/*** FUNCTIONS TO SUPPORT FINITE STATE MACHINE ***/
	public override void Enter()
	{
		base.Enter();
		
		mAttackFrameData.ResetAttack();
	}
	#endregion
}
