/*
 * A prediction plate with two select buttons, one on each side of center, each with a name label,
 * plus two lines of prompt text below them. Taps on the buttons become onLeftChosen and
 * onRightChosen events, and leftName and rightName set the labels. The hidden override hides all
 * the text. For the buttons, it either turns touch off and shrinks them to zero, or turns touch on
 * and grows them back to full size.
 */
using System.Collections;
using UnityEngine;

public class XArmStatVideoBetPlate : XArmUIObject
{
	public delegate void VoidDelegate();
	public event VoidDelegate onLeftChosen;
	public event VoidDelegate onRightChosen;

	
	protected UIButton mBetLeftButton;
	protected UIButton mBetRightButton;
	
	protected UIGameObject mBetRightText;
	protected UIGameObject mBetLeftText;
	
	protected UIGameObject mPredictText;
	protected UIGameObject mPredictLineTwoText;
	
	public override void Constructor( System.Collections.Hashtable aObject )
	{
		base.Constructor(aObject);
		
	
		
		mParent = new UIObject();
		mToolkit = (UIToolkit)aObject["toolkit"];
		
		mBetLeftButton = UIButton.create(mToolkit, "Select_Up.png", "Select_Down.png", 0, 0);
		mBetLeftButton.centerize();
		// Buttons are centered, so with a width of 100 and hdMultiplier 1 the left button is
		// centered at x -120, leaving its right edge 70 from center. The right button mirrors
		// this.
		mBetLeftButton.position = new Vector3(-mBetLeftButton.width - 20 * UI.instance.hdMultiplier, 0, 0);
		
		
		mBetLeftText = Fonts.GETTEXTBLOCK(mToolkit, "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.UpperCenter, TextAlignment.Center, 20);
			// Each name label takes its button's x and sits 50 units above the button's center.
			mBetLeftText.position = new Vector3(mBetLeftButton.position.x, mBetLeftButton.position.y + 50 * UI.instance.hdMultiplier, 0);
		
		mBetLeftButton.parentUIObject = mParent;
		mBetLeftText.parentUIObject = mParent;
		
		
		mBetRightButton = UIButton.create(mToolkit, "Select_Up.png", "Select_Down.png", 0, 0);
		mBetRightButton.centerize();
		mBetRightButton.position = new Vector3(mBetRightButton.width + 20 * UI.instance.hdMultiplier, 0, 0);
		
		
		mBetRightText = Fonts.GETTEXTBLOCK(mToolkit, "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.UpperCenter, TextAlignment.Center, 20);
				mBetRightText.position = new Vector3(mBetRightButton.position.x, mBetRightButton.position.y + 50 * UI.instance.hdMultiplier, 0);
		
		mBetRightButton.parentUIObject = mParent;
		mBetRightText.parentUIObject = mParent;
		
		
		// Each handler checks for subscribers first, so a tap nobody listens to does nothing.
		mBetRightButton.onTouchUpInside += OnRightButton;
		mBetLeftButton.onTouchUpInside += OnLeftButton;
		
		
		
		mPredictText = Fonts.GETTEXTBLOCK(mToolkit, "sqrBldCnd", Fonts.COLOR_ORANGE, TextAnchor.UpperCenter, TextAlignment.Center, 20);
		mPredictText.client.GetComponent<TextMesh>().text = "Predict a victor!";
		// Both prompt lines are placed from the buttons' y, at 30 and 50 units below them.
		mPredictText.position = new Vector3(0, mBetRightButton.position.y - 30 * UI.instance.hdMultiplier, 0);
		mPredictText.parentUIObject = mParent;
		
		mPredictLineTwoText = Fonts.GETTEXTBLOCK(mToolkit, "sqrRoman", Fonts.COLOR_ORANGE, TextAnchor.UpperCenter, TextAlignment.Center, 14);
			mPredictLineTwoText.client.GetComponent<TextMesh>().text = "Your character will receive power up stats based on your choice.";
		mPredictLineTwoText.position = new Vector3(0, mBetRightButton.position.y - 50 * UI.instance.hdMultiplier, 0);
		mPredictLineTwoText.parentUIObject = mParent;
		
		
		
		
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBetRightButton);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBetLeftButton);
	}
	
	public string leftName
	{
		set {mBetLeftText.client.GetComponent<TextMesh>().text = value;}
	}
	
	public string rightName
	{
		set {mBetRightText.client.GetComponent<TextMesh>().text = value;}
	}
	
	protected void OnLeftButton(UIButton u)
	{
		if (onLeftChosen != null)
			onLeftChosen();
	}
	
	protected void OnRightButton(UIButton u)
	{
		if (onRightChosen != null)
			onRightChosen();
	}
	
	public override bool hidden
	{
		get {return base.hidden;}
		set { 
			base.hidden = value;
			
			mPredictText.hidden = value;
			mBetLeftText.hidden = value;
			mBetRightText.hidden = value;
			mPredictLineTwoText.hidden = value;
			
			if (value == true)
			{
				// Touch is turned off before the shrink starts, so a button cannot be pressed
				// while it animates away or while hidden.
				mBetLeftButton.touchEnabled = false;
				mBetRightButton.touchEnabled = false;
				
				mBetLeftButton.scaleTo(0.5f, new Vector3(0,0,0), Easing.Sinusoidal.easeIn);
				mBetRightButton.scaleTo(0.5f, new Vector3(0,0,0), Easing.Sinusoidal.easeIn);
			}
			else
			{
				mBetLeftButton.touchEnabled = true;
				mBetRightButton.touchEnabled = true;
				
				// scaleFromTo gives an explicit zero start, so the grow plays in full even if the
				// shrink never finished.
				mBetLeftButton.scaleFromTo(0.5f, new Vector3(0,0,0), new Vector3(1,1,1), Easing.Sinusoidal.easeIn);
				mBetRightButton.scaleFromTo(0.5f, new Vector3(0,0,0), new Vector3(1, 1, 1), Easing.Sinusoidal.easeIn);
			}
				
		}
	}
}
