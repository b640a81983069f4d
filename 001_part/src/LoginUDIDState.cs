/*
 * Logs the player in against the game server, keyed by the device identifier. Enter subscribes to
 * the screen's login button and starts a login attempt at once. When online, it posts either the
 * cached player's fields or the device id with the cached Facebook id. It waits for the reply
 * through a WaitForWWWAction queued on the shared actions controller, parses the XML into globals
 * and caches the player. After a timer it raises onSuccess or onFail. When offline, it only shows
 * a message that a timer later hides. The owning world listens to these events to pick the next
 * state.
 */
using UnityEngine;
using System.Collections;

public class LoginUDIDState : LoginUDIDBaseState {
	
	public delegate void OnLoginDelegate();
	public event OnLoginDelegate onSuccess;
	public event OnLoginDelegate onFail;
	public event OnLoginDelegate onLoadedFromCache;
	public event OnLoginDelegate onSettings;
	public event OnLoginDelegate onHelp;
	
	public LoginUDIDState() {}
	
	public static bool AUTOLOGINENABLED = true;
	
	/// <summary>
	/// The handler is subscribed before the first attempt so later presses of the login button
	/// retry through the same path. The cache read here only sets the status message and is
	/// separate from the read inside OnPlayNowPressed.
	/// </summary>
	public override void Enter() {
		base.Enter();
		
		mScreen.onLogin += OnPlayNowPressed;
		
		XArmPlayer mrPlayersInfo = XArmPlayer.LoadFromCache();
		
		OnPlayNowPressed();
		
		if(mrPlayersInfo == null){
			mScreen.SetLoggedInMessage("No Cache Found.");
		}else{
			mScreen.SetLoggedInMessage("Logged in as " + mrPlayersInfo.firstname + " " + mrPlayersInfo.lastname);
		}
			
	}
	
	/// <summary>
	/// Removing the handler added on entry keeps re-entry, which the owning world does after a
	/// failure, from registering OnPlayNowPressed twice.
	/// </summary>
	public override void Exit () {
		mScreen.onLogin -= OnPlayNowPressed;
		mScreen.onSettings -= OnSettingsPressed;
		mScreen.onHelp -= OnHelpPressed;
		base.Exit();
	}
	
	protected void OnPlayNowPressed(){
		ChangePopupMessage("Logging In");
		
		// No request is made offline; the popup stays until a 120-count timer exits and
		// OnHideMessage hides it, leaving the state waiting for another login press.
		if(InternetConnectivity.IsConnected()){
			Globals.GAMEPLAYMODE = Globals.GAMEPLAYMODE_ONLINE;
			
			XArmPlayer mrPlayersInfo = XArmPlayer.LoadFromCache();

			// With no cached player, the request carries only the device identifier and the cached
			// Facebook id.
			if(mrPlayersInfo == null){
				ShowPopupMessage();
				mScreen.HideSelectors();
			
				Debug.Log("No Cache, Loading from web");
				Hashtable vrInfo = new Hashtable();
				vrInfo.Add("xarm_player_udid", SystemInfo.deviceUniqueIdentifier);
				vrInfo.Add("xarm_player_facebookid", XArmPlayer.GetFacebookIdFromCache());
				LoadOrCreateUserFromDeviceId(vrInfo);
			}
			else{
				Debug.Log("Loading from cache");
				LoadOrCreateUserFromCache(mrPlayersInfo.GetHash());
				ShowPopupMessage();
				mScreen.HideSelectors();
			}
		}else{
			mPopup.ShowPopupMessage();
			mPopup.ChangePopupMessage("An internet connection is\nrequired to play XArm.\n");
			
			TimerAction mrHideMessage = TimerAction.GETTIMER(120, mActionsController);
			mrHideMessage.onExit += OnHideMessage;
		}
	}
	protected void OnCacheShown(IUpdateable u){
		mPopup.HidePopupMessage();
		
		if(onLoadedFromCache != null){
			onLoadedFromCache();
		}
	}
				
	/// <summary>
	/// Expects string values under both keys. Each value is URL-unescaped twice, then posted with
	/// the fixed client version and the current IP.
	/// </summary>
	private void LoadOrCreateUserFromDeviceId(Hashtable aHash){
			
		Debug.Log("LoadOrCreateUserFromDeviceId");
		
		WWWForm mrForm = new WWWForm();
        mrForm.AddField("xarm_player_facebookid", WWW.UnEscapeURL(WWW.UnEscapeURL((string)aHash["xarm_player_facebookid"])));
        mrForm.AddField("xarm_player_udid", WWW.UnEscapeURL(WWW.UnEscapeURL((string)aHash["xarm_player_udid"])));
		mrForm.AddField("xarm_version", "1.3");
		mrForm.AddField("xarm_ip",InternetConnectivity.IP());

		Sync(mrForm);
	}
	
