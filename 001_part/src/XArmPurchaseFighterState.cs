/*
 * Three states drive the fighter purchase flow, and ChooseFighterBaseState.Constructor builds each
 * one from a Hashtable of shared objects. LoadBaseFightersState requests the fighter list over
 * HTTP, parses the XML and passes the field nodes out through onFightersLoaded. ChooseFighterState
 * lets the player page through fighters and fills the screen from each one. It then raises
 * onFighterChosen, or opens the buy-credits popup when credits are short. BuyFighterState sends
 * the purchase for the current list item and applies the cost locally after the sync. It then
 * raises onBuy or onError.
 */
using System.Collections;
using UnityEngine;

public class ChooseFighterBaseState : BasicState {

	public override void Constructor(Hashtable aObject)
	{
		// A key the caller leaves out makes the Hashtable return null, and casting null succeeds,
		// so that field is just null. BuyFighterState, for example, is built without
		// informationPopup or buyCreditsPopup.
		base.Constructor(aObject);
		mPopup = (XArmPopupWithText)aObject["popup"];
		mActionsController = (ActionsController)aObject["actionsController"];
		mBaseFightersList = (XArmCenterObjectList)aObject["baseFighters"];
		mBuyMoreCreditsPopup = (XArmPurchaseCreditsPopup)aObject["buyCreditsPopup"];
		mScreen = (ChooseFighterScreen)aObject["screen"];
		mInformationPopup = (XArmPopupWithTextAndCloseButton)aObject["informationPopup"];
	}
	protected XArmPopupWithText mPopup;
	protected ActionsController mActionsController;
	protected XArmCenterObjectList mBaseFightersList;
	protected XArmPurchaseCreditsPopup mBuyMoreCreditsPopup;
	protected XArmPopupWithTextAndCloseButton mInformationPopup;
	protected ChooseFighterScreen mScreen;
}

public class LoadBaseFightersState : ChooseFighterBaseState {
	public delegate void BaseFightersDelegate(XMLNodeList aBaseFighters);
	public event BaseFightersDelegate onFightersLoaded;
	protected XMLNodeList mBaseFighters;
	public XMLNodeList baseFighters {
		get { return mBaseFighters; }
	}
	
	
	public override void Enter ()
	{
		base.Enter ();
		LoadBaseFighters();
	}

	private void LoadBaseFighters()
	{
		mPopup.ShowPopupMessage();
		mPopup.ChangePopupMessage ("Loading Fighters.");
		
		LoadFromInternetz();
	}
	
	
	
	private void LoadFromInternetz()
	{
		WWW baseFightersFromDB = new WWW("http://game-api.example/admin/project/requests/api_request_LoadBaseFighters.php");
		
		
		WaitForWWWAction waitForFighters = ScriptableObject.CreateInstance<WaitForWWWAction>();
		waitForFighters.Constructor(new Hashtable() {
			{"WWW",baseFightersFromDB}
		});
		waitForFighters.onExit+=OnLoadBaseFighters;
		mActionsController.AddAction(waitForFighters, true);
	}


	private void OnLoadBaseFighters(IUpdateable aUpdateable)
	{				
		WaitForWWWAction aWait = (WaitForWWWAction)aUpdateable;
		// A null error counts as success. On failure no event is raised, so the world stays in
		// this state with the error message showing.
		if(aWait.www.error == null)
		{
			mPopup.ChangePopupMessage("Fighters Loaded");
			XMLParser bParser = new XMLParser();
			XMLNode baseFightersXMLNode = bParser.Parse(aWait.www.text);
			XMLNodeList baseFightersList = baseFightersXMLNode.GetNodeList("hub>0>schema>0>field");
			if(onFightersLoaded!=null)
				onFightersLoaded(baseFightersList);
		}else{
			mPopup.ChangePopupMessage("Error Loading Base Fighters");
			Globals.ERROR_NOWWW();
		}
	}
}

