/*
 * Base state for store screens. The constructor pulls the screen, popups, list, title bar and
 * credits display out of a Hashtable by fixed keys, and Execute passes each step on to the parts
 * that are present. Three modal flows (buy credits, information, buy item) each show a popup,
 * subscribe handlers to it, and disable the title bar and screen selectors through
 * PauseAllButtons. Their handlers unsubscribe again, and most of them re-enable the selectors. The
 * item flow keeps the price in mPurchasePrice until the buy event takes it off the global player
 * credits, and subclasses extend it through the virtual value hooks and the transition event.
 */
using UnityEngine;
using System.Collections;

public class StoreState : BasicState 
{
	public delegate void StoreStateVoidDelegate();
	public delegate void StoreStateTransitionDelegate(string aLevel);

	/// <summary>
	/// Raised with the target level name by StoreStateTransitionToLevel; this class never loads the
	/// level itself.
	/// </summary>
	public event StoreStateTransitionDelegate onTransitionLevel;

	//---------------------------------------
	// PROTECTED VARIABLES
	//---------------------------------------
	protected UIButton mChooseButton;
	protected UISprite mLoggingInSprite;
	protected XArmPopupWithText mPopup;
	protected ActionsController mActionsController;
	protected XArmCenterObjectList mCenterObjectList;
	protected XArmPurchaseItemPopup mPurchasePopup;
	protected XArmPurchaseCreditsPopup mBuyMoreCreditsPopup;
	protected XArmPopupWithTextAndCloseButton mInformationPopup;
	protected StoreScreen mScreen;
	protected XArmXCreditsDisplay mCredits;
	/// <summary>
	/// Callbacks for one buy-credits popup at a time; each is cleared once it has fired.
	/// </summary>
	protected StoreStateVoidDelegate mOnCreditsComplete;
	protected StoreStateVoidDelegate mOnCreditsCancel;
	protected TitleBar mTitleBar;
	/// <summary>
	/// Cost of the item popup now open; it is set when the popup opens, subtracted on buy, then
	/// reset to 0.
	/// </summary>
	protected int mPurchasePrice;

