/*
 * Base popup that builds a panel under a popup UIToolkit, parks it above the screen and slides it
 * in and out. Constructor reads "popupToolkit" from the hashtable and makes mParent the root of
 * every popup element. It then calls the virtual AddBackground, so subclasses can resize the
 * background before their own constructors place buttons against it. Show and Hide tween mParent
 * and switch input through the virtual EnableButtons, and Execute drives the actions controller
 * each step.
 */
using UnityEngine;
using System.Collections;

public class XArmPopup : XArmUIObject{

	
	protected UISprite mPopupBackground;
	protected UIToolkit mPopupToolkit;


	
	/// <summary>
	/// Z value kept on every mParent position, so the popup stays at the same depth while it moves.
	/// </summary>
	protected int mDepth = -6;	
	



	public XArmPopup () : base () {}
	
	
	public override void Constructor (Hashtable aObject) {
		base.Constructor (aObject);
		mPopupToolkit = (UIToolkit) aObject["popupToolkit"];
		mParent = new UIObject();
		mParent.parent = mPopupToolkit.transform;
		AddBackground();
		mActionsController = ScriptableObject.CreateInstance<ActionsController>();
		// Starts at y = Screen.height, the same spot HidePopupMessage returns to, so a new popup
		// begins hidden.
		mParent.position = new Vector3 (Screen.width/2, Screen.height, mDepth);
		mPopupToolkit.updatePositions ();
	}

	public virtual void AddBackground(){
		mPopupBackground = mPopupToolkit.addSprite("BG.png", 0, 0, 2);
		mPopupBackground.positionCenter();
		mPopupBackground.centerize();
		mPopupBackground.parentUIObject = mParent;

		mPopupBackground.position = new Vector3 (0, 0, 0);
	}

	
	public virtual void ShowPopupMessage () {

		// Stopping earlier tweens first keeps a show and a hide started close together from
		// fighting over mParent.
		UIAnimation.stopAllAnimationsForObject (mParent);
		mParent.positionTo( .5f, new Vector3 (Screen.width/2, -Screen.height/2, mDepth), Easing.Sinusoidal.easeOut);

		EnableButtons(true);
	}

	
	
	public virtual void HidePopupMessage () {
		UIAnimation.stopAllAnimationsForObject (mParent);
		mParent.positionTo( .5f, new Vector3 (Screen.width/2, Screen.height, mDepth), Easing.Linear.easeOut);


		EnableButtons(false);
	}





	public override void Execute (int aStep) {
		mActionsController.Execute(aStep);
	}
	
	/// <summary>
	/// Does nothing here; subclasses override it to switch their own buttons.
	/// </summary>
	public virtual void EnableButtons(bool aBool){}
}
