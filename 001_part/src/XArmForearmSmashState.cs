/*
 * A forearm smash that can cancel into a hammer fist or back fist. The command is latched, and
 * from step mSwitchTime on, Execute completes the state and sends it to the puppet followed by
 * 'blank'. Nothing checks the latch first, so a later cancel command overwrites an earlier one.
 */
using UnityEngine;

public class XArmForearmSmashState : XArmSingleAttackState 
{
	#region Member Variables
	protected bool mSwitchToCombo;
	protected string mNextMove = null;
	
	protected int mSwitchTime = 20;
	#endregion	
	
	// Initialization
	public XArmForearmSmashState(){}
	
		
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
			mPuppet.Command(mNextMove);
			mPuppet.Command("blank");
		}	
	}
	
	// PROCESS COMMAND
	public override void Command(string aCommand)
	{
		base.Command(aCommand);
		
		// Which move are we cancelling into?
		if(aCommand == "hammerFist")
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
