/*
 * Covers the screen with a black image and a LOADING label, then after a timer reveals the stage.
 * The cover fades out, both puppets reset to standing idle, and the camera plays the animation
 * named in the constructor. When that camera animation ends the state raises onAnimationComplete,
 * and Exit destroys the cover.
 */
using System.Collections;
using UnityEngine;

public class GameplayWorldShowStageState : GameplayStateBaseState
{
	public event VoidDelegate onAnimationComplete;
	public delegate void VoidDelegate( );
	
	protected string mAnimationName;
	protected UISprite mBlack;
	protected UIGameObject mMiniLoadingText;
	
	public GameplayWorldShowStageState( ) : base( )
	{
	}
	
	public override void Constructor( Hashtable aObject )
	{
		base.Constructor( aObject );
		
		// Name of the camera animation that OnStartFlow plays.
		mAnimationName = (string)aObject[ "animationName" ];
	}
	
	public override void Enter( )
	{
		base.Enter( );
		TimerAction timer = TimerAction.GETTIMER( 100, mActionsController );
		timer.onExit += this.OnStartFlow;
		
		mBlack = GetToolkitByFilename("BlackNDecker.jpg").addSprite("BlackNDecker.jpg", 0, 0);
		// Made 5 px larger than the screen and shifted 2 px left and 2 px up so it overhangs every
		// edge and no border strip shows through.
		mBlack.setSize ( Screen.width+5, Screen.height+5);
		mBlack.position -= new Vector3 (2, -2, 0);
		mMiniLoadingText = Fonts.GETTEXTBLOCK( GetToolkitByFilename("BlackNDecker.jpg"), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.MiddleCenter, TextAlignment.Center, 32 );
		
		mMiniLoadingText.position = new Vector3( Screen.width / 2, - Screen.height / 2, -1f );
		mMiniLoadingText.client.GetComponent<TextMesh>().text = "LOADING";
		
	
	}
	
	private void OnStartFlow( IUpdateable u )
	{
		mBlack.alphaTo( 1.5f, 0f, Easing.Sinusoidal.easeIn );
		mLeftPuppet.Command( "resetState" );
		mRightPuppet.Command( "resetState" );
		mLeftPuppet.Command( "standingIdle" );
		mRightPuppet.Command( "standingIdle" );
		mGameCamera.AnimateCamera( mAnimationName );
		mGameCamera.onAnimationComplete += this.OnAnimationComplete;
		
		// The label is only needed until the fade starts; nulling the field marks it as destroyed.
		mMiniLoadingText.destroy();
		mMiniLoadingText = null;
	}
	
	private void OnAnimationComplete( XArmCamera a )
	{
		mGameCamera.onAnimationComplete -= this.OnAnimationComplete;
		
		if( onAnimationComplete != null )
		{
			onAnimationComplete();
		}
	}
	
	public override void Exit( )
	{
		base.Exit( );
		mBlack.destroy();
		mBlack = null;
	}
}
