/*
 * Plays an intro idle and then a looping idle. Enter starts with the intro animation. When Execute
 * reaches switchFrame, it swaps the state's animation to the loop, regenerates the state length
 * and plays the loop with no crossfade. The frame data stays idle throughout.
 */
using UnityEngine;
using System.Collections;

public class XArmIntroIdleState : XArmPuppetState 
{
	#region Member Variables
	protected FrameData idleFrame;
	
	protected int mSwitchFrame;
	protected string mIdleLoop;
	protected string mIdleIntro;
	#endregion
	
	public XArmIntroIdleState(){}
	
	// Initialization
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		idleFrame = ScriptableObject.CreateInstance<Frame_Idle>();	
		
		mIdleLoop = (string)aObject["idleLoop"];
		mIdleIntro = (string)aObject["idleIntro"];
		mSwitchFrame = (int)aObject["switchFrame"];
	}
	
	// CURRENT FRAME DATA
	public override FrameData currentFrameData
	{
		get
		{
			return idleFrame;	
		}	
	}
	
	// CALLED WHEN ENTERING STATE
	public override void Enter()
	{
		// Rewinds and sets the intro name before base.Enter runs, so the intro starts from its
		// first frame.
		mPuppet.animation.Rewind();	
		mStateAnimationName = mIdleIntro;
		
		base.Enter();
	}
	
	// STATE UPDATE FUNCTION
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		
		// Triggers only on the step equal to switchFrame.
		if(aStep == mSwitchFrame)
		{
			Debug.Log("Switchin bro");
			mStateAnimationName = mIdleLoop;
			GenerateStateLength();
			mPuppet.Animate(mIdleLoop, 0f);
		}	
	}
}
