/*
 * Runs one grappling hold between an offense and a defense puppet as a small state machine. It
 * plays transition-in animations, then a loop in which a pin value moves between 0 and mTotalPin,
 * then transition-out animations. The static tables hold each hold's animation names and camera
 * offset. SetHold must pick a table before Enter, because GetAnimationName and cameraPosition read
 * it. During the loop, controller cycle events push the pin up or down. The hold ends in
 * CompleteHold (TKO, onChokedOut) or ReleaseHold (damage, transition out, onHoldFailed), and
 * ReleaseHold also runs when the loop step counter runs out.
 */
using System;
using System.Collections;

using UnityEngine;

/** This is the base class for holds such as neckcrank, armbar and fistchoke.
 * 
 * - Hold animations
 * - Camera handling
 * - Pin mechanic
 * - Ending conditions for hold success or failure
 * 
 */
public class GameplaySubstate_StandardHold : GameplaySubstate
{
    /// <summary>
    /// Raised by CompleteHold after the defense puppet's health is set to 0.
    /// </summary>
    public event VoidDelegate onChokedOut;
    /// <summary>
    /// Raised by ReleaseHold after the transition-out animations have been started.
    /// </summary>
    public event VoidDelegate onHoldFailed;

    public XArmPuppet offensePuppet
    {
        get
        {
            return mOffensePuppet;
        }

        set
        {
            mOffensePuppet = value;
        }
    }

    public XArmPuppet defensePuppet
    {
        get
        {
            return mDefensePuppet;
        }

        set
        {
            mDefensePuppet = value;
        }
    }

    public override Vector3 cameraPosition
    {
        get
        {
            // Requires SetHold to have matched a table with this key. The x offset is multiplied
            // by the offense puppet's direction, so a direction of -1 turns armBar's x of 3 into
            // -3.
            Vector3 lPosition = (Vector3)mCurrentHoldHashtable[CAMERA_OFFSET];

            lPosition.x *= mOffensePuppet.direction;

            return lPosition;
        }
    }

    public override Transform cameraTargetPosition
    {
        get
        {
            return mOffensePuppet.wrist;
        }
    }

    /// <summary>
    /// Keys into each per-hold table built in the static constructor.
    /// </summary>
    protected const string OFFENSIVE_TRANSITION_IN = "oTranIn";
    protected const string DEFENSIVE_TRANSITION_IN = "dTranIn";
    protected const string OFFENSIVE_LOOP = "oLoop";
    protected const string DEFENSIVE_LOOP = "dLoop";
    protected const string OFFENSIVE_TRANSITION_OUT = "oTranOut";
    protected const string DEFENSIVE_TRANSITION_OUT = "dTranOut";
    protected const string HOLD_NAME = "holdName";
    protected const string CAMERA_OFFSET = "offset";

    /// <summary>
    /// Values of mState; Execute switches on them to decide what is updated each step.
    /// </summary>
    protected const int STATE_TRANSITIONIN = 0;
    protected const int STATE_TRANSITIONOUT = 1;
    protected const int STATE_LOOP = 2;
    protected const int STATE_NULL = 3;

    /// <summary>
    /// Built once in the static constructor and shared by every instance; Constructor copies the
    /// references into mHoldsHashtables.
    /// </summary>
    protected static Hashtable mFistChokeAnimationStates;

    protected static Hashtable mArmBarAnimationStates;

    protected static Hashtable mNeckCrankAnimationStates;

    protected static Hashtable mTricepsTrapAnimationStates;

    /// <summary>
    /// The list that SetHold searches by HOLD_NAME.
    /// </summary>
    protected ArrayList mHoldsHashtables;

    protected int mState;

    /// <summary>
    /// Step limit for the loop: OnMakeItHappen releases the hold on the 241st loop step. The step
    /// count also scales the damage in ReleaseHold.
    /// </summary>
    protected int mAintMadeItHappen = 240;
    protected int mMakeItHappenCounter;

    /// <summary>
    /// mCurrentPin starts at 5 out of a total of 10 in OnLoopHold. Offense cycles raise it and
    /// defense cycles lower it.
    /// </summary>
    protected float mCurrentPin;
    protected float mTotalPin;

    /// <summary>
    /// Set from puppet stats in Enter and added to the per-cycle pin step.
    /// </summary>
    protected float mOffenseAdvantage;
    protected float mDefenseAdvantage;

