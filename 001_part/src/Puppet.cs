/*
 * Drives an animated character through a series of states by advancing a fractional step counter
 * each tick and handing its floor to a state controller. Execute runs the position hook first and
 * then the controller. ChangeState moves the completion subscription from the old state to the new
 * one before passing the state to the controller and raising onStateStart. Commands go to a locked
 * (non-overridable) state or to the subclass hook. The last command is kept so it can be replayed
 * once a state completes and the puppet has returned to idle.
 */
using UnityEngine;

public class Puppet : UpdateableBehaviour
{
	
	public const int DIRECTION_LEFTFACING = 1;
	/// <summary>
	/// ChangeDirection only tests for DIRECTION_LEFTFACING, so this value, and any other value
	/// including 0, counts as right-facing.
	/// </summary>
	public const int DIRECTION_RIGHTFACING = -1;
	
	public delegate void PuppetDelegate(Puppet aPuppet);
	public event PuppetDelegate onStateComplete;
	public event PuppetDelegate onStateStart;
	
	protected PuppetState mIdleState;
	
	protected StateController mStateController;
	protected PuppetState mCurrentState;
	/// <summary>
	/// Fractional ticks since the last ChangeState, scaled by animation speed; it is reset to 0 on
	/// every state change.
	/// </summary>
	protected float mStateSteps;
	protected int mDirection;
	
	/// <summary>
	/// Kept so that OnStateComplete can replay it after the puppet returns to idle.
	/// </summary>
	protected string mLastCommand;
	
	protected float mAnimationSpeed = 1.0f;
	
	//Priority:1 Global:True
	public int direction
	{
		get { return mDirection; }
	}
	
	//Priority:3 Global:False
	public PuppetState currentState
	{
		get { return mCurrentState; }
	}
	
	//Priority:2 Global:True
	public float animationSpeed
	{
		get { return mAnimationSpeed; }
		set{ mAnimationSpeed = value;
			 // Pushes the new speed onto the current state's clip right away. This relies on
			 // Unity's object truth test, so the step is skipped when there is no state.
			 if(mCurrentState)
			 	animation[mCurrentState.stateAnimationName].speed = mAnimationSpeed;
		    }
	}
	
	//Priority:4 Global:True
	public float stateStep
	{
		get { return mStateSteps; }
	}
	
	//****************************************************************************
	// OVERIDES
	//****************************************************************************
	/**
	 * Global:True
	 **/
	protected override void OnAwake()
	{
		// The controller is created only here, so ChangeState and Execute must not run before
		// OnAwake.
		mStateController = ScriptableObject.CreateInstance("StateController") as StateController;
	}
	
	//Priority:0 Global:True
	public override void Execute(int aStep)
	{
		OnUpdatePosition();
		OnUpdateStateController();
	}
	
	//****************************************************************************
	// PUBLIC METHODS
	//****************************************************************************
	/**
	 * Priority 0
	 **/
	public virtual void ChangeDirection(int aNewDirection)
	{
		// Setting the same direction again does nothing, so the turn hooks fire only on a real
		// change.
		if(mDirection != aNewDirection)
		{
			mDirection = aNewDirection;
			
			if(mDirection == DIRECTION_LEFTFACING)
				OnTurnLeftFacing();
			else
				OnTurnRightFacing();
		}
	}
	
	/**
	 * Priority 0
	 **/
	public virtual void ChangeState(PuppetState newState)
	{
		mStateSteps = 0;
		
		// Unsubscribes from the outgoing state so that, if it completes later, it no longer drives
		// this puppet.
		if(mCurrentState != null)
		{
			mCurrentState.onPuppetStateComplete -= OnStateComplete;
		}
		
		mCurrentState = newState;
		
		if(mCurrentState != null)
		{
			mCurrentState.onPuppetStateComplete += OnStateComplete;	
		}
		
		// The controller gets the new state even when it is null.
		mStateController.ChangeState(mCurrentState);
		
		if(onStateStart != null) onStateStart(this);
	}
	
	/**
	 * Priority:0
	 **/
	public virtual bool WillHit(XArmFrame_Attack attack)
	{
		return false;
	}
	
	/**
	 * Priority:0 Global:True
	 **/
	public virtual void IncomingHit(XArmFrame_Attack attack)
	{
		if(WillHit(attack))
		{
			OnHit(attack);
		}
	}
	
	/**
	 * Priority 0
	 **/
	public virtual void Command(string aCommand)
	{
		mLastCommand = aCommand;
		
		if(aCommand == PuppetCommands.COMMAND_RESETSTATE)
		{
			// Clears the stored command so the reset itself is not replayed after a later
			// completion.
			mLastCommand = PuppetCommands.COMMAND_BLANK;
			ChangeState (mIdleState);
			return;
		}
		
		// A non-overridable state takes the command itself; otherwise the subclass hook handles
		// it. In both cases mLastCommand already holds the command, so it is replayed when the
		// state completes.
		if(mCurrentState && mCurrentState.overridable == false)
		{
			mCurrentState.Command (aCommand);
		}else{
			OnPuppetCommand (aCommand);
		}
	}
	
	/**
	 * Priority 0
	 **/
	public virtual void Animate(string aAnimationName, float aCrossFadeTime)
	{
	}
	
	/**
	 * Priority 0
	 **/
	public virtual void Rewind()
	{
		animation.Rewind();
	}
	
	//****************************************************************************
	// PRIVATE METHODS
	//****************************************************************************
	
	/**
	 * Priority 3
	 **/
	protected virtual void OnUpdatePosition()
	{}
	
	/**
	 * Priority 0
	 **/
	protected virtual void OnUpdateStateController()
	{
		// Example: at speed 0.5 the counter goes 0.5, 1.0, 1.5, 2.0, so the floored steps are 0,
		// 1, 1, 2 and each step lasts two ticks.
		mStateSteps += (1 * mAnimationSpeed);
		mStateController.Execute(Mathf.FloorToInt(mStateSteps));
	}
	
	/**
	 * Priority 0
	 **/
	protected virtual void OnStateComplete(PuppetState aState)
	{
		// A non-looping state raises completion on every Execute once it passes its length, so
		// unsubscribing here makes each completion handled once.
		aState.onPuppetStateComplete -= OnStateComplete;
		
		if(onStateComplete != null) onStateComplete(this);
		
		//if there was a command issued to the puppet while it was locked into its current state,
		//resume that last command after reseting to the idle state
		OnResetIdleState();
		
		// Replays the remembered command against the fresh idle state, which routes it through the
		// normal Command logic.
		Command(mLastCommand);
	}
	
	/**
	 * Priority 0
	 **/
	protected virtual void OnResetIdleState()
	{
		ChangeState(mIdleState);
	}
	
	/**
	 * Priority 0
	 **/
	protected virtual void OnTurnLeftFacing(){}
	
	/**
	 * Priority 0
	 **/
	protected virtual void OnTurnRightFacing(){}
	
	/**
	 * Priority:0
	 **/
	protected virtual void OnHit(XArmFrame_Attack attack){}
	
	/**
	 * Priority 0
	 **/
	protected virtual void OnPuppetCommand(string aCommand){}
}
