using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class XArmPuppet : Puppet
{
	public const string MODE_ANIMATED = "ModeAnimated";
	public const string MODE_IK = "ModeIK";
	
	/// <summary>
	/// Attack heights used in the state table, as the hit directions that XArmHitState,
	/// the dodges and the knockout read: high and mid strikes land straight and forehand,
	/// the skyscraper and hammer fist from above, the knee strike as a knee.
	/// </summary>
	public const int ATTACK_DIRECTION_HIGH = XArmFrame_Attack.DIRECTION_STRAIGHT;
	public const int ATTACK_DIRECTION_MID = XArmFrame_Attack.DIRECTION_FOREHAND;
	public const int ATTACK_DIRECTION_SUPERHIGH = XArmFrame_Attack.DIRECTION_SKYSCRAPER;
	public const int ATTACK_DIRECTION_UPPERTRIM = XArmFrame_Attack.DIRECTION_KNEE;

	public delegate void xArmPuppetDelegate( XArmPuppet x );
	public event xArmPuppetDelegate onNotEnoughStamina;

	//8888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888
	// Properties
	//8888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888888
	//##########################################################################################################
	public float health
	{
		get { return mHealth; }
		set
		{
			// Health is kept within 0..100; negatives and zero become 0.
			if( value <= 0f )
				mHealth = 0f;
			else if( value > 100f )
				mHealth = 100f;
			else
				mHealth = value; 
		}
	}
	//__________________________________________________________________________________________________________
	public float mental
	{
		get { return mMental; }
		set
		{
			if( value <= 0f )
				mMental = 0f;
			else if( value > 100f )
				mMental = 100f;
			else
				mMental = value; 
		}
	}
	//__________________________________________________________________________________________________________
	public float stamina
	{
		get { return mStamina; }
		set
		{
			if( value <= 0f )
			  	mStamina = 0f;
			else if( value >= 100f )
				mStamina = 100f;
			else
				mStamina = value; 
		}
	}
	/// <summary>
	/// Parsed on every read; these throw if fighterInformation is null or a stat is not a number.
	/// </summary>
	public float kicking{ get{ return float.Parse( fighterInformation.kicking ); }}
	public float punching{ get{ return float.Parse( fighterInformation.punching ); }}
	public float strength{ get{ return float.Parse( fighterInformation.strength ); }}
	//__________________________________________________________________________________________________________
	public FrameData currentFrameData
	{
		get
		{
			if( currentState )
				return currentState.currentFrameData;
			return null;
		}
		
	}
	//__________________________________________________________________________________________________________
	public string mode {get{return mAnimationMode;}}
	//__________________________________________________________________________________________________________
	public Transform armIkTarget
	{
		get{ return mArmIkTarget; }
		set{ mArmIkTarget = value; }
	}
	//__________________________________________________________________________________________________________
	public Transform wrist { get{ return mWrist; } }
	//__________________________________________________________________________________________________________
	public Transform spinePosition { get{ return mSpinePosition; } }
	//__________________________________________________________________________________________________________
	public Transform leftFist { get{ return mLeftFist; } }
	//__________________________________________________________________________________________________________
	public Transform rightFist{ get{ return mRightFist; } }
	//__________________________________________________________________________________________________________
	public Transform leftKnee{ get{ return mLeftKnee; } }
	//__________________________________________________________________________________________________________
	public Transform rightKnee{ get{ return mRightKnee; } }
	//__________________________________________________________________________________________________________
	public Transform leftElbow{ get{ return mLeftElbow; } }
	//__________________________________________________________________________________________________________
	public Transform rightElbow{ get{ return mRightElbow; } }
	//__________________________________________________________________________________________________________
	public Transform leftFoot{ get{ return mLeftFoot; } }
	//__________________________________________________________________________________________________________
	public Transform rightFoot{ get{ return mRightFoot; } }
	//__________________________________________________________________________________________________________
	public Transform head{ get{ return mHead; } }
	//__________________________________________________________________________________________________________
	public bool paused
	{
		get{ return mPaused; }
		set
		{
			mPaused = value;
			// Paused playback slows to 0.1 speed rather than freezing. Unpausing always resets the
			// speed to 1, overriding any mAnimationSpeed set by Animate.
			if( mPaused )
			{
				if( mCurrentState )
					animation[ mCurrentState.stateAnimationName ].speed = 0.1f;
					
			}
			else
			{
				if( mCurrentState )
					animation[ mCurrentState.stateAnimationName ].speed = 1f;
			}	
		}
	}
	//__________________________________________________________________________________________________________
	public XArmFrame_Attack lastReceivedAttack{ get { return mLastAttack; } }
	//__________________________________________________________________________________________________________

	public XArmPlayersFighter fighterInformation
   	{
       get { return mFighterInformation; }
	   set
	   {
		   mFighterInformation = value;
		   // Rates come from the fighter stats, which are stored as strings. float.Parse throws
		   // FormatException on a non-numeric stat and uses the current culture's decimal
		   // separator. Example: level 8, strength 50, stamina 50 gives 1 + 0.5 + 0.5 = 2 health
		   // per unit.
		   mHealthIncreaseSpeed = ((mFighterInformation.level)/8f)+ (float.Parse(mFighterInformation.strength)/100)  + (float.Parse(mFighterInformation.stamina)/100);
		   // Example: level 18, mental 250, stamina 250 gives 0.01 + 0.1 + 0.1 + 0.2 = 0.41
		   // stamina per step before the health bonus in Execute.
		   mStaminaIncreaseSpeed = (mFighterInformation.level)/1800f + (float.Parse(mFighterInformation.mental)/2500)  + (float.Parse(mFighterInformation.stamina)/2500) +0.2f;
		    // Writes the fields directly, so stamina and mental are not clamped to 0..100 here.
		    mStamina = float.Parse( mFighterInformation.stamina );
			mMental = float.Parse( mFighterInformation.mental );
	   }
   	}	

	public void ResetCurrentStats()
	{
		// Example: all four stats at 100 gives 25 + 100 = 125, which the setter clamps to 100.
		// mental here is the current value, not the base stat.
		health = 25f + strength/4 + mental/4 + punching/4 + kicking/4;
		stamina = 100f;
	}


	protected bool mPaused;
	protected Transform[] mArmIkChain;
	protected Transform mWrist;
	protected Transform mSpinePosition;
	protected Transform mSpineDodge;
	protected Transform mLeftFist;
	protected Transform mRightFist;
	protected Transform mLeftKnee;
	protected Transform mRightKnee;
	protected Transform mLeftElbow;
	protected Transform mRightElbow;
	protected Transform mLeftFoot;
	protected Transform mRightFoot;
	protected Transform mHead;
	protected Transform mArmIkTarget;
	protected float mHealth;
	protected float mMental;
	protected float mStamina;
	protected float mStaminaIncreaseSpeed;
	protected float mHealthIncreaseSpeed;
	protected Vector3 mCurrentWristBend;
	protected string mAnimationMode;
	protected XArmPlayersFighter mFighterInformation;
	protected XArmFrame_Attack mLastAttack;
	protected IKSolver mIkSolver;
	/// <summary>
	/// Shared end trim for most attacks; kicks add 8 or 4 to it.
	/// </summary>
	protected int mAttackTrim = 13;

   //:::::::
   // IDLES
   //:::::::
   protected XArmIdleState mPuppetState_animatedIdle;
   protected XArmIdleState mPuppetState_standingIdle2;
   protected XArmIdleState mPuppetState_standingIdle3;
   protected XArmIdleState mPuppetState_idle2;
   protected XArmIdleState mPuppetState_idle3;
   protected XArmIdleState mPuppetState_idleTired;
   
   protected XArmHitState	mPuppetState_hitState;
   protected XArmPuppetState	mPuppetState_walkIn;
   protected XArmPuppetState	mPuppetState_reset;
   protected XArmPuppetState	mPuppetState_block;
   protected XArmPuppetState	mPuppetState_standingIdle;
   protected XArmPuppetState	mPuppetState_getIntoPosition;
   protected XArmPuppetState	mPuppetState_dodge;
   protected XArmPuppetState	mPuppetState_dodgeLeft;
   protected XArmPuppetState	mPuppetState_dodgeRight;
   protected XArmPuppetState	mPuppetState_pinAttempt;
   
   //::::::
   // WINS
   //::::::
   protected XArmWinOrLoseState	mPuppetState_win;
   protected XArmWinOrLoseState	mPuppetState_win2;
   protected XArmWinOrLoseState	mPuppetState_lose;
   
   protected XArmCustomizer		mCustomizer;
   
   //::::::::::::
   // ATTACK
   //::::::::::::
   protected XArmSingleAttackState	mPuppetState_neckCrank;
   protected XArmSingleAttackState	mPuppetState_knifeHand;
   protected XArmSingleAttackState	mPuppetState_backFist;
   protected XArmSingleAttackState	mPuppetState_hammerFist;
   protected XArmJabState			mPuppetState_jab;
   protected XArmSingleAttackState	mPuppetState_cobraStrike;
   protected XArmSingleAttackState	mPuppetState_skyScraper;
   protected XArmSingleAttackState	mPuppetState_upperCut;
   protected XArmSingleAttackState	mPuppetState_footKick;
   protected XArmShinStrikeState	mPuppetState_shinStrike;
   protected XArmSingleAttackState	mPuppetState_footThrust;
   protected XArmSingleAttackState	mPuppetState_kneeStrike;
   protected XArmForearmSmashState	mPuppetState_forearmSmash;
   protected XArmDoubleAttackState	mPuppetState_reverseElbowSmash;
   protected XArmSingleAttackState	mPuppetState_hook;
   protected XArmCrossState			mPuppetState_cross;
   protected XArmDoubleAttackState	mPuppetState_meetAndGreet;
   protected XArmCollarTieState		mPuppetState_collarTieAttempt;
   
   //::::::::::
   // CHOKE
   //::::::::::
   protected XArmAttemptHoldState	mPuppetState_fistChoke_Attempt;
   protected XArmHoldState			mPuppetState_fistChoke_Offensive_Loop;
   protected XArmHoldState			mPuppetState_fistChoke_Defensive_Loop;
   protected XArmIdleState			mPuppetState_fistChoke_Offensive_TransitionIn;
   protected XArmIdleState			mPuppetState_fistChoke_Defensive_TransitionIn;
   protected XArmIdleState			mPuppetState_fistChoke_Offensive_TransitionOut;
   protected XArmIdleState			mPuppetState_fistChoke_Defensive_TransitionOut;
   
   protected XArmAttemptHoldState	mPuppetState_armBar_Attempt;
   protected XArmHoldState			mPuppetState_armBar_Offensive_Loop;
   protected XArmHoldState			mPuppetState_armBar_Defensive_Loop;
   protected XArmIdleState			mPuppetState_armBar_Offensive_TransitionIn;
   protected XArmIdleState			mPuppetState_armBar_Defensive_TransitionIn;
   protected XArmIdleState			mPuppetState_armBar_Offensive_TransitionOut;
   protected XArmIdleState			mPuppetState_armBar_Defensive_TransitionOut;
   
   protected XArmAttemptHoldState	mPuppetState_neckCrank_Attempt;
   protected XArmHoldState			mPuppetState_neckCrank_Offensive_Loop;
   protected XArmHoldState			mPuppetState_neckCrank_Defensive_Loop;
   protected XArmIdleState			mPuppetState_neckCrank_Offensive_TransitionIn;
   protected XArmIdleState			mPuppetState_neckCrank_Defensive_TransitionIn;
   protected XArmIdleState			mPuppetState_neckCrank_Offensive_TransitionOut;
   protected XArmIdleState			mPuppetState_neckCrank_Defensive_TransitionOut;
   
   protected XArmTricepsTrapState	mPuppetState_tricepsTrap_Attempt;
   protected XArmHoldState			mPuppetState_tricepsTrap_Offensive_Loop;
   protected XArmHoldState			mPuppetState_tricepsTrap_Defensive_Loop;
   protected XArmIdleState			mPuppetState_tricepsTrap_Offensive_TransitionIn;
   protected XArmIdleState			mPuppetState_tricepsTrap_Defensive_TransitionIn;
   protected XArmIdleState			mPuppetState_tricepsTrap_Offensive_TransitionOut;
   protected XArmIdleState			mPuppetState_tricepsTrap_Defensive_TransitionOut;
   
   //:::::::::
   // PINNING
   //:::::::::
   protected XArmPinState mPuppetState_pinOffense;
   protected XArmPinState mPuppetState_pinDefense;
   
   protected PuppetState[] randomIdles;
   protected PuppetState[] randomStandingIdles;
   protected PuppetState[] randomWins;
   
   // Moves Puppet Knows. From XML data of Player's collection of CommandVideo Package
   protected List<int> mUnlockedMoves;

	public XArmPuppet()
	{
			
	}
	
	protected override void  OnAwake()
	{
		base.OnAwake();
		GatherAnimations();
	}
	
	/// <summary>
	/// Must run after fighterInformation is set, since bonuses and the customizer read it. Creates
	/// every state, then fills the random arrays that refer to them, so that step must come last.
	/// </summary>
	public void Build()
	{
				
		// Example: punching 75 at level 5 gives 0.5 + 0.5 = 1 bonus damage. level/10f makes the
		// level part a float.
		float punchingBonus = punching / 150 + (fighterInformation.level/10f);
		float kickingBonus = kicking / 150 + (fighterInformation.level/10f) ;
		
		mPaused = false;
		mCustomizer = GetComponent<XArmCustomizer>();
		mCustomizer.SetFromPlayersFighter( mFighterInformation );
		
		mIkSolver = new IK1JointAnalytic();
		
		// Body parts must be found before the attack states, which copy joint transforms such as
		// rightFist at construction time.
		GatherBodyParts();
		
		
		//::::::::::::
		//:: IDLES ::
		//::::::::::::
		mIdleState = ScriptableObject.CreateInstance<XArmIdleState>();
		mIdleState.Constructor( new Hashtable()
		               {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{"crossFadeTime", 0.2f},	// When switching to the new state how long to crossfade in seconds
						 	{"looping", true},		// Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "idle"},		// What's teh name of the animation in animation component to play for this state
						 	{"overridable", true},		// Can another state overide this state?
							{"puppet", this}
		                 });
						 
		 mPuppetState_animatedIdle = ScriptableObject.CreateInstance<XArmIdleState>();
		 mPuppetState_animatedIdle.Constructor( new Hashtable()
		 						{
								{"crossFadeTime", 0.2f}, // When switching to the new state how long to crossfade in seconds
								 {"trim", 0}, // How many frames to cut off the end
								 {"mode", MODE_ANIMATED},
						 		 {"looping", true}, // Does this state loop?
						 		 {"stateType", XArmPuppetState.STATE_IDLE},
						 		 {"stateAnimationName", "idle"}, // What's teh name of the animation in animation component to play for this state
						 		 {"overridable", true},			// Can another state overide this state?
							 	 {"puppet", this}
								});						
		mPuppetState_idle2 = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_idle2.Constructor( new Hashtable()
		               {
							{"crossFadeTime", 0.2f},
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{"looping", true},		// Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "idle2"},		// What's teh name of the animation in animation component to play for this state
						 	{"overridable", true},		// Can another state overide this state?
							{"puppet", this}
		                 });
					
		 mPuppetState_idle3 = ScriptableObject.CreateInstance<XArmIdleState>();
		 mPuppetState_idle3.Constructor( new Hashtable()
						 {
						 	 {"switchFrame", 12},
						 	 {"idleIntro", "idleIntro"},
						 	 {"idleLoop", "idle3"},
							 {"crossFadeTime", 0.2f},
						 	 {"trim", 0}, // How many frames to cut off the end
						 	 {"looping", true}, // Does this state loop?
						 	 {"stateType", XArmPuppetState.STATE_IDLE},
						 	 {"stateAnimationName", "idle3"}, // What's teh name of the animation in animation component to play for this state
						 	 {"overridable", true},			// Can another state overide this state?
							 {"puppet", this}
						 });
						 
		 mPuppetState_idleTired = ScriptableObject.CreateInstance<XArmIdleState>();
		 mPuppetState_idleTired.Constructor( new Hashtable()
						 {
							 {"crossFadeTime", 0.2f},
						 	 {"trim", 0}, // How many frames to cut off the end
						 	 {"looping", true}, // Does this state loop?
						 	 {"stateType", XArmPuppetState.STATE_IDLE},
						 	 {"stateAnimationName", "idle4"}, // What's teh name of the animation in animation component to play for this state
						 	 {"overridable", true},			// Can another state overide this state?
						 	 {"puppet", this},
						 });
		
		//::::::::::::::::::::
		//:: Standing Idles ::
		//::::::::::::::::::::
		mPuppetState_standingIdle = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_standingIdle.Constructor( new Hashtable()
						 {
							 {"crossFadeTime", 0.2f},
						 	 {"trim", 0}, // How many frames to cut off the end
			 				 {"mode", XArmPuppet.MODE_ANIMATED },
						 	 {"looping", true}, // Does this state loop?
						 	 {"stateType", XArmPuppetState.STATE_IDLE},
						 	 {"stateAnimationName", "standingIdle"}, // What's teh name of the animation in animation component to play for this state
						 	 {"overridable", true},			// Can another state overide this state?
						 	 {"puppet", this},
						 });
						 
		 mPuppetState_standingIdle2 = ScriptableObject.CreateInstance<XArmIdleState>();
		 mPuppetState_standingIdle2.Constructor( new Hashtable()
						 {
							 {"crossFadeTime", 0.2f},
						 	 {"trim", 0}, // How many frames to cut off the end
							 {"mode", XArmPuppet.MODE_ANIMATED },						 
						 	 {"looping", true}, // Does this state loop?
						 	 {"stateType", XArmPuppetState.STATE_IDLE},
						 	 {"stateAnimationName", "standingIdle2"}, // What's teh name of the animation in animation component to play for this state
						 	 {"overridable", true},			// Can another state overide this state?
						 	 {"puppet", this},
						 });
						 
		 mPuppetState_standingIdle3 = ScriptableObject.CreateInstance<XArmIdleState>();
		 mPuppetState_standingIdle3.Constructor( new Hashtable()
						 {
							 {"crossFadeTime", 0.2f},
						 	 {"trim", 0}, // How many frames to cut off the end
							 {"mode", XArmPuppet.MODE_ANIMATED },
						 	 {"looping", true}, // Does this state loop?
						 	 {"stateType", XArmPuppetState.STATE_IDLE},
						 	 {"stateAnimationName", "standingIdle3"}, // What's teh name of the animation in animation component to play for this state
						 	 {"overridable", true},			// Can another state overide this state?
						 	 {"puppet", this},
						 });
		
		//:::::::::::::::					 
		//:: CHARACTER ::
		//:::::::::::::::
		mPuppetState_getIntoPosition = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_getIntoPosition.Constructor( new Hashtable()
		               {
						 	{"crossFadeTime", 0.2f},		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 13}, // How many frames to cut off the end
							{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{"looping", false},		// Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "getIntoPosition"},		// What's teh name of the animation in animation component to play for this state
						 	{"overridable", true},		// Can another state overide this state?
							{"puppet", this}
		                 });	
						 
		mPuppetState_reset = ScriptableObject.CreateInstance<XArmResetState>();
		mPuppetState_reset.Constructor( new Hashtable()
		               {
							{"crossFadeTime", 0.2f},
						 	{ "trim", 0 }, // How many frames to cut off the end
							{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{"looping", true},		// Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "reset"},		// What's teh name of the animation in animation component to play for this state
						 	{"overridable", true},		// Can another state overide this state?
							{"puppet", this}
		                 });					 					 					 
						 
		mPuppetState_walkIn = ScriptableObject.CreateInstance<XArmWalkinState>();
		mPuppetState_walkIn.Constructor( new Hashtable()
						 {
						 	
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },					 	
						 	{"looping", false}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "idle"}, // What's teh name of the animation in animation component to play for this state
						 	{"overridable", true},			// Can another state overide this state?;
							{"puppet", this}
						 });	
						 
		mPuppetState_hitState = ScriptableObject.CreateInstance<XArmHitState>();
		mPuppetState_hitState.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 9 }, // How many frames to cut off the end
						 	{ "stopFrame", 10 },						 	
						 	{"looping", false}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_STUNNED},
						 	{"stateAnimationName", "takeDamageLeft"}, // What's teh name of the animation in animation component to play for this state
						 	{"overridable", false},			// Can another state overide this state?
							{"puppet", this}
						 });						 						 										 				 
						 						 
		mPuppetState_block	= ScriptableObject.CreateInstance<XArmBlockState>();
		mPuppetState_block.Constructor( new Hashtable()
						 {
						 	{ "trim", 10 }, // How many frames to cut off the end
							{ "stopFrame", 12 },						 	
						 	{"looping", true}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_BLOCKING},
						 	{"stateAnimationName", "blockIdle"}, // What's teh name of the animation in animation component to play for this state
						 	{"overridable", false},			// Can another state overide this state?
						 	{"puppet", this},
						 });						 
		mPuppetState_dodge	= ScriptableObject.CreateInstance<XArmDodgeState>();
		mPuppetState_dodge.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
							{ "trim", 10 }, // How many frames to cut off the end
						 	{"looping", false}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_DODGING},
						 	{"stateAnimationName", "dodge"}, // What's teh name of the animation in animation component to play for this state
						 	{"overridable", false},			// Can another state overide this state?
							{"puppet", this}
						 });					 
						 
		mPuppetState_dodgeLeft	= ScriptableObject.CreateInstance<XArmDodgeState>();
		mPuppetState_dodgeLeft.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 10 }, // How many frames to cut off the end
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_DODGING},
						 	{ "stateAnimationName", "dodgeLeft"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
						 
		mPuppetState_dodgeRight	= ScriptableObject.CreateInstance<XArmDodgeState>();
		mPuppetState_dodgeRight.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 10 }, // How many frames to cut off the end
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_DODGING},
						 	{ "stateAnimationName", "dodgeRight"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });								 					 						 						 						 						 						 
						 						 
		mPuppetState_win	= ScriptableObject.CreateInstance<XArmWinOrLoseState>();
		mPuppetState_win.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.5f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 0}, // How many frames to cut off the end
						 	{"mode", XArmPuppet.MODE_ANIMATED},
						 	{"looping", true}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "winIdle"}, // What's the name of the animation in animation component to play
						 	{"idleAnimationName", "gameWinIdle"},  // What's the name of the animation to repeat after the above animation
						 	{"overridable", true},			// Can another state overide this state?
						 	{"puppet", this}
						 });											 
		
		mPuppetState_win2	= ScriptableObject.CreateInstance<XArmWinOrLoseState>();
		mPuppetState_win2.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.5f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 0}, // How many frames to cut off the end
						 	{"mode", XArmPuppet.MODE_ANIMATED},
						 	{"looping", true}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "win2idle"}, // What's the name of the animation in animation component to play
						 	{"idleAnimationName", "gameWinIdle"}, // What's the name of the animation to repeat after the above animation
						 	{"overridable", true},			// Can another state overide this state?
						 	{"puppet", this}
						 });	
						 
		mPuppetState_lose	= ScriptableObject.CreateInstance<XArmWinOrLoseState>();
		mPuppetState_lose.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.5f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 0}, // How many frames to cut off the end
						 	{"mode", XArmPuppet.MODE_ANIMATED},
						 	{"looping", true}, // Does this state loop?
						 	{"stateType", XArmPuppetState.STATE_IDLE},
						 	{"stateAnimationName", "loseIdle"}, // What's teh name of the animation in animation component to play for this state
						 	{"idleAnimationName", "gameLoseIdle"}, // What's teh name of the animation to repeat after the above animation
						 	{"overridable", true},			// Can another state overide this state?
						 	{"puppet", this}
						 });												 									 
		
		
		//::::::::
		//:: Attacks
		//::::::::
		mPuppetState_neckCrank = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_neckCrank.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "neckCrankAttempt"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 09 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 3f + punchingBonus },
							{ "direction", XArmPuppet.ATTACK_DIRECTION_HIGH }
						 });	
						 
		mPuppetState_knifeHand = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_knifeHand.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "knifeHand"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 13 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 3f + punchingBonus + 1},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_HIGH }
						 });											 


		
		mPuppetState_forearmSmash = ScriptableObject.CreateInstance<XArmForearmSmashState>();
		mPuppetState_forearmSmash.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightElbow},
						 	{ "staminaAmount", 50 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "forearmSmash"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 35 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 9f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_MID }
						 });			
					
		mPuppetState_reverseElbowSmash = ScriptableObject.CreateInstance<XArmDoubleAttackState>();
		// This double attack strikes twice: the fist at frame 8 and the elbow at frame 21.
		mPuppetState_reverseElbowSmash.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "staminaAmount", 50 },
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "reverseElbowSmash"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 8 },
							{ "priority", XArmFrame_Attack.PRIORITY_LOW },
						 	{ "damage", 3f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_MID },
							{ "joint", rightFist },
							{ "attackFrame2", 21 },
							{ "priority2", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage2", 5f + punchingBonus},
							{ "direction2", XArmFrame_Attack.DIRECTION_BACKHAND },
							{ "joint2", rightElbow }
						 });			
					
		mPuppetState_meetAndGreet = ScriptableObject.CreateInstance<XArmDoubleAttackState>();
		// This reuses the reverseElbowSmash animation with a lower stamina cost and a weaker
		// second hit at frame 22.
		mPuppetState_meetAndGreet.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "staminaAmount", 30 },
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "reverseElbowSmash"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 8 },
							{ "priority", XArmFrame_Attack.PRIORITY_LOW },
						 	{ "damage", 3f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_MID },
							{ "joint", rightFist },
							{ "attackFrame2", 22 },
							{ "priority2", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage2", 3f + punchingBonus},
							{ "direction2", XArmFrame_Attack.DIRECTION_BACKHAND },
							{ "joint2", rightElbow }
						 });																
						 
		mPuppetState_hook = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_hook.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 40 },
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "hook"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 20 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 7f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_MID },
						 });
 
		mPuppetState_cross = ScriptableObject.CreateInstance<XArmCrossState>();
		mPuppetState_cross.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 40 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "cross"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 17 },
							{ "priority", XArmFrame_Attack.PRIORITY_LOW },
						 	{ "damage", 7f + punchingBonus },
							{ "direction", XArmPuppet.ATTACK_DIRECTION_MID }
						 });	
						 
		mPuppetState_collarTieAttempt = ScriptableObject.CreateInstance<XArmCollarTieState>();
		// Three hits at frames 17, 31 and 85. The first uses direction 11, which OnHit treats
		// specially.
		mPuppetState_collarTieAttempt.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 50 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "collarTieOffensive"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 17 },
							{ "priority", XArmFrame_Attack.PRIORITY_LOW },
						 	{ "damage", 1.5f + punchingBonus/2},
							{ "direction", XArmFrame_Attack.DIRECTION_COLLARTIE },
							{ "attackFrame2", 31 },
							{ "priority2", XArmFrame_Attack.PRIORITY_LOW },
						 	{ "damage2", 3.5f + punchingBonus/2},
							{ "direction2", XArmPuppet.ATTACK_DIRECTION_HIGH },
							{ "joint2", rightFist },
							{ "attackFrame3", 85 },
							{ "priority3", XArmFrame_Attack.PRIORITY_LOW },
						 	{ "damage3", 7f + punchingBonus},
							{ "direction3", XArmPuppet.ATTACK_DIRECTION_HIGH },
							{ "joint3", leftKnee }
						 });	
						 
		mPuppetState_backFist = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_backFist.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "backFist"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 06 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 3f + punchingBonus + 2},
							{ "direction", XArmFrame_Attack.DIRECTION_BACKHAND }
						 });						 
		
		mPuppetState_hammerFist = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_hammerFist.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 40 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "hammerFist"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 13 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 9f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_SUPERHIGH }
						 });		
						 
		mPuppetState_jab = ScriptableObject.CreateInstance<XArmJabState>();
		mPuppetState_jab.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim }, // How many frames to cut off the end
							{ "joint", rightFist},
						 	{ "staminaAmount", 40 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "jab"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 13 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 1f + punchingBonus/3},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_HIGH }
						 });		
		
		mPuppetState_cobraStrike = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_cobraStrike.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 40 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "cobraStrike"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 27 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 8f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_MID }
						 });	
						 
		mPuppetState_skyScraper = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_skyScraper.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 50 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "skyScraper"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 40 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 40f},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_SUPERHIGH }
						 });		
						 
		mPuppetState_upperCut = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_upperCut.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim}, // How many frames to cut off the end
						 	{ "joint", rightFist},
						 	{ "staminaAmount", 40 },					
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "uppercut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 16 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 9f + punchingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_HIGH }
						 });		
						 						 
		mPuppetState_footKick = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_footKick.Constructor( new Hashtable()
						 {
						 	{ "trim", (mAttackTrim+8)}, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 40 },
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "thrustKick"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 17 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 7f + kickingBonus},
							{ "direction", XArmFrame_Attack.DIRECTION_BACKHAND }
						 });	
						 
		mPuppetState_footThrust = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_footThrust.Constructor( new Hashtable()
						 {
						 	{ "trim", (mAttackTrim+8)}, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 40 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "thrustKick"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 17 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 7f + kickingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_HIGH },
						 });		
						 
		mPuppetState_shinStrike = ScriptableObject.CreateInstance<XArmShinStrikeState>();
		mPuppetState_shinStrike.Constructor( new Hashtable()
						 {
						 	{ "trim", mAttackTrim+4}, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 50 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "shinStrike"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 19 },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 9f + kickingBonus},
							{ "direction", XArmFrame_Attack.DIRECTION_BACKHAND }
						 });			
						 
		mPuppetState_kneeStrike = ScriptableObject.CreateInstance<XArmSingleAttackState>();
		mPuppetState_kneeStrike.Constructor( new Hashtable()
						 {				 	
						 	{ "trim", 8}, // How many frames to cut off the end
							{ "joint", rightKnee},
						 	{ "staminaAmount", 40 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "kneeStrikeOffensive"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 04 },
							{ "crossFadeTime", 0.224f },
							{ "priority", XArmFrame_Attack.PRIORITY_HIGH },
						 	{ "damage", 7f + kickingBonus},
							{ "direction", XArmPuppet.ATTACK_DIRECTION_UPPERTRIM }
						 });	
						 
		// Fist Choke
		mPuppetState_fistChoke_Attempt = ScriptableObject.CreateInstance<XArmAttemptHoldState>();
		mPuppetState_fistChoke_Attempt.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "fistChokeAttempt"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 08 },
							{ "holdName", "fistChoke"}
						 });												 						 
						 
		mPuppetState_fistChoke_Offensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_fistChoke_Offensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "fistChokeOffensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });
		mPuppetState_fistChoke_Defensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_fistChoke_Defensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "fistChokeDefensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });						 
		mPuppetState_fistChoke_Offensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_fistChoke_Offensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0f }, // When switching to the new state how long to crossfade in seconds	
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
						 	{ "stateAnimationName", "fistChokeOffensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		
		mPuppetState_fistChoke_Defensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_fistChoke_Defensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
						 	{ "stateAnimationName", "fistChokeDefensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	 														 																
		mPuppetState_fistChoke_Offensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_fistChoke_Offensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0f }, // When switching to the new state how long to crossfade in seconds
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
						 	{ "stateAnimationName", "fistChokeOffensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		
		mPuppetState_fistChoke_Defensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_fistChoke_Defensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0f }, // When switching to the new state how long to crossfade in seconds
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },							 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
						 	{ "stateAnimationName", "fistChokeDefensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });							 
						 
						 
						 
		// Arm Bar
		mPuppetState_armBar_Attempt = ScriptableObject.CreateInstance<XArmAttemptHoldState>();
		mPuppetState_armBar_Attempt.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "armBarAttempt"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 20 },
							{ "holdName", "armBar"}
						 });	
		mPuppetState_armBar_Offensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_armBar_Offensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "armBarOffensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_armBar_Defensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_armBar_Defensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "armBarDefensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_armBar_Offensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_armBar_Offensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "armBarOffensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_armBar_Defensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_armBar_Defensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "armBarDefensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_armBar_Offensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_armBar_Offensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "armBarOffensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_armBar_Defensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_armBar_Defensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "armBarDefensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });							 
						 						 						 
						 						 						 
		// Neck Crank
		mPuppetState_neckCrank_Attempt = ScriptableObject.CreateInstance<XArmAttemptHoldState>();
		mPuppetState_neckCrank_Attempt.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_ATTACKING},
						 	{ "stateAnimationName", "neckCrankAttempt"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 20 },
							{ "holdName", "neckCrank"}
						 });	
		mPuppetState_neckCrank_Offensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_neckCrank_Offensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "neckCrankOffensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_neckCrank_Defensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_neckCrank_Defensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "neckCrankDefensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_neckCrank_Offensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_neckCrank_Offensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "neckCrankOffensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_neckCrank_Defensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_neckCrank_Defensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "neckCrankDefensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_neckCrank_Offensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_neckCrank_Offensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "neckCrankOffensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_neckCrank_Defensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_neckCrank_Defensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "neckCrankDefensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });												 									 						 									 
		
		
		
		// Triceps Trap
		mPuppetState_tricepsTrap_Attempt = ScriptableObject.CreateInstance<XArmTricepsTrapState>();
		mPuppetState_tricepsTrap_Attempt.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "joint", rightFoot},
						 	{ "staminaAmount", 30 },						
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_TRAP},
						 	{ "stateAnimationName", "tricepsTrapAttempt"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this},
							{ "attackFrame", 20 },
							{ "holdName", "tricepsTrap"}
						 });	
		mPuppetState_tricepsTrap_Offensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_tricepsTrap_Offensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "tricepsTrapOffensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_tricepsTrap_Defensive_Loop = ScriptableObject.CreateInstance<XArmHoldState>();
		mPuppetState_tricepsTrap_Defensive_Loop.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },							 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "tricepsTrapDefensiveLoop"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_tricepsTrap_Offensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_tricepsTrap_Offensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},							 	
							{ "crossFadeTime", 0.5f},
						 	{ "stateAnimationName", "tricepsTrapOffensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_tricepsTrap_Defensive_TransitionIn = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_tricepsTrap_Defensive_TransitionIn.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "tricepsTrapDefensiveTransitionIn"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_tricepsTrap_Offensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_tricepsTrap_Offensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "tricepsTrapOffensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_tricepsTrap_Defensive_TransitionOut = ScriptableObject.CreateInstance<XArmIdleState>();
		mPuppetState_tricepsTrap_Defensive_TransitionOut.Constructor( new Hashtable()
						 {
						 	{ "trim", 0 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_IK },						 	
						 	{ "looping", false}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_IDLE},
							{ "crossFadeTime", 0f},
						 	{ "stateAnimationName", "tricepsTrapDefensiveTransitionOut"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}
						 });																																
						 
		mPuppetState_pinOffense = ScriptableObject.CreateInstance<XArmPinState>();
		mPuppetState_pinOffense.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 4 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "pinOffensive"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });	
		mPuppetState_pinDefense = ScriptableObject.CreateInstance<XArmPinState>();
		mPuppetState_pinDefense.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
						 	{ "trim", 4 }, // How many frames to cut off the end
						 	{ "mode", XArmPuppet.MODE_ANIMATED },						 	
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINNING},
						 	{ "stateAnimationName", "pinDefensive"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", false},			// Can another state overide this state?
							{ "puppet", this}
						 });						
						 
		mPuppetState_pinAttempt = ScriptableObject.CreateInstance<XArmPinState>();
		mPuppetState_pinAttempt.Constructor( new Hashtable()
						 {
						 	{ "crossFadeTime", 0.1f },		// When switching to the new state how long to crossfade in seconds
						 	{ "looping", true}, // Does this state loop?
						 	{ "stateType", XArmPuppetState.STATE_PINATTEMPT},
						 	{ "stateAnimationName", "idle"}, // What's teh name of the animation in animation component to play for this state
						 	{ "overridable", true},			// Can another state overide this state?
							{ "puppet", this}						 	
						 });	
						 
		// Every fighter starts animated; states switch to IK only through their mode entry in
		// ChangeState.
		mAnimationMode = MODE_ANIMATED;
		
		// This must run after all states exist, or the arrays would hold null entries.
		GatherRandomAnimationArrays();
	}
	
	
	//**************************************************************************************************************
	/**
	* Creates arrays from the names of the animations and puts them in a list which 
	* is used for the random motion generator
	*/
	private void GatherRandomAnimationArrays()
	{
		// The array sizes must match the number of entries filled in below.
		randomIdles = new PuppetState[ 3 ];
		randomStandingIdles = new PuppetState[ 3 ];
		randomWins = new PuppetState[ 2 ];
		//:::::::::
		// IDLES
		//:::::::::
		randomIdles[ 0 ] = mIdleState;
		randomIdles[ 1 ] = mPuppetState_idle2;
		randomIdles[ 2 ] = mPuppetState_idle3;
		
		//::::::::::::::
		// STANDING IDLES
		//::::::::::::::
		randomStandingIdles[ 0 ] = mPuppetState_standingIdle;
		randomStandingIdles[ 1 ] = mPuppetState_standingIdle2;
		randomStandingIdles[ 2 ] = mPuppetState_standingIdle3;
		
		//::::::::::::::
		// WINS
		//::::::::::::::
		randomWins[ 0 ] = mPuppetState_win;
		randomWins[ 1 ] = mPuppetState_win2;
	}
	
	
	//**************************************************************************************************************
	private void GatherBodyParts()
	{
		// Arm IK Chain
		mArmIkChain = new Transform[ 3 ];
		// Chain order is upper arm, forearm, then the fingertip as end effector. transform.Find
		// returns null if the rig's bone names differ.
		mArmIkChain[ 0 ] = transform.Find( "FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone/FighterLUpperarm" );
		mArmIkChain[ 1 ] = transform.Find( "FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone/FighterLUpperarm/FighterLForearm1" );
		mArmIkChain[ 2 ] = transform.Find( "FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone/FighterLUpperarm/FighterLForearm1/FighterLForearm2/FighterLPalm/FighterLDigit21" );
		
		// Wrist
		mWrist = transform.Find( "FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone/FighterLUpperarm/FighterLForearm1/FighterLForearm2/FighterLPalm" );
		
		// SpinePosition
		mSpinePosition = transform.Find("FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone" );
		
		// Spine Dodge
		mSpineDodge = transform.Find("FighterPelvis/FighterSpine1/FighterSpine2" );
		
		// Left Fist
		mLeftFist = transform.Find( "FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone/FighterLUpperarm/FighterLForearm1/FighterLForearm2/FighterLPalm/FighterLDigit21" );
		
		// Right Fist
		mRightFist = transform.Find("FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterRCollarbone/FighterRUpperarm/FighterRForearm1/FighterRForearm2/FighterRPalm/FighterRDigit21" );
		
		// Left Elbow
		mLeftElbow = transform.Find("FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterLCollarbone/FighterLUpperarm/FighterLForearm1" );
		
		// Right Elbow
		mRightElbow = transform.Find("FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterRCollarbone/FighterRUpperarm/FighterRForearm1" );

		// Left Knee
		mLeftKnee = transform.Find( "FighterPelvis/FighterLThigh/FighterLCalf" );
		
		// Right Knee
		mRightKnee = transform.Find( "FighterPelvis/FighterRThigh/FighterRCalf" );	
		
		// Left Foot
		mLeftFoot = transform.Find( "FighterPelvis/FighterLThigh/FighterLCalf/FighterLFoot" );
		
		// Right Foot
		mRightFoot = transform.Find( "FighterPelvis/FighterRThigh/FighterRCalf/FighterRFoot" );
		
		// Head
		mHead = transform.Find( "FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterNeck1" );
	}
	
	//**************************************************************************************************************
	public void GatherMoves()
	{
		mUnlockedMoves = new List<int>();
	}

	
	//**************************************************************************************************************
	/**
	* Collects all the animations from the Animation prefab attached to the 
	*/
	public void GatherAnimations()
	{
		
		GameObject animationMasterPrefab = XArmPlayersFighter.ANIMATIONS_MASTERPREFAB;
		// Copies every clip from the shared master prefab under the same name, so state animation
		// names must match its clip names. This runs in OnAwake, before Build creates the states.
		foreach( AnimationState animationState in animationMasterPrefab.animation )
		{
			animation.AddClip( animationMasterPrefab.animation[ animationState.name ].clip, animationState.name );
			
		}	
		
	}
	
	//**************************************************************************************************************
	/**
	* Execute function that is a recurring function that calls function that handle player's current state and its
	* state animations
	* sequence function which executes down from the base class
	*/	
	public override void Execute( int aStep )
	{	
		// While paused, neither the base step nor stamina regen runs.
		if( !mPaused )
		{
			// Always call the base
			base.Execute( aStep );
			
			// Regain Stamina
			if( mStamina < 100f )
			{
				// Regen per step grows with health. Example: speed 0.25 at 80 health gives 0.25 +
				// 0.8 = 1.05 stamina per step, and blocking adds 0.05. The add goes straight to
				// the field, bypassing the clamp, so stamina can end slightly above 100 until the
				// setter next runs.
				float stamIncSpeed = mStaminaIncreaseSpeed + (health/100f);
				if( mCurrentState == mPuppetState_block )
				    stamIncSpeed +=0.05f;
				
				mStamina += stamIncSpeed;
			}
		}		
	}
	
	void LateUpdate()
	{   	
		// LateUpdate runs after the Animation component has posed the bones this frame, so the IK
		// result overrides the animated arm.
		switch( mAnimationMode )
		{
			case MODE_ANIMATED:
				break;
			case MODE_IK:
				// The solver runs twice per frame so the arm settles closer to the target than one
				// pass gives. It needs armIkTarget to be set, or the call throws.
				SolveIKForWrestlingArm();
				SolveIKForWrestlingArm();
				break;
		}
		if( mCurrentState )
		{
			// The state receives a whole-step count; fractional step progress is floored.
			mCurrentState.OnLateUpdate( Mathf.FloorToInt( mStateSteps ) );
		}
	}
	
	//***************************************************************************************
	
	protected override void OnResetIdleState()
	{
		// Fighters at 40 health or below, or at 30 stamina or below, always fall back to the tired
		// idle.
		if( mHealth > 40 )
		{
			if( mStamina > 30 )
			{
				// Random.Range with int bounds excludes the max, so every index of randomIdles is
				// reachable and none overflows.
				ChangeState( randomIdles[ UnityEngine.Random.Range ( 0, randomIdles.Length ) ] );	
			}
			else
			{
				ChangeState( mPuppetState_idleTired );
			}
		}
		else
		{
			ChangeState( mPuppetState_idleTired );
		}
	}
	
	
	protected bool OwnsMove( string aMoveName )
	{
		return mFighterInformation.player.OwnsSkillVideoByCommandName( aMoveName );
	}
	
	protected override void OnPuppetCommand( string aCommand )
	{
		switch( aCommand )
		{
			//::::::::::::::::::
			// CHARACTER STATES
			//::::::::::::::::::
			case "getIntoPosition":
				
				ChangeState( mPuppetState_getIntoPosition );
				break;
			case "reset":
				ChangeState( mPuppetState_reset );
				break;
			case "walkin":
				ChangeState( mPuppetState_walkIn );
				break;
			case "standingIdle":
				
				ChangeState( randomStandingIdles[ UnityEngine.Random.Range ( 0, randomStandingIdles.Length ) ] );
			
				break;
			case "blank":
				
				// When a random idle is already playing, "blank" does nothing, so the idle is not
				// restarted each time the command repeats.
				for( int i = 0; i < randomIdles.Length; i++ )
				{
					if( mCurrentState == randomIdles[ i ] )
					{
						return;
					}
				}	
				
				
				// The threshold here is stamina above 40, stricter than the 30 used by
				// OnResetIdleState.
				if( mHealth > 40f && mStamina > 40f)
				{
					
					ChangeState( randomIdles[ UnityEngine.Random.Range ( 0, randomIdles.Length ) ] );	
				}
				else
				{
					ChangeState( mPuppetState_idleTired );
				}
				
				break;		
			case "animatedIdle":
				ChangeState( mPuppetState_animatedIdle);
				break;
			case "block":
				ChangeState( mPuppetState_block);
				break;
			case "dodge":
				ChangeState( mPuppetState_dodge);
				break;
				
			case "dodgeLeft":
				ChangeState( mPuppetState_dodgeLeft );
				break;
				
			// The command string is matched exactly as "dodgeRiht"; senders must use this spelling
			// to reach dodgeRight.
			case "dodgeRiht":
				ChangeState( mPuppetState_dodgeRight );
				break;
				
			case "jab":
				
				if( HasStamina( mPuppetState_jab ) )
					ChangeState( mPuppetState_jab );
				break;
				
			case "collarTie":
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina ( mPuppetState_collarTieAttempt ) )
					{
						ChangeState( mPuppetState_collarTieAttempt );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_COLLARTIE );
					}
				}
				break;
				
			case "pinOffense":
				ChangeState( mPuppetState_pinOffense);
				break;
				
			case "pinDefense":
				ChangeState( mPuppetState_pinDefense );
				break;
				
			case "pinAttempt":
				// A pin attempt needs more than 30 stamina; it is checked directly because the pin
				// state is not an attack state.
				if( mStamina > 30f)
					ChangeState( mPuppetState_pinAttempt );
				break;
				
				
			//:::::::::::::
			// ATTACKS
			//:::::::::::::
			case "reverseElbowSmash":
				
				// Unowned moves in several cases fall back to a jab (or foot thrust for leg moves)
				// so input still does something; moves without an else branch do nothing when
				// unowned.
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_reverseElbowSmash)) 
					{
						ChangeState( mPuppetState_reverseElbowSmash );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_REVERSEELBOWSMASH );
					}
				}
				else if( HasStamina(mPuppetState_jab))
				{
					ChangeState( mPuppetState_jab );
				}
				
				break;
				
			case "forearmSmash":
				
				if( OwnsMove( aCommand )  )
				{
					if( HasStamina(mPuppetState_forearmSmash))
						ChangeState( mPuppetState_forearmSmash );
				}
				
				break;
				
			case "palmStrike":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_cobraStrike))
					{
						ChangeState( mPuppetState_cobraStrike );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_COBRASTRIKE );
					}
				}
				else if( HasStamina(mPuppetState_jab))
				{
					ChangeState( mPuppetState_jab );
				}
				break;
				
			case "skyScraper":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_skyScraper))
					{
						ChangeState( mPuppetState_skyScraper );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_SKYSCRAPER );
					}
						
				}
				else if( HasStamina(mPuppetState_jab))
				{
					ChangeState( mPuppetState_jab );
				}
				break;
				
			case "upperCut":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_upperCut) )
						ChangeState( mPuppetState_upperCut );
				}
				
				break;
				
			
			case "hook":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_hook) )
						ChangeState( mPuppetState_hook );
				}
				
				break;
				
			case "neckCrank":
				if( OwnsMove( aCommand ))
				{
					if( HasStamina(mPuppetState_neckCrank) )
						ChangeState( mPuppetState_neckCrank );
				}
			
				break;
				
			case "knifeHand":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_knifeHand) )
					{
						ChangeState( mPuppetState_knifeHand );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_KNIFEHAND );
					}
				}
				else if( HasStamina(mPuppetState_jab))
				{
					ChangeState( mPuppetState_jab );
				}
				break;
				
			case "hammerFist":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_hammerFist) )
					{
						ChangeState( mPuppetState_hammerFist );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_HAMMERFIST );
					}
				}
				else if( HasStamina(mPuppetState_jab))
				{
					ChangeState( mPuppetState_jab );
				}
				break;
				
			case "cross":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_cross) )
						ChangeState( mPuppetState_cross );
				}
				else if( HasStamina(mPuppetState_jab))
				{
					ChangeState( mPuppetState_jab );
				}
				break;
				
			//:::::::::::
			// CHOKES
			//::::::::::
			//-----------
			// fist choke
			//-----------
			case "fistChokeAttempt":
				// Hold attempts check only ownership, not HasStamina; ChangeState still charges
				// their 30 stamina since they are ATTACK-typed.
				if( OwnsMove( aCommand ))
					ChangeState( mPuppetState_fistChoke_Attempt );
				break;
				
			case "fistChokeOffensiveTransitionIn":

				ChangeState( mPuppetState_fistChoke_Offensive_TransitionIn);
				
				break;
				
			case "fistChokeDefensiveTransitionIn":
				ChangeState( mPuppetState_fistChoke_Defensive_TransitionIn);
				break;
				
			case "fistChokeOffensiveTransitionOut":
			
				ChangeState( mPuppetState_fistChoke_Offensive_TransitionOut);
				break;
				
			case "fistChokeDefensiveTransitionOut":
				
				ChangeState( mPuppetState_fistChoke_Defensive_TransitionOut);
				break;
				
				
			case "fistChokeOffensiveLoop":
				ChangeState( mPuppetState_fistChoke_Offensive_Loop);
				break;
				
			case "fistChokeDefensiveLoop":
				ChangeState( mPuppetState_fistChoke_Defensive_Loop);
				break;
				
				
			//------------
			// Arm Bar
			//------------
			case "armBarChokeAttempt":
				if( OwnsMove(aCommand) )
					ChangeState( mPuppetState_armBar_Attempt );
				break;
				
			case "armBarChokeInOffense":
				ChangeState( mPuppetState_armBar_Offensive_TransitionIn);
				break;
				
			case "armBarChokeInDefense":
				
				ChangeState( mPuppetState_armBar_Defensive_TransitionIn);
				break;
				
			case "armBarChokeOutOffense":
				
				ChangeState( mPuppetState_armBar_Offensive_TransitionOut);
				break;
				
			case "armBarChokeOutDefense":
				
				ChangeState( mPuppetState_armBar_Defensive_TransitionOut);
				break;
				
				
			case "armBarChokeOffenseLoop":
				ChangeState( mPuppetState_armBar_Offensive_Loop);
				break;
				
			case "armBarChokeDefenseLoop":
				ChangeState( mPuppetState_armBar_Defensive_Loop);
				break;
				
			//------------
			// Neck Crank
			//------------
			case "neckCrankChokeAttempt":
				if( OwnsMove(aCommand))
					ChangeState( mPuppetState_neckCrank_Attempt );
				break;
				
			case "neckCrankChokeInOffense":
				
				ChangeState( mPuppetState_neckCrank_Offensive_TransitionIn);
				break;
				
			case "neckCrankChokeInDefense":
				
				ChangeState( mPuppetState_neckCrank_Defensive_TransitionIn);
				break;
				
			case "neckCrankChokeOutOffense":
				
				ChangeState( mPuppetState_neckCrank_Offensive_TransitionOut);
				break;
				
			case "neckCrankChokeOutDefense":
				
				ChangeState( mPuppetState_neckCrank_Defensive_TransitionOut);
				break;
				
				
			case "neckCrankChokeOffenseLoop":
				ChangeState( mPuppetState_neckCrank_Offensive_Loop);
				break;
				
			case "neckCrankChokeDefenseLoop":
				ChangeState( mPuppetState_neckCrank_Defensive_Loop);
				break;
				
				
			//--------------
			// Triceps Trap
			//--------------
			case "tricepsTrapChokeAttempt":
				// The triceps trap has type STATE_TRAP, not STATE_ATTACKING, so ChangeState
				// charges no stamina for it.
				if( OwnsMove(aCommand) )
					ChangeState( mPuppetState_tricepsTrap_Attempt );
				
				break;
				
			case "tricepsTrapChokeInOffense":
				
				ChangeState( mPuppetState_tricepsTrap_Offensive_TransitionIn);
				break;
				
			case "tricepsTrapChokeInDefense":
				
				ChangeState( mPuppetState_tricepsTrap_Defensive_TransitionIn);
				break;
				
			case "tricepsTrapChokeOutOffense":
				
				ChangeState( mPuppetState_tricepsTrap_Offensive_TransitionOut);
				break;
				
			case "tricepsTrapChokeOutDefense":
				
				ChangeState( mPuppetState_tricepsTrap_Defensive_TransitionOut);
				break;
				
				
			case "tricepsTrapChokeOffenseLoop":
				ChangeState( mPuppetState_tricepsTrap_Offensive_Loop);
				break;
				
			case "tricepsTrapChokeDefenseLoop":
				ChangeState( mPuppetState_tricepsTrap_Defensive_Loop);
				break;
			
				
			//:::::::::::::
			// LEG STRIKES
			//:::::::::::::
			case "footKick":
				// The foot kick needs no ownership; it is always available.
				if( HasStamina(mPuppetState_footKick) )
					ChangeState( mPuppetState_footKick );
				break;
			
			case "shinStrike":
				if( OwnsMove( aCommand ))
				{
					if( HasStamina(mPuppetState_shinStrike))
					{
						ChangeState( mPuppetState_shinStrike );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_SHINSTRIKE );
					}
				}
				else if(HasStamina(mPuppetState_footThrust))
				    ChangeState( mPuppetState_footThrust );
				break;
				
			case "kneeStrike":
				
				if( OwnsMove( aCommand ) )
				{
					if( HasStamina(mPuppetState_kneeStrike) )
					{
						ChangeState( mPuppetState_kneeStrike );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_KNEESTRIKE );
					}
				}
				else if( HasStamina(mPuppetState_footThrust))
					ChangeState( mPuppetState_footThrust );
				
				break;	
				
			case "footThrustKick":
				
				// Both branches play the same foot thrust; only the owned branch plays the move
				// sound.
				if(OwnsMove( aCommand ))
				{
					if( HasStamina(mPuppetState_footThrust) )
					{
						ChangeState( mPuppetState_footThrust );
						PlayMoveSound( XArmGameplaySoundManager.SOUND_ATTACK_THRUSTKICK );
					}
				 
				}
				else if( HasStamina(mPuppetState_footThrust))
					ChangeState( mPuppetState_footThrust );
				
				break;	
				
			//::::
			// Holds
			//::::
			
			case "win":
				ChangeState( randomWins[ UnityEngine.Random.Range ( 0, randomWins.Length ) ] );
				break;
				
			case "lose":
				ChangeState( mPuppetState_lose );
				break;
		}
	}
	
	public override void ChangeState( PuppetState newState )
	{
		base.ChangeState( newState );
		
		// The cast throws rather than yielding null when newState is not an XArmPuppetState, so
		// this check only guards against a null state.
		if( (XArmPuppetState)newState != null )
		 	ChangeAnimationMode( ((XArmPuppetState)newState).mode );
		
		// Stamina is charged here, after base.ChangeState, so every path into an ATTACK state
		// pays, including command paths that skip HasStamina. The stamina setter clamps the result
		// at 0.
		if( newState.stateType == XArmPuppetState.STATE_ATTACKING )
		{
			// This assumes every ATTACK-typed state is an XArmAttackState; the direct cast throws
			// otherwise.
			XArmAttackState attackState =  (XArmAttackState)newState;
			stamina -= attackState.staminaAmount;
		}
	}
	
	protected override void OnHit( XArmFrame_Attack attack )
	{
		// Example: damage 7 at level 4 costs 7*4 - 4/2 = 26 stamina. level/2 is integer division
		// if level is an int. A high enough level makes the cost negative and adds stamina, capped
		// at 100 by the setter.
		stamina -= (attack.damage * 4) - (fighterInformation.level/2);
		
		// Any other direction restarts the hit state, so repeated hits keep the fighter flinching.
		if( mCurrentState == mPuppetState_hitState)
		{
			// Direction 11 is the value the collar tie's first strike uses; while flinching from
			// it, further hits drain stamina but do not restart the flinch.
			if( mPuppetState_hitState.hitDirection == XArmFrame_Attack.DIRECTION_COLLARTIE )
			{
				return;
			}
			else
			{
				mPuppetState_hitState.hitDirection = attack.attackDirection;
				ChangeState( mPuppetState_hitState );
			}
			
		}
		else
		{
			mPuppetState_hitState.hitDirection = attack.attackDirection;
			ChangeState( mPuppetState_hitState );
		}
	}
	
	/**
	 * Checks to see if the Puppet will hit given the current state
	 *
	 * @param attack, the attackData of the attacker
	 */
	public override bool WillHit( XArmFrame_Attack attack )
	{
		// Recorded before any early return, so lastReceivedAttack holds every attack tested,
		// including ones that then miss.
		mLastAttack = attack;
		
		// A HOLD returns before the blockable check, so holds ignore block and dodge states.
		if( attack.attackType == XArmFrameData.FRAMETYPE_ATTACK_HOLD )
		{
			// A hold cannot start while this fighter is flinching from a hit.
			if( mCurrentState == mPuppetState_hitState)
			{
				Debug.Log( "Hold But Already being hit" );
				return false;
			}
			// A HOLD landing on an attacking fighter is refused, except for a triceps trap caught
			// while the fighter is striking with the right fist or right elbow.
			if( mCurrentState.stateType == XArmPuppetState.STATE_ATTACKING )
			{
				// A direct cast throws InvalidCastException rather than yielding null, so the null
				// check below only catches a null attack passed in, never a non-hold attack frame.
				XArmFrame_AttackHold attackData = (XArmFrame_AttackHold)attack;
				if( attackData != null )
				{
					if( attackData.holdName == "tricepsTrap")
					{
						XArmAttackState puppetData = ((XArmAttackState)mCurrentState);
						XArmFrame_Attack puppetStateAttackData = puppetData.attackFrameAttackData;
					
						// Only while the state is attacking with attack frame data on the right fist or elbow.
						if( puppetData != null && puppetData.attacking && puppetStateAttackData != null && ( puppetStateAttackData.attackingJoint == mRightFist || puppetStateAttackData.attackingJoint == mRightElbow ) )
						{
							return true;
						}
					}
				}
				
				return false;
			}
			return true;
		}
		
		// An unblockable attack is avoided only by the plain dodge state; dodgeLeft and dodgeRight
		// do not avoid it.
		if( !attack.blockable )
		{
			if( mCurrentState == mPuppetState_dodge)
				return false;
			return true;
		}
		
		
		if(  mCurrentState == mPuppetState_dodge
		  || mCurrentState == mPuppetState_dodgeLeft
		  || mCurrentState == mPuppetState_dodgeRight)
		{
			// A dodge protects only up to frame 25 of its animation; after that the fighter can be
			// hit again.
			if( mCurrentState.currentFrame > 25 )
			{
				return true;
			}
			
			return false;
						
		}
		if( mCurrentState == mPuppetState_block)
		{
			return false;	
		}
		return true;
		
	}
	
	/**
	* Abstract Animator Function which plays the current state's animation and the speed of the play back
	*
	* @param aAnimationName, animation name to play
	* @param aCrossFadeTime, the time between animation transitions
	*/		
	public override void Animate( string aAnimationName, float aCrossFadeTime )
	{
		
		animation.CrossFade( aAnimationName, aCrossFadeTime );
		// The speed is set after CrossFade because the indexer throws if no clip with this name
		// has been added.
		animation[ aAnimationName ].speed = mAnimationSpeed;
	}
	
	protected override void OnTurnLeftFacing()
	{
		// The wrist bend differs per facing because the body is turned 180 degrees between the
		// two.
		mCurrentWristBend = new Vector3( -52f, -270f, -66f );
		transform.rotation = Quaternion.Euler( new Vector3( 0, 270f, 0 ));
	}
	
	//**************************************************************************************************************
	protected override void OnTurnRightFacing()
	{
		mCurrentWristBend = new Vector3( -34f, -90f, -66f );
		transform.rotation = Quaternion.Euler( new Vector3( 0, 90f, 0 ));
	}
	
	
	//***************************************************************************************
	
	public virtual void ChangeAnimationMode( string aNewMode )
	{
		if( mAnimationMode != aNewMode )
		{
			mAnimationMode = aNewMode;
		}
	}

	//***************************************************************************************
	public virtual bool HasStamina( XArmAttackState aAttackState )
	{
		// Stamina gating always passes here, so moves run even at 0 stamina; subclasses may
		// override this.
		return true;
	}

	public virtual void SolveIKForWrestlingArm()
	{
		mIkSolver.Solve( mArmIkChain, armIkTarget.position );
		
	}
	
	protected virtual void PlayMoveSound( int aId )
	{
		XArmGameplaySoundManager.SOUND_ATTACKWITHRANDOMCHANCE( aId );	
	}
}
