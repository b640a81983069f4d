/*
 * On Enter, posts the chosen first and last name with the logged-in player id, while the naming
 * screen's inputs stay disabled and a saving popup shows. The reply is awaited through a
 * WaitForWWWAction on the shared actions controller. OnSaveComplete then builds the player's
 * fighter from the XML, caches it and raises onFighterNameSaved.
 */
using UnityEngine;
using System.Collections;

public class SaveFighterNameState : NameFighterBaseState
{
	public delegate void VoidDelegate();
	
	public event VoidDelegate onFighterNameSaved;
	
	public SaveFighterNameState() {}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);	
	}
	
	public override void Enter () {
		base.Enter();
		
		mScreen.HideSelectors();
		mPopup.ChangePopupMessage("Saving Fighter Name");
		mPopup.ShowPopupMessage();	
		SaveFighterName();
	}
	
	public override void Exit () {
		base.Exit();	
	}
	
	private void SaveFighterName() {
		WWWForm mrForm = new WWWForm();
		mrForm.AddField("xarm_player_firstname", mScreen.firstName);
		mrForm.AddField("xarm_player_lastname", mScreen.lastName);
		mrForm.AddField("xarm_player_id", Globals.XARM_PLAYER.playerid);
		
		WWW mrWWWService = new WWW ("http://game-server.example/admin/project/xarmrequests/xarmapi_user_SaveName.php", mrForm);
		
		WaitForWWWAction mrWaitAction = ScriptableObject.CreateInstance<WaitForWWWAction>();	
		mrWaitAction.Constructor(new Hashtable{
			{ "WWW", mrWWWService}
		});
		mrWaitAction.onExit += OnSaveComplete;
		
		mActionsController.AddAction(mrWaitAction, true);
		
	}
	
	/// <summary>
	/// The reply text is parsed into Globals.XARM_PLAYERSFIGHTER directly; if that parse throws,
	/// the success message and onFighterNameSaved are skipped.
	/// </summary>
	private void OnSaveComplete(IUpdateable u) {
		WaitForWWWAction mrWaitAction = (WaitForWWWAction)u;	
		Globals.XARMAPI_CREATEPLAYERFIGHTERFROMXML(mrWaitAction.www.text);
		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
		
		mPopup.ChangePopupMessage("Save Successful!");
		
		if(onFighterNameSaved != null){
			onFighterNameSaved();
		}
	}
}
