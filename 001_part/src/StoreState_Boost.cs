/*
 * Runs the boost section of the store: the player steps through boost items, the selected item's
 * bonuses, cost, name and description are shown on StoreScreen_Boost, and buying goes through the
 * StoreState purchase flow. Enter attaches the screen and list handlers, and Exit detaches them
 * before the base Exit. While the request is built, each boost value is added to the shared player
 * fighter's stat, capped at 100, cached and sent. After the purchase, the five stat bars are
 * redrawn from that fighter.
 */
using UnityEngine;
using System.Collections;

public class StoreState_Boost : StoreState
{
	
	protected StoreScreen_Boost mBoostScreen;
	
	public StoreState_Boost() : base()
	{
	}
	
	/// <summary>
	/// The cast of mScreen follows base.Enter, so the base must have set mScreen by then. The help
	/// popup is shown only when the settings call reports it was not already shown.
	/// </summary>
	public override void Enter ()
	{
		base.Enter ();
		mBoostScreen = (StoreScreen_Boost)mScreen;
		mBoostScreen.selector.onNext += OnNextPressed;
		mBoostScreen.selector.onBack += OnPreviousPressed;
		mBoostScreen.onBuyPressed += OnCheckCredits;
		mCenterObjectList.onChange += OnNewItem;
		RefreshStats();
		
		if( !XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_BOOST) )
		{
			ShowInformationPopup(XArmAppSettings.POPUPMESSAGE_BOOST);
		}
		
