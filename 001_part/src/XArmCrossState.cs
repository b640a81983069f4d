/*
 * A cross that can be cancelled into a follow-up. The first uppercut, jab or shin strike command
 * is latched, and from step mSwitchTime on, Execute completes the state and sends the follow-up
 * between two 'blank' commands. A jab maps to a hook.
 */
using UnityEngine;

public class XArmCrossState : XArmSingleAttackState 
{
	#region Member Variables
	protected bool mSwitchToCombo;
	protected string mNextMove = null;
	
	protected int mSwitchTime = 20;
	#endregion	
	
	// Initialization
	public XArmCrossState(){}
		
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
		
		// Only the first cancel command counts; later ones cannot replace mNextMove until Enter
		// clears the latch.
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
		else if(aCommand == "jab")
		{
			mSwitchToCombo = true;
			mNextMove = "hook";
			return;	
		}
		
		if(aCommand == "shinStrike")
		{
			mNextMove = aCommand;
			mSwitchToCombo = true;
			return;	
		}
	}
}
