using UnityEngine;
using System.Collections;

/// <summary>
/// A dodge that reports a block frame for every step and lets the puppet break out into another
/// move once it is past the halfway step of the state's animation. Before that step, every command
/// is ignored. After it, block, blank and dodge commands are still ignored.
/// </summary>
public class XArmDodgeState : XArmPuppetState 
{
	#region Constants
	/*** CONSTANTS ***/
	private const int STARTUP_DODGE = 1;
	private const int DODGE = 2;
	private const int RECOVERING_DODGE = 3;
	#endregion
	
	#region Member Variables
	/*** MEMBER VARIABLES ***/
	protected FrameData blockFrame;
	protected int mStopFrame;
	protected int mState;
	protected int mBlockFrame;
	protected int mBlockInLength;
	protected int mBlockOutLength;
	protected int mAttackEnabledFrame;
	#endregion
	
	#region Initilization
	public XArmDodgeState(){}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		blockFrame = ScriptableObject.CreateInstance<Frame_Block>();
		
		// Integer half of the state length: a length of 45 gives 22, so moves are accepted from
		// step 23 on.
		mAttackEnabledFrame = mStateAnimationLength/2;
	}
	#endregion
	
	#region Accessors/Mutators
	/*** ACCESSORS/MUTATORS ***/
	public override FrameData currentFrameData
	{
		get
		{
			return blockFrame;	
		}	
	}
	#endregion
	
	#region Member Functions
	/*** MEMBER FUNCTIONS ***/
	
	
	// PROCESSES COMMAND
	public override void Command(string aCommand)
	{
		// Completes this state first, then forwards the move to the puppet followed by 'blank'.
		if(mCurrentFrame > mAttackEnabledFrame && aCommand != "block" && aCommand != "blank" && aCommand != "dodge" && aCommand != "dodgeLeft" && aCommand != "dodgeRiht")
		{
			Debug.Log("Going to execute a move: " + aCommand);
			StateComplete();
			mPuppet.Command(aCommand);
			mPuppet.Command("blank");
		}
	}
	#endregion
}
