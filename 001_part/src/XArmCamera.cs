/*
 * Drives the camera by running one camera state at a time through a StateController, alongside a
 * shared ActionsController. AnimateCamera and TargetCamera each build a new state from a Hashtable
 * holding the camera, the look-at transform, the action controller and their own arguments, then
 * switch to that state. Each Execute advances both controllers and gives the state a step count
 * that restarts from zero on every switch. Shake and Tilt are forwarded to whichever state is
 * current.
 */
using UnityEngine;
using System.Collections;

public class XArmCamera : UpdateableBehaviour {
    // Event Handling
    public delegate void AnimatableDelegate(XArmCamera c);
    public event AnimatableDelegate onAnimationComplete;

    // Standard Points
    public static Transform STANDARDTARGET;
    public static Vector3 STANDARDOFFSET = new Vector3(0, 0.783f, -5f);
    public static Vector3 STANDARDHANDHELDSPEED = new Vector3(0.012f, 0.022f, -0.018f);

    // Animations
    public const string SHOWLEFTANIMATION = "CameraAnimateAroundLeftCharacter";
    public const string SHOWRIGHTANIMATION = "CameraAnimateAroundRightCharacter";
    public const string SHOWGETREADYANIMATION = "CameraShowGettingReady";
    public const string SHOWNORMALANIMATION = "CameraAnimateIn";

    // Transforms
    public Transform cameraTarget;
    public Transform centerTable;

    // External
    protected ActionsController mActionsController;
    protected ActionsController actionsController {
        get { return mActionsController; }
    }

    protected StateController mStateController;
    protected StateController stateController {
        get { return mStateController; }
    }

    public BaseCameraState currentState {
        get { return (BaseCameraState)mStateController.state; }
    }

    protected Camera mCamera;

    protected int mStateSteps;

    public void Shake() {
        // Unity's bool conversion of the state is false when none is set, so calls made before the
        // first state change do nothing.
        if (currentState)
            currentState.Shake();
    }

    public void Tilt(float aTiltAmount) {
        if (currentState)
            currentState.Tilt(aTiltAmount);
    }
    
    // Awake
    protected override void OnAwake() {
        mActionsController = ScriptableObject.CreateInstance<ActionsController>();
        mStateController = ScriptableObject.CreateInstance<StateController>();
        // Publishes the table transform through a static, so the last camera to wake sets it for
        // every reader.
        XArmCamera.STANDARDTARGET = centerTable;
        mCamera = camera;
    }

    public virtual CameraState_Animate AnimateCamera(string aAnimationName) {
        CameraState_Animate state = ScriptableObject.CreateInstance<CameraState_Animate>();
        state.Constructor(new Hashtable() {
            {"camera", mCamera},
            {"cameraTarget", cameraTarget},
            {"actionsController", mActionsController},
            {"animation", aAnimationName}
        });

        ChangeState(state);
        return state;
    }

    public virtual CameraState_FollowTarget TargetCamera(Transform aTarget, Vector3 aOffset) {
        CameraState_FollowTarget state = ScriptableObject.CreateInstance<CameraState_FollowTarget>();
        state.Constructor(new Hashtable() {
            {"camera", mCamera},
            {"cameraTarget", cameraTarget},
            {"actionsController", mActionsController},
            {"target", aTarget},
            {"offset", aOffset}
        });

        ChangeState(state);
        return state;
    }

    protected virtual void ChangeState(BasicState aNextState) {
        // Resetting the count restarts the new state's eases from near zero, so each switch blends
        // in gradually.
        mStateSteps = 0;
        mStateController.ChangeState(aNextState);
    }

    public virtual void OnAnimationComplete() {
        if (onAnimationComplete != null)
            onAnimationComplete(this);
    }

    override public void Execute(int aStep) {
        base.Execute(aStep);
        // The count is incremented before the state runs, so the first step after a switch passes
        // 1.
        mStateSteps++;
        mActionsController.Execute(aStep);
        mStateController.Execute(mStateSteps);
    }


    
}
