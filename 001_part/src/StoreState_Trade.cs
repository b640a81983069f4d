/*
 * Runs the fighter trade section of the store, where the player sells the current fighter and buys
 * a base fighter from a list. Every price shown and charged is the listed base cost minus 675, the
 * amount the confirmation text names for the sale. A completed trade builds the new player fighter
 * from the server response and loads the fighter naming level.
 */
using UnityEngine;
using System.Collections;

public class StoreState_Trade : StoreState
{
	
	protected StoreScreen_Trade mTradeScreen;
	
	public StoreState_Trade() : base()
	{
	}
	
	public override void Enter ()
	{
		base.Enter ();
		mTradeScreen = (StoreScreen_Trade)mScreen;
		mTradeScreen.selector.onNext += OnNextFighterPressed;
		mTradeScreen.selector.onBack += OnPreviousFighterPressed;
		mTradeScreen.onBuyNowPressed += OnCheckCredits;
		mCenterObjectList.onChange += OnNewFighter;
		
		if( !XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_PURCHASEFIGHTER) )
		{
			ShowInformationPopup(XArmAppSettings.POPUPMESSAGE_PURCHASEFIGHTER);
		}
		// The first fighter is selected after OnNewFighter is subscribed, so the screen shows it
		// if the selection raises onChange.
		mCenterObjectList.SelectItem(0);
	}
	
	public override void Exit ()
	{
		mTradeScreen.selector.onNext -= OnNextFighterPressed;
		mTradeScreen.selector.onBack -= OnPreviousFighterPressed;
		mTradeScreen.onBuyNowPressed -= OnCheckCredits;
		mCenterObjectList.onChange -= OnNewFighter;
		base.Exit ();
	}
	
	private void OnCheckCredits()
	{
		// A fighter listed at 2000 needs 1325 credits. When credits are short, the buy-more prompt
		// is given this method as its callback.
		int value = int.Parse(mCenterObjectList.currentItemInfo.GetValue("@base_fighter_cost")) - 675;
		if( value > mCredits.credits )
		{
			StoreStatePurchaseMoreCredits("You do not have enough credits\nto purchase this fighter.\n\nPurchase X Credits?\n1000 Credits = $.99", OnCheckCredits, null);
		}
		else
		{
			OnChooseFighter();
		}
	}
	
	private void OnNextFighterPressed()
	{
		mCenterObjectList.NextItem();
	}
	
	private void OnPreviousFighterPressed()
	{
		mCenterObjectList.PreviousItem();
	}
	
	private void OnNewFighter( XMLNode aNode )
	{
		
		mTradeScreen.stamina = int.Parse( aNode.GetValue("@base_fighter_stamina") );
		mTradeScreen.strength = int.Parse( aNode.GetValue("@base_fighter_strength") );
		mTradeScreen.punching = int.Parse( aNode.GetValue("@base_fighter_punching") );
		mTradeScreen.kicking = int.Parse( aNode.GetValue("@base_fighter_kicking") );
		mTradeScreen.mental = int.Parse( aNode.GetValue("@base_fighter_mental") );
		
		mTradeScreen.SetFighterName(aNode.GetValue("@base_fighter_firstname") + " " + aNode.GetValue("@base_fighter_lastname"));
		// The price shown uses the same minus-675 rule as the credit check and the purchase, so
		// all three agree.
		mTradeScreen.SetFighterCost( int.Parse(mCenterObjectList.currentItemInfo.GetValue("@base_fighter_cost") ) - 675);
		
	}
	
	private void OnChooseFighter()
	{
		int cost = int.Parse( mCenterObjectList.currentItemInfo.GetValue("@base_fighter_cost") ) - 675;
		StoreStatePurchaseItem(cost, "http://game.example/admin/project/xarmrequests/xarmapi_user_SellPlayersFighterAndPurchaseNewOne.php", "Are you sure you'd like to sell your fighter?\n You will get " + 675 + " creds for the sale and keep\nall unlocked moves, however you will\nlose your XP and W/L standings.");
	}
	
	protected override Hashtable OnStoreStateSetApiValues(Hashtable apiValues)
	{
		
		// Only the fighter id is added here, and then the base class's values are applied to the
		// same table.
		apiValues.Add("base_fighter_id", mCenterObjectList.currentItemInfo.GetValue("@base_fighter_id"));
		
		return base.OnStoreStateSetApiValues(apiValues);
	}
	
	protected override void OnStoreStatePurchaseComplete ()
	{
		Globals.FLURRY_LOGFLURRYCALL("Trade - Trade Complete");
		
		// The new fighter is created from the raw response text of the purchase popup's request
		// before the naming level is loaded.
		Globals.XARMAPI_CREATEPLAYERFIGHTERFROMXML( mPurchasePopup.theApi.apiRequest.text );
		Globals.LOADLEVEL("XArmNameFighterWorld");
		
		base.OnStoreStatePurchaseComplete ();
	}
}