public class ChooseFighterState : ChooseFighterBaseState {
	public delegate void OnFighterChosen();
	public event OnFighterChosen onFighterChosen;
	public event OnFighterChosen onBackChosen;
	public override void Enter ()
	{
		base.Enter ();
		
		mScreen.selector.onNext+=OnNextFighterPressed;
		mScreen.selector.onBack+=OnPreviousFighterPressed;
		
		mScreen.onBuyNowPressed+=OnCheckCredits;
		mScreen.onBackPressed+=OnBackPressed;
		
		mBaseFightersList.onChange+=OnNewFighter;
		// Subscribing to onChange before SelectItem(0) lets any change raised by that selection
		// reach OnNewFighter and fill the screen for the first fighter.
		mBaseFightersList.SelectItem(0);
		
		// The information popup appears only when this call returns false, and the selectors stay
		// hidden until OnInfoClosed shows them again.
		if(!XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_PURCHASEFIGHTER))
		{
			mInformationPopup.ShowPopupMessage();
			mInformationPopup.onClose += OnInfoClosed;
			mScreen.HideSelectors();
		}
	}

	void OnInfoClosed ()
	{
		mScreen.ShowSelectors();
	}

	void OnCheckCredits ()
	{
		// The test is strictly greater: with a cost of 150 and 100 credits the buy-credits popup
		// opens, while exactly 150 credits chooses the fighter.
		if(mScreen.costCredits > mScreen.playerCredits)
		{
			OnNeedMoreCreds();
		}else{
			OnChooseFighter();
		}
	}
	
	private void OnNextFighterPressed()
	{
		mBaseFightersList.NextItem();
	}
	
	private void OnPreviousFighterPressed()
	{
		mBaseFightersList.PreviousItem();
	}
	
	private void OnNewFighter(XMLNode aNode)
	{
		mScreen.stamina = int.Parse(aNode.GetValue ("@base_fighter_stamina"));
		mScreen.strength = int.Parse(aNode.GetValue ("@base_fighter_strength"));
		mScreen.punching = int.Parse(aNode.GetValue ("@base_fighter_punching"));
		mScreen.kicking = int.Parse(aNode.GetValue ("@base_fighter_kicking"));
		mScreen.mental = int.Parse(aNode.GetValue ("@base_fighter_mental"));
		mScreen.costCredits = int.Parse(aNode.GetValue ("@base_fighter_cost"));
		mScreen.SetFighterName(aNode.GetValue("@base_fighter_firstname") + " " + aNode.GetValue("@base_fighter_lastname"));				
	}

	private void OnNeedMoreCreds()
	{
		mBuyMoreCreditsPopup.ChangePopupMessage("You do not have enough credits\nto purchase this fighter.\n\nPurchase X Credits?\n100 Credits = $.99");
		mBuyMoreCreditsPopup.ShowPopupMessage();
		// These handlers are added each time the popup opens. OnBuyCreds and OnCloseCreds both
		// remove both of them, so they never stack up across repeated opens.
		mBuyMoreCreditsPopup.onClose+=OnCloseCreds;
		mBuyMoreCreditsPopup.onBuyCredits+=OnBuyCreds;
		mScreen.HideSelectors();
	}

	void OnBackPressed ()
	{
		if(onBackChosen!=null)
			onBackChosen();
	}

	private void OnChooseFighter()
	{
		if(onFighterChosen!=null)
			onFighterChosen();
	}
	
	private void OnBuyCreds()
	{
		mBuyMoreCreditsPopup.onClose-=OnCloseCreds;
		mBuyMoreCreditsPopup.onBuyCredits-=OnBuyCreds;
		mBuyMoreCreditsPopup.HidePopupMessage();
		mScreen.RefreshCredits();
		// Credits are read again and checked again. If they now cover the cost, the flow goes
		// straight to onFighterChosen; if they still fall short, the popup opens again.
		OnCheckCredits();
	}

	private void OnCloseCreds()
	{
		mScreen.ShowSelectors();
		mBuyMoreCreditsPopup.onClose-=OnCloseCreds;
		mBuyMoreCreditsPopup.onBuyCredits-=OnBuyCreds;
	}
	
	/// <summary>
	/// Removing exactly the handlers Enter added keeps them from doubling when the world re-enters
	/// this state after a purchase error.
	/// </summary>
	public override void Exit ()
	{
		mScreen.selector.onNext-=OnNextFighterPressed;
		mScreen.selector.onBack-=OnPreviousFighterPressed;
		mScreen.onBuyNowPressed-=OnCheckCredits;
		mScreen.onBackPressed-=OnBackPressed;
		mBaseFightersList.onChange-=OnNewFighter;
		
		base.Exit ();
	}


	public override void Execute (int aStep)
	{
		
		mScreen.Execute(aStep);
		mBuyMoreCreditsPopup.Execute(aStep);
		mBaseFightersList.Execute(aStep);
		base.Execute (aStep);
	}

}


