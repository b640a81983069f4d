/*
 * Shows a timed camera move with an optional message sprite between two gameplay substates.
 * Constructor reads the camera position, camera target, message and next state from the passed
 * hashtable. Enter aims the camera and pops the message in. Execute counts steps, shrinks the
 * message at step 50, and raises onTransitionComplete with the next state once the step count
 * passes the total.
 */
using System.Collections;

using UnityEngine;

public class GameplaySubstate_Transition : GameplaySubstate
{
    public event NextStateDelegate onTransitionComplete;

    public GameplaySubstate mNextState;

    public UISprite message;

    protected int mStep;
    protected int mTotalSteps;

    
    public GameplaySubstate_Transition() : base()
    {

    }

    public override void Constructor(Hashtable aObject)
    {
        base.Constructor(aObject);

        mCameraPosition = (Vector3)aObject["cameraPosition"];
        mCameraTargetPosition = (Transform)aObject["cameraTargetPosition"];
        message = (UISprite)aObject["message"];
        mNextState = (GameplaySubstate)aObject["nextState"];

        mCameraHandHeld = false;
    }

    public override void Enter()
    {
        base.Enter();

        PositionWristTarget();
        
        CameraState_FollowTarget lCamera = mGameCamera.TargetCamera(mCameraTargetPosition, cameraPosition);
        lCamera.positionSpeed = 0.2f;
        lCamera.rotationSpeed = 0.4f;
        // The zoom is taken from the next state, so nextState must be supplied.
        lCamera.zoom = mNextState.zoom;

        mStep = 0;
        
        mHud.Hidden(true);

        mGrit.alphaTo(0.5f, 0, Easing.Sinusoidal.easeIn);

        ShowMessage();
    }


    private void ShowMessage()
    {
        if (message != null)
        {
            // 55 steps leave time for the pop-in and for the shrink-out started at step 50;
            // without a message the wait is 20 steps.
            mTotalSteps = 55;

            message.position = new Vector3(Screen.width / 2, -Screen.height / 2, 5);
            message.scaleFromTo(0.1f, new Vector3(0, 0, 0), new Vector3(1, 1, 1), Easing.Sinusoidal.easeOut);
        }
        else
        {
            mTotalSteps = 20;
        }
    }

    public override void Execute(int aStep)
    {
        mWristTarget.Execute(aStep);
        mGameCamera.Execute(aStep);
        
        if (mStep == 50 && message != null)
        {
            message.scaleFromTo(0.35f, new Vector3(1, 1, 1), new Vector3(0, 0, 0), Easing.Sinusoidal.easeOut);
        }

        // The event fires on the call where mStep is 56 (or 21) and again on every later call,
        // until a handler leaves this state.
        if (mStep > mTotalSteps)
        {
            OnTransitionFinished();
        }

        mStep++;
    }

    public override void Exit()
    {
        base.Exit();

        if (message != null)
        {
            // Animations are stopped before destroying, so no running animation acts on the
            // destroyed sprite.
            UIAnimation.stopAllAnimationsForObject(message);
            message.destroy();
        }
    }


    private void OnTransitionFinished()
    {
        if (onTransitionComplete != null)
        {
            onTransitionComplete(mNextState);
        }
    }

    public delegate void NextStateDelegate(GameplaySubstate aNextSubstate);
}
