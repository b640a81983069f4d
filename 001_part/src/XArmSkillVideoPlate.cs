/*
 * A plate with its own parent and toolkit. Its hidden setter fades the item area out or in over
 * half a second, hides or shows the movie-name text, then passes the flag to the base object.
 */
using System.Collections;
using UnityEngine;

public class XArmSkillVideoPlate : XArmUIObject
{
	protected UIGameObject mMovieNameText;
	protected UIGameObject mMoveUnlockedText;
	protected UIGameObject mLevelUnlockedText;
	protected UISprite mItemArea;
	
	public override void Constructor( System.Collections.Hashtable aObject )
	{
		base.Constructor(aObject);
		
		mParent = new UIObject();
		mToolkit = (UIToolkit)aObject["toolkit"];
		
	}
	
	public override bool hidden
	{
		get {return base.hidden;}
		set { 
			if (value == true)
				mItemArea.alphaTo(0.5f, 0.0f, Easing.Sinusoidal.easeIn);
			else
				mItemArea.alphaTo(0.5f, 1.0f, Easing.Sinusoidal.easeIn);
			mMovieNameText.hidden = value;
			base.hidden = value;
		}
	}
	
}
