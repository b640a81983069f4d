/*
 * Runs the shared step loop for the AI fighters. Constructor reads the puppet and the rival from
 * the setup table, and Enter subscribes to the rival's completed states. Execute recomputes the
 * frequency fields and updates mBlockCount and mStateLength, then dispatches to empty virtual
 * hooks that subclasses override. Completed rival animations fill a rolling window that sets
 * mMode. Exit must undo the subscription that Enter makes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XArmAI_ControllerBase : XArmController 
{
	public const int NORMAL_MODE = 0;
	public const int GETTINGJABBY_MODE = 1;
	protected int mMode;
	
	protected XArmPuppet mXArmPuppet;
	protected XArmPuppet mXArmOpponent;
	
	protected int mPunchingFrequency;
	protected int mBlockingFrequency;
	protected int mPowerfulFrequency;
	protected List<string> mStateTypes;
	/// <summary>
	/// Counts the steps the rival has spent blocking or dodging. It resets only when the rival is
	/// seen idle.
	/// </summary>
	protected int mBlockCount;
	protected int mStateLength;
	protected int mOpponentLevel;
	protected int mRound;
	/// <summary>
	/// True when the rival's level is 1 or lower. Subclasses check it to hold back some moves.
	/// </summary>
	protected bool mIsDiaperDude;
	
	public XArmAI_ControllerBase()
	{
	
	
	}// END XArmAI_ControllerBase.constructor
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		mXArmPuppet = (XArmPuppet)aObject["puppet"];
		mXArmOpponent = (XArmPuppet)aObject["opponent"];
		
		mOpponentLevel = mXArmOpponent.fighterInformation.level;
		
		if (mOpponentLevel <= 1) { mIsDiaperDude = true; }
		
		// Example: puppet level 12 gives punching 74 - 24 = 50 and blocking 97 - 3 = 94, which the
		// floor below raises to 95. Execute overwrites both values on every step.
		mPunchingFrequency = 74 - (mXArmPuppet.fighterInformation.level * 2);
		mBlockingFrequency = 97 - Mathf.RoundToInt(mXArmPuppet.fighterInformation.level / 4f);
		
		if (mIsDiaperDude)
		{
			mBlockingFrequency = 98;
			mPunchingFrequency = 78;
		}
		
		if (mBlockingFrequency < 95) { mBlockingFrequency = 95; }
	
		mStateTypes = new List<string>();
		
		
	}// END Constructor
	
	public override void Enter ()
	{
		base.Enter ();
		mPuppet.Command("blank");
		
		mOpponent.onStateComplete += OpponentStateComplete;
	}// END Enter
	
	public override void Exit ()
	{
		mOpponent.onStateComplete -= OpponentStateComplete;
	}// END Exit
	
	private void OpponentStateComplete (Puppet aPuppet)
	{
		mStateTypes.Add(aPuppet.currentState.stateAnimationName);
		
		// Keeps only the last 8 completed rival animations.
		if (mStateTypes.Count > 8) { mStateTypes.RemoveAt(0); }
		
		// Example: if 6 of the last 8 are jab, cross or uppercut, the mode becomes
		// GETTINGJABBY_MODE, unless the rival is level 1 or lower. With 5 or fewer, the mode falls
		// back to NORMAL_MODE.
		if (mStateTypes.FindAll(isJab).Count > 5 && mOpponentLevel > 1)
		{
			mMode = GETTINGJABBY_MODE;
		}
		else
		{
			mMode = NORMAL_MODE;
		}
		
	}// END OpponentStateComplete
	
	private bool isJab(string s)
	{
		if (s == "jab") return true;
		if (s == "cross") return true;
		if (s == "uppercut") return true;
		
		return false;
	}// END isJab
	
	public override void Execute (int aStep)
	{
		
		// Example: a level 10 rival with the puppet at 100 health gives punching round(72 - 20 -
		// 2) = 50 and blocking round(95 - 2 + 1.25) = 94.
		mPunchingFrequency = Mathf.RoundToInt(72 - (mOpponentLevel*2) - (mXArmPuppet.health/50f));
		mBlockingFrequency = Mathf.RoundToInt(95 - (Mathf.RoundToInt(mOpponentLevel/5f)) + (mXArmPuppet.health / 80f));
		
		// The puppet's own jab comes first: PuppetJabbing runs and the rival's state is not
		// examined this step.
		if (mPuppet.currentState.stateAnimationName == "jab")
		{
			PuppetJabbing();
			return;
		}
		
		// A true result from PuppetIdling means it has already issued a command, so the step ends.
		if (mPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE && PuppetIdling()) { return; }
		
		
		if (mOpponent.currentState)
		{
			mStateLength = mOpponent.currentState.stateAnimationLength;
			
			switch (mOpponent.currentState.stateType)
			{
				case XArmPuppetState.STATE_TAUNT: 
					break;
				case XArmPuppetState.STATE_ATTACKING: 
					
					XArmAttackState lXArmAttack = (XArmAttackState)mOpponent.currentState;
					
					if (lXArmAttack == null) { return; }
					
					if (lXArmAttack.currentAttackFrameData == null) { return; }
					
					if (lXArmAttack.attacking) {  OpponentAttacking (); return; }
					if (!lXArmAttack.attacking)
					{	
						// When the strike is not live, an attacking frame type marks the startup,
						// and any other frame type marks the recovery.
						if (lXArmAttack.currentAttackFrameData.attackType == XArmFrameData.FRAMETYPE_ATTACK_ATTACKING)
						{
							OpponentAttackStartup (); return;
						}
						else
						{
							OpponentAttackRecovering (); return;
						}
					}
					break;
					
				case XArmPuppetState.STATE_IDLE:
					
					mBlockCount = 0;
					
					OpponentIdling();
					break;
					
				case XArmPuppetState.STATE_BLOCKING:
					
					mBlockCount ++;
					
					OpponentBlocking();
					break;
					
				case XArmPuppetState.STATE_DODGING:
					
					mBlockCount ++;
					
					OpponentDodging();
					break;
					
				case XArmPuppetState.STATE_STUNNED:
					
					OpponentStunned();
					break;		
			}
		}
	}// END Execute
	
	protected virtual void OpponentAttacking ()
	{
		
	}// END OpponentAttacking
	
	protected virtual void OpponentAttackStartup ()
	{
			
	}// END OpponentAttackStartup
	
	protected virtual void OpponentAttackRecovering ()
	{
		
	}// END OpponentAttackRecovering
	
	protected virtual void OpponentIdling ()
	{
		
	}// END OpponentIdling
	
	protected virtual void OpponentBlocking ()
	{
		
	}// OpponentBlocking
	
	protected virtual void OpponentDodging ()
	{
		
	}// END OpponentDodging
	
	protected virtual void OpponentStunned ()
	{
		
	}// END OpponentStunned
	
	protected virtual void PuppetJabbing ()
	{
		
	}// END PuppetJabbing
	
	protected virtual bool PuppetIdling ()
	{
		// Each rule fires on 2% of idle steps (rolls 98 or 99), one when stamina is below 20 and
		// one when health is below 5.
		if (mXArmPuppet.stamina < 20f && Random.Range(0,100) > 97)
		{
			mXArmPuppet.Command ("block");
			return true;
		}
		
		if (mXArmPuppet.health < 5f && Random.Range(0,100) > 97)
		{
			mXArmPuppet.Command ("block");
			return true;
		}
		
		return false;
	}// PuppetIdling
	
}// END XArmAI_ControllerBase
