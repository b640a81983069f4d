/*
 * Camera state that, on Enter, plays the clip named by the "animation" key on the camera's
 * animation component and otherwise defers to BaseCameraState.
 */
using UnityEngine;
using System.Collections;

public class CameraState_Animate : BaseCameraState {

	protected string mAnimationName;
	
	
	public CameraState_Animate() {
	}
	
	public override void Constructor(Hashtable aObject) {
		base.Constructor(aObject);
		mAnimationName = (string)aObject["animation"];
	}
	
	public override void Enter () {
		mCamera.animation.Play(mAnimationName);
		base.Enter();
	}

	public override void Execute (int aStep) {
		base.Execute (aStep);
	}
	
	public override void Exit () {
		base.Exit ();
	}
}
