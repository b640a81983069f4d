/*
 * Blockable attack frame whose damage, priority, joint and direction come from the table.
 */
using System.Collections;
using UnityEngine;

public class XArmFrame_AttackStandard : XArmFrame_Attack
{	
	#region Constructor
	public XArmFrame_AttackStandard () : base()
	{
		
	}
	#endregion
	
	
	#region Default Constructor
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		mBlockable = true;
		mAttacking = true;
		// Unboxing needs exact types, a boxed float for damage and boxed ints for priority and
		// direction; a missing key or a boxed double throws.
		mDamage = (float) aObject["damage"];
		mPriority = (int) aObject["priority"];
		mAttackingJoint = (Transform) aObject["joint"];
		mAttackDirection = (int) aObject["direction"];
		mAttackType = XArmFrameData.FRAMETYPE_ATTACK_ATTACKING;
	}
	#endregion
}
