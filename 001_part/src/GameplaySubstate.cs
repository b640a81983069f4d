/*
 * Adds to the shared gameplay state the camera settings, the hit-effect prefabs and helpers that
 * keep the HUD bars and the wrist target in step with both puppets. Constructor reads the four hit
 * prefabs and points the camera target at the wrist target. Enter caches each puppet's spine
 * transform, which PositionWristTarget reads, so Enter must run before that helper. Subclasses can
 * override the virtual camera properties and helpers.
 */
using System.Collections;
using System;
using UnityEngine;

//NOT A REAL PRESENTATION STATE FOR THE STATE CONTROLLER.  THIS IS JUST A CONVENIENT EXTENSION FOR MULTIPLE CHILDREN WITH SIMILAR QUALITIES
public class GameplaySubstate : GameplayStateBaseState
{
    protected Vector3 mCameraPosition;
    protected Transform mCameraTargetPosition;
    protected float mZoom = 30;

    protected bool mCameraHandHeld = false;
    protected GameObject mBlockedHitPrefab;

    protected GameObject mConnectedHitPrefab;
    protected GameObject mStrongBlockedHitPrefab;
    protected GameObject mStrongConnectedHitPrefab;
    protected Transform mLeftSpinePosition;
    protected Transform mRightSpinePosition;

    protected PuppetController mRightPuppetController;
    protected PuppetController mLeftPuppetController;

    public virtual Vector3 cameraPosition
    {
        get
        {
            return this.mCameraPosition;
        }
    }

    public virtual Transform cameraTargetPosition
    {
        get
        {
            return this.mCameraTargetPosition;
        }
    }

    public virtual float zoom
    {
        get
        {
            return this.mZoom;
        }
    }

    public virtual bool cameraHandHeld
    {
        get
        {
            return this.mCameraHandHeld;
        }
    }

    public override void Constructor(Hashtable aObject)
    {
        base.Constructor(aObject);
        mBlockedHitPrefab = (GameObject)aObject["blockedHitPrefab"];
        mConnectedHitPrefab = (GameObject)aObject["connectedHitPrefab"];
        mStrongBlockedHitPrefab = (GameObject)aObject["strongBlockedHitPrefab"];
        mStrongConnectedHitPrefab = (GameObject)aObject["strongConnectedHitPrefab"];
        // The camera target is the wrist target's own transform, so it follows every move that
        // PositionWristTarget makes.
        mCameraTargetPosition = mWristTarget.transform;
    }

    protected virtual void UpdateStaminaBars()
	{
		mHud.leftPuppetStamina = mLeftPuppet.stamina;
		mHud.rightPuppetStamina = mRightPuppet.stamina;
	}
	
	protected virtual void UpdateHealthBars()
	{
		mHud.leftPuppetLife = mLeftPuppet.health;
		mHud.rightPuppetLife = mRightPuppet.health;
	}

    public override void Enter()
    {
        base.Enter();
        mLeftSpinePosition = mLeftPuppet.spinePosition;
        mRightSpinePosition = mRightPuppet.spinePosition;
    }
	
	/// <summary>
	/// For the base point, the world point one unit above each spine is summed across both puppets,
	/// with 1.3 taken off y. The sums are then divided by 1.5, 4 and 3 and added to the starting
	/// location. For example, spine points at x 0.3 and -0.3 sum to 0, which leaves x at its start.
	/// </summary>
	protected virtual void PositionWristTarget()
	{
		Vector3 leftVector = mLeftSpinePosition.TransformPoint(Vector3.up);
		Vector3 rightVector = mRightSpinePosition.TransformPoint(Vector3.up);
		
		float x = leftVector.x + rightVector.x;
		float z = leftVector.z + rightVector.z;
		float y = (leftVector.y + rightVector.y) - 1.3f;
		
		mWristTarget.transform.position = new Vector3(mWristTarget.startingLocation.x + x/1.5f,mWristTarget.startingLocation.y + y/4.0f,mWristTarget.startingLocation.z + z/3.0f);
		
		// Each call sets the position back to that base and then moves only a fraction toward a
		// jittered copy, so the jitter never builds up. At a deltaTime of 0.02 the step is 0.008
		// of the gap, and it is 0 while Time.timeScale is 0.
		Vector3 extraTargetVector = new Vector3(mWristTarget.startingLocation.x + getStruggleFloat() + x/1.5f,mWristTarget.startingLocation.y + getStruggleFloat() + y/4.0f,mWristTarget.startingLocation.z + getStruggleFloat() + z/3.0f);
		
		mWristTarget.transform.position = Vector3.Lerp(mWristTarget.transform.position,extraTargetVector,Time.deltaTime * 0.4f);
	}
	
	private float getStruggleFloat()
	{
		// Range with int bounds returns 0 to 13. Integer division by 8 turns 0–7 into 0 and 8–13
		// into 1, and POSORNEG then multiplies that value.
		return (UnityEngine.Random.Range(0,14)/8) * Toolchest.POSORNEG;
	}
	
	protected void ResetWristTarget()
	{
		mWristTarget.ResetPosition();
	}
}
