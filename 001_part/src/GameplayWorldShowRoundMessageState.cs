/*
 * Shows the round banner and then the fight banner before a round starts, using a chain of timers
 * and one camera animation. Enter picks the round sprite and slides it in. Each timer or camera
 * callback starts the next step and subscribes the one after it, so the steps run in order:
 * OnTimerOne, OnAnimatedIn, OnTimerTwo, OnTimerThree. The two sprites are shared fields created in
 * earlier steps and destroyed in the last one. After that, onMessagesShown tells the owner the
 * messages are done.
 */
using System.Collections;
using UnityEngine;

public class GameplayWorldShowRoundMessageState : GameplayStateBaseState
{
	protected UISprite mRoundSprite;
	protected UISprite mFightSprite;
	
	public event EmptyDelegate onMessagesShown;
	public delegate void EmptyDelegate( );
	
	public GameplayWorldShowRoundMessageState( ) : base( )
	{
	}
	
	public override void Constructor( Hashtable aObject )
	{
		base.Constructor( aObject );
		Debug.Log(mRound +"<CONSTU");
		Debug.Log(aObject["currentRound"]);
	}
	
	public override void Enter( )
	{
		base.Enter( );
		Debug.Log(mRound+":");
		// roundNumber is zero-based: round number 1 picks Round2.png and logs "Gameplay - Round
		// 2".
		switch (mRound.roundNumber)
		{
			case 0:
				Globals.FLURRY_LOGFLURRYCALL("Gameplay - Round 1");
				mRoundSprite = GetToolkitByFilename("Round1.png").addSprite("Round1.png", 0, 0);
				break;
			case 1:
				Globals.FLURRY_LOGFLURRYCALL("Gameplay - Round 2");
				mRoundSprite = GetToolkitByFilename("Round2.png").addSprite("Round2.png", 0, 0);
				break;
			case 2:
				Globals.FLURRY_LOGFLURRYCALL("Gameplay - Round 3");
				mRoundSprite = GetToolkitByFilename("Round3.png").addSprite("Round3.png", 0, 0);
				break;
		}
		mRoundSprite.centerize( );
		// In this UI y grows negative downward, so y = h/2 starts the sprite half a screen above
		// the top edge, and the tween to -h/2 slides it down to the vertical centre in 0.2 s.
		mRoundSprite.position= new Vector3( Screen.width / 2, Screen.height / 2, 0f );
		mRoundSprite.positionTo( .2f, new Vector3( Screen.width / 2, -Screen.height /2, 0f ), Easing.Sinusoidal.easeOut );
		
		TimerAction timer = TimerAction.GETTIMER( 20, mActionsController );
		timer.onExit += this.OnTimerOne;
	}
	
	protected virtual void OnTimerOne( IUpdateable u )
	{
		mLeftPuppet.Command( "blank" );
		mRightPuppet.Command( "blank" );
		mGameCamera.animation.Play( "CameraAnimateIn" );
		// Subscribed after Play starts the animation; OnAnimatedIn removes this handler itself so
		// later camera animations do not run it again.
		mGameCamera.onAnimationComplete += this.OnAnimatedIn;
		
		XArmGameplaySoundManager.SOUND_PLAYFROMIDANDCATEGORY(0, "starts");
	}
	
	protected virtual void OnAnimatedIn( XArmCamera a )
	{
		mGameCamera.onAnimationComplete -= this.OnAnimatedIn;
		
		if (mRoundSprite != null)
		{
			// Sends the round banner back above the top edge while the fight banner grows in at
			// the centre from scale 0 to 1 over 0.5 s.
			mRoundSprite.positionTo( .2f, new Vector3( Screen.width / 2, Screen.height / 2, 0f ), Easing.Sinusoidal.easeOut );
		}
		mFightSprite = GetToolkitByFilename("Fight.png").addSprite("Fight.png", 0, 0);
		mFightSprite.centerize( );
		mFightSprite.position = new Vector3( Screen.width / 2, -Screen.height / 2, 0f );
		mFightSprite.localScale = new Vector3( 0, 0, 0 );
		mFightSprite.scaleTo( .5f, new Vector3( 1f, 1f, 1f ), Easing.Quartic.easeOut );
		
		TimerAction timer = TimerAction.GETTIMER( 30, mActionsController );
		timer.onExit += this.OnTimerTwo;
	}
	
	protected virtual void OnTimerTwo( IUpdateable u )
	{
		mFightSprite.scaleTo( .2f, new Vector3( 0f, 0f, 0f ), Easing.Sinusoidal.easeIn );
		TimerAction timer = TimerAction.GETTIMER( 20, mActionsController );
		timer.onExit += this.OnTimerThree;
	}
	
	protected virtual void OnTimerThree( IUpdateable u )
	{
		if (mFightSprite != null)
		{
			mFightSprite.destroy();
		}
		
		if (mRoundSprite != null)
		{
			mRoundSprite.destroy();
		}
		// Both sprites are destroyed before listeners hear that the messages are finished.
		OnStateComplete( );
	}
	
	protected virtual void OnStateComplete( )
	{
		if( onMessagesShown != null )
		{
			onMessagesShown();
		}
	}
	
	public override void Execute( int aStep )
	{
	}
	
	public override void Exit( )
	{
		base.Exit( );
	}
}
