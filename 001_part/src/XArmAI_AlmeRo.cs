/*
 * Drives an aggressive AI fighter by overriding the reaction hooks that
 * XArmAI_ControllerBase.Execute calls for the rival's current state. Each hook runs a chain of
 * separate dice rolls. The first roll that passes sends a move through SendCommand and returns, so
 * later moves only get a chance when every earlier roll fails. The hooks read base state that
 * Execute and OpponentStateComplete keep current, such as mBlockCount, mStateLength, mMode and
 * mIsDiaperDude.
 */
using UnityEngine;

public class XArmAI_AlmeRo : XArmAI_ControllerBase 
{
	public XArmAI_AlmeRo ()
	{
	}// END XArmAI_AlmeRo.constructor
	
	protected override void OpponentAttacking ()
	{
		if (mPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
		{
			SendCommand ("block");
			return;
		}
	}// END OpponentAttacking
	
	protected override void OpponentAttackRecovering ()
	{
		// There is no return here, so after the block is dropped the same step can still roll for
		// a counter below.
		if(mPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
		{
			SendCommand ("blank");
		}
		
		
		
		// mStateLength is the rival's animation length, copied in Execute. A recovery longer than
		// 40 gives a 39% jab chance, from rolls 61 to 99.
		if (mStateLength > 40 && Random.Range (0, 100) > 60)
		{
			SendCommand ("jab");
			SendCommand ("blank");
			return;
		}
		
		if (Random.Range (0, 100) > 97)
		{
			SendCommand ("jab");
			SendCommand ("blank");
			return;
		}
		
		if (Random.Range (0, 100) > 98)
		{
			SendCommand ("upperCut");
			SendCommand ("blank");
			return;
		}
	}// END OpponentAttackRecovering
	
	protected override void OpponentBlocking ()
	{
		// mBlockCount counts the steps the rival has spent blocking or dodging since it was last
		// idle. Past 50 steps, each step has a 1% jab chance.
		if (Random.Range (0, 100) > 98 && mBlockCount > 50)
		{
			SendCommand ("jab");
			SendCommand ("blank");
			return;
		}
		
		// && binds tighter than ||: a 1% roll, or the block-count test alone. With rival level 10
		// the limit is 80 - 20 = 60 steps.
		if (Random.Range(0,100) >= 99 && !mIsDiaperDude || mBlockCount > (80 - mOpponentLevel*2))
		{
			SendCommand ("pinAttempt");
			return;
		}
		
		if (mBlockCount > 80  && Random.Range(0,100) > 97 && !mIsDiaperDude)
		{
			SendCommand("fistChokeAttempt");
			SendCommand("blank");
			return;
		}
	}// END OpponentBlocking
	
	protected override void OpponentIdling ()
	{
		// Only 14% of idle steps (rolls 86 to 99) try any attack. The moves below are then tried
		// in order at 1 to 4% each, and several are skipped against a rival of level 1 or lower.
		if (Random.Range (0, 100) > 85)
		{
			if (Random.Range (0, 100) > 95)
			{
				SendCommand ("jab");
				SendCommand ("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 97)
			{
				SendCommand ("shinStrike");
				SendCommand ("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 97)
			{
				SendCommand ("footThrustKick");
				SendCommand ("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 97)
			{
				SendCommand ("hook");
				SendCommand ("blank");
				return;
			}
			
			
			if (Random.Range (0, 100) > 96 && !mIsDiaperDude)
			{
				SendCommand ("palmStrike");
				SendCommand ("blank");
				return;
			}
			
			
			if (Random.Range (0, 100) > 98&& !mIsDiaperDude)
			{
				SendCommand ("knifeHand");
				SendCommand ("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 98&& !mIsDiaperDude)
			{
				SendCommand ("hammerFist");
				SendCommand ("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 98)
			{
				SendCommand ("upperCut");
				SendCommand ("blank");
				return;
			}
			
			if (Random.Range (0, 100) > 98&& !mIsDiaperDude)
			{
				SendCommand ("fistChokeAttempt");
				return;
			}
		}
	}// END OpponentIdling
	
	/// <summary>
	/// Runs in place of the rival-state hooks on any step where the puppet's own animation is
	/// "jab". It gives a 1% uppercut, then a 1% repeat jab.
	/// </summary>
	protected override void PuppetJabbing ()
	{
		base.PuppetJabbing ();
		
		if (Random.Range (0, 100) > 98)
		{
			SendCommand ("upperCut");
			SendCommand ("blank");
			return;
		}

		if (Random.Range (0, 100) > 98)
		{
			SendCommand ("jab");
			SendCommand ("blank");
			return;
		}
	}// END PuppetJabbing
	
	protected override void OpponentAttackStartup ()
	{
		// Against a punch-heavy rival, 4% of startups try a choke. There is no return, so the
		// checks below still run.
		if (mMode == GETTINGJABBY_MODE  && Random.Range (0, 100) > 95)
		{
			SendCommand ("tricepsTrapChokeAttempt");
			SendCommand ("block");
			
		}
		
		if (mPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
		{
			SendCommand ("block");
			return;
		}
		
		// Example: with a level 10 rival and the puppet at 100 health, Execute sets 94, so rolls
		// 95 to 99 (5%) react. A Range(0, 50) roll above 32 (17 of 50) then blocks. Otherwise the
		// dodge is picked by the attack's direction.
		if (Random.Range (0, 100) > mBlockingFrequency)
		{
			if (Random.Range (0, 50) > 32)
			{
				SendCommand ("block");
				return;
			}
			else
			{
				XArmAttackState lXArmAttack = (XArmAttackState)mOpponent.currentState;
				
				if (lXArmAttack.direction == XArmFrame_Attack.DIRECTION_BACKHAND)
				{
					SendCommand ("dodgeLeft");
					SendCommand ("blank");
					return;
				}
				
				if (lXArmAttack.direction == XArmFrame_Attack.DIRECTION_FOREHAND)
				{
					SendCommand ("dodgeRiht");
					SendCommand ("blank");
					return;
				}
				
				SendCommand ("dodge");
				SendCommand ("blank");
				return;
				
			}
		}
		
	}// END OpponentAttackStartup
	
	protected override void OpponentStunned ()
	{
		if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE)
		{
			SendCommand ("blank");
		}
	}// END OpponentStunned
	
}// END XArmAI_AlmeRo
