/*
 * Animates a progress bar's value from start to end with a sinusoidal ease-in-out. Each Execute
 * call advances progress by speed, and the action removes itself once progress reaches 1.
 */
using UnityEngine;
using System.Collections; 

public class SizeUIProgressBar : BasicAction {
	
	System.Func<float,float> mEase;
	
	UIProgressBar mUiProgressBar;
	float mStart;
	float mEnd;
	float mSpeed;
	
	float mCurrentStep;
	
	public SizeUIProgressBar() {
	}

	public UIProgressBar theBar {get{ return mUiProgressBar;}}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mEase = Easing.Sinusoidal.easeInOut;
		
		mUiProgressBar = (UIProgressBar)aObject["bar"];
		mStart = (float)aObject["start"];
		mEnd = (float)aObject["end"];
		mSpeed = (float)aObject["speed"];
		
		// A target of zero becomes 0.01, so the bar is never animated to exactly empty.
		if(mEnd == 0){
			//trick to get progress bar to recover faster
			mEnd = 0.01f;
		}
	}
	
	public override void Execute(int aStep){
		mCurrentStep += mSpeed;
		
		float s = mEase(mCurrentStep);
		
		mUiProgressBar.value = Mathf.Lerp(mStart,mEnd,s);
		
		if(mCurrentStep>=1.0f){
			mUiProgressBar.value = Mathf.Lerp(mStart,mEnd,1.0f);
			RemoveActionFromController();
		}
	}

	public override bool RemoveActionCopies(BasicAction ba){
		// Matches only another animation of this type that drives the same bar.
		if(ba as SizeUIProgressBar != null){
			SizeUIProgressBar a = (SizeUIProgressBar)ba;
			if(a.theBar == theBar){
				return true;
			}
		}
		
		return false;
	}
}
