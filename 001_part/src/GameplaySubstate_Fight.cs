/*
 * Runs the fighting phase of a match between a left puppet driven by on-screen button controls and
 * a right puppet whose controller is picked from its fighter base model. Enter resets both
 * puppets, builds and enters the controllers, sets puppet speed, camera and HUD, and joins the
 * stack controller's loop. Exit leaves that loop, clears pending actions and destroys the controls
 * and controllers. Each Execute step advances controllers, puppets, HUD and camera, then
 * CompareCharacters matches the two puppets' state types and routes to a comparison that may call
 * OnConnectedHit or OnBlockedHit. Those methods apply damage and combos, spawn effects, slow time
 * or animation, start timers whose callbacks restore speed, and raise onTko, onPinAttempt and
 * onHoldAttempt for listeners.
 */
using UnityEngine;
using System.Collections;

public class GameplaySubstate_Fight : GameplaySubstate
{
    /// <summary>
    /// Raised by OnTko only when a listener is attached; the KO sound and the round's TKO tally sit
    /// behind the same check.
    /// </summary>
    public delegate void TkoDelegate(XArmFrame_Attack aAttack, XArmPuppet aAttackingPuppet, XArmPuppet aDefendingPuppet);
    public event TkoDelegate onTko;

    public delegate void PinDelegate(XArmPuppet aAttackingPuppet, XArmPuppet aDefendingPuppet);
    /// <summary>
    /// Raised from CompareCharacters when one puppet is in a pin attempt and the other is idle or
    /// blocking, with the pinning puppet passed first.
    /// </summary>
    public event PinDelegate onPinAttempt;

    public delegate void HoldDelegate(XArmPuppet aAttackingPuppet, XArmPuppet aDefendingPuppet, XArmFrame_AttackHold aHoldType);
    /// <summary>
    /// Raised for each connected hit whose attack type is a hold, after the optional vocal sound,
    /// and only when subscribed.
    /// </summary>
    public event HoldDelegate onHoldAttempt;

    public delegate void VoidDelegate();

    protected XArmButtonControls mControls;

    /// <summary>
    /// Execute steps without a fresh hit before a side's combo returns to zero. For example, a hit
    /// sets the counter to 0, and after 32 quiet steps it reaches 32 and the combo is cleared.
    /// </summary>
    protected int mComboResetTime = 32;

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so each read yields a new zoom from 30 to 49.
    /// </summary>
    public override float zoom { get { return Random.Range(30, 50); } }
    public override Vector3 cameraPosition
    {
		    get {
            // Each read gives a new offset: x is 0 to 3.98 and y is 0 to 1.98, both scaled by
            // Toolchest.POSORNEG, and z is -4 or -5 because the integer range excludes 6.
            return new Vector3(
                (Random.Range(0, 200) / 50f) * Toolchest.POSORNEG,
                (Random.Range(0, 100) / 50f) * Toolchest.POSORNEG,
                -Random.Range(4, 6) );
        }
    }
    public override Transform cameraTargetPosition{ get{ return XArmCamera.STANDARDTARGET; } }

    /// <summary>
    /// Execute steps since the camera last changed. Execute calls RandomCamera once this passes
    /// 240, and RandomCamera, StockCamera and the heavy-hit close-up all reset it to 0.
    /// </summary>
    protected int mLastCameraSwitch;

    /// <summary>
    /// Set on the first OnEnterCamera so only the first Enter builds the stock camera; the shown
    /// code never clears it.
    /// </summary>
    protected bool mStockCamera;

    /// <summary>
    /// Combo and idle counter for hits the left puppet receives, not hits it lands: OnConnectedHit
    /// raises it when the receiver is the left puppet.
    /// </summary>
    protected int mLeftCombo;
    protected int mLeftComboCount;

    /// <summary>
    /// Same as the left pair, for hits received by the right puppet.
    /// </summary>
    protected int mRightCombo;
    protected int mRightComboCount;

