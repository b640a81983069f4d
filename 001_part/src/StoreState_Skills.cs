/*
 * Runs the skill video section of the store: the player browses videos, buys locked ones through
 * the StoreState purchase flow, and watches owned ones in a separate level. Enter and Exit attach
 * and detach the same screen and list handlers. Both watching and a completed purchase store a new
 * XArmSkillVideo for the current item in XArmStoreWorld.XARM_CURRENTSKILLVIDEO.
 */
using UnityEngine;
using System.Collections;

public class StoreState_Skills : StoreState
{
	
	protected StoreScreen_Skills mSkillScreen;
	
	public StoreState_Skills() : base()
	{
	}
	
	public override void Enter ()
	{
		base.Enter ();
		mSkillScreen = (StoreScreen_Skills)mScreen;
		mSkillScreen.selector.onNext += OnNextPressed;
		mSkillScreen.selector.onBack += OnPreviousPressed;
		mSkillScreen.onBuy += OnCheckPlayerCreds;
		mSkillScreen.onWatch += OnWatchVideoAgain;
		mCenterObjectList.onChange += OnListChanged;
		
		if( !XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_SKILLUPGRADE) )
		{
			ShowInformationPopup(XArmAppSettings.POPUPMESSAGE_SKILLUPGRADE);
		}
	}
	
	public override void Exit ()
	{
		mSkillScreen.onWatch -= OnWatchVideoAgain;
		mSkillScreen.selector.onNext -= OnNextPressed;
		mSkillScreen.selector.onBack -= OnPreviousPressed;
		mSkillScreen.onBuy -= OnCheckPlayerCreds;
		mCenterObjectList.onChange -= OnListChanged;
		base.Exit ();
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
	/// An owned video switches the screen to watch mode. Otherwise the screen shows buy mode, and
	/// buying is enabled only when the fighter's level reaches the required level: with a
	/// requirement of 5, level 4 disables it and level 5 enables it.
	/// </summary>
	protected virtual void OnListChanged( XMLNode aNode )
	{
		Globals.FLURRY_LOGFLURRYCALL("Skills - View Item");
		
		int id = int.Parse( aNode.GetValue("@video_id") );
		
		if( Globals.XARM_PLAYER.OwnsSkillVideo( id ) )
		{
			mSkillScreen.WatchMode();
		}
		else
		{
			mSkillScreen.BuyMode();
			int lvl = int.Parse(aNode.GetValue("@unlockable_requiredlevel"));
			if( lvl > Globals.XARM_PLAYERSFIGHTER.level )
			{
				mSkillScreen.BuyButtonEnabled( false );
			}
			else
			{
				mSkillScreen.BuyButtonEnabled( true );
			}
		}
	}
	
	protected void OnCheckPlayerCreds()
	{
		// The credit check runs before any purchase. When credits are short, the buy-more prompt
		// is given this method as its callback.
		int cost = int.Parse( mCenterObjectList.currentItemInfo.GetValue("@unlockable_cost") );
		if( cost > mCredits.credits )
		{
			StoreStatePurchaseMoreCredits("You do not have enough credits\nto purchase this video.\n\nPurchase X Credits?\n100 Credits = $.99", OnCheckPlayerCreds, null);
		}
		else
		{
			OnChooseVideo();
		}
	}
	
	protected virtual void OnWatchVideoAgain()
	{
		// The video is built from the current list item and stored in a static field before the
		// level change, so it is already set when XArmPlaySkillVideoWorld loads.
		XArmStoreWorld.XARM_CURRENTSKILLVIDEO = ScriptableObject.CreateInstance<XArmSkillVideo>();
		XArmStoreWorld.XARM_CURRENTSKILLVIDEO.Constructor (
			new Hashtable()
			{
				{"videoNode",mCenterObjectList.currentItemInfo}
			}
		);
		StoreStateTransitionToLevel("XArmPlaySkillVideoWorld");
	}
	
	protected virtual void OnChooseVideo()
	{
		int cost = int.Parse( mCenterObjectList.currentItemInfo.GetValue("@unlockable_cost") );
		StoreStatePurchaseItem(cost, "http://game.example/admin/project/xarmrequests/xarmapi_purchase_PurchaseSkillVideo.php", "Are you sure you'd like to spend\n" + cost + " to purchase and\n unlock this move?");
	}
	
	protected override Hashtable OnStoreStateSetApiValues (Hashtable apiValues)
	{
		apiValues.Add("video_id",mCenterObjectList.currentItemInfo.GetValue("@video_id"));
		apiValues.Add("video_cost",mCenterObjectList.currentItemInfo.GetValue("@unlockable_cost"));
		apiValues.Add("salt", XArmSecurity.SECURITY_GETSALT());
		return apiValues;
	}
	
	protected override void OnStoreStatePurchaseComplete ()
	{
		Globals.FLURRY_LOGFLURRYCALL("Skills - Purchase Item");
		
		XArmStoreWorld.XARM_CURRENTSKILLVIDEO = ScriptableObject.CreateInstance<XArmSkillVideo>();
		XArmStoreWorld.XARM_CURRENTSKILLVIDEO.Constructor (
			new Hashtable()
			{
				{"videoNode",mCenterObjectList.currentItemInfo}
			}
		);
		// The purchase is added to the player and the item is re-evaluated, which flips the screen
		// to watch mode before the base completion runs.
		Globals.XARM_PLAYER.AddPurchasedSkillVideoById( int.Parse( mCenterObjectList.currentItemInfo.GetValue("@video_id") ) );
		OnListChanged(mCenterObjectList.currentItemInfo);
		base.OnStoreStatePurchaseComplete ();
	}
	
}
