/*
 * Builds the end-of-round popup with each fighter's last name, score and five stat lines from
 * mRound, then waits for the player to close it. Closing hides the popup and starts a 30
 * TimerAction; when that exits, onMessagesShown is raised and the popup is destroyed.
 */
using UnityEngine;
using System.Collections;

public class GameplayWorldShowResultsMessageState : GameplayStateBaseState{
	
	public delegate void EmptyDelegate();
		
	public event EmptyDelegate onMessagesShown;
	
	protected UISprite mMessageSprite;
	protected string mAction;
	
	protected XArmEndGamePopup mPopup;
	
	public GameplayWorldShowResultsMessageState()
	{
	}
	
	public override void Constructor( Hashtable aObject ){
		
		base.Constructor( aObject );
		
		// The Hashtable indexer gives null for a missing "toolkit" key, and the cast throws if the
		// value is of another type.
		mToolkit = ( UIToolkit)aObject["toolkit"];

	}
	
	public override void Enter()
	{	

		mPopup = ScriptableObject.CreateInstance< XArmEndGamePopup >();
		mPopup.Constructor( new Hashtable(){ { "popupToolkit", GetToolkitByFilename( "RoundResult_WithText.png" ) } } );
		mPopup.ShowPopupMessage();
		
		mPopup.leftName = Globals.XARM_PLAYERSFIGHTER.lastname;
		mPopup.rightName = Globals.XARM_OPPONENTFIGHTER.lastname;
		
		// Grab attempts are landed plus missed attacks.
		int mLeftTotalGrabAttempts = mRound.leftMissedAttacks + mRound.leftLandedAttacks;
		int mLeftLandedGrabs = mRound.leftLandedAttacks;
		// The 0.0f terms force float division, without which 2 landed of 3 attempts would give 0.
		// Example: 2 landed and 1 missed gives ceil(66.67) = 67; zero attempts skip the division
		// and show 0.
		float mLeftAverageGrabPercentage = mLeftTotalGrabAttempts == 0 ? 0.0f : Mathf.Ceil( 0.0f + mRound.leftLandedAttacks / ( 0.0f + mRound.leftMissedAttacks + mRound.leftLandedAttacks ) * 100 );
		int mLeftPinsWon = mRound.leftPinSuccess;
		int mLeftRoundTkos = mRound.leftTkos;
		
		int mRightTotalGrabAttempts = mRound.rightMissedAttacks + mRound.rightLandedAttacks;
		int mRightLandedGrabs = mRound.rightLandedAttacks;
		float mRightAverageGrabPercentage = mRightTotalGrabAttempts == 0 ? 0.0f : Mathf.Ceil( 0.0f + mRound.rightLandedAttacks / ( 0.0f + mRound.rightMissedAttacks + mRound.rightLandedAttacks ) * 100 );
		int mRightPinsWon = mRound.rightPinSuccess;
		int mRightRoundTkos = mRound.rightTkos;
		
		// Five newline-separated values in fixed order: attempts, landed, percentage with "%",
		// pins won and TKOs.
		mPopup.leftInfo = mLeftTotalGrabAttempts + "\n" + 
							mLeftLandedGrabs + "\n" + 
							mLeftAverageGrabPercentage + "%\n" + 
							mLeftPinsWon + "\n" + 
							mLeftRoundTkos + "\n";
		
		mPopup.rightInfo = mRightTotalGrabAttempts + "\n" + 
							mRightLandedGrabs + "\n" + 
							mRightAverageGrabPercentage + "%\n" + 
							mRightPinsWon + "\n" + 
							mRightRoundTkos + "\n";
		
		// base.Enter runs after the popup is built and filled with stats, and before the scores
		// are set.
		base.Enter();
		
		mPopup.leftScore = mRound.leftPoints + "";
		mPopup.rightScore = mRound.rightPoints + "";
		
		mPopup.onClose += OnClosedPopup;

	}
	
	public override void Execute( int aStep )
	{						
		base.Execute( aStep );		
		mGameCamera.Execute( aStep );
	}
	
	
	private void OnClosedPopup(){
		
		TimerAction mTimer							= TimerAction.GETTIMER( 30, mActionsController );						
		mTimer.onExit 								+= OnTimerThree;	
		
		mPopup.HidePopupMessage();
		
	}
	
	private void OnTimerThree( IUpdateable u ){
		
		OnMessageShown();
		
		// Listeners are told first, and the popup is destroyed afterwards.
		mPopup.DestroyObject();
		
		
	}
		
	protected virtual void OnMessageShown(){
		
		if( onMessagesShown != null ){
				
			onMessagesShown();
				
		}		
			
	}
	
	public override void Exit()
	{
		base.Exit();
		
		
	}
	
}
