/*
 * A triceps trap attack whose hold attack frame covers a span rather than one step: startup for
 * steps 0 to 3, the hold frame from step 4 through attackFrame, then recovery to the end of the
 * animation. Entering resets the hold.
 */
using UnityEngine;
using System.Collections;

public class XArmTricepsTrapState : XArmAttackState 
{
	#region Initialization
	/*** INITIALIZATION FUNCTIONS ***/
	public XArmTricepsTrapState(){}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		mFrameData = new FrameData[mStateAnimationLength + 1];
		
		
		mAttackFrameData = ScriptableObject.CreateInstance<XArmFrame_AttackHold>();
		
		mAttackFrameData.Constructor(new Hashtable()
		{ 
			{"holdName", (string)aObject["holdName"]},
			{"joint", (Transform)aObject["joint"]}
		});	
		
		int i = 0;
		int tempAttackFrame =(int)aObject["attackFrame"];
		for(i = 0; i < tempAttackFrame; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}
		
		// Overwrites startup from step 4 on. E.g. attackFrame 10 gives startup 0–3 and hold 4–10.
		// With attackFrame at 4 or less, this loop does nothing and only attackFrame holds the
		// attack.
		for(i = 4; i < tempAttackFrame; i++)
		{
			mFrameData[i] = mAttackFrameData;
		}
		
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
