/*
 * Runs the timed fighting phase of a round, splitting play among a fight, an arm-wrestle (pin) and
 * a hold substate that share one StateController. Enter resets both puppets and the HUD, builds
 * the three substates from the shared hashtable and starts in the fight substate. Each substate
 * event handler first detaches the handlers of the substate being left and attaches those of the
 * next. It then switches through a freshly built transition substate that carries the next state's
 * camera settings and an optional message sprite. Execute forwards every step to the controller
 * and counts down the clock, and the round ends outward through onTimeUp or onTko with a reason
 * string.
 */
using UnityEngine;
using System.Collections;

public class GameplayWorldGameplayState : GameplayStateBaseState{
	
	
	/// <summary>
	/// The string passed is the round's completion reason; this class sends "timeUp", "tko" or
	/// "submit".
	/// </summary>
	public delegate void GameplayWorldDelegate(string aCompleteReason);
	public event GameplayWorldDelegate onTimeUp;
	public event GameplayWorldDelegate onTko;

	/// <summary>
	/// Clock value shown by the HUD; set by SetGametime and lowered once per 40 steps in Execute.
	/// </summary>
	protected int mGameTime;
	
	protected GameplaySubstate_Fight 			mFightSubstate;
	protected GameplaySubstate_ArmWrestle 		mArmWrestleSubstate;
	protected GameplaySubstate_StandardHold 	mStandardHoldSubstate;
	
	/// <summary>
	/// Passed to every substate's Constructor and cloned as the base of each transition's
	/// arguments.
	/// </summary>
	protected Hashtable							mSubstateHashtable;
	protected StateController 					mSubstateController;
	
	
	/// <summary>
	/// These flags make each message sprite appear only the first time its event happens for this
	/// state object; Enter does not clear them.
	/// </summary>
	public bool shownPinMessageOnce;
	public bool shownGrappleMessageOnce;
	public bool shownReversalMessageOnce;
	
	public GameplayWorldGameplayState() 
	{
	}
	
	public override void Constructor( Hashtable aObject ){
		// ALWAYS Call base constructor FIRST
		base.Constructor( aObject );
		
		// Kept so the substates, which are created later in Enter, receive the same arguments as
		// this state.
		mSubstateHashtable	= aObject;
	}
	
	public override void Enter()
	{		
		base.Enter();	
						
		mHud.Hidden( false );
	
		SetGametime();
		
		mLeftPuppet.Command("blank");
		mLeftPuppet.ResetCurrentStats();
		mRightPuppet.Command("blank");
		mRightPuppet.ResetCurrentStats();
		// Paired with the removals in Exit; without them, the handlers would stack up each time
		// the state is entered again.
		mLeftPuppet.onNotEnoughStamina += OnLeftPuppetLowStamina;
		mRightPuppet.onNotEnoughStamina += OnRightPuppetLowStamina;
		
		mHud.timeLeft = mGameTime; 
		mHud.leftPuppetLife = mLeftPuppet.health;
		mHud.leftPuppetStamina = mLeftPuppet.stamina;
		mHud.rightPuppetLife = mRightPuppet.health;
		mHud.rightPuppetStamina = mRightPuppet.stamina;
		
		
		// The substates are rebuilt on every Enter through overridable factory methods, so a
		// subclass can supply its own substate types.
		mFightSubstate 			= GetFightSubstate();
		mFightSubstate.Constructor( mSubstateHashtable );
		
		mArmWrestleSubstate		= GetArmWrestleState();
		mArmWrestleSubstate.Constructor( mSubstateHashtable );
		
		mStandardHoldSubstate	= GetHoldState();
		mStandardHoldSubstate.Constructor( mSubstateHashtable );
		
		// The controller must exist before StartGameplayState, which immediately changes it to the
		// fight substate.
		mSubstateController		= ScriptableObject.CreateInstance< StateController >();
			
		StartGameplayState();
		
	}
	
	protected virtual void SetGametime(){
		
		// Default clock start; subclasses override SetGametime to change it.
		mGameTime	= 60;
		
	}
	
	protected virtual GameplaySubstate_Fight GetFightSubstate(){
		
		return ScriptableObject.CreateInstance< GameplaySubstate_Fight >();
		
	}
	
	protected virtual GameplaySubstate_ArmWrestle GetArmWrestleState(){
	
		return ScriptableObject.CreateInstance< GameplaySubstate_ArmWrestle >();
		
	}
	
	protected virtual GameplaySubstate_StandardHold GetHoldState(){

		return ScriptableObject.CreateInstance< GameplaySubstate_StandardHold >();		
		
	}
		
