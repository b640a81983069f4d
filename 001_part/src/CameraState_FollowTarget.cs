/*
 * Makes the camera follow a transform. Each step it moves the shared look-at transform onto the
 * followed one, eases the camera toward a fixed position, and turns the camera to look at that
 * point. A decaying random shake, a slow sine/cosine sway and a decaying roll tilt are mixed into
 * that motion. The step count passed to Execute sets how far each ease moves, so the camera
 * settles faster the longer the state runs. Constructor must run before Execute, because it reads
 * the target and offset.
 */
using UnityEngine;
using System.Collections;

public class CameraState_FollowTarget : BaseCameraState {
    // Internal
    protected Transform mTarget;
    protected Vector3 mOffset;
    
    protected float mRotationSpeed;
    protected float mPositionSpeed;

    /// <summary>
    /// Sway amplitude per axis. It is never set here, so the camera does not sway until
    /// handheldAmount is assigned.
    /// </summary>
    protected Vector3 mHandheldAmount;
    protected Vector3 mHandheldOffset;
    protected Vector3 mHandheldSpeed;

    protected float mXCount;
    protected float mYCount;
    protected float mZCount;

    protected float mTargetSolveSpeed;

    protected float mZoom;

    protected Vector3 mShake;

    protected Vector3 mTargetSolveOffset;

    protected float mShakeAmount;
    protected float mTiltAmount;

    public CameraState_FollowTarget() {

    }

    public float rotationSpeed {
        get { return mRotationSpeed; }
        set { mRotationSpeed = value; }
    }

    public float positionSpeed {
        get { return mPositionSpeed; }
        set { mPositionSpeed = value; }
    }

    public Vector3 handheldAmount {
        get { return mHandheldAmount; }
        set { mHandheldAmount = value; }
    }

    public Vector3 handheldSpeed {
        get { return mHandheldSpeed; }
        set { mHandheldSpeed = value; }
    }

    public Vector3 offset {
        get { return mOffset; }
        set { mOffset = value; }
    }

    public float zoom {
        get { return mZoom; }
        set { mZoom = value; }
    }

    public float targetSolveSpeed {
        get { return mTargetSolveSpeed; }
        set { mTargetSolveSpeed = value; }
    }

    public Vector3 targetSolveOffset {
        get { return mTargetSolveOffset; }
        set { mTargetSolveOffset = value; }
    }

    override public void Constructor(Hashtable aObject) {
        base.Constructor(aObject);
        // A missing "offset" key fails the unboxing cast, and a missing "target" key leaves
        // mTarget null for Execute.
        mTarget = (Transform)aObject["target"];
        mOffset = (Vector3)aObject["offset"];
        mPositionSpeed = 0.2f;
        mRotationSpeed = 0.2f;
        mHandheldOffset = Vector3.zero;
        mHandheldSpeed = XArmCamera.STANDARDHANDHELDSPEED;
        mZoom = 30.0f;
        mShake = new Vector3(0, 0, 0);
        mTargetSolveOffset = new Vector3(0, 0, 0);
        mTargetSolveSpeed = 1.0f;
    }

    override public void Enter() {
        base.Enter();
    }

    override public void Execute(int aStep) {
        // Step 6 at speed 0.2 gives 6/24*0.2 = 0.05. By step 120 the factor reaches 1 and the
        // clamp holds it there.
        float aPosX = Mathf.Clamp(((float)aStep / 1.0f/24.0f) * mPositionSpeed, 0.0f, 1.0f);
        float aRotX = Mathf.Clamp(((float)aStep / 1.0f / 24.0f) * mRotationSpeed, 0.0f, 1.0f);
        float aZoomX = Mathf.Clamp(((float)aStep / 1.0f / 24.0f) * 0.3f, 0.0f, 1.0f);

        // Shake eases a fifth of the way toward a new random vector scaled by mShakeAmount. That
        // amount decays by 0.83 per step, so one Shake() of 0.7 drops to about 0.58 after one
        // step.
        mShake = Vector3.Lerp(mShake, new Vector3(Random.Range(0,+8)*Toolchest.POSORNEG * 0.1f, Random.Range(0,+8)*Toolchest.POSORNEG * 0.1f, Random.Range(0,+8)*Toolchest.POSORNEG * 0.1f) * mShakeAmount, 0.2f);
        mShakeAmount*=0.83f;
        mTiltAmount *= 0.83f;

        mXCount += mHandheldSpeed.x;
        mYCount += mHandheldSpeed.y;
        mZCount += mHandheldSpeed.z;

        mHandheldOffset.x = Mathf.Sin(mXCount) * mHandheldAmount.x;
        mHandheldOffset.y = Mathf.Cos(mYCount) * mHandheldAmount.y;
        mHandheldOffset.z = Mathf.Sin(mZCount) * mHandheldAmount.z;

        mCameraTarget.position = Vector3.Lerp(mCameraTarget.position, mTarget.position + mShake + mTargetSolveOffset, mTargetSolveSpeed);
        // mOffset is used as a world position, not relative to mTarget, so the target only steers
        // where the camera looks.
        mCamera.transform.position = Vector3.Lerp(mCamera.transform.position, mOffset + mHandheldOffset + mShake, aPosX);
		mCamera.transform.rotation = Quaternion.Lerp(mCamera.transform.rotation, Quaternion.LookRotation(mCameraTarget.position - mCamera.transform.position), aRotX);
        mCamera.transform.rotation = Quaternion.Euler(mCamera.transform.rotation.eulerAngles + new Vector3(0, 0, mTiltAmount));
        mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, mZoom, aZoomX);
    }

    override public void Exit() {
        base.Exit();
    }

    override public void Shake() {
        mShakeAmount += 0.7f;
    }

    override public void Tilt(float aTiltAmount) {
        mTiltAmount += aTiltAmount;
    }

}
