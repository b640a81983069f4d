/*
 * A jab with cancels: upper cut, shin strike, palm strike and jab are latched as follow-ups, and
 * from step 18 on, Execute completes the state and sends the follow-up wrapped in 'blank'
 * commands. A palm strike maps to the arm bar choke attempt, and a second jab maps to a cross.
 */
using UnityEngine;

public class XArmJabState : XArmSingleAttackState 
{
	#region Member Variables
	protected bool mSwitchToCombo;
	protected string mNextMove = null;
	
	protected int mSwitchTime = 18;
	#endregion	
	
	// Initialization
	public XArmJabState(){}
		
	// CALLED WHEN ENTERING STATE
	public override void Enter()
	{
		base.Enter();
		
		mSwitchToCombo = false;
	}
	
	// STATE UPDATE FUNCTION
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		
		if(aStep >= mSwitchTime && mSwitchToCombo == true)
		{
			StateComplete();
			
			mPuppet.Command("blank");
			mPuppet.Command(mNextMove);
			mPuppet.Command("blank");
		}	
	}
	
	// PROCESS COMMAND
	public override void Command(string aCommand)
	{
		base.Command(aCommand);
		
		if(mSwitchToCombo)
		{
			return;	
		}
		
		// Which move are we cancelling into?
		if(aCommand == "upperCut")
		{
			mSwitchToCombo = true;
			mNextMove = aCommand;
			return;
		}
		else if(aCommand == "shinStrike")
		{
			mSwitchToCombo = true;
			mNextMove = aCommand;
			return;
		}
		else if(aCommand == "palmStrike")
		{
			mSwitchToCombo = true;
			mNextMove = "armBarChokeAttempt";
			return;	
		}
		else if(aCommand == "jab")
		{
			mNextMove = "cross";
			mSwitchToCombo = true;
			return;
		}
		
		else if(aCommand == "backFist")
		{
			// Back fist is not latched. After step 15 it ends the jab at once and starts the back
			// fist; before that it is dropped.
			if(mCurrentFrame > 15)
			{
				StateComplete();
				mPuppet.Command("backFist");
				mPuppet.Command("blank");
			}
			
			return;
		}
			
	}
}