	protected virtual void StartGameplayState(){
		
		// Attached before ChangeState, so an event raised as the fight substate is entered already
		// reaches this state.
		SetupFight();
		
		mSubstateController.ChangeState( mFightSubstate );
	
		
	}
	
	protected virtual void SetupFight(){
		mFightSubstate.onPinAttempt += Fight_OnPinAttempt;
		mFightSubstate.onTko += Fight_OnTko;
		mFightSubstate.onHoldAttempt += Fight_OnHoldAttempt;	
	}
	
	/// <summary>
	/// Called before leaving the fight substate; SetupFight adds the handlers again on return, and
	/// skipping this removal would make each later event call a handler once per extra
	/// subscription.
	/// </summary>
	protected virtual void Fight_CleanUp(){
	
		mFightSubstate.onPinAttempt -= Fight_OnPinAttempt;
		mFightSubstate.onTko -= Fight_OnTko;
		mFightSubstate.onHoldAttempt -= Fight_OnHoldAttempt;
		
	}
	
	/// <summary>
	/// A TKO during the fight ends the round; the listener, not this class, decides what comes
	/// next.
	/// </summary>
	protected virtual void Fight_OnTko( XArmFrame_Attack aAttack, XArmPuppet aAttackingPuppet, XArmPuppet aReceivingPuppet ){
		Fight_CleanUp();
			
		if( onTko != null ){
			
			onTko( "tko" );
			
		}
			
	}
	
	/// <summary>
	/// Switches to the hold substate. The first time only, a message sprite is chosen by side:
	/// "Grapple_Attack.png" when the left puppet attacks and "Grapple_Defend.png" otherwise.
	/// </summary>
	protected virtual void Fight_OnHoldAttempt( XArmPuppet aAttackingPuppet, XArmPuppet aDefendingPuppet, XArmFrame_AttackHold aHoldAttack ){
				
		Fight_CleanUp();
		
		SetupStandardHold( aAttackingPuppet, aDefendingPuppet, aHoldAttack );

		if( shownGrappleMessageOnce == false ){
			
			UISprite mPinMessageSprite;
			
			if( aAttackingPuppet == mLeftPuppet ){
				mPinMessageSprite 	= ( ( UISpriteManager )GetToolkitByFilename( "Grapple_Attack.png" ) ).addSprite( "Grapple_Attack.png", 0, 0 );					
				
			}else{
				
				mPinMessageSprite 	= ( ( UISpriteManager )GetToolkitByFilename( "Grapple_Defend.png" ) ).addSprite( "Grapple_Defend.png", 0, 0 );	
				
			}
			
			mPinMessageSprite.centerize();
			// Half the screen width and minus half the screen height, e.g. (512, -384) on a
			// 1024x768 screen.
			mPinMessageSprite.position	= new Vector3( Screen.width / 2, -Screen.height / 2, 0 );
			
			TransitionToState( mStandardHoldSubstate, mPinMessageSprite );
			
			shownGrappleMessageOnce		= true;
			
			
		}else{
		
			TransitionToState( mStandardHoldSubstate, null );
		}

		
		// Both puppets' animation stops while the hold runs; Exit sets the speed back to 1.
		aAttackingPuppet.animationSpeed	= 0;
		aDefendingPuppet.animationSpeed	= 0;
	
		
	}
	
	
	protected virtual void Fight_OnPinAttempt( XArmPuppet aAttackingPuppet, XArmPuppet aDefendingPuppet ){
		Fight_CleanUp();
		
		
		SetupArmWrestle( aAttackingPuppet, aDefendingPuppet );	
		
		
		// Each puppet is sent "resetState" first and then its pin role: offense to the attacker,
		// defense to the defender.
		aAttackingPuppet.Command( "resetState" );
		aDefendingPuppet.Command( "resetState" );
	
		aAttackingPuppet.Command( "pinOffense" );
		aDefendingPuppet.Command( "pinDefense" );
			
		
		// As with grapples, whether the left puppet is the attacker picks the attack or defend
		// art, and only the first pin attempt shows it.
		if( shownPinMessageOnce == false ){
				
			UISprite mPinMessageSprite;
			
			if( aAttackingPuppet == mLeftPuppet ){
				mPinMessageSprite 	= ( ( UISpriteManager )GetToolkitByFilename( "PinAttempt_Attack.png" ) ).addSprite( "PinAttempt_Attack.png", 0, 0 );					
				
			}else{
					
				mPinMessageSprite 	= ( ( UISpriteManager )GetToolkitByFilename( "PinAttempt_Defend.png" ) ).addSprite( "PinAttempt_Defend.png", 0, 0 );	
			
			}
		
			mPinMessageSprite.centerize();
			mPinMessageSprite.position	= new Vector3( Screen.width / 2, -Screen.height / 2, 0 );
			TransitionToState( mArmWrestleSubstate, mPinMessageSprite );	
				
			shownPinMessageOnce 	= true;
		
		}else{
			
			TransitionToState( mArmWrestleSubstate, null );
		
		}	
		
	}
	
