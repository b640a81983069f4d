/*
 * Attack frame data whose subclasses fill the protected fields in Constructor while the class
 * exposes them read-only. ProcessHit or ProcessBlock notifies listeners and marks the attack as
 * having hit, after which attacking reads false until ResetAttack clears the flag.
 */
using System.Collections;
using UnityEngine;

public class XArmFrame_Attack : FrameData
{
	public delegate void AttackDelegate(XArmFrame_Attack attack);
	
	#region Constants
	public const float DAMAGE_HIGH = 12;
	public const float DAMAGE_MEDIUMHIGH = 9;
	public const float DAMAGE_MEDIUM = 7;
	public const float DAMAGE_MEDIUMLOW = 5;
	public const float DAMAGE_LOW = 3;
	
	public const int PRIORITY_HIGH = 9;
	public const int PRIORITY_MEDIUM = 5;
	public const int PRIORITY_LOW = 3;
	/// <summary>
	/// Holds use -1, below every other priority level.
	/// </summary>
	public const int PRIORITY_HOLD = -1;
	
	/// <summary>
	/// Direction codes are not contiguous; 5 to 8 are unused here.
	/// </summary>
	public const int DIRECTION_STRAIGHT = 0;
	public const int DIRECTION_FOREHAND = 1;
	public const int DIRECTION_BACKHAND = 2;
	public const int DIRECTION_TOP = 3;
	public const int DIRECTION_COLLARTIE = 11;
	public const int DIRECTION_KNEE = 9;
	public const int DIRECTION_SKYSCRAPER = 10;
	/// <summary>
	/// Only the knockout ragdoll reads it; no attack in the table sends it yet.
	/// </summary>
	public const int DIRECTION_NECK = 4;
	#endregion
	
	/// <summary>
	/// Raised with this frame as the argument; the null checks make listeners optional.
	/// </summary>
	public event AttackDelegate onProcessHit;	
	public event AttackDelegate onProcessBlock;	
	
	protected bool mHasHit;
	protected Transform mAttackingJoint;
	protected int mStunLength;
	protected int mPriority;
	protected bool mAttacking;
	protected int mAttackType;
	protected float mDamage;
	protected bool mBlockable;
	protected bool mHasBeenBlocked;
	protected int mComboChain;
	protected int mAttackDirection;
	
	public virtual void ResetAttack()
	{
		mHasHit = false;
	}
	
	#region Constructor
	/// <summary>
	/// Only forwards to the base; each subclass overrides this to set its own fields, which
	/// otherwise stay at zero or false.
	/// </summary>
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
	}
	#endregion
	
	public Transform attackingJoint { get { return mAttackingJoint; }}
	#region Process Hit/Block
	public virtual void ProcessHit(Puppet attackingPuppet, Puppet receivingPuppet)
	{
		if(onProcessHit != null)
		{
			onProcessHit(this);
		}
		
		mHasHit = true;
	}
	
	/// <summary>
	/// A block also sets mHasHit, ending the attack the same way as a hit, but leaves
	/// hasBeenBlocked for callers to set.
	/// </summary>
	public virtual void ProcessBlock(Puppet attackingPuppet, Puppet receivingPuppet)
	{
		if(onProcessBlock != null)
		{
			onProcessBlock(this);
		}
		mHasHit = true;
	}
	#endregion
		
	public virtual int stunLength {get {return mStunLength;}}
	public virtual int priority {get {return mPriority;}}
	/// <summary>
	/// Once a hit or block is processed this reads false regardless of mAttacking, until
	/// ResetAttack runs.
	/// </summary>
	public virtual bool attacking { get { return mHasHit ? false : mAttacking; }}
	public virtual int attackType{ get {return mAttackType;}}
	public virtual float damage{ get {return mDamage;}}
	public virtual bool blockable{ get {return mBlockable;}}
	public bool hasBeenBlocked{ get {return mHasBeenBlocked;} set{ mHasBeenBlocked = value;}}
	public int comboChain{ get {return mComboChain;}}
	public int attackDirection{ get {return mAttackDirection;}}
}
