/*
 * Builds a pair of back and next arrow buttons under one parent object centered on the screen, and
 * turns their touch-up presses into onBack and onNext events. The constructor reads optional image
 * names from the hashtable, creates both buttons, wires their handlers and then spreads them apart
 * with SetGap. The hidden and enabled overrides pass state to the base object and then to both
 * buttons. DestroyObject removes the buttons from their managers and drops all event subscribers
 * before the base cleanup.
 */
using System.Collections;
using UnityEngine;

public class BackNextSettable : MonoBehaviour
{
	public virtual void SetupFromXmlNode(XMLNode aNode)
	{
	}
}

public class XArmBackNextSelector : XArmUIObject
{
	public delegate void BackNextDelegate();
	
	protected UIButton mNextButton;
	protected UIButton mBackButton;
	
	
	protected string mBackUpOverride;
	protected string mBackDownOverride;
	protected string mNextUpOverride;
	protected string mNextDownOverride;
	
	public override void Constructor( System.Collections.Hashtable aObject )
	{
		base.Constructor(aObject);
		
		mParent = new UIObject();
		mParent.position = new Vector3(Screen.width/2, -Screen.height/2, 0);
		mToolkit = (UIToolkit)aObject["hudToolkit"];
		
		if (aObject.ContainsKey("nextButtonUp"))
		{
			mNextUpOverride = (string)aObject["nextButtonUp"];
			// With only "nextButtonUp" given, the pressed image falls back to the same name, so
			// the button looks the same when pressed.
			mNextDownOverride = aObject.ContainsKey("nextButtonDown") ? (string)aObject["nextButtonDown"] : mNextUpOverride;
		}
		else
		{
			mNextUpOverride = "SCROLLNEXT_UP.png";
			mNextDownOverride = "SCROLLNEXT_DOWN.png";
		}
		
		mNextButton = UIButton.create(mToolkit, mNextUpOverride, mNextDownOverride, 0, 0, 1);
		mNextButton.centerize();
		mNextButton.parentUIObject = mParent;
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mNextButton, "arrow_btn_down");
		
		if (aObject.ContainsKey("backButtonUp"))
		{
			mBackUpOverride = (string)aObject["backButtonUp"];
			mBackDownOverride = (string)aObject["backButtonDown"];
		}
		else
		{
			mBackUpOverride = "ScrollBack_Up.png";
			mBackDownOverride = "ScrollBack_Down.png";
		}
		
		mBackButton = UIButton.create(mToolkit, mBackUpOverride, mBackDownOverride, 0, 0, 1);
		mBackButton.centerize();
		mBackButton.parentUIObject = mParent;
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBackButton, "arrow_btn_down");
		
		
		mNextButton.onTouchUpInside += OnNextTouchUp;
		mBackButton.onTouchUpInside += OnBackTouchUp;
		
		mEnabled = true;
		
		// Half the screen width, matching the parent's x, pushes each button out to a screen edge
		// (see SetGap).
		SetGap(Screen.width/2);
	}
	
	#region NESTED CLASSES (DESTRUCTION)

	public override void DestroyObject ()
	{
		mNextButton.manager.removeElement(mNextButton);
		mBackButton.manager.removeElement(mBackButton);
		
		onNext = null;
		onBack = null;
		
		base.DestroyObject();
	}
	
	public event BackNextDelegate onNext;
	public event BackNextDelegate onBack;
	
	#endregion
	
	private void OnNextTouchUp(UIButton sender)
	{
		if (onNext != null)
			onNext();
	}
	
	
	private void OnBackTouchUp(UIButton sender)
	{
		if (onBack != null)
			onBack();
	}
	
	/// <summary>
	/// Places the buttons aGap to either side of the parent, inset by half their own width because
	/// they are centered. For example, aGap 400 with a button 60 wide puts next at x 370 and back
	/// at x -370.
	/// </summary>
	public void SetGap(float aGap)
	{
		mNextButton.localPosition = new Vector3(aGap - mNextButton.width/2, 0, 1);
		mBackButton.localPosition = new Vector3(-aGap+ mBackButton.width/2, 0, 1);
	}
	
	public override bool hidden
	{
		get {return base.hidden;}
		set { 
			base.hidden = value;
			// Hiding shrinks both buttons to zero over half a second, and showing grows them back
			// from zero.
			if (value == true)
			{
				mBackButton.scaleTo(0.5f, new Vector3(0,0,1), Easing.Sinusoidal.easeInOut);
				mNextButton.scaleTo(0.5f, new Vector3(0,0,1), Easing.Sinusoidal.easeInOut);
			}
			else
			{
				mBackButton.scaleFrom(0.5f, new Vector3(0,0,1), Easing.Sinusoidal.easeInOut);
				mNextButton.scaleFrom(0.5f, new Vector3(0,0,1), Easing.Sinusoidal.easeInOut);
			}
				
		}
	}
	
	public override bool enabled 
	{
		get {return base.enabled;}
		set { 
			base.enabled = value;
			
			mBackButton.touchEnabled = mEnabled;
			mNextButton.touchEnabled = mEnabled;
			
		} 
	}
}
