/*
 * Base for holding states. Each reports a pin frame on every step and keeps a time offset into the
 * state's animation. The increase, decrease and release pin commands go to virtual handlers that
 * are empty here. OnSetAnimationTime writes the offset to the animation, clamped below the total
 * time.
 */
using UnityEngine;
using System.Collections;

public class XArmHoldState : XArmPuppetState 
{
	protected FrameData pinFrame;
	
	protected float mTotalTime;
	
	// Current frame of the animation that we are holding
	// If the person continue to press back we remove 0.1 of a second from it
	protected float mFrameOffset;
	
	
	public XArmHoldState(){}

	#region Accessors/Mutators
	
	public float frameOffset
	{
		get
		{
			return mFrameOffset;
		}
		
		set
		{
			// Only values under mTotalTime are stored, and each is stored 0.1 seconds lower. With
			// a total of 2.0, setting 1.0 stores 0.9, while setting 2.5 leaves the offset
			// unchanged.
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
		
		// The usable time is the clip length less 0.1 seconds. The puppet and its animation must
		// exist when Constructor runs.
		mTotalTime = mPuppet.animation[mStateAnimationName].length - 0.1f;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		mPuppet.animation[mStateAnimationName].time = 0.0f;
		mPuppet.animation.Rewind();
	}
	
	
	// STATE UPDATE FUNCTION
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
	}
	
	// PROCESSES COMMAND
	public override void Command(string aCommand)
	{
		switch(aCommand)
		{
		case "increasePin":
			OnIncreasePin();
			break;
			
		case "decreasePin":
			OnDecreasePin();
			break;
			
		case "releasePin":
			OnReleasePin();
			break;
		}
	}
	
	#region Event Handlers
	protected virtual void OnSetAnimationTime()
	{
		if(mFrameOffset < mTotalTime)
		{
			mPuppet.animation[stateAnimationName].time = mFrameOffset;
		}
		else
		{
			// At or past the total time, the animation is parked a further 0.1 seconds back.
			mPuppet.animation[stateAnimationName].time = mTotalTime - 0.1f;
		}
	}
	
	protected virtual void OnIncreasePin(){}
	protected virtual void OnDecreasePin(){}
	protected virtual void OnReleasePin(){}
	#endregion
}
