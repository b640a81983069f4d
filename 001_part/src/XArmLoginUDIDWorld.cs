/*
 * Runs the login scene. OnStart builds the login screen and popup and creates the login and
 * fighter-loading states, which share them and the world's actions controller. It then applies
 * saved audio settings and enters the login state. A successful login caches the player, starts
 * billing and the offers service, then switches to fighter loading. That state leads to the
 * purchase world when no fighter exists, or to the title world when one loads. Game Center
 * authentication is requested alongside, and once it completes, leaderboard titles are loaded into
 * Globals.
 */
using UnityEngine;
using System.Collections;

public class XArmLoginUDIDWorld : XArmGuiWorld {
	
	protected LoginUDIDScreen mScreen;
	
	protected XArmPopupWithText mPopup;
	
	protected LoginUDIDState mLoginUDIDState;
	protected LoadFighterUDIDState mLoadFighterState;
	
	protected override void OnStart(){
		base.OnStart();
		
		Globals.FLURRY_LOGFLURRYCALL("Screen - Login");
		
		mScreen = ScriptableObject.CreateInstance<LoginUDIDScreen>();
		mScreen.Constructor(new Hashtable{
			{"toolkits", mToolkits}
		});
		
		mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
		mPopup.Constructor(new Hashtable{
			{"popupToolkit", messageToolkit}
		});
		
		mLoginUDIDState = ScriptableObject.CreateInstance<LoginUDIDState>();
		mLoginUDIDState.Constructor(new Hashtable{
			{"actionsController", mActionsController},
			{"screen", mScreen},
			{"popup", mPopup}
		});
		
		mLoadFighterState = ScriptableObject.CreateInstance<LoadFighterUDIDState>();
		mLoadFighterState.Constructor(new Hashtable{
			{"actionsController", mActionsController},
			{"screen", mScreen},
			{"popup", mPopup}
		});

        // Settings must be loaded before the music and sound volumes are read from them.
        XArmAppSettings.LOADAPPSETTINGS();
        XArmMusic.VOLUME = XArmAppSettings.SOUND_MUSICVOLUME;
        XArmMusic.CHANGETRACK(XArmMusic.TRACK_THEME2);
        XArmAppSettings.SOUND_VOLUMELEVEL = XArmAppSettings.SOUND_VOLUME;

        //////////////////////////////////
        //  start
        //////////////////////////////////
		OnLoginUDID();
		
		Debug.Log("GameCenterAvailible: " + GameCenterBinding.isGameCenterAvailable());
		
		// Authentication is requested only when Game Center is available and the player is not yet
		// authenticated; the listener added here is removed in ClearStage.
		if(GameCenterBinding.isGameCenterAvailable() && !GameCenterBinding.isPlayerAuthenticated()){
			Debug.Log("GameCenter Not Autenticated!");
			
	        // Authenticate local user
	        GameCenterBinding.authenticateLocalPlayer();
			
			GameCenterManager.playerAuthenticated += OnPlayerAuthenticated;
		}
	}
	
	private void OnPlayerAuthenticated(){
		Debug.Log("GameCenter OnPlayerAuthenticated");
		
        // Listen to all the important events
        // Before loading achievements or leaderboards.
        GameCenterManager.loadCategoryTitlesFailed += (aError) => {
            Debug.Log("GameCenter failed loading leaderboards cause: " + aError);
        };	
        GameCenterManager.categoriesLoaded += (leaderboards) => {
            Debug.Log("loaded leaderboards ");
			Globals.GAMECENTER_LEADERBOARDS = leaderboards;
		};
		
		
		Debug.Log("GameCenter LoadingLeaderboards");
        GameCenterBinding.loadLeaderboardTitles();
		
	}
	
	
	
	/// <summary>
	/// The state is entered before its events are wired. This still works because the login state
	/// raises success and failure only from timer callbacks on later updates.
	/// </summary>
	private void OnLoginUDID(){
		mStateController.ChangeState(mLoginUDIDState);
		mLoginUDIDState.onSuccess += OnLoginSuccess;
		mLoginUDIDState.onFail += OnLoginFail;
		mLoginUDIDState.onLoadedFromCache += OnLoadedFromCache;
		mLoginUDIDState.onSettings += OnSettings;
		mLoginUDIDState.onHelp += OnHelp;
	}
	