	//---------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		// Keys must match the Hashtable's creator: a missing key yields null, and a value of the
		// wrong type throws InvalidCastException.
		mScreen = (StoreScreen)aObject["screen"];
		mPopup = (XArmPopupWithText)aObject["popup"];
		mActionsController = (ActionsController)aObject["actionsController"];
		mCenterObjectList = (XArmCenterObjectList)aObject["centerObjectList"];
		mPurchasePopup = (XArmPurchaseItemPopup)aObject["purchasePopup"];
		mBuyMoreCreditsPopup = (XArmPurchaseCreditsPopup) aObject["buyCreditsPopup"];
		mInformationPopup = (XArmPopupWithTextAndCloseButton) aObject["infoPopup"];
		mTitleBar = (TitleBar) aObject["bar"];
		mCredits = (XArmXCreditsDisplay) aObject["credits"];
	}

	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		// Each part is tested through its conversion to bool, so parts absent from the Hashtable
		// are skipped; the title bar and credits display are not stepped here.
		if(mScreen)
		{
			mScreen.Execute(aStep);
		}
		if(mBuyMoreCreditsPopup)
		{
			mBuyMoreCreditsPopup.Execute(aStep);
		}
		if(mInformationPopup)
		{
			mInformationPopup.Execute(aStep);
		}
		if(mCenterObjectList)
		{
			mCenterObjectList.Execute(aStep);
		}
		if(mActionsController)
		{
			mActionsController.Execute(aStep);
		}
		if(mPopup)
		{
			mPopup.Execute(aStep);
		}
		if(mPurchasePopup)
		{
			mPurchasePopup.Execute(aStep);
		}
	}

	//---------------------------------------
	// PROTECTED FUNCTIONS
	//---------------------------------------
	protected virtual void StoreStateTransitionToLevel(string aNewLevel)
	{
		// Raising an event with no subscribers would throw, hence the null check.
		if(onTransitionLevel != null)
		{
			onTransitionLevel(aNewLevel);
		}
	}

	protected virtual void StoreStatePurchaseMoreCredits(string aMessage, StoreStateVoidDelegate aOnComplete, StoreStateVoidDelegate aOnCancel)
	{
		Debug.Log("OnPurchaseMoreCredits");
		// Unlike Execute, this path needs mBuyMoreCreditsPopup to be non-null.
		mBuyMoreCreditsPopup.ChangePopupMessage(aMessage);
		mBuyMoreCreditsPopup.ShowPopupMessage();
		mBuyMoreCreditsPopup.onClose += OnStoreStateCloseCredits;
		mBuyMoreCreditsPopup.onBuyCredits += OnStoreStateBuyCreditsComplete;
		// A second call before the popup closes replaces both stored callbacks.
		mOnCreditsComplete = aOnComplete;
		mOnCreditsCancel = aOnCancel;
		PauseAllButtons(true);
	}

	protected void OnStoreStateBuyCreditsComplete()
	{
		mBuyMoreCreditsPopup.onClose -= OnStoreStateCloseCredits;
		mBuyMoreCreditsPopup.onBuyCredits -= OnStoreStateBuyCreditsComplete;
		// Unlike the close path, this leaves the selectors paused.
		mBuyMoreCreditsPopup.HidePopupMessage();
		// The credits change outside this class during the purchase, so the display is re-read
		// from the global player.
		mCredits.credits = Globals.XARM_PLAYER.credits;
		if(mOnCreditsComplete != null) mOnCreditsComplete();
		mOnCreditsComplete = null;
	}
	protected void OnStoreStateCloseCredits()
	{
		PauseAllButtons(false);
		mBuyMoreCreditsPopup.onClose -= OnStoreStateCloseCredits;
		mBuyMoreCreditsPopup.onBuyCredits -= OnStoreStateBuyCreditsComplete;
		if(mOnCreditsCancel != null) mOnCreditsCancel();
		mOnCreditsCancel = null;
	}

	protected void ShowInformationPopup(string aMessage)
	{
		mInformationPopup.ChangePopupMessage(aMessage);
		mInformationPopup.ShowPopupMessage();
		// The close handler unsubscribes itself, so each call adds one subscription for one close.
		mInformationPopup.onClose += OnStoreStatePopupClosed;
		PauseAllButtons(true);
	}
	protected void OnStoreStatePopupClosed()
	{
		mInformationPopup.onClose -= OnStoreStatePopupClosed;
		PauseAllButtons(false);
	}

	/// <summary>
	/// true hides and false shows the selectors of both the title bar and the screen; both must be
	/// set.
	/// </summary>
	protected void PauseAllButtons(bool aBool)
	{
		if(aBool)
		{
			mTitleBar.HideSelectors();
			mScreen.HideSelectors();
		}
		else
		{
			mTitleBar.ShowSelectors();
			mScreen.ShowSelectors();
		}
	}

	protected void StoreStatePurchaseItem(int aCost, string aLink, string aMessage)
	{
		mPurchasePopup.ChangePopupMessage(aMessage);
		mPurchasePopup.cost = aCost;
		mPurchasePopup.link = aLink;
		// The popup calls these hooks so subclasses can add request fields; the defaults return
		// the table unchanged.
		mPurchasePopup.onSetSyncValues += OnStoreStateSetSyncValues;
		mPurchasePopup.onSetApiValues += OnStoreStateSetApiValues;
		mPurchasePopup.onClose += OnStoreStateClose;
		mPurchasePopup.onBuy += OnStoreStatePurchaseComplete;
		mPurchasePopup.ShowPopupMessage();
		PauseAllButtons(true);
		mPurchasePrice = aCost;
	}
	protected virtual Hashtable OnStoreStateSetApiValues(Hashtable apiValues)
	{
		return apiValues;
	}
	protected virtual Hashtable OnStoreStateSetSyncValues(Hashtable syncValues)
	{
		return syncValues;
	}
	protected virtual void OnStoreStateClose()
	{
		PauseAllButtons(false);
		mPurchasePopup.onSetSyncValues -= OnStoreStateSetSyncValues;
		mPurchasePopup.onSetApiValues -= OnStoreStateSetApiValues;
		mPurchasePopup.onClose -= OnStoreStateClose;
		mPurchasePopup.onBuy -= OnStoreStatePurchaseComplete;
	}
	/// <summary>
	/// Unhooks the same four handlers as the close path, then charges the stored price: 1500
	/// credits and a price of 400 leave 1100, which the display then shows.
	/// </summary>
	protected virtual void OnStoreStatePurchaseComplete()
	{
		PauseAllButtons(false);
		mPurchasePopup.onSetSyncValues -= OnStoreStateSetSyncValues;
		mPurchasePopup.onSetApiValues -= OnStoreStateSetApiValues;
		mPurchasePopup.onClose -= OnStoreStateClose;
		mPurchasePopup.onBuy -= OnStoreStatePurchaseComplete;
		Globals.XARM_PLAYER.credits -= mPurchasePrice;
		mCredits.credits = Globals.XARM_PLAYER.credits;
		mPurchasePrice = 0;
	}
}
