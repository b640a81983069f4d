/*
 * An attack with two hits in one animation: startup frames lead to the first attack at
 * attackFrame, then startup again until the second attack at attackFrame2, then recovery to the
 * end. Each hit has its own joint, priority, damage and direction. Both hits are reset on
 * entering.
 */
using UnityEngine;
using System.Collections;

public class XArmDoubleAttackState : XArmAttackState 
{
	#region Member Variables
	protected XArmFrame_AttackStandard attack2;
	#endregion
	
	#region Initialization
	/*** INITIALIZATION FUNCTIONS ***/
	public XArmDoubleAttackState(){}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		// Sized from the state's animation length, so attackFrame < attackFrame2 <=
		// mStateAnimationLength is needed. E.g. length 40 with frames 10 and 18 gives startup 0–9,
		// hit 10, startup 11–17, hit 18, recover 19–40.
		mFrameData = new FrameData[mStateAnimationLength + 1];
		
		int i = 0;
		int tempAttackFrame1 = (int)aObject["attackFrame"];
		int tempAttackFrame2 = (int)aObject["attackFrame2"];
		for(i = 0; i < tempAttackFrame1; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}
		
		mAttackFrameData = ScriptableObject.CreateInstance<XArmFrame_AttackStandard>();
		
		mAttackFrameData.Constructor(new Hashtable()
		{ 
			{"joint", (Transform)aObject["joint"]},
			{"priority", (int)aObject["priority"]},
			{"damage", (float)aObject["damage"]},
			{"direction", (int)aObject["direction"]}
		});	
		
		attack2 = ScriptableObject.CreateInstance<XArmFrame_AttackStandard>();
		
		// The second hit reads the same keys with a '2' suffix; a missing key makes the unboxing
		// cast throw.
		attack2.Constructor(new Hashtable()
		{ 
			{"joint", (Transform)aObject["joint2"]},
			{"priority", (int)aObject["priority2"]},
			{"damage", (float)aObject["damage2"]},
			{"direction", (int)aObject["direction2"]}
		});
		
		mFrameData[tempAttackFrame1] = mAttackFrameData;
		
		for(i = tempAttackFrame1 + 1; i < tempAttackFrame2; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}	
		
		mFrameData[tempAttackFrame2] = attack2;
		
		for(i = tempAttackFrame2 + 1; i <= mStateAnimationLength; i++)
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
		attack2.ResetAttack();
	}
	#endregion
}
