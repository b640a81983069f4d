/*
 * Runs one match between two fighters. It spawns both puppets and then walks through a chain of
 * state objects that are linked by events. The chain goes stage intro, an optional first-time
 * moves screen, fighters, round message, the fight, then a knockout or the round decision, the
 * round-end message and results. After that it loops to the next round or leaves for a results
 * world. Each step builds its state from a factory, passes the shared objects in a Hashtable whose
 * keys match the states' Constructor, hands it to mStateController and subscribes to its
 * completion event. Each handler unsubscribes before it moves on. Pausing stops time through
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class XArmGameplayWorld:XArmGuiWorld{

	public XArmWristTarget wristTarget;
	public string cameraStageAnimationName = "ShowStage";
	public XArmCamera mainCamera;

	public GameObject blockedHitPrefab;
	public GameObject connectedHitPrefab;
	public GameObject strongConnectedHitPrefab;
	public GameObject strongBlockedHitPrefab;
    public Rigidbody table;
	
	protected XArmPuppet mLeftPuppet;
	protected XArmPuppet mRightPuppet;
	protected XArmGameHud mHud;
	protected XArmMatchInfo mMatchInfo;
	protected XArmRound mCurrentRound;
		
	/// <summary>
	/// The two starting positions mirror each other in x, so the puppets spawn on opposite sides of
	/// the origin.
	/// </summary>
	protected Vector3 mLeftStartingPosition = new Vector3(0.04079277f,-1.9f,0.0f);
	protected Vector3 mRightStartingPosition = new Vector3(-0.04079277f,-1.9f,0.0f);
	
	protected UISprite mBlack;
	
	
	protected GameplayWorldGameplayState mGameplayState;
	protected GameplayWorldShowRoundMessageState mShowRoundMessageState;
	protected GameplayWorldShowFightersState mShowFightersState;
	protected GameplayWorldShowStageState mShowStageState;
	protected GameplayWorldShowRoundEndMessageState mShowRoundEndMessageState;
	protected GameplayWorldRoundDecisionState mRoundDecisionState;
	protected GameplayWorldShowResultsMessageState mResultsMessageState;
	protected GameplayWorldTKOState mTKOState;
	
	protected UISprite mGritSprite;
	protected UIButton mPausedSprite;
	protected UIButton mCoreMovesSprite;
	
	protected int mCurrentRoundNumber;
	
	protected float mLeftTotalPoints;
	protected float mRightTotalPoints;
	
	protected XArmPlayersFighter mLeftPlayersFighter;
	protected XArmPlayersFighter mRightPlayersFighter;

    protected override void OnStart()
    {
        base.OnStart();
        OnGatherPlayersFighters();
		//Flurry Instrumentation
        Globals.FLURRY_LOGFLURRYCALL("Screen - Gameplay");
		
		//Flurry Instrumentation
		Globals.FLURRY_LOGFLURRYCALL("Gameplay - Begin");
		
		// The prefab for each side is chosen by its fighter's basemodel, as gathered by
		// OnGatherPlayersFighters, which must run before this.
		GameObject tempLeftPuppet = (GameObject)Instantiate(XArmPlayersFighter.GETBASEFIGHTER(mLeftPlayersFighter.basemodel),mLeftStartingPosition,Quaternion.identity);
		GameObject tempRightPuppet = (GameObject)Instantiate(XArmPlayersFighter.GETBASEFIGHTER(mRightPlayersFighter.basemodel),mRightStartingPosition,Quaternion.identity);
		
		mLeftPuppet = tempLeftPuppet.GetComponent<XArmPuppet>();
		mRightPuppet = tempRightPuppet.GetComponent<XArmPuppet>();
		
		// Both arms take their IK targets from the single wrist target, so moving that target
		// moves both arms together.
		mLeftPuppet.armIkTarget = wristTarget.leftArmTransform;
		mRightPuppet.armIkTarget = wristTarget.rightArmTransform;
		
		mLeftPuppet.fighterInformation = Globals.XARM_PLAYERSFIGHTER;
		mRightPuppet.fighterInformation = Globals.XARM_OPPONENTFIGHTER;
		
		mRightPuppet.ChangeDirection(1);
		mLeftPuppet.ChangeDirection(-1);
		
		// The grit sprite covers the whole screen and is later handed to the fight state under the
		// key "grit".
		mGritSprite = GetToolkitByFilename("gridPlate.png").addSprite("gridPlate.png",0,50);
		mGritSprite.alphaFromTo(0.1f,0.0f,0.0f,Easing.Sinusoidal.easeIn);
		mGritSprite.setSize(Screen.width,Screen.height);
		mGritSprite.position = new Vector3(0.0f,0.0f,10.0f);
		
		mLeftPuppet.Build();
		mRightPuppet.Build();
		
		mLeftPuppet.ResetCurrentStats();
		mRightPuppet.ResetCurrentStats();
		
		// Round numbers count from zero; mCurrentRound is built for round 0 before any state needs
		// it.
		mCurrentRoundNumber = 0;
		
		mMatchInfo = Globals.XARM_MATCHINFO;
		mCurrentRound = mMatchInfo.CreateNewRound(mCurrentRoundNumber);
		
		XArmMusic.CHANGETRACK(XArmMusic.TRACK_THEME5);
		
		mPausedSprite = UIButton.create(GetToolkitByFilename("Paused.png"),"Paused.png","Paused.png",0,-5);
		mPausedSprite.centerize();
		mPausedSprite.position = new Vector3(Screen.width/2,-Screen.height/2,-5);
		mPausedSprite.onTouchUpInside += OnUnPausedPressed;
		
		// The width check runs second and keeps the smaller of the two scales, so an image too tall
		// and too wide fits both. A 2048 x 1024 sprite on a 1024 x 768 screen gets 0.75 from height
		// and then 0.5 from width.
		if(mPausedSprite.height > Screen.height){
			//SCALE DOWN
			float scale = Screen.height/mPausedSprite.height;
			mPausedSprite.localScale = new Vector3(scale,scale,1.0f);
		}
		if(mPausedSprite.width > Screen.width){
			//SCALE DOWN
			float scale = Mathf.Min(Screen.width/mPausedSprite.width, mPausedSprite.localScale.x);
			mPausedSprite.localScale = new Vector3(scale,scale,1.0f);
		}
		
		// The pause overlay stays hidden until OnPausedPressed shows it.
		mPausedSprite.hidden = true;
		
		OnStartGameplayState();
    }

    protected override void OnAndroidBackButton()
    {
        // The back button jumps straight to the results world and skips the round and match-end
        // flow.
        Globals.LOADLEVEL("XArmResultsWorld");
    }

    protected virtual void OnGatherPlayersFighters()
    {
        mLeftPlayersFighter = Globals.XARM_PLAYERSFIGHTER;
        mRightPlayersFighter = Globals.XARM_OPPONENTFIGHTER;
    }
	
	protected virtual void OnStartGameplayState()
	{
		OnShowStage();
	}
	
	protected virtual void OnShowStage()
	{
        mShowStageState = GetShowStageState();
        // The keys must match those read by the states' Constructor; any key left out, such as
        // "hud" here, becomes null in that state.
        mShowStageState.Constructor(new Hashtable() { { "leftPuppet", mLeftPuppet }, { "rightPuppet", mRightPuppet }, { "actionsController", mActionsController }, { "animationName", cameraStageAnimationName }, { "toolkits", mToolkits }, { "camera", mainCamera } });
        mStateController.ChangeState(mShowStageState);
        mShowStageState.onAnimationComplete += OnShowStageComplete;
	}
	
	protected virtual void OnShowStageComplete()
	{
        // The first-time moves screen is shown once per install. The marking call also records it
        // as shown, and it is skipped, unmarked, on the tutorial level. While it is up, the stage
        // handler stays subscribed until the button is pressed.
        if (Application.loadedLevelName != "XArmGameplayWorld_Tutorial" && !XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_GAMESTART))
        {
		mCoreMovesSprite = UIButton.create(GetToolkitByFilename("Paused.png"),"Paused.png","Paused.png",0,0);
		mCoreMovesSprite.centerize();
		mCoreMovesSprite.position = new Vector3(Screen.width/2,-Screen.height/2,0.0f);
		mCoreMovesSprite.alphaFromTo(0.4f,0.0f,1.0f,Easing.Sinusoidal.easeIn);
		mCoreMovesSprite.onTouchUpInside += OnCoreMovesShown;
		
		if(mCoreMovesSprite.height > Screen.height){
			//SCALE DOWN
			float scale = Screen.height/mCoreMovesSprite.height;
			mCoreMovesSprite.localScale = new Vector3(scale,scale,1.0f);
		}
		if(mCoreMovesSprite.width > Screen.width){
			//SCALE DOWN
			float scale = Mathf.Min(Screen.width/mCoreMovesSprite.width, mCoreMovesSprite.localScale.x);
			mCoreMovesSprite.localScale = new Vector3(scale,scale,1.0f);
		}
        }
        else
        {
            mShowStageState.onAnimationComplete -= OnShowStageComplete;
            OnShowFighters();
        }
	}
	
	/// <summary>
	/// This only fades the button out. The button itself is destroyed in OnShowFightersCompleted,
	/// which checks mCoreMovesSprite.
	/// </summary>
	protected virtual void OnCoreMovesShown(UIButton aButton)
	{
		mCoreMovesSprite.onTouchUpInside -= OnCoreMovesShown;
		mCoreMovesSprite.alphaFromTo(0.4f,1.0f,0.0f,Easing.Sinusoidal.easeIn);
		OnShowFighters();
	}
	
	protected virtual void OnShowFighters()
	{
        mShowFightersState = GetShowFightersState();
        mShowFightersState.Constructor(new Hashtable() { { "leftPuppet", mLeftPuppet }, { "rightPuppet", mRightPuppet }, { "actionsController", mActionsController }, {"camera",mainCamera}});
        
        mStateController.ChangeState(mShowFightersState);
        mShowFightersState.onFightersShown += OnShowFightersCompleted;
	}
	
	protected virtual void OnShowFightersCompleted()
	{
		// This is only set when the first-time screen was shown, and cleared once destroyed.
		if(mCoreMovesSprite != null)
		{
			mCoreMovesSprite.destroy();
			mCoreMovesSprite = null;
		}
		mShowFightersState.onFightersShown -= OnShowFightersCompleted;
        // A new fighters state is made every round by OnShowFighters, so the old one is released
        // here and the field cleared.
        mShowFightersState.DestroyObject();
        Destroy(mShowFightersState);
        mShowFightersState = null;
		OnShowRoundMessage();
	}

    protected virtual void OnShowRoundMessage()
    {
        Debug.Log(mCurrentRound);
        mShowRoundMessageState = GetRoundMessageState();
        mShowRoundMessageState.Constructor(new Hashtable() { { "leftPuppet", mLeftPuppet }, { "rightPuppet", mRightPuppet }, { "actionsController", mActionsController }, { "toolkits", mToolkits }, { "currentRound", mCurrentRound }, {"camera", mainCamera} });
        // Here the handler is attached before ChangeState, while the other steps attach theirs
        // after it.
        mShowRoundMessageState.onMessagesShown += OnShowRoundMessageComplete;
        mStateController.ChangeState(mShowRoundMessageState);
    }
	
	protected virtual void OnShowRoundMessageComplete()
	{
		mShowRoundMessageState.onMessagesShown -= OnShowRoundMessageComplete;
		OnStartFight();
	}
	
	protected virtual void OnStartFight()
	{
		BuildHud();
		mHud.Hidden(false);
        mGameplayState = GetGameplayState();
            // The base Constructor casts "stackController" to StackController, so this world must
            // be one or that cast throws.
            mGameplayState.Constructor(new Hashtable() { 
                { "hud", mHud }, 
                { "actionsController", mActionsController }, 
                { "connectedHitPrefab", connectedHitPrefab }, 
                { "blockedHitPrefab", blockedHitPrefab }, 
                { "strongConnectedHitPrefab", strongConnectedHitPrefab }, 
                { "strongBlockedHitPrefab", strongBlockedHitPrefab }, 
                { "leftPuppet",mLeftPuppet}, 
                { "rightPuppet",mRightPuppet}, 
                { "wristTarget", wristTarget }, 
                { "toolkits", mToolkits }, 
                { "grit", mGritSprite }, 
                { "currentRound", mCurrentRound },
                { "stackController",this},
                {"camera",mainCamera}});
        
        mStateController.ChangeState(mGameplayState);
        // A knockout and a timeout both end the fight through one handler, which tells them apart
        // by the reason string.
        mGameplayState.onTko += OnGameplayStateOver;
	    mGameplayState.onTimeUp += OnGameplayStateOver;
	}
	
	protected virtual void OnGameplayStateOver(string aReason)
	{
		// Both events are detached first, so a later event from this finished state no longer
		// reaches the handler.
		mGameplayState.onTko -= OnGameplayStateOver;
	    mGameplayState.onTimeUp -= OnGameplayStateOver;
        mGameplayState.DestroyObject();
        mGameplayState = null;
		
		//Flurry Instrumentation
        
        mCurrentRound.decision = aReason;
        switch (aReason)
		{
			case "timeUp":
				Globals.FLURRY_LOGFLURRYCALL("Gameplay - Round - Time Up");
				OnRoundDecision();
				break;
			case "tko":
				Globals.FLURRY_LOGFLURRYCALL("Gameplay - Round - KO");
				OnTko();
				break;
			case "submit":
				Globals.FLURRY_LOGFLURRYCALL("Gameplay - Round - Submit");
				OnTko();
				break;
		}
		
	}
	
	protected virtual void OnTko()
	{
        mHud.Hidden(true);
        mTKOState = GetTkoState();
		// The TKO state is the only one given the table rigidbody.
		mTKOState.Constructor(new Hashtable() {{"actionsController",mActionsController}, {"leftPuppet",mLeftPuppet}, {"rightPuppet",mRightPuppet},{"wristTarget",wristTarget},{"camera",mainCamera},{"table",table}});
        mStateController.ChangeState(mTKOState);
        mTKOState.onTkoComplete += OnTkoComplete;
	}
	
	protected virtual void OnTkoComplete()
	{
		// A knockout still passes through the round decision, so a winner is recorded the same way
		// as for a timeout.
		OnRoundDecision();	
	}
	
	protected virtual void OnRoundDecision()
	{
		mHud.Hidden(true);
        mRoundDecisionState = GetRoundDecisionState();
        mRoundDecisionState.Constructor(new Hashtable() { { "hud", mHud }, { "actionsController", mActionsController }, { "leftPuppet", mLeftPuppet }, { "rightPuppet", mRightPuppet }, { "wristTarget", wristTarget }, { "camera", mainCamera }, { "toolkits", mToolkits }, { "currentRound", mCurrentRound } });
		mStateController.ChangeState(mRoundDecisionState);
		// Whichever side fires, OnFighterWon detaches both handlers, so only the first result is
		// used.
		mRoundDecisionState.onLeftWin += OnLeftFighterWon;
		mRoundDecisionState.onRightWin += OnRightFighterWon;
	}
	
	protected virtual void OnLeftFighterWon()
	{
		// The winner is stored as the fighter information object that was assigned to the puppet
		// in OnStart.
		mCurrentRound.winner = mLeftPuppet.fighterInformation;
		OnFighterWon();
	}
	
	protected virtual void OnRightFighterWon()
	{
		mCurrentRound.winner = mRightPuppet.fighterInformation;
		OnFighterWon();
	}
	
	protected virtual void OnFighterWon()
	{
		mRoundDecisionState.onLeftWin -= OnLeftFighterWon;
		mRoundDecisionState.onRightWin -= OnRightFighterWon;
		OnShowRoundCompleteMessage();
	}
	
	protected virtual void OnShowRoundCompleteMessage()
	{
		mHud.Hidden(true);
        mShowRoundEndMessageState = GetRoundEndMessageState();
        mShowRoundEndMessageState.Constructor(new Hashtable() { { "hud", mHud }, { "actionsController", mActionsController }, { "leftPuppet", mLeftPuppet }, { "rightPuppet", mRightPuppet }, { "wristTarget", wristTarget }, { "camera", mainCamera }, { "toolkits", mToolkits }, { "currentRound", mCurrentRound } });
		mStateController.ChangeState(mShowRoundEndMessageState);
		mShowRoundEndMessageState.onMessagesShown += OnRoundCompleteMessageShown;
	}
	
	protected virtual void OnRoundCompleteMessageShown()
	{
		mShowRoundEndMessageState.onMessagesShown -= OnRoundCompleteMessageShown;
		OnShowResultsMessage();
	}
	
	protected virtual void OnShowResultsMessage()
	{
        mResultsMessageState = GetShowResultsMessageState();
        mResultsMessageState.Constructor(new Hashtable() { { "hud", mHud }, { "actionsController", mActionsController }, { "leftPuppet", mLeftPuppet }, { "rightPuppet", mRightPuppet }, { "wristTarget", wristTarget }, { "camera", mainCamera }, { "toolkits", mToolkits }, { "currentRound", mCurrentRound } });
		mStateController.ChangeState(mResultsMessageState);
		mResultsMessageState.onMessagesShown += OnResultsMessageShown;
	}
	
	protected virtual void OnResultsMessageShown()
	{
		mResultsMessageState.onMessagesShown -= OnResultsMessageShown;
		// A knockout or submission ends the match at once, with its own match decision.
		if(mCurrentRound.decision == "tko" || mCurrentRound.decision == "submit")
		{
			// A knockout skips every remaining round and ends the match at once with the KO or
			// submission match decision.
			mMatchInfo.decision = mCurrentRound.decision == "tko" ? XArmMatchInfo.MATCHDECISION_KO : XArmMatchInfo.MATCHDECISION_SUBMIT;
			OnThreeRoundsComplete();
            return;
		}
		// The next round is created before the check, so after the last round the index equals
		// TOTAL_ROUNDS and the match ends by decision. For example, if that were 3, rounds 0, 1
		// and 2 are fought and the index then becomes 3.
		mCurrentRoundNumber++;
		mCurrentRound = mMatchInfo.CreateNewRound(mCurrentRoundNumber);
		
		if(mCurrentRoundNumber == XArmMatchInfo.TOTAL_ROUNDS)
		{
			mMatchInfo.decision = XArmMatchInfo.MATCHDECISION_DECISION;
			Globals.XARM_MATCHINFO = mMatchInfo;
			OnThreeRoundsComplete();
            return;
		}
		
		OnLoopGameplay();
	}
	
	protected virtual void OnLoopGameplay()
	{
		// The black overlay is slightly larger than the screen and shifted, so it covers the
		// edges. It fades in, and OnLoopBlackIn runs when a 30-count timer on mActionsController
		// exits.
		mBlack = GetToolkitByFilename("BlackNDecker.jpg").addSprite("BlackNDecker.jpg",0,0);
		mBlack.setSize(Screen.width+5,Screen.height+5);
		mBlack.position -= new Vector3(2.0f,-2.0f,0.0f);
		mBlack.alphaFromTo(0.4f,0.0f,1.0f,Easing.Sinusoidal.easeIn);

		TimerAction timer = TimerAction.GETTIMER(30,mActionsController);
		timer.onExit += OnLoopBlackIn;
	}
	
	/// <summary>
	/// The next round starts behind the black, and then the overlay fades out. A second timer
	/// destroys it, so mBlack is only non-null between these two steps.
	/// </summary>
	protected virtual void OnLoopBlackIn(IUpdateable u)
	{	
		OnShowFighters();
		
		mBlack.alphaTo(0.4f,0.0f,Easing.Sinusoidal.easeIn);
		TimerAction timer = TimerAction.GETTIMER(30,mActionsController);
		timer.onExit += OnLoopBlackOut;
	}
	
	protected virtual void OnLoopBlackOut(IUpdateable u)
	{
		mBlack.destroy();
		mBlack = null;
	}
	
	protected virtual void BuildHud()
	{
		// Unity's bool test is false for a missing or destroyed object, so the HUD is built once
		// and reused in every round. timeLeft and the bars are set only at creation.
		if(!mHud)
		{
			mHud = ScriptableObject.CreateInstance<XArmGameHud>();
            mHud.Constructor(new Hashtable() { { "toolkit", GetToolkitByFilename("Icon_Health.png") } });
				mHud.timeLeft = 60;
				mHud.leftPuppetLife = mLeftPuppet.health;
				mHud.rightPuppetLife = mRightPuppet.health;
				mHud.leftPuppetStamina = mLeftPuppet.stamina;
				mHud.rightPuppetStamina = mRightPuppet.stamina;
				mHud.onPaused += OnPausedPressed;
        
		}
	}
	
	protected virtual void OnThreeRoundsComplete()
	{
		//Flurry Instrumentation
		Globals.FLURRY_LOGFLURRYCALL("Gameplay - End");

        // Offline play ends in the quick-fight results world, and every other mode ends in the
        // main results world.
        if (Globals.GAMEPLAYMODE == "offline")
        {
		    TransitionToWorld("XArmQuickFightResultsWorld");
        }
        else
        {   
            TransitionToWorld("XArmResultsWorld");
        }
	}

    protected override void ClearStage()
    {
        // Puts up the same full-screen black overlay that the round loop uses and hides the HUD.
        mBlack = GetToolkitByFilename("BlackNDecker.jpg").addSprite("BlackNDecker.jpg", 0, 0);
        mBlack.setSize(Screen.width + 5, Screen.height + 5);
        mBlack.position -= new Vector3(2.0f, -2.0f, 0.0f);
        mBlack.alphaFromTo(0.4f, 0.0f, 1.0f, Easing.Sinusoidal.easeIn);

        mHud.Hidden(true);
    }
	
	
	protected override void OnPausedExternally()
	{
		// An outside pause, such as one from XArmGuiWorld, follows the same path as the HUD pause
		// button.
		OnPausedPressed();
	}
	
	protected virtual void OnPausedPressed()
	{
		if(mPausedSprite != null)
		{
			mPausedSprite.hidden = false;
		}
		// A timeScale of 0 makes Time.deltaTime 0, so time-scaled motion such as the wrist-target
		// lerp stops. Unpausing always restores 1.0 and does not keep an earlier value.
		Time.timeScale = 0.0f;
	}
	
	protected virtual void OnUnPausedPressed(UIButton aButton)
	{
		if(mPausedSprite != null)
		{
			mPausedSprite.hidden = true;
		}
		Time.timeScale = 1.0f;
	}
	
	#region Screen State Creation Methods

	/// <summary>
	/// Each factory makes a new state on every call and is virtual, so a subclass can supply a
	/// derived state type without changing the flow.
	/// </summary>
	protected virtual GameplayWorldGameplayState GetGameplayState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldGameplayState>();
    }

    protected virtual GameplayWorldRoundDecisionState GetRoundDecisionState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldRoundDecisionState>();
    }

    protected virtual GameplayWorldShowFightersState GetShowFightersState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldShowFightersState>();
    }

    protected virtual GameplayWorldShowResultsMessageState GetShowResultsMessageState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldShowResultsMessageState>();
    }

    protected virtual GameplayWorldShowRoundEndMessageState GetRoundEndMessageState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldShowRoundEndMessageState>();
    }

    protected virtual GameplayWorldShowRoundMessageState GetRoundMessageState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldShowRoundMessageState>();
    }

    protected virtual GameplayWorldShowStageState GetShowStageState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldShowStageState>();
    }

    protected virtual GameplayWorldTKOState GetTkoState()
    {
        return ScriptableObject.CreateInstance<GameplayWorldTKOState>();
    }

	#endregion Screen State Creation Methods
}
