/*
 * Sells credit packs through Android in-app billing and offers Tapjoy as a free alternative. A
 * pack button subscribes to the IABAndroidManager purchase events and starts a store purchase. On
 * success, PurchaseCredits raises the local credit total and sends a request followed by a sync to
 * the backend; its callbacks report progress and, after a timer, re-enable the buttons and raise
 * onBuyCredits. The Tapjoy path swaps the button row for a refresh button, which asks the backend
 * for the player's credits and rewards any increase. Every request lives in the shared api field,
 * which Execute must keep advancing.
 */
using UnityEngine;
using System.Collections;

public class XArmPurchaseCreditsPopup : XArmPopupWithText {

	/// <summary>
	/// Going by their handlers, the three pack buttons sell 1000, 5500 and 12000 credits, in that
	/// order.
	/// </summary>
	protected UIButton mCredits1000Button;
	protected UIButton mCredits3000Button;
	protected UIButton mCredits5000Button;
	protected UIButton mTapJoyButton;
	protected UIButton mCloseButton;
	protected UIButton mRefreshButton;

	/// <summary>
	/// Current backend request; each new request replaces it, and Execute advances only this one.
	/// </summary>
	protected XArmApiRequest api;

	/// <summary>
	/// Credits for the store purchase in progress; set when listening starts and reset to -1 when
	/// it stops.
	/// </summary>
	protected int mStoreKitCreditsPurchased;
	protected int mCredPurchase;

	public delegate void OnPopupAction ();
	public event OnPopupAction onClose;
	public event OnPopupAction onBuyCredits;

	public XArmPurchaseCreditsPopup () : base () {}