    public override void Constructor( Hashtable aObject )
    {
        base.Constructor( aObject );

        // Camera defaults are set after base.Constructor so they take effect over whatever the
        // base sets up.
        mCameraTargetPosition = XArmCamera.STANDARDTARGET;
        mCameraPosition = XArmCamera.STANDARDOFFSET;
        mCameraHandHeld = true;
    }

    public override void Enter()
    {
        base.Enter();
        mHud.Hidden(false);

        // Puppets are reset before controllers are built, and speed and camera are set only after
        // both exist.
        ResetPuppets();

        AddControllers();

        RestorePuppetSpeed();
        OnEnterCamera();

        UpdateHealthBars();

        // Grit is faded with a second argument of 0 here and in OnHighDamageCameraComplete, while
        // heavy hits pass 1 to bring it back.
        mGrit.alphaTo( 0.2f, 0, Easing.Sinusoidal.easeIn );
        mGrit.setSize( (float)Screen.width, (float)Screen.height );

        // Pairs with RemoveFromLoop in Exit.
        mStackController.AddToLoop( this );
    }

    protected virtual void OnEnterCamera()
    {
        // The first entry builds a fresh stock camera; later entries only retune the camera state
        // already in place.
        if ( !mStockCamera )
        {
            mStockCamera = true;
            StockCamera();
        }
        else
        {
            // The cast requires the camera's current state to be a CameraState_FollowTarget; any
            // other state type makes it throw.
            CameraState_FollowTarget follow = (CameraState_FollowTarget)mGameCamera.currentState;
            follow.rotationSpeed = 0.2f;
            follow.positionSpeed = 0.05f;
            follow.handheldAmount = new Vector3( 0.9f, 0.1f, 0.9f );
        }
    }

    protected virtual void ResetPuppets()
    {
        // Each puppet gets "resetState" followed by "blank", in that order.
        mLeftPuppet.Command("resetState");
        mRightPuppet.Command("resetState");

        mLeftPuppet.Command("blank");
        mRightPuppet.Command("blank");
    }

    protected virtual void AddControllers()
    {
        // Only the left controller receives this button set. The controls are placed at half the
        // screen width and minus half the screen height.
        mControls = ScriptableObject.CreateInstance< XArmButtonControls >();
        mControls.Constructor( new Hashtable() { { "toolkit", GetToolkitByFilename("BTTN_PinL_UP.png") } } );
        mControls.position = new Vector3( (float)Screen.width / 2f, (float)(-Screen.height) / 2f, 0 );

        mLeftPuppetController = ScriptableObject.CreateInstance< XArmPlayer_VirtualJoystickController >();
        mLeftPuppetController.Constructor( new Hashtable(){
            {"controls", mControls },
            {"puppet", mLeftPuppet },
            {"opponent", mRightPuppet } } );

        // The right controller's type comes from GETCONTROLLER using the right puppet's base
        // model, and it gets no controls entry. Each controller is given the other puppet as its
        // opponent.
        mRightPuppetController = XArmPlayersFighter.GETCONTROLLER( mRightPuppet.fighterInformation.basemodel );
        mRightPuppetController.Constructor( new Hashtable(){
            {"puppet", mRightPuppet },
            {"opponent", mLeftPuppet } } );

        // Controllers are entered only after both are constructed.
        mLeftPuppetController.Enter();
        mRightPuppetController.Enter();
    }

    public override void Exit()
    {
        base.Exit();

        // Unity's implicit bool check skips destruction when the control object is already gone.
        if (mControls)
        {
            mControls.DestroyObject();
        }

        mControls = null;

        // Clears actions queued on mActionsController, which includes timers created with
        // GETTIMER, before the controllers are torn down.
        mActionsController.RemoveAllActions();
        mStackController.RemoveFromLoop( this );
        mLeftPuppetController.Exit();
        mRightPuppetController.Exit();

        mLeftPuppetController.DestroyObject();
        mRightPuppetController.DestroyObject();

        // Nulling both lets the checks in DestroyObject skip controllers that Exit already
        // destroyed.
        mLeftPuppetController = mRightPuppetController = null;
    }