	private void OnSettings(){
		// The world changes only when this 30-count timer exits, after the screen and its
		// selectors have been hidden below.
		TimerAction mrTimer = TimerAction.GETTIMER(30, mActionsController);
		
		mrTimer.Constructor(new Hashtable{
			{"time", 30}
		});
		
		mrTimer.onExit += delegate (IUpdateable uo) {
			TransitionToWorld("XArmSettingsWorld");
		};
		
		mScreen.Hide();
		mScreen.HideSelectors();
	}
	
	private void OnHelp() {
		TimerAction mrTimer = TimerAction.GETTIMER(30, mActionsController);
		
		mrTimer.Constructor(new Hashtable{
			{"time", 30}
		});
		
		mrTimer.onExit += delegate (IUpdateable uo) {
			TransitionToWorld("XArmInstructionsWorld");
		};
		
		mScreen.Hide();
		mScreen.HideSelectors();
	}
	
	protected void OnLoadedFromCache(){
		OnFighterLoaded();
	}
	
	/// <summary>
	/// All login handlers are removed before moving on, so a later event from the login state
	/// cannot rerun this flow.
	/// </summary>
	protected void OnLoginSuccess(){
		Globals.XARM_PLAYER.SaveToCache();
					
		
		// Let's check for billing and Tapjoy OffersWall!
		
	    Debug.Log ("Going to InAppBilling.init()");
		IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		IABAndroidManager.billingSupportedEvent += Globals.IAB_BILLINGSUPOPORTED;
		
		Debug.Log ("Going to TapjoyAndroid.init()");
		TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", true);
		Debug.Log ("Going to TapjoyAndroid.setUserId()");
		TapjoyAndroid.setUserId(Globals.XARM_PLAYER.playerid);
		Debug.Log ("Going to TapjoyAndroid.setVideoCacheCount()");
		TapjoyAndroid.setVideoCacheCount(3);
		Debug.Log ("Tapjoy Complete");

		Debug.Log("before flurry");
		Globals.FLURRY_LOGFLURRYCALL("Login - Success");
		Debug.Log("after flurry");
		
		mScreen.HideSelectors();
			
		
		mLoginUDIDState.onSuccess -= OnLoginSuccess;
		mLoginUDIDState.onFail -= OnLoginFail;
		mLoginUDIDState.onLoadedFromCache -= OnLoadedFromCache;
		mLoginUDIDState.onSettings -= OnSettings;
		mLoginUDIDState.onHelp -= OnHelp;
		Debug.Log("trying to load players fighter");
		LoadPlayersFighter();
	}
	
	/// <summary>
	/// Changing to the login state again runs its Enter, which starts another attempt immediately;
	/// the world's handlers stay attached for it.
	/// </summary>
	protected void OnLoginFail() {
		Globals.FLURRY_LOGFLURRYCALL("Login - Fail");
		
		mPopup.HidePopupMessage();
		mScreen.ShowSelectors();
		
		mStateController.ChangeState(mLoginUDIDState);
	}
	
	/// <summary>
	/// Handlers are attached before the state change so that events raised while the fighter state
	/// starts are caught.
	/// </summary>
	protected void LoadPlayersFighter(){
		mLoadFighterState.onNoFighterFound += OnNoFighter;
		mLoadFighterState.onFighterLoaded += OnFighterLoaded;
		
		mStateController.ChangeState(mLoadFighterState);
	}
	
	protected void OnNoFighter(){
		TransitionToWorld("XArmPurchaseFighterWorld");
	}
	
	/// <summary>
	/// Also reached from OnLoadedFromCache, where the fighter-state handlers were never added;
	/// removing them is then a no-op in C#.
	/// </summary>
	protected void OnFighterLoaded(){
		mLoadFighterState.onNoFighterFound -= OnNoFighter;
		mLoadFighterState.onFighterLoaded -= OnFighterLoaded;

        //////////////////////////////////
        //  In game
        //////////////////////////////////
        Debug.Log("OnFighterLoaded");
		TransitionToWorld("XArmTitleWorld");
	}
	
	/// <summary>
	/// Removing the Game Center listener stops its callback from reaching this world after the
	/// stage is cleared.
	/// </summary>
	protected override void ClearStage(){
		Debug.Log("Clearing Stage Removing Game Center Listener");
		GameCenterManager.playerAuthenticated -= OnPlayerAuthenticated;
		Debug.Log("Clearing Stage Game Center Listener Removed");
		
		
		mLoadFighterState.onNoFighterFound -= OnNoFighter;
		mLoadFighterState.onFighterLoaded -= OnFighterLoaded;
	}
}
