/*
 * Tweens a transform toward the position of an end transform, starting from the position of a
 * start transform. Each Execute call adds speed to the progress and eases it sinusoidally, and the
 * action removes itself once progress reaches 1.
 */
using UnityEngine;
using System.Collections; 

public class Move3dObjectToTransformAction : BasicAction {
	
	System.Func<float,float> mEase;

	Transform mTransform;
	Transform mStart;
	Transform mEnd;
	float mSpeed;
	
	float mCurrentStep;
	
	public Move3dObjectToTransformAction()	{
	}

	public Transform theTransform {get{ return mTransform;}}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mEase = Easing.Sinusoidal.easeOut;
		
		mTransform = (Transform)aObject["transform"];
		mStart = (Transform)aObject["start"];
		mEnd = (Transform)aObject["end"];
		// speed must be stored as a boxed float, not an int or double, or this unboxing cast
		// throws.
		mSpeed = (float)aObject["speed"];
	}
	
	public override void Execute(int aStep){
		if(mTransform == null){
			RemoveActionFromController();
			return;
		}
	
		// With a speed of 0.25, the move finishes on the fourth call. Start and end positions are
		// read on every step, so moving those transforms bends the path.
		mCurrentStep += mSpeed;
		
		float s = mEase(mCurrentStep);
		
		mTransform.position = Vector3.Lerp(mStart.position,mEnd.position,s);
		
		if(mCurrentStep>=1.0f){
			mTransform.position = Vector3.Lerp(mStart.position,mEnd.position,1.0f);
			RemoveActionFromController();
		}
	}

	public override void Exit(){
		base.Exit();
	}
	
	public override bool RemoveActionCopies(BasicAction ba){
		// Reports a match only for another action of this type that moves the same transform.
		if(ba as Move3dObjectToTransformAction != null){
			Move3dObjectToTransformAction a = (Move3dObjectToTransformAction)ba;
			if(a.theTransform == mTransform){
				return true;
			}
		}
		
		return false;
	}

}
