/*
 * Shows the round-end banner for mRound.decision: "TimesUp.png" for "timeUp", "KnockOut.png" for
 * "tko" and "TKO.png" for "submit". The sprite scales up at screen centre, and after timers of 60
 * and then 30 it slides up by a full screen height. onMessagesShown is raised as the slide starts,
 * and another 30 timer destroys the sprite.
 */
using UnityEngine;

public class GameplayWorldShowRoundEndMessageState : GameplayStateBaseState{
	
	public delegate void EmptyDelegate();
		
	public event EmptyDelegate onMessagesShown;
	
	protected UISprite mMessageSprite;
	
	public GameplayWorldShowRoundEndMessageState()
	{
	}
	
	
	public override void Enter()
	{		
		base.Enter();
		
		switch( mRound.decision ){
			
			case "timeUp":
				
				mMessageSprite 		= ( ( UISpriteManager )GetToolkitByFilename( "TimesUp.png" ) ).addSprite( "TimesUp.png", 0, 0 );
				
				break;
				
			case "tko":
				
				mMessageSprite 		= ( ( UISpriteManager )GetToolkitByFilename( "KnockOut.png" ) ).addSprite( "KnockOut.png", 0, 0 );
				
				break;
				
			case "submit":
				
				mMessageSprite 		= ( ( UISpriteManager )GetToolkitByFilename( "TKO.png" ) ).addSprite( "TKO.png", 0, 0 );
				
				break;
			
		
		}
		
		mMessageSprite.centerize();	
		mMessageSprite.position		= new Vector3( Screen.width / 2, -Screen.height / 2, 0 );
		// Grows from scale 0 to 1 over 0.5 with a sinusoidal ease-out.
		mMessageSprite.scaleFromTo( 0.5f, new Vector3( 0, 0, 0 ), new Vector3( 1, 1, 1 ), Easing.Sinusoidal.easeOut );
		
		TimerAction mTimer							= TimerAction.GETTIMER( 60, mActionsController );						
		mTimer.onExit 								+= OnTimerOne;		
		
	}
	
	private void OnTimerOne( IUpdateable u ){
	
		TimerAction mTimer							= TimerAction.GETTIMER( 30, mActionsController );						
		mTimer.onExit 								+= OnAnimatedIn;	
		
	}
	
	
	private void OnAnimatedIn( IUpdateable u ){
		
		mGameCamera.onAnimationComplete				-= OnAnimatedIn;
		
		// y goes from -Screen.height/2 to +Screen.height/2, e.g. -384 to 384 on a 768-high screen,
		// so the banner moves a full screen height.
		mMessageSprite.positionTo( 0.5f, new Vector3( Screen.width / 2, Screen.height / 2, 0 ), Easing.Sinusoidal.easeOut );
		
		TimerAction mTimer							= TimerAction.GETTIMER( 30, mActionsController );						
		mTimer.onExit 								+= OnTimerThree;		
		
		// Listeners hear this as the banner starts to leave, not after it is gone; the sprite is
		// destroyed only when the timer exits.
		OnMessageShown();
		
	}
	
	
	protected virtual void OnMessageShown(){
		
		if( onMessagesShown != null ){
				
			onMessagesShown();
				
		}		
			
	}
	
	
	private void OnTimerThree( IUpdateable u ){
		
		mMessageSprite.destroy();		
		
	}
	
	/// <summary>
	/// Only the camera is stepped here; base.Execute is not called.
	/// </summary>
	public override void Execute( int aStep )
	{						
														
		mGameCamera.Execute( aStep );
		
	}
	
	public override void Exit()
	{
		base.Exit();
		
		
	}
	
}
