/*
 * A state that sends the player's fighter stats to the server while a popup reads "Syncing
 * Player". Enter shows the popup and calls Sync, which builds the request, and Execute then
 * advances that request each step. Success and error are handled the same way: the popup is hidden
 * and onSync fires, so the owner moves on whatever the outcome.
 */
using System.Collections;
using UnityEngine;

public class SyncPlayerState : BasicState
{
    public delegate void VoidDeli();
    public event VoidDeli onSync;
    
	protected UIButton mBackButton;
	
	protected XArmSkillVideo mSkillVideo;
		
	protected XArmPopupWithText mPopup;
	
	protected XArmApiRequest api;

	
	public SyncPlayerState()
	{
	}
	
    public override void Constructor(Hashtable aObject)
    {
    	mPopup = (XArmPopupWithText)aObject["popup"];
    }
    
    /// <summary>
    /// api is only created in Sync, which Enter calls, so Execute relies on Enter having run first.
    /// </summary>
    public override void Execute(int aStep)
    {
		api.Execute(aStep);
    	
        base.Execute(aStep);
    }
    
    public override void Enter()
    {
    	base.Enter();
		
    	mPopup.ShowPopupMessage();
    	mPopup.ChangePopupMessage("Syncing Player");
		
		Sync();
    }
    
    void Sync()
    {
		Hashtable fighterValues = new Hashtable();
		// The values are read from the global fighter at the moment Sync runs, so any stat changes
		// made before entering this state are included.
		fighterValues.Add("fighter_id",Globals.XARM_PLAYERSFIGHTER.fighterId);
		fighterValues.Add("fighter_stamina",Globals.XARM_PLAYERSFIGHTER.stamina);
		fighterValues.Add("fighter_strength",Globals.XARM_PLAYERSFIGHTER.strength);
		fighterValues.Add("fighter_punching",Globals.XARM_PLAYERSFIGHTER.punching);
		fighterValues.Add("fighter_kicking",Globals.XARM_PLAYERSFIGHTER.kicking);
		fighterValues.Add("fighter_mental",Globals.XARM_PLAYERSFIGHTER.mental);
    	
		api = ScriptableObject.CreateInstance<XArmApiRequest>();
		api.Constructor(new Hashtable(){
				{"link","http://game-server.example/admin/project/xarmrequests/xarmapi_user_SyncPlayersFighter.php"},
				{"sync",false},
				{"apiValues",fighterValues}
				});
		
		// Both outcomes end in onSync, so a failed upload does not keep the player on this screen.
		api.onRequestComplete += OnRequestComplete;
		api.onRequestError += OnRequestError;
    }

	void OnRequestComplete(XArmApiRequest a)
	{
		Debug.Log("Complete!");

		mPopup.HidePopupMessage();

		if(onSync != null)
		{
			onSync();
		}
	}
	
	
	void OnRequestError(XArmApiRequest a)
	{
		Debug.Log("Error!");	
		
		mPopup.HidePopupMessage();
		
		if(onSync != null)
		{
			onSync();
		}
	}
}