	public override void Constructor (Hashtable aObject) {
		base.Constructor (aObject);
		float pLeftOffset = 32 * UI.instance.hdMultiplier;
		float pBottomOffset = 8 * UI.instance.hdMultiplier;
		mCredits1000Button = UIButton.create (mPopupToolkit, "BTTN---1000_UP.png", "BTTN---1000_OVER.png", 0, 0);
		mCredits1000Button.parentUIObject = mParent;
		mCredits1000Button.centerize();
		mCredits1000Button.onTouchUpInside += OnBuy1000Credits;

		mCredits3000Button = UIButton.create (mPopupToolkit, "BTTN---5500_UP.png", "BTTN---5500_OVER.png", 0, 0);
		mCredits3000Button.parentUIObject = mParent;
		mCredits3000Button.centerize();
		mCredits3000Button.onTouchUpInside += OnBuy3000Credits;
		
		mCredits5000Button = UIButton.create (mPopupToolkit, "BTTN---12000_UP.png", "BTTN---12000_OVER.png", 0, 0);
		mCredits5000Button.parentUIObject = mParent;
		mCredits5000Button.centerize();
		mCredits5000Button.onTouchUpInside += OnBuy5000Credits;

		mTapJoyButton = UIButton.create (mPopupToolkit, "Free_Up.png", "Free_Down.png", 0, 0);
		mTapJoyButton.parentUIObject = mParent;
		mTapJoyButton.centerize();
		mTapJoyButton.onTouchUpInside += OnBuyTapJoy;
		
		mCloseButton = UIButton.create (mPopupToolkit, "X_Up.png", "X_Down.png", 0, 0);
		mCloseButton.parentUIObject = mParent;
		mCloseButton.centerize();

		// Lays the row out left to right: the first pack button sits pLeftOffset in from the
		// background's left edge on the bottom row, and each later button's centre is the previous
		// centre plus its own width, all sharing the first button's y.
		float pLeft = -mPopupBackground.width/2;
		mCredits1000Button.localPosition = new Vector3(pLeft+mCredits1000Button.width/2 + pLeftOffset,-mPopupBackground.height/2 + mCredits1000Button.height/2 + pBottomOffset,-1f);
		mCredits3000Button.localPosition = new Vector3(mCredits1000Button.localPosition.x + mCredits3000Button.width, mCredits1000Button.localPosition.y);
		mCredits5000Button.localPosition = new Vector3(mCredits3000Button.localPosition.x + mCredits5000Button.width, mCredits1000Button.localPosition.y);
		mTapJoyButton.localPosition = new Vector3(mCredits5000Button.localPosition.x + mTapJoyButton.width, mCredits1000Button.localPosition.y);
		// The close button is made square at the pack buttons' height and placed 60 * hdMultiplier
		// to the right of the Tapjoy button.
		mCloseButton.setSize(mCredits1000Button.height, mCredits1000Button.height);
		mCloseButton.localPosition = new Vector3(mTapJoyButton.localPosition.x + 60 * UI.instance.hdMultiplier, mCredits1000Button.localPosition.y);

		// The refresh button reuses the close images, sits centred on the button row and stays
		// hidden until the Tapjoy path shows it.
		mRefreshButton = UIButton.create (mPopupToolkit, "X_Up.png", "X_Down.png", 0, 0);
		mRefreshButton.parentUIObject = mParent;
		mRefreshButton.centerize();
		mRefreshButton.localPosition = new Vector3(0,mCredits1000Button.localPosition.y);
		mRefreshButton.setSize(mCredits1000Button.height,mCredits1000Button.height);
		mRefreshButton.hidden = true;


		mCloseButton.onTouchUpInside += OnClosePressed;
		
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mCredits1000Button);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mCredits3000Button);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mCredits5000Button);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mTapJoyButton);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mCloseButton);

		mStoreKitCreditsPurchased = 0;


		mStatusText.localPosition = new Vector3(0,mCloseButton.height/2,-1f);
		ChangePopupMessage ("Purchase X Credits?\n1000 Credits = $.99");

		mPopupToolkit.updatePositions ();
		EnableButtons(false);

	}

	public override void AddBackground(){
		base.AddBackground();

		// Widens the background to 402 * hdMultiplier and keeps its height; this runs inside the
		// base Constructor, before the buttons are placed against the new width.
		mPopupBackground.setSize (402f * UI.instance.hdMultiplier, mPopupBackground.height);
	}

	public override void ShowPopupMessage () {
		base.ShowPopupMessage ();
		// The message is chosen by billing support on every show; without billing, only Tapjoy and
		// close remain usable.
		if (Globals.BILLINGSUPPORTED == true) {
			//Show Billing is supported.
			ChangePopupMessage("Purchase X Credits?\n1000 Credits = $.99\n5500 Credits = $4.99 (500 Credits Free!)\n12000 Credits = $9.99 (2000 Credits Free!)");
		}else{
			ChangePopupMessage ("Billing is not supported on this device!\nYou may still use Tapjoy to earn credits.");
			mCredits1000Button.touchEnabled = false;
			mCredits3000Button.touchEnabled = false;
			mCredits5000Button.touchEnabled = false;
		}
		// Ensures the refresh button never shows when the popup opens.
		mRefreshButton.hidden = true;
	}

	/// <summary>
	/// Pack buttons follow aBool only when billing is supported and otherwise stay disabled
	/// whatever aBool is; close and Tapjoy always follow aBool.
	/// </summary>
	public override void EnableButtons(bool aBool){
		if (Globals.BILLINGSUPPORTED == true) {
			mCredits1000Button.touchEnabled = aBool;
			mCredits3000Button.touchEnabled = aBool;
			mCredits5000Button.touchEnabled = aBool;
		}
		else {
			mCredits1000Button.touchEnabled = false;
			mCredits3000Button.touchEnabled = false;
			mCredits5000Button.touchEnabled = false;
		}
		mCloseButton.touchEnabled = aBool;
		mTapJoyButton.touchEnabled = aBool;
	}

	/// <summary>
	/// Asks the backend for the player's stored credits with no sync step, sending the player id
	/// and the salt from XArmSecurity. Input stays disabled until the completion or error callback
	/// re-enables it.
	/// </summary>
	void RefreshCredits( string aPurchaseMessage ){
		ChangePopupMessage (aPurchaseMessage);

		EnableButtons (false);
		api = ScriptableObject.CreateInstance<XArmApiRequest> ();
		Hashtable args = new Hashtable (){
			{"link","http://game-backend.example/admin/project/xarmrequests/xarmapi_user_RefreshPlayer.php"},
			{"sync",false},
			{"apiValues",new Hashtable (){
					{"xarm_player_id",Globals.XARM_PLAYER.playerid},
					{"salt", XArmSecurity.SECURITY_GETSALT()}
				}
			}
		};
		
		api.Constructor(args);
		api.onRequestComplete += OnRefreshComplete;
		api.onRequestError += OnRequestError;

	}

	/// <summary>
	/// Reads the credit attribute from the first field node of the response, and int.Parse throws
	/// if it is missing or not numeric. Only an increase counts: with 200 held and 700 returned,
	/// the message reports 500 and the local total becomes 700, while an equal or lower value
	/// leaves the local total unchanged.
	/// </summary>
	void OnRefreshComplete( XArmApiRequest a ){
		string xmlString = a.apiRequest.text;
		XMLParser pXMLParser = new XMLParser();
		
		XMLNode pXMLData = pXMLParser.Parse (xmlString);
		XMLNode pPlayerNode = pXMLData.GetNode("hub>0>schema>0>field>0");
		int pCred = int.Parse(pPlayerNode.GetValue("@xarm_player_xarmcredits"));

		if ( pCred > Globals.XARM_PLAYER.credits ){
			ChangePopupMessage ("Refresh Complete \n " + (pCred-Globals.XARM_PLAYER.credits) + " Credits Rewarded.");
			Globals.XARM_PLAYER.credits = pCred;
			EnableButtons (true);
			if ( onBuyCredits != null){
				onBuyCredits();
			}
		}else{
			ChangePopupMessage ("Refresh Complete \n No Credits Rewarded.");
			EnableButtons(true);
		}
	}



	/// <summary>
	/// Adds the purchased credits to the local total before building the request, so syncValues
	/// carries the new total: 300 held plus a 1000 pack sends "1300". The request posts the amount,
	/// then syncs that total.
	/// </summary>
	void PurchaseCredits(int aCreditsAmount, string aPurchaseMessage){	
		ChangePopupMessage (aPurchaseMessage);
		mCredPurchase = aCreditsAmount;
		EnableButtons (false);
		api = ScriptableObject.CreateInstance<XArmApiRequest> ();
		Globals.XARM_PLAYER.credits += mCredPurchase;
		Hashtable args = new Hashtable (){
			{"link","http://game-backend.example/admin/project/xarmrequests/xarmapi_purchase_PurchaseXarmCredits.php"},
			{"sync",true},
			{"apiValues",new Hashtable (){
					{"xarm_player_id",Globals.XARM_PLAYER.playerid},
					{"xarm_purchase_amount", ""+aCreditsAmount},
					{"salt", XArmSecurity.SECURITY_GETSALT()}
				}
			},
			{"syncValues",new Hashtable (){
					{"xarm_player_id",Globals.XARM_PLAYER.playerid},
					{"xarm_player_xarmcredits", ""+Globals.XARM_PLAYER.credits}
				}
			}
		};
		
		api.Constructor(args);
		api.onRequestComplete += OnRequestComplete;
		api.onSyncComplete += OnSyncComplete;
		api.onRequestError += OnRequestError;
		api.onSyncError += OnSyncError;
	}

	/// <summary>
	/// First stage done; the sync stage still follows.
	/// </summary>
	void OnRequestComplete( XArmApiRequest a ){
		ChangePopupMessage ("Syncing User...");
	}
	/// <summary>
	/// The timer of 30 runs on mActionsController, which advances only through Execute, so the
	/// message stays up until the timer exits.
	/// </summary>
	void OnSyncComplete( XArmApiRequest a ){
		ChangePopupMessage ("Purchase Complete!");
		TimerAction pTA = TimerAction.GETTIMER(30,mActionsController);
		pTA.onExit += OnDisplayedPurchaseComplete;
	}
	/// <summary>
	/// Shared by purchase and refresh requests. Both end through the same timer and
	/// OnDisplayedPurchaseComplete, which re-enables the buttons and raises onBuyCredits even after
	/// an error message.
	/// </summary>
	void OnRequestError( XArmApiRequest a ){
		ChangePopupMessage ("Purchase Error!\nCredits Saved!\nLog Back in to retrieve.");
		TimerAction pTA = TimerAction.GETTIMER(30,mActionsController);
		pTA.onExit += OnDisplayedPurchaseComplete;
	}

	void OnSyncError( XArmApiRequest a ){
		ChangePopupMessage ("Sync Error!\nCredits Saved!\nLog Back in to retrieve.");
		TimerAction pTA = TimerAction.GETTIMER(30,mActionsController);
		pTA.onExit += OnDisplayedPurchaseComplete;
	}

	void OnDisplayedPurchaseComplete( IUpdateable aUpdateable){

		EnableButtons (true);
		if ( onBuyCredits != null){ onBuyCredits();}
	}

	void OnPurchaseErrorTimeout( IUpdateable u){
		OnClosePressed (null);
	}


	/// <summary>
	/// Raises onClose before hiding; sender is unused, so null is accepted.
	/// </summary>
	void OnClosePressed(UIButton sender) {
		if (onClose != null) { onClose(); }
		HidePopupMessage ();
	}

	/// <summary>
	/// Steps the request first, then the base step that runs the actions controller and its timers;
	/// Unity's bool check skips a missing or destroyed api.
	/// </summary>
	public override void Execute (int aStep) {
		if (api) api.Execute (aStep);
		base.Execute (aStep);
	}

	void OnBuy1000Credits(UIButton sender ){

		Debug.Log ("OnBuy1000Credits");
		// The handler subscribes and then disables the buttons within the same call, so a second
		// tap cannot add a second set of store event handlers.
		OnListenForPurchase (1000);
		ChangePopupMessage ("Contacting Store");
		EnableButtons(false);
		IABAndroid.purchaseProduct("com.iap.xarm.xcredits1000");
	}

	void OnBuy3000Credits(UIButton sender ){
		OnListenForPurchase (5500);
		ChangePopupMessage ("Contacting Store");
		EnableButtons(false);
		IABAndroid.purchaseProduct("com.iap.xarm.xcredits5500");
	}

	void OnBuy5000Credits(UIButton sender ){
		OnListenForPurchase (12000);
		ChangePopupMessage ("Contacting Store");
		EnableButtons(false);
		IABAndroid.purchaseProduct("com.iap.xarm.xcredits12000");
	}



	/// <summary>
	/// Each call adds the handlers again, so OnStopListeningForPurchase must run once per call or
	/// store results would be handled more than once.
	/// </summary>
	void OnListenForPurchase( int aNumber){
		
		IABAndroidManager.purchaseFailedEvent += OnPurchaseFailed;
		IABAndroidManager.purchaseCancelledEvent += OnPurchaseCancelled;
		IABAndroidManager.purchaseSucceededEvent += OnPurchaseSuccess;
		mStoreKitCreditsPurchased = aNumber;
	}

	void OnStopListeningForPurchase(){
		IABAndroidManager.purchaseFailedEvent -= OnPurchaseFailed;
		IABAndroidManager.purchaseCancelledEvent -= OnPurchaseCancelled;
		IABAndroidManager.purchaseSucceededEvent -= OnPurchaseSuccess;
		mStoreKitCreditsPurchased = -1;
	}

	/// <summary>
	/// The item and the reason are not shown; the buttons come back and listening ends, so the next
	/// pack tap subscribes afresh.
	/// </summary>
	void OnPurchaseFailed(string aItemId, string aReasonFailed){
		ChangePopupMessage ("Failed: \n");
		EnableButtons(true);
		OnStopListeningForPurchase();
	}
	void OnPurchaseCancelled(string aItemId, string aReasonCancelled){
		ChangePopupMessage ("Purchase Cancelled");
		EnableButtons(true);
		OnStopListeningForPurchase();
	}
	void  OnPurchaseSuccess(string aProductId, string aPayload){
		Debug.Log ("OnPurchaseSuccess");
		// PurchaseCredits reads mStoreKitCreditsPurchased before OnStopListeningForPurchase resets
		// it to -1; in the reverse order the request would carry -1 credits.
		PurchaseCredits (mStoreKitCreditsPurchased, "Purchasing Credits");
		OnStopListeningForPurchase();
	}

	/// <summary>
	/// Hides every purchase button and leaves only the refresh button. Its handler is attached here
	/// and detached in OnTapPointsEvent, so repeated Tapjoy visits keep a single handler.
	/// </summary>
	void OnBuyTapJoy( UIButton sender ){
		ChangePopupMessage ("Launching Tapjoy\nClose to refresh credits");
		EnableButtons (false);
		mCredits1000Button.hidden = true;
		mCredits3000Button.hidden = true;
		mCredits5000Button.hidden = true;
		mCloseButton.hidden = true;
		mTapJoyButton.hidden = true;
		mRefreshButton.hidden = false;
		mRefreshButton.touchEnabled = true;
		mRefreshButton.onTouchUpInside += OnTapPointsEvent;
		
		TapjoyAndroid.showOffers ();		
	}
	
	/// <summary>
	/// Restores the button row, then checks the backend for credits earned; the row stays disabled
	/// until the refresh finishes.
	/// </summary>
	void OnTapPointsEvent( UIButton u){
		mRefreshButton.touchEnabled = false;
		mRefreshButton.hidden = true;
		mCredits1000Button.hidden = false;
		mCredits3000Button.hidden = false;
		mCredits5000Button.hidden = false;
		mCloseButton.hidden = false;
		mTapJoyButton.hidden = false;
		mRefreshButton.onTouchUpInside -= OnTapPointsEvent;
		RefreshCredits ("Checking For Credits");
	}

}
