/*
 * Decides the round's winner from mRound.decision once the fighting phase has ended and turns the
 * camera onto that winner. A time-up is judged on points, a TKO or submission on remaining health,
 * and a tie goes to the left puppet in all three cases. When a TimerAction on mActionsController
 * exits, the state raises onLeftWin or onRightWin.
 */
using UnityEngine;

public class GameplayWorldRoundDecisionState : GameplayStateBaseState{
	
	public delegate void EmptyDelegate();
		
	public event EmptyDelegate onLeftWin;
	public event EmptyDelegate onRightWin;

	protected XArmPuppet 						mWinningPuppet;
	
	public GameplayWorldRoundDecisionState()
	{
	}
	
	
	public override void Enter()
	{
		base.Enter();
		
		mHud.Hidden( true );
		
		switch( mRound.decision ){
			
			// Example: with 3 points each, the left puppet wins because the test is >=.
			case "timeUp":

							if( mRound.leftPoints >= mRound.rightPoints ){

								LeftPuppetWins();

								mWinningPuppet									= mLeftPuppet;
							
							}else{

								RightPuppetWins();
								
								mWinningPuppet									= mRightPuppet;
							
							}
							
				break;
			
			
			// A TKO or submission is judged on health instead of points, with a shorter 30 timer
			// and no win or lose commands sent to the puppets.
			case "tko":

							if( mLeftPuppet.health >= mRightPuppet.health ){
							
								TimerAction mTimer								= TimerAction.GETTIMER( 30, mActionsController );						
								mTimer.onExit 									+= OnLeftPuppetWon;		
								
								mWinningPuppet									= mLeftPuppet;
							
							}else{
								
								TimerAction mTimer								= TimerAction.GETTIMER( 30, mActionsController );						
								mTimer.onExit 									+= OnRightPuppetWon;	
								
								mWinningPuppet									= mRightPuppet;
							
							}
							
				break;
			// Same rule and timing as "tko".
			case "submit":
							if( mLeftPuppet.health >= mRightPuppet.health ){
							
								TimerAction mTimer								= TimerAction.GETTIMER( 30, mActionsController );						
								mTimer.onExit 									+= OnLeftPuppetWon;		
								
								mWinningPuppet									= mLeftPuppet;
							
							}else{
								
								TimerAction mTimer								= TimerAction.GETTIMER( 30, mActionsController );						
								mTimer.onExit 									+= OnRightPuppetWon;	
								
								mWinningPuppet									= mRightPuppet;
							
							}
				break;
			
		}
		
		// The camera aims one unit below the winner's head and three units along z, scaled by the
		// puppet's direction.
		CameraState_FollowTarget mTargetCamera 	= mGameCamera.TargetCamera( mWinningPuppet.head, mWinningPuppet.head.position + new Vector3( 0, -1, 3 * mWinningPuppet.direction ) );
		
		mTargetCamera.rotationSpeed				= 0.05f;
		mTargetCamera.positionSpeed				= 0.01f;
		mTargetCamera.handheldAmount			= new Vector3( 0.9f, 0.1f, 0.8f );
		
		mTargetCamera.zoom						= 40;
		
		// Resets Unity's time scale to normal speed.
		Time.timeScale							= 1;
		
	}
	
	/// <summary>
	/// Both puppets are blanked and reset before the win and lose commands; the 60 timer then
	/// reports the left win.
	/// </summary>
	private void LeftPuppetWins(){
		
		mLeftPuppet.Command("blank");
		mRightPuppet.Command("blank");
		
		mLeftPuppet.Command("resetState");
		mRightPuppet.Command("resetState");
		
		mLeftPuppet.Command( "win" );
		mRightPuppet.Command( "lose" );
		
		TimerAction mTimer							= TimerAction.GETTIMER( 60, mActionsController );						
		mTimer.onExit 								+= OnLeftPuppetWon;		
			
	}
	
	private void RightPuppetWins(){
		
		mLeftPuppet.Command("blank");
		mRightPuppet.Command("blank");
		
		mLeftPuppet.Command("resetState");
		mRightPuppet.Command("resetState");
		
		mRightPuppet.Command( "win" );
		mLeftPuppet.Command( "lose" );
		
		TimerAction mTimer							= TimerAction.GETTIMER( 60, mActionsController );						
		mTimer.onExit 								+= OnRightPuppetWon;		
			
	}
	
	private void OnLeftPuppetWon( IUpdateable u ){
		
		if( onLeftWin != null ){
			
			onLeftWin();
			
		}
		
	}
	
	private void OnRightPuppetWon( IUpdateable u ){
		
		if( onRightWin != null ){
			
			onRightWin();
			
		}
		
	}
	
	/// <summary>
	/// The puppets and camera are stepped here, beside base.Execute, so the result animations and
	/// camera follow keep running.
	/// </summary>
	public override void Execute(int aStep)
	{		
		
		base.Execute( aStep );
		
		mLeftPuppet.Execute( aStep );
		mRightPuppet.Execute( aStep );
		
		mGameCamera.Execute( aStep );
	}
	
	
}
