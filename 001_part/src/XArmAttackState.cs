/*
 * Base for attack states: reads the stamina cost and attack direction from the construction table,
 * and exposes the attack frame for the current step of mFrameData, which subclasses fill in.
 * Entering the state rewinds the puppet's animations, so each attack plays from its start.
 */
using UnityEngine;
using System.Collections;

public class XArmAttackState : XArmPuppetState 
{
	/// <summary>
	/// Stamina tiers; nothing in this class reads them.
	/// </summary>
	public const int STAMINA_HIGH = 50;
	public const int STAMINA_MEDIUM = 40;
	public const int STAMINA_LOW = 30;
	
	#region Member Variables
	protected int mDirection;
	protected float mStaminaAmount;
	protected XArmFrame_Attack mAttackFrameData;
	#endregion
	
	#region Accessors/Mutators
	/*** ACCESSORS/MUTATORS ***/
	public virtual int direction
	{
		get
		{
			return mDirection;	
		}	
	}
	
	public virtual XArmFrame_Attack attackFrameAttackData
	{
		get
		{
			return mAttackFrameData;	
		}		
	}
	
	public virtual float staminaAmount
	{
		get
		{
			return mStaminaAmount;	
		}	
	}
	
	public virtual bool attacking
	{
		get
		{
			// Past the last entry of the frame table the state counts as not attacking, rather
			// than indexing out of range.
			if(mCurrentFrame >= mFrameData.Length)
			{
				return false;	
			}
			
			// Every in-range entry must be an XArmFrame_Attack; any other FrameData type makes
			// this cast throw.
			return ((XArmFrame_Attack)mFrameData[mCurrentFrame]).attacking;
		}
	}
	
	public virtual XArmFrame_Attack currentAttackFrameData
	{
		get
		{
			if(mCurrentFrame >= mFrameData.Length)
			{
				return null;	
			}
			
			return (XArmFrame_Attack)mFrameData[mCurrentFrame];	
		}		
	}
	#endregion
	
	#region Initialization/Serialization
	/*** INITIALIZATION/SERIALIZATION FUNCTIONS ***/
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		// The table value must be a boxed int, even though the field is a float; a boxed float
		// here throws when unboxed.
		mStaminaAmount = (int)aObject["staminaAmount"];
		
		// Direction is optional and falls back to straight.
		if(aObject.ContainsKey("direction"))
		{
			mDirection = (int)aObject["direction"];
		}
		else
		{
			mDirection = XArmFrame_Attack.DIRECTION_STRAIGHT;	
		}	
	}
	#endregion

	#region FSM Functions
	/*** FUNCTIONS TO SUPPORT FINITE STATE MACHINE ***/
	public override void Enter()
	{
		base.Enter();
		
		mPuppet.animation.Rewind();
	}
	#endregion
}