    public override void OnUpdate()
    {
        // Per-frame update forwarded to both controllers; the stepped game logic runs in Execute.
        base.OnUpdate();

        mLeftPuppetController.OnUpdate();
        mRightPuppetController.OnUpdate();
    }

    public override void Execute( int aStep )
    {   
        // Controllers run before puppets so each puppet steps on this step's input.
        // CompareCharacters runs after the puppets so hits are judged on their newly advanced
        // frames.
        mLeftPuppetController.Execute( aStep );
        mRightPuppetController.Execute( aStep );

        mLeftPuppet.Execute( aStep );
        mRightPuppet.Execute( aStep );

        mHud.Execute(aStep);
        mWristTarget.Execute(aStep);
        mGameCamera.Execute(aStep);
        PositionWristTarget();

        UpdateStaminaBars();

        CompareCharacters(mLeftPuppet, mRightPuppet);

        // Both combo counters grow every step and drop to 0 on a hit; reaching mComboResetTime
        // also clears that side's combo.
        mLastCameraSwitch++;

        //Update combo counters
        mLeftComboCount++;
        mRightComboCount++;

        if ( mLeftComboCount == mComboResetTime )
        {
            mLeftComboCount = 0;
            mLeftCombo = 0;
        }

        if ( mRightComboCount == mComboResetTime )
        {
            mRightComboCount = 0;
            mRightCombo = 0;
        }

        // For example, with no hit-driven close-up, the 241st step after a camera change picks a
        // new random camera.
        if ( mLastCameraSwitch > 240 ) RandomCamera();
    }

