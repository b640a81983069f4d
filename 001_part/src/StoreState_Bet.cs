/*
 * Store state for buying stat videos and betting on who wins them. Enter wires the selector to
 * list navigation and the buy button to a credit check, then shows an information popup when the
 * settings call reports it has not been shown. If the current item's @video_cost exceeds the
 * displayed credits, the buy-credits popup opens and runs the check again after a purchase.
 * Otherwise the purchase popup opens. A completed purchase builds a stat video record, publishes
 * it on XArmStoreWorld, and randomly places the winner on the left or right; either choice records
 * the bet and moves to "XArmPlayStatVideoWorld".
 */
using UnityEngine;
using System.Collections;

public class StoreState_Bet : StoreState
{
	//---------------------------------------
	// PROTECTED VARIABLES
	//---------------------------------------
	protected StoreScreen_Bet mBetScreen;

	/// <summary>
	/// The bet handlers read the published global record rather than this field.
	/// </summary>
	private XArmStatVideo mStatVideo;

	//---------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------
	public override void Enter()
	{
		base.Enter();
		// The cast throws if the supplied screen is not a StoreScreen_Bet.
		mBetScreen = (StoreScreen_Bet)mScreen;
		mBetScreen.selector.onNext += OnNextPressed;
		mBetScreen.selector.onBack += OnPreviousPressed;
		mBetScreen.onBuy += OnCheckPlayerCreds;
		mBetScreen.ChangeState(StoreScreen_Bet.STATE_SELECT);
		mBetScreen.onWatch += OnWatchVideoAgain;
		if(!XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_STATUPGRADE))
		{
			ShowInformationPopup(XArmAppSettings.POPUPMESSAGE_STATUPGRADE);
		}
	}
	public override void Exit()
	{
		mBetScreen.onWatch -= OnWatchVideoAgain;
		mBetScreen.selector.onNext -= OnNextPressed;
		mBetScreen.selector.onBack -= OnPreviousPressed;
		mBetScreen.onBuy -= OnCheckPlayerCreds;
		base.Exit();
	}

	//---------------------------------------
	// PROTECTED FUNCTIONS
	//---------------------------------------
	protected void OnCheckPlayerCreds()
	{
		// The attribute must parse as an integer, otherwise int.Parse throws; it is compared with
		// the displayed credits, not the global player value.
		int videoCost = int.Parse(mCenterObjectList.currentItemInfo.GetValue("@video_cost"));
		if(videoCost > mCredits.credits)
		{
			// Passing itself as the completion callback re-runs the check after buying: with a
			// cost of 1200 and 500 credits, the buy popup opens, and after a purchase the
			// comparison runs again. A null cancel callback means closing does nothing more.
			StoreStatePurchaseMoreCredits("You do not have enough credits\nto purchase this video.\n\nPurchase X Credits?\n1000 Credits = $.99", OnCheckPlayerCreds, null);
		}
		else
		{
			OnChooseObject();
		}
	}

	private void OnNextPressed()
	{
		mCenterObjectList.NextItem();
	}
	
	private void OnPreviousPressed()
	{
		mCenterObjectList.PreviousItem();
	}

	/// <summary>
	/// Empty hook for subclasses, raised by the screen's watch event.
	/// </summary>
	protected virtual void OnWatchVideoAgain()
	{
	}

	protected virtual void OnChooseObject()
	{
		int videoCost = int.Parse(mCenterObjectList.currentItemInfo.GetValue("@video_cost"));
		StoreStatePurchaseItem(videoCost, "http://store.example/admin/project/xarmrequests/xarmapi_purchase_PurchaseStatsVideo.php", "Are you sure you'd like to spend\n"+videoCost+" to purchase and\nwatch this video?");
	}

	protected override Hashtable OnStoreStateSetApiValues(Hashtable apiValues)
	{
		// Hashtable.Add throws if the popup's table already holds one of these keys.
		apiValues.Add("video_id", mCenterObjectList.currentItemInfo.GetValue("@video_id"));
		apiValues.Add("video_cost", mCenterObjectList.currentItemInfo.GetValue("@video_cost"));//for verification
		apiValues.Add("salt", XArmSecurity.SECURITY_GETSALT());
		return apiValues;
	}

	protected override void OnStoreStatePurchaseComplete()
	{
		// The base call charges the price and unhooks the popup first, which also re-enables the
		// selectors, so they are hidden again below.
		base.OnStoreStatePurchaseComplete();
		mTitleBar.HideSelectors();
		mBetScreen.ChangeState(StoreScreen_Bet.STATE_BET);
		mBetScreen.HideSelectors();
		mStatVideo = ScriptableObject.CreateInstance<XArmStatVideo>();
		mStatVideo.Constructor(new Hashtable() {{"videoNode", mCenterObjectList.currentItemInfo}});
		XArmStoreWorld.XARM_CURRENTSTATVIDEO = mStatVideo;
		mCenterObjectList.SelectNone();

		// The int overload of Random.Range excludes its maximum, so the value is 0 to 99 and ">
		// 50" holds for 49 of 100 values; the winner goes left 49% of the time and right 51%.
		if(Random.Range(0,100) > 50)
		{
			mBetScreen.leftName = mStatVideo.winnerFullName;
			mBetScreen.rightName = mStatVideo.loserFullName;
			mBetScreen.onLeftChosen += OnBetCorrectly;
			mBetScreen.onRightChosen += OnBetIncorrectly;
		}
		else
		{
			mBetScreen.rightName = mStatVideo.winnerFullName;
			mBetScreen.leftName = mStatVideo.loserFullName;
			mBetScreen.onRightChosen += OnBetCorrectly;
			mBetScreen.onLeftChosen += OnBetIncorrectly;
		}
	}

	//---------------------------------------
	// BET FUNCTIONS
	//---------------------------------------
	private void OnBetIncorrectly()
	{
		Debug.Log("OnBetIncorrectly");
		Globals.FLURRY_LOGFLURRYCALL("Bet - Bet Incorrect");
		// Both bet handlers fill in the global record before the transition, so the next level can
		// read the outcome.
		XArmStoreWorld.XARM_CURRENTSTATVIDEO.betCorrectly = false;
		XArmStoreWorld.XARM_CURRENTSTATVIDEO.chosenFighterName = XArmStoreWorld.XARM_CURRENTSTATVIDEO.loserFullName;
		StoreStateTransitionToLevel("XArmPlayStatVideoWorld");
	}

	private void OnBetCorrectly()
	{
		Debug.Log("OnBetCorrectly");
		Globals.FLURRY_LOGFLURRYCALL("Bet - Bet Correct");
		XArmStoreWorld.XARM_CURRENTSTATVIDEO.betCorrectly = true;
		XArmStoreWorld.XARM_CURRENTSTATVIDEO.chosenFighterName = XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerFullName;
		StoreStateTransitionToLevel("XArmPlayStatVideoWorld");
	}
}