    protected XArmHoldState mOffensePinState;
    protected XArmHoldState mDefensePinState;

    protected XArmPinControls mControls;

    protected XArmPuppet mOffensePuppet;
    protected XArmPuppet mDefensePuppet;

    protected XArmFrame_AttackHold mHold;

    /// <summary>
    /// Both flags must be set before BothTransitionedOut moves to STATE_NULL.
    /// </summary>
    protected bool mDefensiveTransitionedOut;
    protected bool mOffensiveTransitionedOut;

    /// <summary>
    /// Counts loop steps between camera zoom-ins.
    /// </summary>
    protected int mZoomCounter;

    protected Hashtable mCurrentHoldHashtable;

    /// <summary>
    /// Builds one table per hold with the same eight keys; SetHold matches on the HOLD_NAME value.
    /// </summary>
    static GameplaySubstate_StandardHold()
    {
        Hashtable lHoldHashtable = new Hashtable();
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_IN, "fistChokeOffensiveTransitionIn");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_IN, "fistChokeDefensiveTransitionIn");
        lHoldHashtable.Add(OFFENSIVE_LOOP, "fistChokeOffensiveLoop");
        lHoldHashtable.Add(DEFENSIVE_LOOP, "fistChokeDefensiveLoop");
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_OUT, "fistChokeOffensiveTransitionOut");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_OUT, "fistChokeDefensiveTransitionOut");
        lHoldHashtable.Add(HOLD_NAME, "fistChoke");
        lHoldHashtable.Add(CAMERA_OFFSET, new Vector3(1, 2.0f, -2.2f));
        mFistChokeAnimationStates = lHoldHashtable;

        lHoldHashtable = new Hashtable();
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_IN, "armBarChokeInOffense");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_IN, "armBarChokeInDefense");
        lHoldHashtable.Add(OFFENSIVE_LOOP, "armBarChokeOffenseLoop");
        lHoldHashtable.Add(DEFENSIVE_LOOP, "armBarChokeDefenseLoop");
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_OUT, "armBarChokeOutOffense");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_OUT, "armBarChokeOutDefense");
        lHoldHashtable.Add(HOLD_NAME, "armBar");
        lHoldHashtable.Add(CAMERA_OFFSET, new Vector3(3, 1.0f, -1.2f));
        mArmBarAnimationStates = lHoldHashtable;

        lHoldHashtable = new Hashtable();
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_IN, "neckCrankChokeInOffense");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_IN, "neckCrankChokeInDefense");
        lHoldHashtable.Add(OFFENSIVE_LOOP, "neckCrankChokeOffenseLoop");
        lHoldHashtable.Add(DEFENSIVE_LOOP, "neckCrankChokeDefenseLoop");
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_OUT, "neckCrankChokeOutOffense");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_OUT, "neckCrankChokeOutDefense");
        lHoldHashtable.Add(HOLD_NAME, "neckCrank");
        lHoldHashtable.Add(CAMERA_OFFSET, new Vector3(1.5f, 0.5f, -2.2f));
        mNeckCrankAnimationStates = lHoldHashtable;

        lHoldHashtable = new Hashtable();
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_IN, "tricepsTrapChokeInOffense");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_IN, "tricepsTrapChokeInDefense");
        lHoldHashtable.Add(OFFENSIVE_LOOP, "tricepsTrapChokeOffenseLoop");
        lHoldHashtable.Add(DEFENSIVE_LOOP, "tricepsTrapChokeDefenseLoop");
        lHoldHashtable.Add(OFFENSIVE_TRANSITION_OUT, "tricepsTrapChokeOutOffense");
        lHoldHashtable.Add(DEFENSIVE_TRANSITION_OUT, "tricepsTrapChokeOutDefense");
        lHoldHashtable.Add(HOLD_NAME, "tricepsTrap");
        lHoldHashtable.Add(CAMERA_OFFSET, new Vector3(1, 1.0f, -2.2f));
        mTricepsTrapAnimationStates = lHoldHashtable;
    }

    public GameplaySubstate_StandardHold()
        : base()
    {

    }

    public override void Constructor(Hashtable aObject)
    {
        base.Constructor(aObject);

        // mWristTarget is read only after base.Constructor has run.
        mCameraTargetPosition = mWristTarget.transform;

        mCameraHandHeld = true;

        mZoom = 65;
        
        //setup holds hash list
        mHoldsHashtables = new ArrayList();
        // The order only matters if two tables share a HOLD_NAME, since SetHold keeps the last
        // match.
        mHoldsHashtables.Add(mFistChokeAnimationStates);
        mHoldsHashtables.Add(mArmBarAnimationStates);
        mHoldsHashtables.Add(mNeckCrankAnimationStates);
        mHoldsHashtables.Add(mTricepsTrapAnimationStates);
    }

    //finds current animation state name
    protected string GetAnimationName(string aAnimationType)
    {
        // Returns null when the key is absent.
        return (string)mCurrentHoldHashtable[aAnimationType];
    }

    //sets up correct hold hash
    public void SetHold(XArmFrame_AttackHold aHold)
    {
        mHold = aHold;

        // The loop has no break, so the last matching table wins. If nothing matches,
        // mCurrentHoldHashtable keeps its previous value.
        for (int i = 0; i < mHoldsHashtables.Count; i++)
        {
            Hashtable lHoldsHashtable = (Hashtable)mHoldsHashtables[i];
            if ((string)lHoldsHashtable[HOLD_NAME] == aHold.holdName)
            {
                mCurrentHoldHashtable = lHoldsHashtable;
            }

        }
    }

    private void ChangeState(int aState)
    {
        mState = aState;
    }

    public override void Enter()
    {
        base.Enter();
        // Counters and flags are reset here so a reused instance starts each hold fresh.
        mZoomCounter = 0;

        mMakeItHappenCounter = 0;
        mDefensiveTransitionedOut = false;
        mOffensiveTransitionedOut = false;

        //calculate advantages based on stats
        mOffenseAdvantage = ((mOffensePuppet.mental / 2) + mOffensePuppet.strength + mOffensePuppet.health + mOffensePuppet.stamina + (mOffensePuppet.fighterInformation.level * 10)) / 1000;
        mDefenseAdvantage = ((mDefensePuppet.mental / 2) + mDefensePuppet.strength + mDefensePuppet.health + mDefensePuppet.stamina + (mDefensePuppet.fighterInformation.level * 10)) / 1000;

        mHud.Hidden(true);

        CameraState_FollowTarget lCamera = mGameCamera.TargetCamera(cameraTargetPosition, cameraPosition);
        lCamera.positionSpeed = 0.2f;
        lCamera.rotationSpeed = 0.2f;
        lCamera.handheldAmount = new Vector3(0.3f, 0.02f, 0.1f);
        lCamera.handheldSpeed = new Vector3(0.02f, 0.1f, -0.05f);
        // With mZoom at 65 from Constructor, the camera starts at 55; the loop branch of Execute
        // then narrows it further.
        lCamera.zoom = mZoom - 10.0f;

        OnTransitionIn();
    }

    //
    //Animation actions to simplify reading
    //

    private void OnTransitionIn()
    {
        ChangeState(STATE_TRANSITIONIN);
        mOffensePuppet.paused = false;
        mDefensePuppet.paused = false;
        mOffensePuppet.animationSpeed = 1;
        mDefensePuppet.animationSpeed = 1;

        // Each animation command is preceded by resetState, here and in OnLoopHold and
        // OnTransitionOut.
        mOffensePuppet.Command("resetState");
        mDefensePuppet.Command("resetState");

        mOffensePuppet.Command(GetAnimationName(OFFENSIVE_TRANSITION_IN));
        mDefensePuppet.Command(GetAnimationName(DEFENSIVE_TRANSITION_IN));

        // Only the offense puppet's completion is awaited. The loop starts when its transition-in
        // ends, whatever the defense puppet is doing.
        mOffensePuppet.onStateComplete += OnTransitionInComplete;
    }


    private void OnTransitionInComplete(Puppet aPuppet)
    {
        // Unsubscribing first keeps this from firing again on later state completions.
        mOffensePuppet.onStateComplete -= OnTransitionInComplete;
        OnLoopHold();
    }

    private void OnLoopHold()
    {
        Debug.Log("OnLoopHold");
        mOffensePuppet.Command("resetState");
        mDefensePuppet.Command("resetState");

        mOffensePuppet.Command(GetAnimationName(OFFENSIVE_LOOP));
        mDefensePuppet.Command(GetAnimationName(DEFENSIVE_LOOP));

        // Assumes the loop commands leave XArmHoldState instances as current. Execute writes
        // frameOffset on both every loop step.
        mOffensePinState = (XArmHoldState)mOffensePuppet.currentState;
        mDefensePinState = (XArmHoldState)mDefensePuppet.currentState;

        // With a total of 10 and a start of 5 below, the pin begins at the midpoint, so the grit
        // alpha starts near 0.5.
        mTotalPin = 10;

        mControls = ScriptableObject.CreateInstance<XArmPinControls>();
        // mControls is created before AddControllers because the player controller is given it.
        mControls.Constructor(new Hashtable{{"toolkit", GetToolkitByFilename("BTTN_PinL_UP.png")}});
        mControls.position = new Vector3(Screen.width / 2, -Screen.height / 2, 0);

        AddControllers();

        mCurrentPin = 5;

        // Cycle events are only subscribed when this 10-step timer exits. Before that the pin
        // stays at 5, while the loop still counts toward mAintMadeItHappen.
        TimerAction lTimer = TimerAction.GETTIMER(10, mActionsController);
        lTimer.onExit += StartListening;
        ChangeState(STATE_LOOP);
    }

    /// <summary>
    /// The left controller is always the player and the right is the AI. StartListening and
    /// StopListening decide which side drives offense by comparing mLeftPuppet with mOffensePuppet.
    /// </summary>
    protected virtual void AddControllers()
    {
        mLeftPuppetController = ScriptableObject.CreateInstance<XArmPlayer_PinController>();
        mLeftPuppetController.Constructor(new Hashtable { { "controls", mControls }, { "puppet", mLeftPuppet }, { "opponent", mRightPuppet } });
        
        mRightPuppetController = ScriptableObject.CreateInstance<XArmAI_PinController>();
        mRightPuppetController.Constructor(new Hashtable { { "puppet", mRightPuppet }, { "opponent", mLeftPuppet } });
    }

    private void OnTransitionOut()
    {
        Debug.Log("OnTransitionOut");
        // Unsubscribing first stops further cycles from calling CompleteHold or ReleaseHold during
        // the transition out.
        StopListening();

        ChangeState(STATE_TRANSITIONOUT);
        mOffensePuppet.Command("resetState");
        mDefensePuppet.Command("resetState");

        mOffensePuppet.Command(GetAnimationName(OFFENSIVE_TRANSITION_OUT));
        mDefensePuppet.Command(GetAnimationName(DEFENSIVE_TRANSITION_OUT));

        // Each side completes separately; BothTransitionedOut waits for whichever finishes last.
        mOffensePuppet.onStateComplete += OnOffenseTransitionOutComplete;
        mDefensePuppet.onStateComplete += OnDefenseTransitionOutComplete;
    }

    private void OnOffenseTransitionOutComplete(Puppet p)
    {
        mOffensePuppet.onStateComplete -= OnOffenseTransitionOutComplete;
        mOffensePuppet.Command("blank");
        mOffensiveTransitionedOut = true;
        BothTransitionedOut();
    }

    private void OnDefenseTransitionOutComplete(Puppet p)
    {
        mDefensePuppet.onStateComplete -= OnDefenseTransitionOutComplete;
        mDefensePuppet.Command("blank");
        mDefensiveTransitionedOut = true;
        BothTransitionedOut();
    }

    private void BothTransitionedOut()
    {
        if (mDefensiveTransitionedOut && mOffensiveTransitionedOut)
        {
            // Once in STATE_NULL, Execute updates only the camera.
            ChangeState(STATE_NULL);
        }
    }

    //
    // Pin controller
    //

    private void StopListening()
    {
        // The casts rely on AddControllers having created these exact types; an override that
        // creates other types must keep them.
        if (mLeftPuppet == mOffensePuppet)
        {
            ((XArmPlayer_PinController)mLeftPuppetController).onCycle -= OnOffenseCycle;
            ((XArmAI_PinController)mRightPuppetController).onCycle -= OnDefenseCycle;
        }
        else
        {
            ((XArmPlayer_PinController)mLeftPuppetController).onCycle -= OnDefenseCycle;
            ((XArmAI_PinController)mRightPuppetController).onCycle -= OnOffenseCycle;
        }

        // Unity's bool test on the object is false for null or a destroyed object, so this also
        // covers the case where StopListening already ran.
        if (mControls)
        {
            mControls.DestroyObject();
        }
        mControls = null;
    }

    private void StartListening(IUpdateable u)
    {
        if (mLeftPuppet == mOffensePuppet)
        {
            ((XArmPlayer_PinController)mLeftPuppetController).onCycle += OnOffenseCycle;
            ((XArmAI_PinController)mRightPuppetController).onCycle += OnDefenseCycle;
        }
        else
        {
            ((XArmPlayer_PinController)mLeftPuppetController).onCycle += OnDefenseCycle;
            ((XArmAI_PinController)mRightPuppetController).onCycle += OnOffenseCycle;
        }
    }

    private void OnOffenseCycle()
    {
        // Example: at a pin of 5 with an advantage of 0.13, the step is 0.1 + 0.1 = 0.2, giving
        // 5.2 and a grit alpha of 0.52. The hold completes on the first cycle where the pin plus
        // 0.1 reaches 10.
        if (mCurrentPin + 0.1f < mTotalPin)
        {
            mCurrentPin += 0.1f + (mOffenseAdvantage / 1.3f);
            mGrit.alphaTo(0.1f, (mCurrentPin / mTotalPin), Easing.Sinusoidal.easeIn);
        }
        else
        {
            CompleteHold();
        }
    }

    private void OnDefenseCycle()
    {
        // Defense steps lack the 1.3 divisor. The hold releases on the first cycle where the pin
        // minus 0.1 is no longer above 0.
        if (mCurrentPin - 0.1f > 0)
        {
            mCurrentPin -= 0.1f + mDefenseAdvantage;
            mGrit.alphaTo(0.1f, (mCurrentPin / mTotalPin), Easing.Sinusoidal.easeIn);
        }
        else
        {
            ReleaseHold();
        }
    }

    //
    //Cleanup
    //

    public override void Exit()
    {
        base.Exit();

        // mControls is only non-null while listening, so this avoids a second StopListening after
        // CompleteHold or ReleaseHold.
        if (mControls)
        {
            StopListening();
        }

        // Removing a handler that is not subscribed does nothing, so every possible completion
        // handler is removed whatever stage the hold reached.
        mOffensePuppet.onStateComplete -= OnTransitionInComplete;
        mOffensePuppet.onStateComplete -= OnOffenseTransitionOutComplete;
        mDefensePuppet.onStateComplete -= OnDefenseTransitionOutComplete;

        mOffensePuppet.onStateComplete -= OnOffenseTransitionOutComplete;
        mDefensePuppet.onStateComplete -= OnDefenseTransitionOutComplete;

        // Clears the pending 10-step timer, so StartListening cannot fire after exit.
        mActionsController.RemoveAllActions();

        mLeftPuppetController.DestroyObject();
        mRightPuppetController.DestroyObject();
    }

    //
    //  Update logic
    //

    public override void Execute(int aStep)
    {
        // The camera is updated in every state, including STATE_NULL.
        mGameCamera.Execute(aStep);

        switch (mState)
        {
            case STATE_TRANSITIONIN:

                mOffensePuppet.Execute(aStep);
                mDefensePuppet.Execute(aStep);

                break;
            case STATE_LOOP:

                mZoomCounter++;
                // Fires on every 21st loop step. Starting from 55, the zoom goes 53, 51, and on to
                // 41 and then 39, where the check stops it.
                if (mZoomCounter > 20)
                {
                    mZoomCounter = 0;
                    CameraState_FollowTarget lCameraState = (CameraState_FollowTarget)mGameCamera.currentState;
                    if (lCameraState.zoom > 40)
                    {
                        lCameraState.zoom = lCameraState.zoom - 2;
                    }
                }

                mLeftPuppetController.Execute(aStep);
                mRightPuppetController.Execute(aStep);
                mLeftPuppet.Execute(aStep);
                mRightPuppet.Execute(aStep);
                float lDifference = 0;
                // Both puppets' loop animation frame follows the current pin value, so the pin
                // position is shown as pose.
                mOffensePinState.frameOffset = mCurrentPin + lDifference;
                mDefensePinState.frameOffset = mCurrentPin + lDifference;

                if (mControls)
                {
                    // Gives the on-screen control the pin as a fraction of the total, e.g. 5 of 10
                    // is 0.5.
                    mControls.setPercentage = mCurrentPin / mTotalPin;
                }

                OnMakeItHappen();

                break;

            case STATE_TRANSITIONOUT:

                mOffensePuppet.Execute(aStep);
                mDefensePuppet.Execute(aStep);

                mWristTarget.Execute(aStep);
                // During transition out, the wrist target is also updated and repositioned, which
                // the camera follows.
                PositionWristTarget();

                break;

            case STATE_NULL:

                break;

        }
    }

    /// <summary>
    /// Virtual so derived holds can change or drop the time limit.
    /// </summary>
    protected virtual void OnMakeItHappen()
    {
        mMakeItHappenCounter++;
        if (mMakeItHappenCounter > mAintMadeItHappen)
        {
            Debug.Log("Too long homie, Toooooo long");
            ReleaseHold();
        }
    }

    protected virtual void ReleaseHold()
    {
        // Example: after 120 loop steps on a fistChoke, the defense stamina becomes 50 − 30 = 20
        // and health drops by 7 + 5.45 + the offense level. The 4f and 22f keep the division in
        // floating point. A name not listed changes no stats, but the pin fail and transition
        // still happen.
        switch ((string)mCurrentHoldHashtable[HOLD_NAME])
        {
            case "fistChoke":
                mOffensePuppet.stamina = 20;
                mDefensePuppet.stamina = 50 - (mMakeItHappenCounter / 4f);
                mDefensePuppet.health -= 7 + (mMakeItHappenCounter / 22f) + mOffensePuppet.fighterInformation.level;

                break;
            case "armBar":
                mOffensePuppet.stamina = 0;
                mDefensePuppet.stamina = 50 - (mMakeItHappenCounter / 4f);
                mDefensePuppet.health -= 14 + (mMakeItHappenCounter / 22f) + mOffensePuppet.fighterInformation.level;

                break;
            case "tricepsTrap":
                mOffensePuppet.stamina = 20;
                mDefensePuppet.stamina = 60 - (mMakeItHappenCounter / 4f);
                mDefensePuppet.health -= 3 + (mMakeItHappenCounter / 22f) + mOffensePuppet.fighterInformation.level;

                break;
            case "neckCrank":
                mOffensePuppet.stamina = 20;
                mDefensePuppet.stamina = 60 - (mMakeItHappenCounter / 4f);
                mDefensePuppet.health -= 3;

                break;
        }
        // The failed pin is recorded against the offense fighter before the animations change.
        mRound.AddPinFail(mOffensePuppet.fighterInformation);
        OnTransitionOut();

        if (onHoldFailed != null)
        {
            onHoldFailed();
        }

        PlayReversalSound();
    }

    protected virtual void PlayReversalSound()
    {
        // Range with ints returns 0 to 99, so 59 of the 100 values play a reversal sound.
        if (UnityEngine.Random.Range(0, 100) > 40)
        {
            XArmGameplaySoundManager.SOUND_PLAYRANDOMREVERSALSOUND();
        }
    }

    /// <summary>
    /// Unlike ReleaseHold, this does not start the transition out or change mState.
    /// </summary>
    protected virtual void CompleteHold()
    {
        mRound.AddTko(mOffensePuppet.fighterInformation);
        mDefensePuppet.health = 0;
        PlayCompleteHold();
        StopListening();

        if (onChokedOut != null)
        {
            onChokedOut();
        }
    }

    protected virtual void PlayCompleteHold()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMTKOSOUND();
    }

    /// <summary>
    /// Each object is tested before destruction, since this may run after Exit already destroyed
    /// the controllers or before they were created.
    /// </summary>
    public override void DestroyObject()
    {
        base.DestroyObject();

        if (mLeftPuppetController)
        {
            mLeftPuppetController.DestroyObject();
        }
        
        if (mRightPuppetController)
        {
            mRightPuppetController.DestroyObject();
        }

        if (mControls)
        {
            mControls.DestroyObject();
        }
        mLeftPuppetController = null;
        mRightPuppetController = null;
        mControls = null;
    }

    public delegate void VoidDelegate();
}
