/*
 * Runs a block as three substates stepped by Execute: blocking in for the length of the blockIn
 * animation, holding in blockIdle, then blocking out until blockOut ends, when the state
 * completes. Command moves between them: 'blank' starts recovery, 'block' during recovery restarts
 * block-in, and a triceps trap attempt from a held block hands control to that move. The same
 * Frame_Block is reported for every step.
 */
using UnityEngine;
using System.Collections;

public class XArmBlockState : XArmPuppetState 
{
	#region Constants
	/*** CONSTANTS ***/
	private const int STARTUP_BLOCK = 1;
	private const int BLOCK = 2;
	private const int RECOVERING_BLOCK = 3;
	#endregion
	
	#region Member Variables
	/*** MEMBER VARIABLES ***/
	protected FrameData blockFrame;
	protected int mStopFrame;
	protected int mState;
	/// <summary>
	/// Steps spent in the current substate; it is reset on each substate change and held at zero
	/// while blocking.
	/// </summary>
	protected int mBlockFrame;
	protected int mBlockInLength;
	protected int mBlockOutLength;
	#endregion
	
	#region Initilization
	public XArmBlockState(){}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		blockFrame = ScriptableObject.CreateInstance<Frame_Block>();
		
		mStopFrame = (int)aObject["stopFrame"];
		
		// These lengths are compared with the step counter mBlockFrame in Execute.
		mBlockInLength = GetAnimationLength("blockIn");
		mBlockOutLength = GetAnimationLength("blockOut");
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
		// Releasing input always starts recovery, even in the middle of startup, counted from zero.
		if(aCommand == "blank")
		{
			if(mState == STARTUP_BLOCK)
				mBlockFrame = 0;
			mState = RECOVERING_BLOCK;
			mPuppet.Animate("blockOut", 0.1f);
			
			return;
		}
		else if(aCommand == "block")
		{
			switch(mState)
			{
			case STARTUP_BLOCK:
				// IGNORE COMMAND
				break;
				
			case BLOCK:
				// IGNORE COMMAND
				break;
				
			// Pressing block again during recovery restarts block-in from step zero with a 0.1
			// crossfade.
			case RECOVERING_BLOCK:
				mPuppet.Animate("blockIn", 0.1f);
				mBlockFrame = 0;
				mState = STARTUP_BLOCK;
				break;
			}
		}
		
		// Not chained with else, but 'blank' has already returned and 'block' cannot match here,
		// so only this command reaches the switch. During startup it matches no case and is
		// dropped.
		if(aCommand == "tricepsTrapChokeAttempt")
		{
			switch(mState)
			{
			case BLOCK:
				
				// The state is completed before the puppet receives the new move, and 'blank'
				// follows it. The move is only taken once the block is fully up.
				StateComplete();
				mPuppet.Command(aCommand);
				mPuppet.Command("blank");
				break;
				
			case RECOVERING_BLOCK:
				// IGNORE COMMAND
				break;
			}
		}
	}
	#endregion
	
	// CALLED WHEN ENTERING STATE
	public override void Enter()
	{
		base.Enter();
		
		mPuppet.animation.Rewind();	
		
		
		mState = STARTUP_BLOCK;
		
		mPuppet.Animate("blockIn", 0.1f);
		mBlockFrame = 0;
	}
	
	
	// STATE UPDATE FUNCTION
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
	
		switch(mState)
		{
		case STARTUP_BLOCK:
			
			mBlockFrame++;
			// E.g. with a blockIn length of 10, the counter runs 1 to 10 and switches to blockIdle
			// at 10.
			if(mBlockFrame >= mBlockInLength)
			{
				mPuppet.Animate("blockIdle", 0.1f);
				mState = BLOCK;
			}
			break;
			
		case BLOCK:
			
			mBlockFrame = 0;
			break;
			
		case RECOVERING_BLOCK:
			
			mBlockFrame++;
			// Completes one step before blockOut's length: a length of 20 completes when
			// mBlockFrame reaches 19.
			if(mBlockFrame >= mBlockOutLength-1)
			{
				StateComplete();	
			}
			break;
		}
	}
}