public class BuyFighterState : ChooseFighterBaseState {
	public delegate void OnBuyFighter ();
	public event OnBuyFighter onBuy;
	public event OnBuyFighter onError;
	protected XArmApiRequest api;
		
	public override void Enter ()
	{
		base.Enter ();
		mScreen.HideSelectors();
		mPopup.ShowPopupMessage();
		BuyFighter();
	}
	
	private void BuyFighter()
	{
		Debug.Log("BUYGING - " + mBaseFightersList.currentItemInfo.GetValue("@base_fighter_id"));
		mPopup.ChangePopupMessage("Purchasing Fighter");
		api = ScriptableObject.CreateInstance<XArmApiRequest>();
		
		// syncValues carries the balance expected after the purchase, credits minus cost, as a
		// string: 250 credits and a cost of 100 give "150".
		Hashtable apiValues = new Hashtable()
		{
			{"link","http://game-api.example/admin/project/requests/api_user_PurchasePlayersFighter.php"},
			{"sync",true},
			{"apiValues",new Hashtable() {
				{"xarm_player_id",Globals.XARM_PLAYER.playerid},
				{"base_fighter_id",mBaseFightersList.currentItemInfo.GetValue("@base_fighter_id")}
			}},
			{"syncValues",new Hashtable() {
				{"xarm_player_id",Globals.XARM_PLAYER.playerid},
				{"xarm_player_xarmcredits",Globals.XARM_PLAYER.credits - int.Parse(mBaseFightersList.currentItemInfo.GetValue("@base_fighter_cost")) + ""}
			}}
		};
		
		api.Constructor(apiValues);
		// This state's Execute drives the request by calling api.Execute each step, not the
		// actions controller. On request completion the player fighter is built from the response;
		// on sync completion the cost is deducted locally.
		api.onRequestComplete+=OnRequestComplete;
		api.onSyncComplete+=OnSyncComplete;
		api.onRequestError+=OnRequestError;
		api.onSyncError+=OnSyncError;				
	}
	private void OnRequestComplete(XArmApiRequest a)
	{
		Globals.XARMAPI_CREATEPLAYERFIGHTERFROMXML(a.apiRequest.text);
		mPopup.ChangePopupMessage("Syncing User...");
	}
	private void OnSyncComplete(XArmApiRequest a)
	{		
		Globals.XARM_PLAYER.credits = Globals.XARM_PLAYER.credits - int.Parse(mBaseFightersList.currentItemInfo.GetValue("@base_fighter_cost"));
		mScreen.RefreshCredits();
		mPopup.ChangePopupMessage("Purchase Complete!");
		
		// The purchase message stays up until this TimerAction, created with 30 on the actions
		// controller, exits and OnDisplayedPurchaseComplete raises onBuy.
		TimerAction timer = TimerAction.GETTIMER(30, mActionsController);
		timer.onExit+=OnDisplayedPurchaseComplete;
	}
	private void OnRequestError(XArmApiRequest a)
	{
		mPopup.ChangePopupMessage("Request Error!");
		if(onError!=null)
			onError();
	}
	private void OnSyncError(XArmApiRequest a)
	{
		mPopup.ChangePopupMessage("Sync Error!");
		if(onError!=null)
			onError();
	}
	private void OnDisplayedPurchaseComplete(IUpdateable u)
	{		
		if(onBuy!=null)
			onBuy();
		mPopup.HidePopupMessage();
	}
	
	public override void Exit ()
	{
		// Unity's bool conversion of api is false before BuyFighter has run or after the object is
		// destroyed. Unsubscribing keeps a later callback from reaching this state's handlers.
		if(api)
		{
			api.onRequestComplete-=OnRequestComplete;
			api.onSyncComplete-=OnSyncComplete;
			api.onRequestError-=OnRequestError;
			api.onSyncError-=OnSyncError;
		}
	}

	public override void Execute (int aStep)
	{
		if(api!=null){					
			api.Execute(aStep);
		}
		mBaseFightersList.Execute(aStep);
		base.Execute (aStep);
	}
}
