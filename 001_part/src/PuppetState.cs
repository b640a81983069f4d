/*
 * A single animation-backed state for a Puppet, configured from a Hashtable. Enter resets the
 * frame and asks the puppet to play the clip with a cross-fade. Execute stores the step passed in
 * by the controller as the current frame. For non-looping states, Execute raises
 * onPuppetStateComplete once that step reaches the trimmed clip length.
 */
using UnityEngine;
using System.Collections;

public class PuppetState : BasicState
{
	public delegate void PuppetStateComplete(PuppetState aState);
	
	public event PuppetStateComplete onPuppetStateComplete;
	
	protected Puppet mPuppet;
	
	protected int mStateType;
	
	protected string mStateAnimationName;
	
	protected int mCurrentFrame;
	
	protected FrameData[] mFrameData;
	
	protected int mStateAnimationLength;
	protected bool mOverridable;
	protected bool mLooping;
	
	protected int mTrim;
	
	protected float mCrossFadeTime = .1f;
	
	//Priority:1 Global:true
	public virtual int stateType
	{
		get { return mStateType; }
	}
	
	//Priority:2 Global:true
	public virtual string stateAnimationName
	{
		get { return mStateAnimationName; }
	}
	
	//Priority:4 Global:false
	public int currentFrame
	{
		get { return mCurrentFrame; }
	}
	
	//Priority:3 Global:true
	public virtual FrameData currentFrameData
	{
		get 
		{
			// Past the end of the frame data it returns null rather than indexing out of range;
			// mFrameData must have been assigned.
			if(mCurrentFrame >= mFrameData.Length)
				return null;
			else
				return mFrameData[mCurrentFrame];
		}
	}
	
	//Priority:5 Global:false
	public virtual int stateAnimationLength
	{
		get{ return mStateAnimationLength;}
	}
	
	public virtual bool overridable
	{
		get {return mOverridable;}
	}
	
	public virtual bool looping
	{
		get {return mLooping;}
	}
	
	
	//****************************************************************************
	// OVERIDES
	//****************************************************************************
	/**
	 * Global:false
	 **/
	public override void Constructor(Hashtable aObject)
	{
		// The looping, stateType, overridable and stateAnimationName keys are cast directly. A
		// missing bool or int key throws on unboxing null.
		mLooping = (bool) aObject["looping"];
		mStateType = (int) aObject["stateType"];
		mStateAnimationName = (string) aObject["stateAnimationName"];
		
		if(aObject.ContainsKey("crossFadeTime"))
		mCrossFadeTime = (float) aObject["crossFadeTime"];
		
		if(aObject.ContainsKey("trim")){
			mTrim = (int)aObject["trim"];	
		}else{
			// When no trim is given, 12 frames are cut from the end of the clip.
			mTrim = 12;	
		}
		mOverridable = (bool) aObject["overridable"];
		
		// The puppet must be set before GenerateStateLength, which reads its animation.
		mPuppet = (Puppet) aObject["puppet"];
		
		GenerateStateLength();
	}
	
	//Priority:0
	public virtual void GenerateStateLength()
	{
		// Converts the clip length to 60 steps per second, minus the trim. Example: a 1.5 s clip
		// with trim 12 gives 90 − 12 = 78 steps.
		mStateAnimationLength = (int)(mPuppet.animation[mStateAnimationName].length * 60) - mTrim;
	}
	
	//Priority:0
	public virtual int GetAnimationLength(string aAnimation)
	{
		return (int)(mPuppet.animation[aAnimation].length * 60) - mTrim;
	}
	
	/**
	 * Priority 0
	 **/
	public virtual void Command(string aCommand){}
	
	/**
	 * Global:true
	 **/
	public override void Enter()
	{
		mCurrentFrame = 0;
		
		mPuppet.Animate(mStateAnimationName, mCrossFadeTime);
		
		base.Enter();
	}
	
	/**
	 * Global:False
	 **/
	public virtual void StateComplete()
	{
		if(onPuppetStateComplete != null) onPuppetStateComplete(this);
	}
	
	//Priority:1 Global:true
	public override void Execute(int aStep)
	{
		mCurrentFrame = aStep;
		
		// This fires again on every later Execute until a listener unsubscribes or the state is
		// changed.
		if(aStep >= stateAnimationLength && !looping)
		{
			StateComplete();
		}
	}
	/**
	 * Global:True
	 **/
	public virtual void OnLateUpdate(int aStep){}
}
