/*
 * Builds the frame table for a one-hit attack and resets that hit on entry. The cross, jab, shin
 * strike and forearm smash states add their cancels on top of it.
 */
using UnityEngine;
using System.Collections;

public class XArmSingleAttackState : XArmAttackState 
{
	#region Initialization
	/*** INITIALIZATION FUNCTIONS ***/
	public XArmSingleAttackState(){}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		// One entry per step, 0 through mStateAnimationLength, so attackFrame must lie in that
		// range. E.g. length 25 and attackFrame 8 give startup 0–7, attack 8, recover 9–25.
		mFrameData = new FrameData[mStateAnimationLength + 1];
		
		int i = 0;
		int tempAttackFrame =(int)aObject["attackFrame"];
		for(i = 0; i < tempAttackFrame; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}
		
		mAttackFrameData = ScriptableObject.CreateInstance<XArmFrame_AttackStandard>();
		
		// joint, priority, damage and direction are all required. Damage must be a boxed float,
		// and a missing or wrongly typed entry makes its cast throw.
		mAttackFrameData.Constructor(new Hashtable()
		{ 
			{"joint", (Transform)aObject["joint"]},
			{"priority", (int)aObject["priority"]},
			{"damage", (float)aObject["damage"]},
			{"direction", (int)aObject["direction"]}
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
