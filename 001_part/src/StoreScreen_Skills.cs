/*
 * Shows a skills store page with a back/next selector and two action buttons, watch and buy now,
 * placed at the same spot. BuyMode and WatchMode decide which of the two is visible. Each button
 * press is passed on as an event with no arguments. The selector is exposed so that outside code
 * can handle its navigation.
 */
using UnityEngine;
using System.Collections;

public class StoreScreen_Skills : StoreScreen 
{
	public delegate void VoidDelegate();
	public event VoidDelegate onBuy;
	public event VoidDelegate onWatch;

	protected XArmBackNextSelector mBackNextSelector;
	protected UIButton mBuyNowButton, mWatchButton;
	
	public override void DestroyObject()
	{
		mBuyNowButton.destroy(); 
		mWatchButton.destroy();
		mBackNextSelector.DestroyObject();
		base.DestroyObject();
	}
	
	override public void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		mBackNextSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
		mBackNextSelector.Constructor( new Hashtable{{"hudToolkit", GetToolkitByFilename("SCROLLNEXT_UP.png")}});

		mWatchButton = UIButton.create(GetToolkitByFilename("Watch_Up.png"), "Watch_Up.png", "Watch_Down.png");
		mWatchButton.centerize();
		mWatchButton.onTouchUpInside += OnWatchPressed;

		mBuyNowButton = UIButton.create(GetToolkitByFilename("BuyNow_Up.png"), "BuyNow_Up.png", "BuyNow_Down.png");
		mBuyNowButton.centerize();
		// Both buttons get the same bottom-centre position from the buy button's height, so only
		// one should be visible at a time.
		mWatchButton.position = mBuyNowButton.position = new Vector3(Screen.width/2, -Screen.height + mBuyNowButton.height/2, 0);
		mBuyNowButton.onTouchUpInside += OnBuyPressed;

		Globals.BUTTON_SETTOUCHANIMATIONS(mWatchButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mBuyNowButton);
	}

	/// <summary>
	/// Disables input without hiding anything, so the buttons stay visible but do not react.
	/// </summary>
	public override void HideSelectors()
	{
		mWatchButton.touchEnabled = false;
		mBackNextSelector.enabled = false;
		mBuyNowButton.touchEnabled = false;
	}
	
	public override void ShowSelectors()
	{
		mWatchButton.touchEnabled = true;
		mBuyNowButton.touchEnabled = true;
		mBackNextSelector.enabled = true;
	}
	
	/// <summary>
	/// BuyMode and WatchMode each show one button and hide the other; touch enabling is set
	/// separately.
	/// </summary>
	public void BuyMode()
	{		
		mWatchButton.hidden = true;
		mBuyNowButton.hidden = false;
	}

	public void WatchMode()
	{		
		mWatchButton.hidden = false;
		mBuyNowButton.hidden = true;
	}

	public void BuyButtonEnabled(bool aEnabled)
	{
		mBuyNowButton.touchEnabled = aEnabled;
	}

	/// <summary>
	/// No handlers are attached to the selector here, so its back and next events must be handled
	/// through this property.
	/// </summary>
	public XArmBackNextSelector selector
	{
		get{return mBackNextSelector;}
	}
	
	
	private void OnBuyPressed(UIButton u)
	{
		if (onBuy != null)
		{
			onBuy();
		}
	}
	
	private void OnWatchPressed(UIButton u)
	{
		if (onWatch != null)
		{
			onWatch();
		}
	}
}
