/*
 * Holds the pinned puppet on a frozen frame of the state's animation. Enter stops playback at 0.9
 * seconds, and each Execute step writes mFrameOffset back as the animation time, clamped into
 * range. Exit restores normal speed.
 */
using UnityEngine;
using System.Collections;

public class XArmPinState : XArmPuppetState 
{
	protected float mTotalTime;
	protected FrameData pinFrame;
	
	// Current frame of the animation that we are holding
	// If the person continue to press back we remove 0.1 of a second from it
	protected float mFrameOffset;
	
	
	public XArmPinState(){}

	#region Accessors/Mutators
	
	public float frameOffset
	{
		get
		{
			return mFrameOffset;
		}
		
		set
		{
			// Values at or above mTotalTime are dropped; the rest are stored 0.1 seconds lower.
			if(value < mTotalTime)
			{
				mFrameOffset = value - 0.1f;	
			}
		}
	}
	
	public override FrameData currentFrameData
	{
		get
		{
			return pinFrame;	
		}
	}
	#endregion
	
	
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		pinFrame = ScriptableObject.CreateInstance<Frame_Pin>();
		
		mTotalTime = mPuppet.animation[mStateAnimationName].length - 0.1f;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		mPuppet.animation[mStateAnimationName].time = 0.9f;
		mPuppet.animation[mStateAnimationName].speed = 0;
		mFrameOffset = 0.9f;
	}
	
	public override void Exit()
	{
		// Undoes the zero speed set on Enter, so the clip plays normally after the pin.
		mPuppet.animation[mStateAnimationName].speed = 1.0f;
	}
	
	
	// STATE UPDATE FUNCTION
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		
		// Negative offsets pin the animation at time 0, and offsets at or past the total hold it
		// 0.2 seconds before the total. E.g. a 0.8-second clip gives a total of 0.7, so the 0.9
		// set on Enter shows time 0.5.
		if(mFrameOffset < mTotalTime)
		{
			if(mFrameOffset > 0.0f)
			{
				mPuppet.animation[stateAnimationName].time = mFrameOffset;
			}
			else
			{
				mPuppet.animation[stateAnimationName].time = 0f;
			}
		}
		else
		{
			mPuppet.animation[stateAnimationName].time = mTotalTime - 0.2f;
		}
	}
	
	// PROCESSES COMMAND
	public override void Command(string aCommand)
	{
		
	}

}