	/// <summary>
	/// Reads four string fields from the hash produced by XArmPlayer.GetHash; a non-string value
	/// under any of these keys makes the cast throw.
	/// </summary>
	private void LoadOrCreateUserFromCache(Hashtable aHash){
		Debug.Log("LoadOrCreateUserFromCache");		
				
		WWWForm mrForm = new WWWForm();
		mrForm.AddField("xarm_player_firstname", WWW.UnEscapeURL(WWW.UnEscapeURL((string)aHash["xarm_player_firstname"])));
		mrForm.AddField("xarm_player_lastname", WWW.UnEscapeURL(WWW.UnEscapeURL((string)aHash["xarm_player_lastname"])));
        mrForm.AddField("xarm_player_facebookid", WWW.UnEscapeURL(WWW.UnEscapeURL((string)aHash["xarm_player_facebookid"])));
        mrForm.AddField("xarm_player_udid", WWW.UnEscapeURL(WWW.UnEscapeURL((string)aHash["xarm_player_udid"])));
		mrForm.AddField("xarm_version", "1.3");
		mrForm.AddField("xarm_ip",InternetConnectivity.IP());
		
		Sync(mrForm);
	}
	
	private void LoadOrCreateUserFromEditor(){
		Debug.Log("LoadOrCreateUserFromEditor");

		WWWForm mrForm = new WWWForm();
        mrForm.AddField("xarm_player_facebookid", "-1");
        mrForm.AddField("xarm_player_udid", "000000000000000");
		mrForm.AddField("xarm_version", "1.3");
		mrForm.AddField("xarm_ip",InternetConnectivity.IP());

		Sync(mrForm);
	}
	
	/// <summary>
	/// Unity's WWW constructor starts the POST right away. The wait action polls it on the actions
	/// controller and calls OnLoadOrCreateUser when it finishes, so both load paths share one reply
	/// handler.
	/// </summary>
	private void Sync(WWWForm mrForm){
		WWW mrWWWService = new WWW ("http://game-server.example/admin/project/xarmrequests/xarmapi_user_CreateOrUpdatePlayer_DeviceId.php", mrForm);
		
		WaitForWWWAction mrWaitAction = ScriptableObject.CreateInstance<WaitForWWWAction>();	
		mrWaitAction.Constructor(new Hashtable{
			{ "WWW", mrWWWService}
		});
		mrWaitAction.onExit += OnLoadOrCreateUser;
		
		mActionsController.AddAction(mrWaitAction, true);
	}
	
	/// <summary>
	/// The 30-count timer is created before the outcome is known, so each branch only chooses which
	/// handler fires when it expires; this leaves the popup text visible for that long. A transport
	/// error goes straight to failure. A reply that throws while parsing or saving lands in the
	/// catch and is reported as the server being down.
	/// </summary>
	protected void OnLoadOrCreateUser(IUpdateable aUpdateable){
		WaitForWWWAction mrWaitAction = (WaitForWWWAction)aUpdateable;
		
		Debug.Log (mrWaitAction.www.text);
		
		TimerAction mrTimer = TimerAction.GETTIMER(30, mActionsController);
		
		if(mrWaitAction.www.error == null){
			try{
				// Globals are set from the XML before the player is built from it; SaveToCache
				// then relies on Globals.XARM_PLAYER having been created by the second call.
				Globals.XARMAPI_SETGLOBALSFROMXML(mrWaitAction.www.text);
				Globals.XARMAPI_CREATEUSERFROMXML(mrWaitAction.www.text);			
				
				Globals.XARM_PLAYER.SaveToCache();
				
				mrTimer.onExit += OnSuccessMessageShown;
	
				ChangePopupMessage("Success!");
			}catch{
				ChangePopupMessage("The Server Is Down\nTry Again Later");
				mrTimer.onExit += OnFailedMessageShown;	
			}
		}else{
			mrTimer.onExit += OnFailedMessageShown;	
			
			ChangePopupMessage("Error!" + mrWaitAction.www.error);
		}
	}
	
	protected void OnSuccessMessageShown(IUpdateable aUpdateable){
		if(onSuccess != null){
			onSuccess();
		}
	}
	
	protected void OnFailedMessageShown(IUpdateable aUpdateable){
		if(onFail != null){
			onFail();
		}
	}
	
	protected void OnSettingsPressed(){
		if(onSettings != null){
			onSettings();
		}
	}
	
	protected void OnHelpPressed() {
		if(onHelp != null){
			onHelp();
		}
	}
	
	/// <summary>
	/// Timer callback for the offline message; it only hides the popup and starts nothing else.
	/// </summary>
	protected void OnHideMessage(IUpdateable aUpdateable){
		mPopup.HidePopupMessage();
	}
}