	/// <summary>
	/// Gives the arm-wrestle substate its two puppets and listens for its outcome;
	/// ArmWrestle_Cleanup undoes the subscriptions.
	/// </summary>
	protected virtual void SetupArmWrestle( XArmPuppet aOffensePuppet, XArmPuppet aDefensePuppet ){
		
		mArmWrestleSubstate.offensePuppet		= aOffensePuppet;
		mArmWrestleSubstate.defensePuppet		= aDefensePuppet;
		
		mArmWrestleSubstate.onPinned			+= ArmWrestle_OnPin;
		mArmWrestleSubstate.onReleasePin		+= ArmWrestle_OnReleased;
		
	}
	
	protected virtual void ArmWrestle_Cleanup(){
		
		mArmWrestleSubstate.onPinned			-= ArmWrestle_OnPin;
		mArmWrestleSubstate.onReleasePin		-= ArmWrestle_OnReleased;		
		
	}
	
	/// <summary>
	/// A successful pin returns to the fight. Unlike the one-time messages, "Pin.png" shows every
	/// time, and it is placed at z 20 instead of 0.
	/// </summary>
	protected virtual void ArmWrestle_OnPin(){
		
		ArmWrestle_Cleanup();
		SetupFight();
		
		UISprite mPinMessageSprite	= ( ( UISpriteManager )GetToolkitByFilename( "Pin.png" ) ).addSprite( "Pin.png", 0, 0 );
		mPinMessageSprite.centerize();
		mPinMessageSprite.position	= new Vector3( Screen.width / 2, -Screen.height / 2, 20 );
		
		TransitionToState( mFightSubstate, mPinMessageSprite );
		
	}
	
	/// <summary>
	/// A broken pin also returns to the fight, and only the first reversal shows "Reversal.png";
	/// because the hold path shares shownReversalMessageOnce, the message appears once across both
	/// kinds of reversal.
	/// </summary>
	protected virtual void ArmWrestle_OnReleased(){
		
		ArmWrestle_Cleanup();
		SetupFight();		
		
		if( shownReversalMessageOnce == false ){
			
			UISprite mPinMessageSprite	= ( ( UISpriteManager )GetToolkitByFilename( "Reversal.png" ) ).addSprite( "Reversal.png", 0, 0 );
			mPinMessageSprite.centerize();
			mPinMessageSprite.position	= new Vector3( Screen.width / 2, -Screen.height / 2, 20 );
			TransitionToState( mFightSubstate, mPinMessageSprite );

			shownReversalMessageOnce 	= true;

		}else{
		
			TransitionToState( mFightSubstate, null );
		
		}
		
	}
	
	/// <summary>
	/// The hold attack is handed over last, after the puppets and handlers are in place.
	/// </summary>
	protected virtual void SetupStandardHold( XArmPuppet aOffensePuppet, XArmPuppet aDefensePuppet, XArmFrame_AttackHold aHoldAttack ){
		
		mStandardHoldSubstate.offensePuppet		= aOffensePuppet;
		mStandardHoldSubstate.defensePuppet		= aDefensePuppet;
		
		mStandardHoldSubstate.onChokedOut		+= StandardHold_OnChokedOut;
		mStandardHoldSubstate.onHoldFailed		+= StandardHold_OnHoldFailed;		
		
		aOffensePuppet.animationSpeed			= 0;
		aDefensePuppet.animationSpeed			= 0;
		
		
		mStandardHoldSubstate.SetHold( aHoldAttack );
		
	}
	
	protected virtual void StandardHold_Cleanup()
	{
		mStandardHoldSubstate.onChokedOut		-= StandardHold_OnChokedOut;
		mStandardHoldSubstate.onHoldFailed		-= StandardHold_OnHoldFailed;
	}
	
	/// <summary>
	/// Being choked out ends the round with reason "submit", sent through the same onTko event as a
	/// fight TKO.
	/// </summary>
	protected virtual void StandardHold_OnChokedOut()
	{
		StandardHold_Cleanup();
		
		if( onTko != null ){
			
			onTko( "submit" );
			
		}
	}
	