		// onChange fires only when the list moves, so the item already selected on entry is pushed
		// to the screen here. With no current item, nothing is pushed.
		if( mCenterObjectList.currentItemInfo != null )
		{
			OnNewItem( mCenterObjectList.currentItemInfo );
		}
	}
	
	public override void Exit ()
	{
		mBoostScreen.selector.onNext -= OnNextPressed;
		mBoostScreen.selector.onBack -= OnPreviousPressed;
		mBoostScreen.onBuyPressed -= OnCheckCredits;
		mCenterObjectList.onChange -= OnNewItem;
		base.Exit ();
	}
	
	private void OnCheckCredits()
	{
		// A cost of 500 with 300 credits leads to the buy-more-credits prompt, which is given this
		// method as its callback. A cost of 300 with 500 credits goes on to the confirmation.
		int cost = int.Parse( mCenterObjectList.currentItemInfo.GetValue("@boost_cost") );
		if( cost > mCredits.credits )
		{
			StoreStatePurchaseMoreCredits("You do not have enough credits\nto purchase this boost.\n\nPurchase X Credits?\n1000 Credits = $.99", OnCheckCredits, null);
		}
		else
		{
			OnChose();
		}
	}
	
	private void OnChose()
	{
		int cost = int.Parse( mCenterObjectList.currentItemInfo.GetValue("@boost_cost") );
		StoreStatePurchaseItem(cost, "http://game.example/admin/project/xarmrequests/xarmapi_purchase_PurchaseBoosts.php", "Are you sure you'd like to spend\n" + cost + " to purchase this boost?");
	}
	
	private void OnNextPressed()
	{
		mCenterObjectList.NextItem();
	}
	
	private void OnPreviousPressed()
	{
		mCenterObjectList.PreviousItem();
	}
	
	private void OnNewItem( XMLNode aNode )
	{
		Globals.FLURRY_LOGFLURRYCALL("Boost - View Item");
		
		// Bonuses come from the node the list passes in, while cost, name and description come
		// from the list's current item. int.Parse throws if a boost attribute is missing or not a
		// number.
		int stamina = int.Parse( aNode.GetUnescapedValue("@boost_stamina") );
		int strength = int.Parse( aNode.GetUnescapedValue("@boost_strength") );
		int punching = int.Parse( aNode.GetUnescapedValue("@boost_punching") );
		int kicking = int.Parse( aNode.GetUnescapedValue("@boost_kicking") );
		int mental = int.Parse( aNode.GetUnescapedValue("@boost_mental") );
		
		mBoostScreen.SetBoostCost( mCenterObjectList.currentItemInfo.GetValue("@boost_cost") + "" );
		mBoostScreen.SetBoostName( mCenterObjectList.currentItemInfo.GetUnescapedValue("@boost_name") + "" );
		mBoostScreen.SetBoostDescription( mCenterObjectList.currentItemInfo.GetUnescapedValue("@boost_description") + "");
		mBoostScreen.stamina = stamina;
		mBoostScreen.strength = strength;
		mBoostScreen.punching = punching;
		mBoostScreen.kicking = kicking;
		mBoostScreen.mental = mental;
	}
	
	protected override Hashtable OnStoreStateSetApiValues( Hashtable apiValues )
	{
		
		XMLNode boostNode = mCenterObjectList.currentItemInfo;
		
		
		// Each stat is the fighter's value plus the boost, capped at 100: stamina 95 with a boost
		// of 10 becomes 100, not 105.
		int fighterStamina = Mathf.Min( int.Parse( Globals.XARM_PLAYERSFIGHTER.stamina ) + int.Parse( boostNode.GetValue("@boost_stamina") ), 100 );
		int fighterStrength = Mathf.Min( int.Parse( Globals.XARM_PLAYERSFIGHTER.strength ) + int.Parse( boostNode.GetValue("@boost_strength") ), 100 );
		int fighterPunching = Mathf.Min( int.Parse( Globals.XARM_PLAYERSFIGHTER.punching ) + int.Parse( boostNode.GetValue("@boost_punching") ), 100 );
		int fighterKicking = Mathf.Min( int.Parse( Globals.XARM_PLAYERSFIGHTER.kicking ) + int.Parse( boostNode.GetValue("@boost_kicking") ), 100 );
		int fighterMental = Mathf.Min( int.Parse( Globals.XARM_PLAYERSFIGHTER.mental ) + int.Parse( boostNode.GetValue("@boost_mental") ), 100 );
		
		// The capped values are written to the shared fighter and cached while the request is
		// being built, before OnStoreStatePurchaseComplete runs.
		Globals.XARM_PLAYERSFIGHTER.stamina = fighterStamina +"";
		Globals.XARM_PLAYERSFIGHTER.strength = fighterStrength + "";
		Globals.XARM_PLAYERSFIGHTER.punching = fighterPunching + "";
		Globals.XARM_PLAYERSFIGHTER.kicking = fighterKicking + "";
		Globals.XARM_PLAYERSFIGHTER.mental = fighterMental + "";
		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
		
		apiValues.Add("fighter_stamina", fighterStamina + "");
		apiValues.Add("fighter_strength", fighterStrength + "");
		apiValues.Add("fighter_punching", fighterPunching + "");
		apiValues.Add("fighter_kicking", fighterKicking + "");
		apiValues.Add("fighter_mental", fighterMental + "");
		
		apiValues.Add("salt", XArmSecurity.SECURITY_GETSALT() );
		apiValues.Add("boost_cost", boostNode.GetValue("@boost_cost") );
		apiValues.Add("boost_id", boostNode.GetValue("@boost_id") );
		
		return apiValues;
	}
	
	protected override void OnStoreStatePurchaseComplete ()
	{
		Globals.FLURRY_LOGFLURRYCALL("Boost - Purchase");
		
		RefreshStats();
		base.OnStoreStatePurchaseComplete ();
	}
	
	private void RefreshStats()
	{
		
		// SetFiveBars receives stamina, kicking, punching, mental and strength in that order.
		mBoostScreen.SetFiveBars(
				int.Parse(Globals.XARM_PLAYERSFIGHTER.stamina),
				int.Parse(Globals.XARM_PLAYERSFIGHTER.kicking),
				int.Parse(Globals.XARM_PLAYERSFIGHTER.punching),
				int.Parse(Globals.XARM_PLAYERSFIGHTER.mental),
				int.Parse(Globals.XARM_PLAYERSFIGHTER.strength) );
	}
}
