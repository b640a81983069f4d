/*
 * Sets up the purchase-fighter screen and moves between the purchase states as their events fire.
 * OnStart builds the popups and the load state, then enters the load state. OnFightersLoaded then
 * builds the screen, the fighter list from the loaded XML nodes and the choose state, hides the
 * loading popup and enters the choose state. Each choice builds a fresh BuyFighterState. An error
 * goes back to choosing, a finished purchase moves to the fighter-naming world, and back moves to
 * the login world.
 */
using System.Collections;
using UnityEngine;

public class XArmPurchaseFighterWorld : XArmGuiWorld {
	protected XArmPurchaseCreditsPopup mBuyMoreCreditsPopup;
	protected XArmCenterObjectList mBaseFightersList;
	protected ChooseFighterScreen mScreen;
	
	protected XArmPopupWithText mPopup;
	public GameObject fighterPrefab;
	public Transform center;
	public Transform entry;
	public Transform exit;
	
	protected override void OnStart ()
	{
		base.OnStart ();
		Globals.FLURRY_LOGFLURRYCALL("Screen - Purchase Fighter");
		
		mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
		mPopup.Constructor(new Hashtable() {
			{"popupToolkit",messageToolkit}
		});
		
		mLoadBaseFightersState = ScriptableObject.CreateInstance<LoadBaseFightersState>();
		// The load state only needs the actions controller and the popup; its other shared fields
		// stay null.
		mLoadBaseFightersState.Constructor(new Hashtable() {
			{"actionsController",mActionsController},
			{"popup",mPopup}
		});
		
		mBuyMoreCreditsPopup = ScriptableObject.CreateInstance<XArmPurchaseCreditsPopup>();
		mBuyMoreCreditsPopup.Constructor(new Hashtable() {
			{"popupToolkit",messageToolkit}
		});
		
		mInformationPopup = ScriptableObject.CreateInstance<XArmPopupWithTextAndCloseButton>();
		mInformationPopup.Constructor(new Hashtable() {
			{"popupToolkit",messageToolkit}
		});
		
		mInformationPopup.ChangePopupMessage (XArmAppSettings.POPUPMESSAGE_PURCHASEFIGHTER);
			
		mLoadBaseFightersState.onFightersLoaded+=OnFightersLoaded;		
		mStateController.ChangeState(mLoadBaseFightersState);
		
	}
	
	protected LoadBaseFightersState mLoadBaseFightersState;
	protected ChooseFighterState mChooseFighterState;
	protected BuyFighterState mBuyFighterState;
	
	protected void OnFightersLoaded(XMLNodeList aFightersList)
	{
		// Unsubscribing makes this handler run only once, so a second load event cannot build a
		// second screen and list.
		mLoadBaseFightersState.onFightersLoaded-=OnFightersLoaded;
				
		
		mScreen = ScriptableObject.CreateInstance<ChooseFighterScreen>();
		mScreen.Constructor(new Hashtable() {
			{"toolkits",mToolkits}
		});
		
		mBaseFightersList = ScriptableObject.CreateInstance<XArmCenterObjectList>();
		mBaseFightersList.Constructor(new Hashtable() {
			{"prefab",fighterPrefab},
			{"list",aFightersList},
			{"center",center},
			{"entry",entry},
			{"exit",exit}
		});
				
		mChooseFighterState = ScriptableObject.CreateInstance<ChooseFighterState>();
		mChooseFighterState.Constructor(new Hashtable() {
			{"informationPopup",mInformationPopup},
			{"screen",mScreen},
			{"buyCreditsPopup",mBuyMoreCreditsPopup},
			{"actionsController",mActionsController},
			{"popup",mPopup},
			{"baseFighters",mBaseFightersList}
		});
		mChooseFighterState.onFighterChosen+=OnFighterChosen;
		mChooseFighterState.onBackChosen+=OnBackChosen;
			
		mPopup.HidePopupMessage();
		mStateController.ChangeState(mChooseFighterState);
	}

	void OnBackChosen ()
	{
		TransitionToWorld("XArmLoginUDIDWorld");
	}

	private void OnFighterChosen()
	{
		Globals.TAPJOY_SETACTION("YOUR_TAPJOY_ACTION_ID");
		Globals.FLURRY_LOGFLURRYCALL("Purchase Fighter - Chosen");
		// While the purchase runs, this handler stays removed so that another choice cannot start
		// a second BuyFighterState. OnError adds it back before returning to the choose state.
		mChooseFighterState.onFighterChosen-=OnFighterChosen;
		
		mBuyFighterState = ScriptableObject.CreateInstance<BuyFighterState>();
		mBuyFighterState.Constructor(new Hashtable() {
			{"screen",mScreen},
			{"actionsController",mActionsController},
			{"popup",mPopup},
			{"baseFighters",mBaseFightersList}
		});
		mBuyFighterState.onBuy+=OnBuyComplete;
		mBuyFighterState.onError+=OnError;
		mStateController.ChangeState(mBuyFighterState);
	}

	void OnError ()
	{
		mChooseFighterState.onFighterChosen+=OnFighterChosen;
		mPopup.HidePopupMessage();
		// Re-entering the existing choose state runs its Enter again, which subscribes its
		// handlers anew and selects the first fighter.
		mStateController.ChangeState(mChooseFighterState);
	}


	private void OnBuyComplete()
	{
		TransitionToWorld("XArmNameFighterWorld");
	}
	
	protected override void ClearStage ()
	{
		// mBaseFightersList and mScreen are set only in OnFightersLoaded.
		mPopup.HidePopupMessage();
		mBaseFightersList.SelectNone();
		mScreen.Hide();
	}
}
