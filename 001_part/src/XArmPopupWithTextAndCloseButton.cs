/*
 * Text popup with one close button at the bottom; pressing it raises onClose and then slides the
 * popup away with the button disabled.
 */
using UnityEngine;
using System.Collections;

public class XArmPopupWithTextAndCloseButton : XArmPopupWithText {

	public delegate void VoidDelegate();
	public event VoidDelegate onClose;

	public UIButton mCloseButton;

	public XArmPopupWithTextAndCloseButton () : base () {}


	public override void Constructor (Hashtable aObject) {
		base.Constructor (aObject);
		float pBottomOffset = 8 * UI.instance.hdMultiplier;
		mCloseButton = UIButton.create (mPopupToolkit, "X_Up.png", "X_Down.png", 0, 0);
		mCloseButton.centerize();
		mCloseButton.parentUIObject = mParent;

		// Bottom-aligns the button inside the background: with background height 200, button
		// height 40 and hdMultiplier 2, y = -100 + 20 + 16 = -64.
		mCloseButton.localPosition = new Vector3(0,-mPopupBackground.height/2 + mCloseButton.height/2 + pBottomOffset,-1f);
		mCloseButton.onTouchUpInside += OnClose;
		
		// Moves the text up by an eighth of the background height to leave room for the button.
		mStatusText.localPosition = new Vector3(0,mPopupBackground.height/8,-1f);

		Globals.BUTTON_SETTOUCHANIMATIONS (mCloseButton);

		// The popup begins hidden, so the button stays disabled until ShowPopupMessage.
		EnableButtons(false);
	}

	public override void HidePopupMessage ()
	{
		base.HidePopupMessage ();
		EnableButtons(false);
	}

	public override void ShowPopupMessage ()
	{
		base.ShowPopupMessage ();
		EnableButtons(true);
	}

	public override void EnableButtons (bool aBool)
	{
		mCloseButton.touchEnabled = aBool;
	}

	/// <summary>
	/// Listeners run before the hide tween starts.
	/// </summary>
	protected virtual void OnClose(UIButton u){
		if (onClose != null) { onClose(); }
		HidePopupMessage ();
	}
}