    protected virtual void PlayRandomHitSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMHITSOUND();
    }

    protected virtual void PlayHeavyHitSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMHEAVYHITSOUND();
    }

    protected virtual void PlayRandomComboSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMCOMBOSOUND();
    }

    /// <summary>
    /// ProcessHit always runs first. After that, only the attacking and hold frame types get
    /// further handling here.
    /// </summary>
    protected virtual void OnConnectedHit( XArmPuppet aAttackingPuppet, XArmPuppet aReceivingPuppet, XArmFrame_Attack aAttack  )
    {
        aAttack.ProcessHit( aAttackingPuppet, aReceivingPuppet );

        switch (aAttack.attackType)
        {
            case XArmFrameData.FRAMETYPE_ATTACK_ATTACKING:
                {
                    // The hit counts toward the attacker's round statistics.
                    mRound.AddAttack(aAttackingPuppet.fighterInformation);

                    // The device vibrates only when the right puppet lands the hit.
                    if ( aAttackingPuppet == mRightPuppet )
                    {
                        Handheld.Vibrate();
                    }

                    //Increase combo
                    if ( aReceivingPuppet == mLeftPuppet )
                    {
                        mLeftCombo++;
                        mLeftComboCount = 0;
                    }
                    else
                    {
                        mRightCombo++;
                        mRightComboCount = 0;
                    }

                    //Play combo
                    if ( Random.Range(0, 100) > 60 
                        && aAttackingPuppet == mLeftPuppet)
                    {
                        PlayRandomComboSound();
                    }

                    //Calculate damage verly basic, altho damage has already been applied on an individual basis ( so if you want to change damage, this is where you do it )
                    float damage = ( aAttack.damage + (aReceivingPuppet.strength / 100f) ) * ( aAttackingPuppet.stamina / 100f);

                    aReceivingPuppet.IncomingHit( aAttack );
                    aReceivingPuppet.health -= damage;

                    // Attacks with damage of 9 or more take the heavy path: strong effect, a
                    // close-up on the receiver and a long slowdown.
                    if ( aAttack.damage >= 9)
                    {
                        PlayHeavyHitSound();

                        // The strong effect uses the rotation of the normal connected-hit prefab.
                        Object.Instantiate( mStrongConnectedHitPrefab, 
                            aAttack.attackingJoint.position, 
                            mConnectedHitPrefab.transform.rotation );

                        //slow mo?
                        CameraState_FollowTarget cameraState = (CameraState_FollowTarget)mGameCamera.currentState;
                        // Moves the camera to the receiver's head, keeping the current offset.
                        // Resetting mLastCameraSwitch stops Execute from replacing this shot with
                        // a random camera.
                        CameraState_FollowTarget receiverCameraState = mGameCamera.TargetCamera( aReceivingPuppet.head.transform, cameraState.offset );
                        receiverCameraState.positionSpeed = 0.65f;
                        receiverCameraState.rotationSpeed = 0.65f;
                        receiverCameraState.zoom = 20;
                        receiverCameraState.handheldAmount = new Vector3(0.1f, 0.1f,0.9f);
                        receiverCameraState.Tilt( aReceivingPuppet.direction * 5 );
                        mLastCameraSwitch = 0;

                        mGrit.alphaTo( 0.2f, 1f, Easing.Sinusoidal.easeIn );
                        // Both puppets crawl at 0.06 until the 22-step timer below calls
                        // OnHighDamageCameraComplete.
                        mLeftPuppet.animationSpeed = mRightPuppet.animationSpeed = 0.06f;

                        // On a KO the method returns before any timer is set, so speed stays at
                        // 0.06 and the normal hit effect and health bar update are skipped.
                        if ( aReceivingPuppet.health <= 0 )
                        {
                            OnTko( aAttack, aAttackingPuppet, aReceivingPuppet );
                            return;
                        }
                        else
                        {
                            TimerAction timer = TimerAction.GETTIMER( 22, mActionsController );
                            timer.onExit += OnHighDamageCameraComplete;
                        }
                    }
                    else
                    {
                        PlayRandomHitSound();

                        if ( aAttackingPuppet != mLeftPuppet )
                        {
                            mGameCamera.Shake();
                        }

                        // A light hit slows global time to 0.2 until a one-step timer calls
                        // RestoreTime.
                        Time.timeScale = 0.2f;
                        TimerAction timer = TimerAction.GETTIMER( 1, mActionsController );
                        timer.onExit += RestoreTime;

                        // Tilts the camera by 15 in the attacker's direction.
                        mGameCamera.Tilt( aAttackingPuppet.direction * 15f );

                        if ( aReceivingPuppet.health <= 0 )
                        {
                            OnTko( aAttack, aAttackingPuppet, aReceivingPuppet );
                            return;
                        }
                    }

                    // Reached after any non-KO attacking hit, heavy or light. The spawned effect
                    // shows the receiving side's combo count.
                    if ( aAttack.attackingJoint )
                    {
                        GameObject temp = (GameObject)(Object.Instantiate( mConnectedHitPrefab, 
                            aAttack.attackingJoint.position, 
                            mConnectedHitPrefab.transform.rotation ));

                        if ( aReceivingPuppet == mLeftPuppet )
                        {
                            ( temp.GetComponent< ComboParticleTextyZingZing >() ).SetCombo( mLeftCombo );
                        }
                        else
                        {
                            ( temp.GetComponent< ComboParticleTextyZingZing >() ).SetCombo( mRightCombo );
                        }
                    }

                    UpdateHealthBars();
                }
            break;

            case XArmFrameData.FRAMETYPE_ATTACK_HOLD:
            {
                // A hold only plays an optional vocal and notifies listeners; it changes no health
                // here.
                XArmFrame_AttackHold attack = (XArmFrame_AttackHold)aAttack;

                // Random values 51 to 99 pass, a 49 percent chance. A holdName outside the four
                // cases plays nothing.
                if ( Random.Range(0, 100) > 50 ) //Play a sound vocal at 50% chance
                {
                    switch ( attack.holdName )
                    {
                        case "armBar":
                        {
                            PlayArmBarSound();
                            break;
                        }

                        case "fistChoke":
                        {
                            PlayFistChokeSound();
                            break;
                        }

                        case "neckCrank":
                        {
                            PlayNeckCrankSound();
                            break;
                        }

                        case "tricepsTrap":
                        {
                            PlayTricepsTrapSound();
                            break;
                        }
                    }
                }

                if ( onHoldAttempt != null )
                {
                    onHoldAttempt( aAttackingPuppet, aReceivingPuppet, attack );
                }

                break;
            }
        }
    }
    
    protected virtual void OnTko( XArmFrame_Attack aAttack, XArmPuppet aAttackingPuppet, XArmPuppet aReceivingPuppet )
    {
        if ( onTko != null )
        {
            PlayRandomKOSound();
            mRound.AddTko( aAttackingPuppet.fighterInformation );
            onTko( aAttack, aAttackingPuppet, aReceivingPuppet );
        }
    }

    /// <summary>
    /// A blocked attack counts as a missed attack for the attacker. Both puppets slow to 0.2 until
    /// a 5-step timer calls RestoreTime, which also sets Time.timeScale to 1.
    /// </summary>
    protected virtual void OnBlockedHit( XArmPuppet aAttackingPuppet, XArmPuppet aReceivingPuppet, XArmFrame_Attack aAttack )
    {
        aAttack.ProcessBlock( aAttackingPuppet, aReceivingPuppet );

        mRound.AddMissedAttack( aAttackingPuppet.fighterInformation );

        aAttackingPuppet.animationSpeed = aReceivingPuppet.animationSpeed = 0.2f;
                    
        TimerAction timer = TimerAction.GETTIMER( 5, mActionsController );
        timer.onExit += RestoreTime;

        PlayRandomBlockedSound();

        // Both block effects spawn at the attacking joint's world position with the connected-hit
        // prefab's rotation.
        Object.Instantiate( mStrongBlockedHitPrefab, 
            aAttack.attackingJoint.TransformPoint( Vector3.zero ),
            mConnectedHitPrefab.transform.rotation );

        Object.Instantiate( mBlockedHitPrefab, 
            aAttack.attackingJoint.TransformPoint( Vector3.zero ),
            mConnectedHitPrefab.transform.rotation );
    }

    /// <summary>
    /// Second stage of the heavy-hit sequence, after the 22-step timer. Speed rises to 0.2, zoom
    /// tightens to 18 and global time runs at 0.4, then an 8-step timer hands off to
    /// RestoreTimeResetCamera.
    /// </summary>
    protected virtual void OnHighDamageCameraComplete( IUpdateable u )
    {
        mLeftPuppet.animationSpeed = mRightPuppet.animationSpeed = 0.2f;
        mGrit.alphaTo( 0.4f, 0, Easing.Sinusoidal.easeIn );
        CameraState_FollowTarget follow = (CameraState_FollowTarget)mGameCamera.currentState;
        follow.zoom = 18;
        Time.timeScale = 0.4f;
        TimerAction timer = TimerAction.GETTIMER( 8, mActionsController );
        timer.onExit += RestoreTimeResetCamera;
    }

    /// <summary>
    /// Puppet speed is recomputed from stamina rather than restored from a saved value.
    /// </summary>
    protected virtual void RestoreTime( IUpdateable u )
    {
        RestorePuppetSpeed();
        Time.timeScale = 1;
    }

    protected virtual void RestoreTimeResetCamera( IUpdateable u )
    {
        // Ends the heavy-hit sequence by leaving the close-up for a random camera, then restoring
        // speed and time.
        RandomCamera();
        RestorePuppetSpeed();
        Time.timeScale = 1;
    }

    protected virtual void RandomCamera()
    {
        // Clearing the counter first gives the new shot a full 240 steps before Execute replaces
        // it.
        mLastCameraSwitch = 0;

        int avoidLeftRightCamera = 60;

        // Integer Random.Range(150, 210) yields 150 to 209 degrees, keeping the camera 60 degrees
        // away from either side. The distance is 3 to 4.98.
        float cameraAngle = Random.Range( 90 + avoidLeftRightCamera, 270 - avoidLeftRightCamera ) * Mathf.Deg2Rad;
        float cameraDist = Random.Range(150, 250) / 50.0f;

        // Sine gives x and cosine gives z. For example, 180 degrees at distance 4 gives x = 0 and
        // z = -4.
        float addX = Mathf.Sin(cameraAngle) * cameraDist;
        float addZ = Mathf.Cos(cameraAngle) * cameraDist;

        CameraState_FollowTarget state 
            = mGameCamera.TargetCamera( mWristTarget.transform, new Vector3( 
                addX, 
                (Random.Range(0, 20) / 30.0f) * Toolchest.POSORNEG + 1, 
                addZ ) );

        state.rotationSpeed = 0.2f;
        state.positionSpeed = 0.1f;
        state.targetSolveSpeed = 0.2f;
        state.targetSolveOffset = new Vector3(0,-0.2f,0);

        // Tilt comes from the camera's current x minus the new offset's x.
        state.Tilt( mGameCamera.transform.position.x - state.offset.x );

        state.handheldAmount = new Vector3(0.2f, 0.05f,0.2f);
        // The zoom is 28 to 44 because the integer upper bound is excluded.
        state.zoom = Random.Range(28, 45);
    }

    protected virtual void StockCamera()
    {
        // Fixed shot on the standard target and offset, with the same follow tuning as
        // RandomCamera but a zoom of 30.
        mLastCameraSwitch = 0;

        CameraState_FollowTarget state 
            = mGameCamera.TargetCamera( XArmCamera.STANDARDTARGET, XArmCamera.STANDARDOFFSET );

        state.rotationSpeed = 0.2f;
        state.targetSolveSpeed = 0.2f;
        state.positionSpeed = 0.1f;
        state.handheldAmount = new Vector3(0.2f, 0.05f,0.2f);
        state.targetSolveOffset = new Vector3(0,-0.2f,0);
        state.zoom = 30;
    }

    protected virtual void RestorePuppetSpeed()
    {
        // Speed is 70 percent plus up to 30 percent from stamina, capped at 1.0. Stamina 100 gives
        // 1.0, 50 gives 0.85 and 0 gives 0.7; there is no lower clamp, so stamina -100 gives 0.4.
        float speedAdd = 70 + (30 * ( mLeftPuppet.stamina / 100.0f ));

        if ( speedAdd > 100 )
        {
            speedAdd = 100.0f;
        }

        mLeftPuppet.animationSpeed = speedAdd / 100.0f;

        float speedAdd2 = 70 + (30 * ( mRightPuppet.stamina / 100.0f ));

        if ( speedAdd2 > 100 )
        {
            speedAdd2 = 100.0f;
        }

        mRightPuppet.animationSpeed = speedAdd2 / 100.0f;
    }

    /// <summary>
    /// The first matching branch wins. Arguments are reordered so the attacking puppet is always
    /// passed first. An attacker against a pin attempt is treated like an attacker against an idle
    /// puppet.
    /// </summary>
    protected virtual void CompareCharacters(XArmPuppet aPuppet, XArmPuppet bPuppet)
    {
        // Both Attacking
        if( aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareTwoAttackingPuppets( aPuppet, bPuppet );
        }
        // One Attacking and other Idle
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE)
        {
            CompareAttackingToIdlePuppet( aPuppet, bPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareAttackingToIdlePuppet( bPuppet, aPuppet );
        }
        // One Attacking and other Blocking
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING)
        {
            CompareAttackingToBlockingPuppet( aPuppet, bPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareAttackingToBlockingPuppet( bPuppet, aPuppet );
        }
        // One Attacking and other Dodging
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_DODGING)
        {
            CompareAttackingToDodgingPuppet( aPuppet, bPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_DODGING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareAttackingToDodgingPuppet( bPuppet, aPuppet );
        }
        // Both Idle
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE )
        {
            // Both idle goes to an empty method, with the arguments swapped.
            CompareTwoIdlePuppets( bPuppet, aPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_PINATTEMPT)
        {
            CompareAttackingToIdlePuppet( aPuppet, bPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_PINATTEMPT &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareAttackingToIdlePuppet( bPuppet, aPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_STUNNED)
        {
            CompareAttackingToStunnedPuppet( aPuppet, bPuppet );
        }
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_STUNNED &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareAttackingToStunnedPuppet( bPuppet, aPuppet );
        }
        // one pinning, one idle, ONLY ATTEMPT ON FIRST FRAME
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_PINATTEMPT )
        {
            if ( bPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE ||
                bPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING )
            {
                // Random values 21 to 99 pass, a 79 percent chance of a pin sound. onPinAttempt is
                // raised on every step this branch is reached.
                if ( Random.Range(0, 100) > 20 )
                {
                    PlayRandomPinSound();
                }

                onPinAttempt( aPuppet, bPuppet );
            } 
        }
        else if (bPuppet.currentState.stateType == XArmPuppetState.STATE_PINATTEMPT )
        {
            if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE ||
                aPuppet.currentState.stateType == XArmPuppetState.STATE_BLOCKING )
            {
                if ( Random.Range(0, 100) > 20 )
                {
                    PlayRandomPinSound();
                }

                onPinAttempt( bPuppet, aPuppet );
            } 
        }
        //Check attack states against puppets stuck in a TRAP
        else if ( aPuppet.currentState.stateType == XArmPuppetState.STATE_TRAP &&
            bPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareTrappingPuppetToOtherPuppet( aPuppet, bPuppet );
        }
        else if ( bPuppet.currentState.stateType == XArmPuppetState.STATE_TRAP &&
            aPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING)
        {
            CompareTrappingPuppetToOtherPuppet( bPuppet, aPuppet );
        }
    }

    protected virtual void PlayRandomPinSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMPINNINGSOUND();
    }

    /// <summary>
    /// aPuppet is the trapping puppet. If its current attack frame will hit bPuppet, that hit
    /// connects; otherwise bPuppet's own frame is checked and lands on aPuppet if it is attacking.
    /// </summary>
    protected virtual void CompareTrappingPuppetToOtherPuppet( XArmPuppet aPuppet, XArmPuppet bPuppet )
    {
        XArmAttackState aState = (XArmAttackState)aPuppet.currentState;

        if ( aState == null )
        {
            return;
        }

        XArmFrame_Attack attacker = aState.currentAttackFrameData;

        if ( attacker == null )
        {
            return;
        }

        if ( bPuppet.WillHit( attacker ) )
        {
            OnConnectedHit( aPuppet, bPuppet, attacker );
        }
        else
        {
            XArmAttackState bState = (XArmAttackState)bPuppet.currentState;
            XArmFrame_Attack hitDuringAttack = bState.currentAttackFrameData;

            //Check if you just hit when you were hurting
            if (hitDuringAttack.attacking)
            {
                OnConnectedHit( bPuppet, aPuppet, hitDuringAttack );
            }
        }
    }

    /// <summary>
    /// When both frames are attacking, higher priority wins. For example, priority 3 against 2
    /// means only aPuppet's hit connects, while equal priorities apply both hits, aPuppet's first.
    /// </summary>
    protected virtual void CompareTwoAttackingPuppets( XArmPuppet aPuppet, XArmPuppet bPuppet )
    {
        XArmAttackState aState = (XArmAttackState)aPuppet.currentState;
        XArmAttackState bState = (XArmAttackState)bPuppet.currentState;

        XArmFrame_Attack daHits = aState.currentAttackFrameData;
        XArmFrame_Attack daFlaps = bState.currentAttackFrameData;

        // if both characters frame is attacking
        if ( daHits.attacking && daFlaps.attacking )
        {
            // If A has more priorty than B, B gets hurt
            if( daHits.priority > daFlaps.priority )
            {
                OnConnectedHit( aPuppet, bPuppet, daHits );
            }
            // if B has more priority than A, A gets hurt
            else if( aState.currentAttackFrameData.priority < bState.currentAttackFrameData.priority)
            {
                OnConnectedHit( bPuppet, aPuppet, daFlaps );
            }
            //else both are dying :( (or both get hurt)
            else
            {
                OnConnectedHit( aPuppet, bPuppet, daHits );
                OnConnectedHit( bPuppet, aPuppet, daFlaps );
            }
        }
        else if ( aState.attacking && !bState.attacking )
        {
            OnConnectedHit( aPuppet, bPuppet, daHits );
        }
        else if ( !aState.attacking && bState.attacking )
        {
            OnConnectedHit( bPuppet, aPuppet, daFlaps );
        }
    }

    /// <summary>
    /// There is no WillHit check against an idle puppet, so any attacking frame connects.
    /// </summary>
    protected virtual void CompareAttackingToIdlePuppet( XArmPuppet aPuppet, XArmPuppet bPuppet )
    {
        XArmAttackState aState = (XArmAttackState)aPuppet.currentState;
        XArmFrame_Attack daHits = aState.currentAttackFrameData;


        if ( daHits.attacking )
        {
            OnConnectedHit( aPuppet, bPuppet, daHits );
        }
    }

    /// <summary>
    /// WillHit decides between a connected hit and a block.
    /// </summary>
    protected virtual void CompareAttackingToBlockingPuppet( XArmPuppet aPuppet, XArmPuppet bPuppet )
    {
        XArmAttackState aState = (XArmAttackState)aPuppet.currentState;
        XArmFrame_Attack daHits = aState.currentAttackFrameData;


        if ( daHits.attacking )
        {
            if ( bPuppet.WillHit( daHits ) )
            {
                OnConnectedHit( aPuppet, bPuppet, daHits );
            }
            else
            {
                OnBlockedHit( aPuppet, bPuppet, daHits );
            }
        }
    }

    /// <summary>
    /// A frame that WillHit rejects counts as a dodge, and nothing else happens.
    /// </summary>
    protected virtual void CompareAttackingToDodgingPuppet( XArmPuppet aAttackingPuppet, XArmPuppet bDodgingPuppet )
    {
        XArmAttackState aState = (XArmAttackState)aAttackingPuppet.currentState;
        XArmFrame_Attack attacker = aState.currentAttackFrameData;

        if ( attacker.attacking )
        {
            if ( bDodgingPuppet.WillHit( attacker ) )
            {
                OnConnectedHit( aAttackingPuppet, bDodgingPuppet, attacker );
            }
        }
    }

    /// <summary>
    /// Empty here; subclasses can override it to act when both puppets are idle.
    /// </summary>
    protected virtual void CompareTwoIdlePuppets( XArmPuppet aPuppet, XArmPuppet bPuppet )
    {
    }

    /// <summary>
    /// Like the dodging case, a hit on a stunned puppet lands only when WillHit agrees, and a miss
    /// does nothing.
    /// </summary>
    protected virtual void CompareAttackingToStunnedPuppet( XArmPuppet aPuppet, XArmPuppet bPuppet )
    {
        XArmAttackState aState = (XArmAttackState)aPuppet.currentState;
        XArmFrame_Attack daHits = aState.currentAttackFrameData;


        if ( daHits.attacking )
        {
            if ( bPuppet.WillHit( daHits ) )
            {
                OnConnectedHit( aPuppet, bPuppet, daHits );
            }
        }
    }

    protected virtual void PlayRandomBlockedSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMBLOCKEDSOUND();
    }

    protected virtual void PlayArmBarSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYFROMIDANDCATEGORY( 0, "holds" );
    }

    protected virtual void PlayFistChokeSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYFROMIDANDCATEGORY( 2, "holds" );
    }

    protected virtual void PlayNeckCrankSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYFROMIDANDCATEGORY( 3, "holds" );
    }

    protected virtual void PlayTricepsTrapSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYFROMIDANDCATEGORY( 1, "holds" );
    }

    protected virtual void PlayRandomKOSound()
    {
        XArmGameplaySoundManager.SOUND_PLAYRANDOMKOSOUND();
    }

    /// <summary>
    /// Destroys each controller only if it still exists; after Exit both fields are null, so these
    /// checks skip them.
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

        if (mLeftPuppetController)
        {
            mLeftPuppetController.DestroyObject();
        }

        if (mRightPuppetController)
        {
            mRightPuppetController.DestroyObject();
        }
    }
}
