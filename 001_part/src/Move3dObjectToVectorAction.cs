/*
 * Moves a transform from a fixed start vector to a fixed end vector. Each Execute call advances
 * the eased progress by speed, and the action removes itself when progress reaches 1.
 */
using UnityEngine;
using System.Collections; 

public class Move3dObjectToVectorAction : BasicAction {

	System.Func<float,float> mEase;
	
	Transform mTransform;
	Vector3 mStart;
	Vector3 mEnd;
	float mSpeed;
	
	float mCurrentStep;
	
	public Move3dObjectToVectorAction()	{
	}

	public Transform theTransform {get{ return mTransform;}}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mEase = Easing.Sinusoidal.easeOut;
		
		mTransform = (Transform)aObject["transform"];
		// Unboxing copies start and end as Vector3 values, so later changes to the caller's
		// vectors do not affect the move. speed must be a boxed float.
		mStart = (Vector3)aObject["start"];
		mEnd = (Vector3)aObject["end"];
		mSpeed = (float)aObject["speed"];
	}
	
	public override void Execute(int aStep){
		mCurrentStep += mSpeed;
		
		float s = mEase(mCurrentStep);
		
		mTransform.position = Vector3.Lerp(mStart,mEnd,s);
		
		if(mCurrentStep>=1.0f){
			mTransform.position = Vector3.Lerp(mStart,mEnd,1.0f);
			RemoveActionFromController();
		}
	}

	public override void Exit(){
		base.Exit();
	}
	
	public override bool RemoveActionCopies(BasicAction ba){
		if(ba as Move3dObjectToVectorAction != null){
			Move3dObjectToVectorAction a = (Move3dObjectToVectorAction)ba;
			if(a.theTransform == mTransform){
				return true;
			}
		}
		
		return false;
	}

}
