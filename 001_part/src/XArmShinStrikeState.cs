/*
 * A shin strike that cancels into a palm strike or back fist. The command is latched, and from
 * step 28 on, Execute completes the state and sends the follow-up between two 'blank' commands.
 * Nothing checks the latch first, so a later cancel command replaces an earlier one.
 */
using UnityEngine;

public class XArmShinStrikeState : XArmSingleAttackState 
{
	#region Member Variables
	protected bool mSwitchToCombo;
	protected string mNextMove = null;
	
	protected int mSwitchTime = 28;
	#endregion
	
	// Initialization
	public XArmShinStrikeState(){}
	
		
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
		
		// Which move are we cancelling into?
		if(aCommand == "palmStrike")
		{
			mSwitchToCombo = true;
			mNextMove = aCommand;
			return;
		}
		else if(aCommand == "backFist")
		{
			mSwitchToCombo = true;
			mNextMove = aCommand;
			return;
		}
	}
}
