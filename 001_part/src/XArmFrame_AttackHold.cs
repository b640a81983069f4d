/*
 * Hold attack frame: unblockable, zero damage, hold priority, no joint, forehand direction and the
 * hold frame type.
 */
using System.Collections;
using UnityEngine;

public class XArmFrame_AttackHold : XArmFrame_Attack
{
	#region Constants
	public const string HOLD_FISTCHOKE = "fistChoke";
	public const string HOLD_ARMBAR = "armBar";
	public const string HOLD_NECKCRANK = "neckCrank";
	public const string HOLD_TRICEPSTRAP = "tricepsTrap";
    #endregion
	
	protected string mHoldName;
	
	#region Constructor
	public XArmFrame_AttackHold () : base()
	{
		
	}
	#endregion
	
	public string holdName { get {return mHoldName;}}
	
	#region Default Constructors
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		mBlockable = false;
		mAttacking = true;
		mDamage = 0;
		mPriority = PRIORITY_HOLD;
		mAttackingJoint = null;
		mAttackDirection = DIRECTION_FOREHAND;
		mAttackType = XArmFrameData.FRAMETYPE_ATTACK_HOLD;
		
		// aObject must be non-null here; a missing holdName key gives null through the Hashtable
		// indexer.
		mHoldName = (string)aObject["holdName"];
	}
	#endregion
}