	protected virtual void StandardHold_OnHoldFailed()
	{
		StandardHold_Cleanup();
		
		SetupFight();		

		
		if( shownReversalMessageOnce == false ){
			
			UISprite mPinMessageSprite	= ( ( UISpriteManager )GetToolkitByFilename( "Reversal.png" ) ).addSprite( "Reversal.png", 0, 0 );
			mPinMessageSprite.centerize();
			mPinMessageSprite.position	= new Vector3( Screen.width / 2, -Screen.height / 2, 0 );
			TransitionToState( mFightSubstate, mPinMessageSprite );

			shownReversalMessageOnce 	= true;

		}else{
		
			TransitionToState( mFightSubstate, null );
		
		}	
		
	}
	
	/// <summary>
	/// Each switch goes through a new transition substate instead of changing the controller
	/// directly. Its arguments are the shared table plus the next state's camera position, target
	/// and zoom, the message (null for none) and the next state.
	/// </summary>
	protected virtual void TransitionToState( GameplaySubstate aNextState, UISprite aMessage ){
		
		GameplaySubstate_Transition mTransition		= ScriptableObject.CreateInstance< GameplaySubstate_Transition >();
		
		// Cloned so the added keys do not go into the table the substates share; Hashtable.Add
		// throws if any of these five keys is already present.
		Hashtable mTransitionHashtable				= ( Hashtable )mSubstateHashtable.Clone();
		
		mTransitionHashtable.Add( "cameraPosition", aNextState.cameraPosition );
		mTransitionHashtable.Add( "cameraTargetPosition", aNextState.cameraTargetPosition );
		mTransitionHashtable.Add( "zoom", aNextState.zoom );
		mTransitionHashtable.Add( "message", aMessage );
		mTransitionHashtable.Add( "nextState", aNextState );
		
		mTransition.Constructor( mTransitionHashtable );
		
		mTransition.onTransitionComplete			+= OnTransitionComplete;
		
		mSubstateController.ChangeState( mTransition );
			
		
	}
	
	/// <summary>
	/// Called when the transition finishes; the controller moves to the substate the transition
	/// passes back.
	/// </summary>
	protected virtual void OnTransitionComplete( GameplaySubstate g ){
		
		mSubstateController.ChangeState( g );
		
	}
	
	public override void Exit()
	{
		base.Exit();
		
		// Ends whichever substate is current before the puppets and handlers are reset.
		mSubstateController.Exit();
		
		mGrit.alphaTo( 0.4f, 0.0f, Easing.Sinusoidal.easeIn );
		
		mLeftPuppet.animationSpeed = 1;
		mRightPuppet.animationSpeed = 1;
		
		XArmGameplaySoundManager.SOUND_PLAYRANDOMROUNDOVERSOUND();
		
		mLeftPuppet.onNotEnoughStamina -= OnLeftPuppetLowStamina;
		mRightPuppet.onNotEnoughStamina -= OnRightPuppetLowStamina;
		
		mWristTarget.transform.position = mWristTarget.startingLocation;
		
		// Removing a handler that is not attached has no effect, so these lines do nothing when
		// those handlers were already detached.
		mFightSubstate.onPinAttempt -= Fight_OnPinAttempt;
		mArmWrestleSubstate.onPinned -= ArmWrestle_OnPin;
		mArmWrestleSubstate.onReleasePin -= ArmWrestle_OnReleased;
		
	}
	
	public override void Execute( int aStep )
	{						
		mSubstateController.Execute( aStep );
		
		// Example: steps 40, 80, 120 and so on each lower the clock by one, so from 60 it reaches
		// zero on step 2400; a step of 0 also passes this test.
		if( aStep % 40 == 0 ){
			
			OnSecondCount( aStep );	
		}
	}
	
	protected virtual void OnSecondCount( int aStep ){
		
		mGameTime--;
		
		// Fires only on the tick that reaches exactly zero; further ticks push mGameTime below
		// zero without calling TimeOver again.
		if( mGameTime == 0 ){
			
			TimeOver();
			
		}
		
		mHud.timeLeft 							= mGameTime; 

	}
	
	protected virtual void TimeOver(){
		
		if( onTimeUp != null ){
			
			onTimeUp( "timeUp" );
			
		}
		
	}
	
	/// <summary>
	/// Only the HUD reacts to low stamina; the puppet argument is not used.
	/// </summary>
	protected virtual void OnLeftPuppetLowStamina( XArmPuppet x ){
		
		mHud.BlinkLeftStamina();
		
	}
	
	protected virtual void OnRightPuppetLowStamina( XArmPuppet x ){
		
		mHud.BlinkRightStamina();
		
	}
	
	
}
