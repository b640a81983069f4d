/*
 * Shows the title screen: a state and screen pair whose menu events each log a choice and move to
 * another scene. It also shows the player's fighter, built from its base model and dressed in the
 * saved outfit. ClearStage removes every event subscription that OnStart added, fades the logo and
 * hides the screen.
 */
using UnityEngine;
using System.Collections;

public class XArmTitleWorld : XArmGuiWorld {
	
	// configurable assets.
	public Transform playerCenter;	
	public GameObject theLogo;

	protected TitleWorldState mTitleWorldState;
	protected TitleWorldScreen mTitleWorldScreen;
	protected GameObject mPlayersFighterGameObject;
	protected XArmCustomizer mCustomizer;
	
	protected override void OnStart() {
		base.OnStart();
		
		Globals.FLURRY_LOGFLURRYCALL("Screen - Title");
		// creating and constructing our view.
		mTitleWorldScreen = ScriptableObject.CreateInstance<TitleWorldScreen>();				
		mTitleWorldScreen.Constructor(new Hashtable{
			{"toolkits", mToolkits}		
		});
		
		// creating and constructing the state.
		mTitleWorldState = ScriptableObject.CreateInstance<TitleWorldState>();
		mTitleWorldState.Constructor(new Hashtable{
			{"screen", mTitleWorldScreen}		
		});
		
		// Each menu event is matched by a removal in ClearStage, so the state can't call back once
		// the scene is cleared.
		mTitleWorldState.onFight += OnFight;
		mTitleWorldState.onSettings += OnSettings;
		mTitleWorldState.onManage += OnManage;
		mTitleWorldState.onHelp += OnHelp;
		mTitleWorldState.onBoost += OnBoost;	
		mTitleWorldState.onBack += OnBack;	

		mStateController.ChangeState(mTitleWorldState);
		
		
		// setting up the player prefab.
		mPlayersFighterGameObject = (GameObject)Instantiate(
			XArmPlayersFighter.GETBASEFIGHTER(
				Globals.XARM_PLAYERSFIGHTER.basemodel
			)
		);
		// The fighter sits right at playerCenter, with its rotation copied from it.
		mPlayersFighterGameObject.transform.parent = playerCenter;
		mPlayersFighterGameObject.transform.localPosition = new Vector3(0,0,0);
		mPlayersFighterGameObject.transform.rotation = playerCenter.rotation;
		mPlayersFighterGameObject.animation.Play("standingIdle");
		
		// dressing him in his outfit.
		mCustomizer = mPlayersFighterGameObject.GetComponent<XArmCustomizer>();
		// The saved outfit values are strings; int.Parse throws if one isn't numeric.
		mCustomizer.SetShorts (int.Parse (Globals.XARM_PLAYERSFIGHTER.shorts ) );	
		mCustomizer.SetShirt  (int.Parse (Globals.XARM_PLAYERSFIGHTER.shirt  ) );	
		mCustomizer.SetBoots  (int.Parse (Globals.XARM_PLAYERSFIGHTER.boots  ) );	
	}
	
	/// <summary>
	/// Undoes the subscriptions from OnStart in the same order before the screen is hidden.
	/// </summary>
	protected override void ClearStage() {
		mTitleWorldState.onFight -= OnFight;
		mTitleWorldState.onSettings -= OnSettings;
		mTitleWorldState.onManage -= OnManage;
		mTitleWorldState.onHelp -= OnHelp;
		mTitleWorldState.onBoost -= OnBoost;	
		mTitleWorldState.onBack -= OnBack;	

		theLogo.animation.Play("DaCubeFadeOut");

		Globals.TAPJOY_DESTROYBANNER();
		mTitleWorldScreen.Hide();
	}
	
	private void OnBack() {
		Globals.FLURRY_LOGFLURRYCALL("Title - Back");
		TransitionToWorld("XArmLoginUDIDWorld");
	}
   
	/// <summary>
	/// Fight opens the store scene; the store's own fight tab then moves on to choosing an
	/// opponent.
	/// </summary>
	private void OnFight() {		
		Globals.FLURRY_LOGFLURRYCALL("Title - Fight");
		TransitionToWorld("XArmStoreWorld");
	
		
	}
	private void OnSettings() {
		Globals.FLURRY_LOGFLURRYCALL("Title - Settings");
		TransitionToWorld("XArmSettingsWorld");
		
	}
	private void OnManage() {
		Globals.FLURRY_LOGFLURRYCALL("Title - Manage");
		TransitionToWorld("XArmProfileWorld");
		
	}
	private void OnHelp() {
		Globals.FLURRY_LOGFLURRYCALL("Title - Help");
		TransitionToWorld("XArmInstructionsWorld");
		
	}
	private void OnBoost() {
		Globals.FLURRY_LOGFLURRYCALL("Title - Boost");
		TransitionToWorld("XArmBoostWorld");
		
	}
	
	protected override void OnAndroidBackButton() {
		
	}
}
