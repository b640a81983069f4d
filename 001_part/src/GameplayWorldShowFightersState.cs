/*
 * Plays the pre-fight intro as a chain of callbacks. The camera circles the left fighter, then the
 * right, then plays a getting-ready shot while each puppet in turn gets into position. Each step
 * subscribes to a completion event, and each handler unsubscribes itself before starting the next
 * step, so a later completion from another animation does not re-run it. Once both puppets idle, a
 * 20 TimerAction on mActionsController raises onFightersShown.
 */
using UnityEngine;

public class GameplayWorldShowFightersState : GameplayStateBaseState{
	
	public delegate void EmptyDelegate();
		
	public event EmptyDelegate onFightersShown;
	
	public GameplayWorldShowFightersState()
	{
	}
	
	
	public override void Enter()
	{		
		base.Enter();
		
		// Stats, animation speed and time scale are all set back to normal here, since the
		// fighting phase can stop puppet animation.
		mLeftPuppet.ResetCurrentStats();
		mRightPuppet.ResetCurrentStats();
		
		mLeftPuppet.animationSpeed = mRightPuppet.animationSpeed = 1;
		
		Time.timeScale = 1;
				
		mLeftPuppet.Command("resetState");
		mRightPuppet.Command("resetState");
		
		mLeftPuppet.Command( "standingIdle" );
		mRightPuppet.Command( "standingIdle" );		
		
		ShowLeftPerson();
	}
	
	/// <summary>
	/// A walk-in chain: the left puppet walks in, then the right, and then the camera tour starts.
	/// </summary>
	private void OnStartWalkin(){
		
		mLeftPuppet.Command( "reset" );
		mRightPuppet.Command( "reset" );
		
		mLeftPuppet.Command( "walkin" );
		mLeftPuppet.onStateComplete += OnLeftPuppetWalkin;
		
	}
	
	private void OnLeftPuppetWalkin( Puppet aPuppet ){
		
		mLeftPuppet.onStateComplete 		-= OnLeftPuppetWalkin;
		mLeftPuppet.Command( "standingIdle" );
		
		mRightPuppet.Command( "walkin" );		
		mRightPuppet.onStateComplete 		+= OnRightPuppetWalkin;
		
		
	}
	
	private void OnRightPuppetWalkin( Puppet aPuppet ){
		
		mRightPuppet.onStateComplete 		-= OnRightPuppetWalkin;
		mRightPuppet.Command( "standingIdle" );
		
		ShowLeftPerson();
		
	}
	
	private void ShowLeftPerson(){
		
		// Starts the camera clip; the camera's onAnimationComplete then moves on to the next shot.
		mGameCamera.animation.Play( "CameraAnimateAroundLeftCharacter" );
		mGameCamera.onAnimationComplete 	+= OnLeftPersonShown;
		
	}
	
	private void OnLeftPersonShown( XArmCamera a ){
		
		mGameCamera.onAnimationComplete 	-= OnLeftPersonShown;
		ShowRightPerson();
		
	}
	
	private void ShowRightPerson(){
		
		mGameCamera.animation.Play( "CameraAnimateAroundRightCharacter" );
		mGameCamera.onAnimationComplete 	+= OnRightPersonShown;
		
	}
	
	private void OnRightPersonShown( XArmCamera a ){
	
		mGameCamera.onAnimationComplete 	-= OnRightPersonShown;
		// The getting-ready shot plays while the puppets move; nothing waits on it.
		mGameCamera.animation.Play( "CameraShowGettingReady" );
		ReadyLeftPuppet();		
		
	}
	
	private void ReadyLeftPuppet(){
		
		mLeftPuppet.Command( "getIntoPosition" );
		mLeftPuppet.onStateComplete			+= OnLeftPuppetReady;

	}
	
	private void OnLeftPuppetReady( Puppet p ){
		
		mLeftPuppet.onStateComplete			-= OnLeftPuppetReady;
		mLeftPuppet.Command( "animatedIdle" );
		ReadyRightPerson();
		
	}
	
	private void ReadyRightPerson(){
		
		mRightPuppet.Command( "getIntoPosition" );
		mRightPuppet.onStateComplete		+= OnRightPuppetReady;

	}
	
	private void OnRightPuppetReady( Puppet p ){
	
		mRightPuppet.onStateComplete		-= OnRightPuppetReady;
		mRightPuppet.Command( "animatedIdle" );
		PauseBeforeFight();

	}
	
	private void PauseBeforeFight(){
		
		// OnPuppetsReady runs when this 20 TimerAction on mActionsController exits.
		TimerAction mShowTimer			= TimerAction.GETTIMER( 20, mActionsController );
		mShowTimer.onExit				+= OnPuppetsReady;
		
	}
	
	private void OnPuppetsReady( IUpdateable u ){
		
		if( onFightersShown != null ){
				
			onFightersShown();
				
		}
		
	}
	
	public override void Execute(int aStep)
	{		
		
		base.Execute( aStep );
		
		// The puppets are stepped here in addition to base.Execute; the camera is not.
		mLeftPuppet.Execute( aStep );
		mRightPuppet.Execute( aStep );
	}
	
	public override void Exit()
	{
		base.Exit();
		
		
		
	}
	
}
