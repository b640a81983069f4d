/*
 * Drives a defensive AI fighter through the same XArmAI_ControllerBase hooks, sending commands
 * straight to mPuppet. It mostly holds or raises a block and counters only rarely. Each chain of
 * dice rolls stops at the first move that passes, and it never dodges.
 */
using UnityEngine;

public class XArmAI_Turtling : XArmAI_ControllerBase 
{
	public XArmAI_Turtling ()
	{
	}// END XArmAI_Turtling.constructor
	
	protected override void OpponentAttacking ()
	{
		if (mPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
		{
			mPuppet.Command("block");
			return;
		}
	}// END OpponentAttacking
	
	protected override void OpponentAttackRecovering ()
	{
		// Dropping the block does not end the step, so the counter rolls below still run.
		if(mPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
		{
			mPuppet.Command("blank");
		}

		
		if (Random.Range(0,100) > 98 )
		{
			mPuppet.Command("jab");
			mPuppet.Command("blank");
			return;
		}
		
		if (Random.Range(0,100) > 98 )
		{
			mPuppet.Command("upperCut");
			mPuppet.Command("blank");
			return;
		}
		
		// A pin attempt only follows once the rival's health is under 80.
		if (Random.Range(0,100) > 98 && mXArmOpponent.health < 80f)
		{
			mPuppet.Command("pinAttempt");
			return;
		}
		
		if (Random.Range(0,100) > 98)
		{
			mPuppet.Command("fistChokeAttempt");
			mPuppet.Command("blank");
			return;
		}
	}// END OpponentAttackRecovering
	
	protected override void OpponentBlocking ()
	{
		if (Random.Range (0, 100) >= 99)
		{
			mPuppet.Command("jab");
			mPuppet.Command("blank");
			return;
		}
		
		
		// On each step the rival keeps blocking, there is a 1% jab chance (roll 99), then a
		// further 1% chance of a pin attempt.
		if (Random.Range (0, 100) > 98)
		{
			mPuppet.Command("pinAttempt");
			return;
		}
	}// END OpponentBlocking
	
	protected override void OpponentIdling ()
	{
		// 14% of idle steps (rolls 86 to 99) try an attack, chosen from the chain below at 1 to 4%
		// each.
		if (Random.Range (0, 100) > 85)
		{
			if (Random.Range(0,100) > 95 )
			{
				mPuppet.Command("jab");
				mPuppet.Command("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 97)
			{
				mPuppet.Command("footKick");
				mPuppet.Command("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 97)
			{
				mPuppet.Command("footThrustKick");
				mPuppet.Command("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 97)
			{
				mPuppet.Command("hook");
				mPuppet.Command("blank");
				return;
			}
			
			
			if (Random.Range (0, 100) > 96)
			{
				mPuppet.Command("palmStrike");
				mPuppet.Command("blank");
				return;
			}
			
			
			if (Random.Range (0, 100) > 98)
			{
				mPuppet.Command("knifeHand");
				mPuppet.Command("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 98)
			{
				mPuppet.Command("hammerFist");
				mPuppet.Command("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 98)
			{
				mPuppet.Command("upperCut");
				mPuppet.Command("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 98)
			{
				mPuppet.Command("fistChokeAttempt");
				return;
			}
		}
	}// END OpponentIdling
	
	protected override void OpponentAttackStartup ()
	{
		if (mPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
		{
			mPuppet.Command ("block");
			return;
		}
		
		// When the puppet is not already blocking, 4% of startup steps (rolls 96 to 99) raise a
		// block.
		if (Random.Range (0, 100) > 95)
		{
			mPuppet.Command ("block");	
			return;
		}
	}// END OpponentAttackStartup
	
	/// <summary>
	/// Puts the puppet back to blank whenever it is not idle while the rival is stunned.
	/// </summary>
	protected override void OpponentStunned ()
	{
		if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE)
		{
			mPuppet.Command ("blank");
		}
	}// ENd OpponentStunned
}
