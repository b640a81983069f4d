/*
 * Hit reaction. The caller sets hitDirection before entry, and Enter picks the matching damage
 * animation, regenerates the state length, rewinds the animations and plays at normal speed. A
 * collar tie hit shortens the state by 40 steps and forces speed 1 again on every step. Commands
 * are ignored while reacting.
 */
using UnityEngine;
using System.Collections;

public class XArmHitState : XArmPuppetState 
{
	/// <summary>
	/// Direction codes received through hitDirection; a value not listed here leaves the previous
	/// animation name in place.
	/// </summary>
	public const int DIRECTION_FOREHAND = 1;
	public const int DIRECTION_BACKHAND = 2;
	public const int DIRECTION_STRAIGHT = 0;
	public const int DIRECTION_TOP = 3;
	public const int DIRECTION_KNEE = 9;
	public const int DIRECTION_SKYSCRAPER = 10;
	public const int DIRECTION_COLLARTIE = 11;
	
	#region Member Variables
	/// <summary>
	/// Substate codes; Enter sets STARTUP, but nothing here advances it.
	/// </summary>
	private const int STARTUP = 1;
	private const int STUN = 2;
	private const int RECOVER = 3;
	protected FrameData hitFrame;
	protected int mStopFrame;
	protected int mHitDirection;
	protected int mState;
	protected float mCurrentSubstateStep;
	
	#endregion
	
	public XArmHitState(){}
	

	#region Accessors/Mutators
	/*** ACCESSORS/MUTATORS ***/
	public int hitDirection
	{
		get
		{
			return mHitDirection;	
		}
		
		set
		{
			mHitDirection = value;	
		}
	}
	
	public override FrameData currentFrameData
	{
		get
		{
			return hitFrame;	
		}	
	}
	#endregion
	
	
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		hitFrame = ScriptableObject.CreateInstance<Frame_Hit>();	
		
		mStopFrame = (int)aObject["stopFrame"];
	}
	
	// PROCESSES COMMAND
	public override void Command(string aCommand)
	{
	}
	
	public override void Enter()
	{
		// Runs before base.Enter, so the name for this hit is set first.
		switch(mHitDirection)
		{
		case DIRECTION_FOREHAND:
			mStateAnimationName = "takeDamageRight";
			break;
			
		case DIRECTION_BACKHAND:
			mStateAnimationName = "takeDamageLeft";
			break;
		
		case DIRECTION_STRAIGHT:
			mStateAnimationName = "takeDamageBack";
			break;
			
		case DIRECTION_TOP:
			mStateAnimationName = "takeDamageBack";
			break;	
			
		case DIRECTION_KNEE:
			mStateAnimationName = "kneeStrikeDefensive";
			break;
		
		case DIRECTION_SKYSCRAPER:
			mStateAnimationName = "takeDamageSkyscraper";
			break;
			
		case DIRECTION_COLLARTIE:
			mStateAnimationName = "collarTieDefensive";
			break;
		}
		
		base.Enter();
		
		// Regenerated on each entry because the animation, and so the length, depends on this
		// hit's direction.
		GenerateStateLength();
		
		mPuppet.animation.Rewind();
		mPuppet.animation[mStateAnimationName].speed = 1.0f;
		
		if(mHitDirection == DIRECTION_COLLARTIE)
		{
			// E.g. a 100-step collarTieDefensive state ends after 60 steps.
			mStateAnimationLength -= 40;
		}
		
		mState = STARTUP;
		
		mCurrentSubstateStep = 0;
	}	
	
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		
		if(mHitDirection == DIRECTION_COLLARTIE)
		{
			mPuppet.animation[mStateAnimationName].speed = 1.0f;
		}
	}
}
