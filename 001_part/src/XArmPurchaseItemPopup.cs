/*
 * Yes/No confirmation popup that spends credits on an item through a backend link supplied by the
 * caller. Constructor reads "cost" and "link" from the hashtable. On Yes, fresh api and sync
 * tables are built, handed to the onSetApiValues and onSetSyncValues listeners to fill in, and
 * sent as a request followed by a sync. Success shows a message, waits on a timer, raises onBuy
 * and hides; errors re-enable the buttons for a retry.
 */
using UnityEngine;
using System.Collections;

public class XArmPurchaseItemPopup : XArmPopupWithText {

	protected UIButton mYesButton;
	protected UIButton mNoButton;

	protected int mCredPurchase;
	protected string mPurchaseLink;
	protected XArmApiRequest api;

	protected Hashtable mApiHashtable;
	protected Hashtable mSyncHashtable;

	/// <summary>
	/// Listeners receive the table to add fields to; this class ignores the returned value.
	/// </summary>
	public delegate Hashtable OnHashtableDelegate( Hashtable aHashtable );

	public delegate void OnPopupAction ();

	public event OnHashtableDelegate onSetApiValues;
	public event OnHashtableDelegate onSetSyncValues;
	public event OnPopupAction onClose;
	public event OnPopupAction onBuy;

	/// <summary>
	/// A cost changed after construction takes effect at the next Yes press, when the sync table is
	/// rebuilt.
	/// </summary>
	public int cost {
		get {return mCredPurchase;}
		set {mCredPurchase = value;}
	}

	public string link {
		get {return mPurchaseLink;}
		set {mPurchaseLink = value;}
	}

	public XArmApiRequest theApi {
		get {return api;}
	}


	public XArmPurchaseItemPopup () : base () {}

	public override void Constructor (Hashtable aObject) {
		base.Constructor (aObject);
		float pLeftOffset = 1.5f * UI.instance.hdMultiplier;
		float pBottomOffset = 8 * UI.instance.hdMultiplier;


		mYesButton = UIButton.create (mPopupToolkit, "Yes_Up.png", "Yes_Down.png", 0, 0);
		mYesButton.parentUIObject = mParent;
		mYesButton.centerize();
		// Yes sits left of centre and No right of it, each reaching pLeftOffset past the centre
		// line, with both aligned to the bottom of the background.
		mYesButton.localPosition = new Vector3(-mYesButton.width/2 + pLeftOffset,-mPopupBackground.height/2 + mYesButton.height/2 + pBottomOffset,-1f);
		mYesButton.onTouchUpInside += OnBuyYesPressed;

		mNoButton = UIButton.create (mPopupToolkit, "No_Up.png", "No_Down.png", 0, 0);
		mNoButton.parentUIObject = mParent;
		mNoButton.centerize();
		mNoButton.localPosition = new Vector3(mNoButton.width/2 - pLeftOffset,-mPopupBackground.height/2 + mNoButton.height/2 + pBottomOffset,-1f);
		mNoButton.onTouchUpInside += OnClosePressed;

		// Unboxing casts: "cost" must hold a boxed int and "link" a string, or the cast throws.
		mCredPurchase = (int)aObject["cost"];
		mPurchaseLink = (string)aObject["link"];


		mApiHashtable = new Hashtable (){
			{"xarm_player_id",Globals.XARM_PLAYER.playerid},
		};
		
		// Remaining credits after the purchase, as a string: 500 held and a cost of 120 sends
		// "380".
		mSyncHashtable = new Hashtable (){
			{"xarm_player_id",Globals.XARM_PLAYER.playerid},
			{"xarm_player_xarmcredits",""+(Globals.XARM_PLAYER.credits-mCredPurchase)}
		};

		mStatusText.localPosition = new Vector3(0,mNoButton.height/2,-1f);

		mParent.positionTo (.01f, new Vector3(mParent.position.x,mParent.position.y-.1f,mParent.position.z),Easing.Linear.easeIn);

		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mYesButton);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE (mNoButton);


		EnableButtons (false);

	}

	void OnBuyYesPressed(UIButton sender ){
		// Rebuilt on every press, so the player id and remaining credits match the player now
		// rather than at construction.
		mApiHashtable = new Hashtable (){
			{"xarm_player_id",Globals.XARM_PLAYER.playerid},
		};
		
		mSyncHashtable = new Hashtable (){
			{"xarm_player_id",Globals.XARM_PLAYER.playerid},
			{"xarm_player_xarmcredits",""+(Globals.XARM_PLAYER.credits-mCredPurchase)}
		};




		if (onSetApiValues != null) {onSetApiValues (mApiHashtable);}
		if (onSetSyncValues != null) {onSetSyncValues (mSyncHashtable);}
		PurchaseItem ();
	}


	
	void PurchaseItem( ){	
		// The buttons stay off until an error callback re-enables them or the popup hides.
		EnableButtons (false);

		
		api = ScriptableObject.CreateInstance<XArmApiRequest> ();
		Hashtable args = new Hashtable (){
			{"link",mPurchaseLink},
			{"sync",true},
			{"apiValues",mApiHashtable},
			{"syncValues",mSyncHashtable}
		};
		
		api.Constructor(args);
		api.onRequestComplete += OnRequestComplete;
		api.onSyncComplete += OnSyncComplete;
		api.onRequestError += OnRequestError;
		api.onSyncError += OnSyncError;

		Debug.Log ("getting down with a purchase");
	}
	
	void OnRequestComplete( XArmApiRequest a ){
		ChangePopupMessage ("Syncing User...");
	}
	void OnSyncComplete( XArmApiRequest a ){
		
		ChangePopupMessage ("Purchase Complete!");
		// The timer runs on mActionsController, which advances only through Execute.
		TimerAction pTA = TimerAction.GETTIMER(30, mActionsController);
		pTA.onExit += OnDisplayedPurchaseComplete;
	}
	/// <summary>
	/// On an error, api stays in place and Yes and No are re-enabled; a retry builds a new request.
	/// </summary>
	void OnRequestError( XArmApiRequest a ){
		ChangePopupMessage ("Request Error!");
		EnableButtons (true);
	}

	void OnSyncError( XArmApiRequest a ){
		ChangePopupMessage ("Sync Error!");
		EnableButtons (true);
	}
	
	void OnDisplayedPurchaseComplete( IUpdateable u){
		if ( onBuy != null)onBuy ();
		HidePopupMessage ();
	}

	public override void EnableButtons(bool aBool){
		mYesButton.touchEnabled = aBool;
		mNoButton.touchEnabled = aBool;
	}

	public override void HidePopupMessage() {

		// Detaching the callbacks stops a request that finishes after hiding from changing the
		// message or raising onBuy.
		if (api) {
			api.onRequestComplete -= OnRequestComplete;
			api.onSyncComplete -= OnSyncComplete;
			api.onRequestError -= OnRequestError;
			api.onSyncError -= OnSyncError;
		}

		base.HidePopupMessage ();
	}


	void OnClosePressed(UIButton sender) {
		if (onClose != null) { onClose(); }
		HidePopupMessage ();
	}

	public override void Execute (int aStep) {

		if (api != null)api.Execute (aStep);
		base.Execute (aStep);
	}
}
