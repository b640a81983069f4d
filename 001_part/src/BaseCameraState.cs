/*
 * Base camera state that pulls the camera, actions controller and camera target out of the
 * construction Hashtable. Shake and Tilt do nothing here, so subclasses override them.
 */
using UnityEngine;
using System.Collections;

public class BaseCameraState : BasicState {

	protected Camera mCamera;
	protected ActionsController mActionsController;
	protected Transform mCameraTarget;

	public BaseCameraState() {
	}
	
	public override void Constructor(Hashtable aObject) {
		base.Constructor(aObject);
		mCamera = (Camera)aObject["camera"];
		mActionsController =(ActionsController)aObject["actionsController"];
		mCameraTarget =(Transform)aObject["cameraTarget"];
	}
	
	public virtual void Shake() {
		
	}
	
	public virtual void Tilt(float aTiltAmount) {
	}
}
