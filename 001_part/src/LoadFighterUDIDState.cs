/*
 * Fetches the player's fighter from the server and reports the result through three events. Enter
 * shows a popup and posts the player id, and a WaitForWWWAction calls OnLoadPlayersFighter when
 * the request finishes. On success the XML either has no fighter field, or it is turned into the
 * global player fighter and cached. In both of those cases a 90-unit timer keeps the message up,
 * then the popup is hidden and onNoFighterFound or onFighterLoaded is raised. A request error
 * raises onFighterFail at once.
 */
using System.Collections;
using UnityEngine;

public class LoadFighterUDIDState : LoginUDIDBaseState
{
	public event OnLoadFighterDelegate onNoFighterFound;
	public event OnLoadFighterDelegate onFighterLoaded;
	public event OnLoadFighterDelegate onFighterFail;
	
	public delegate void OnLoadFighterDelegate( );
	public LoadFighterUDIDState() : base()
	{
	}
	
	public override void Enter( )
	{
		base.Enter( );
		ChangePopupMessage( "Loading Fighter" );
		LoadPlayersFighter( );
	}
		
	private void LoadPlayersFighter( )
	{
		WWWForm form = new WWWForm();
		form.AddField("xarm_player_id", Globals.XARM_PLAYER.playerid);
		WWW www = new WWW( "http://fighter-api.example/admin/project/xarmrequests/xarmapi_user_LoadPlayersFighter.php", form );
		
		WaitForWWWAction waitFormForWWWAction = ScriptableObject.CreateInstance< WaitForWWWAction >( );
		waitFormForWWWAction.Constructor( new Hashtable( ) { { "WWW", www } } );
		waitFormForWWWAction.onExit += this.OnLoadPlayersFighter;
		mActionsController.AddAction( waitFormForWWWAction, true );
	}
	
	private void OnLoadPlayersFighter( IUpdateable wwwAction )
	{
		Debug.Log ("OnLoadPlayersFighter");
		WaitForWWWAction a = (WaitForWWWAction)wwwAction;
		Debug.Log (a.www.text);
		TimerAction timer = ScriptableObject.CreateInstance<TimerAction>( );
		// Created before the outcome is known so each branch only has to attach its own handler.
		timer.Constructor( new Hashtable( ) { { "time", 90 } } );
	
		
		if( a.www.error == null )
		{
			XMLParser parser = new XMLParser();
			XMLNode rootNode = parser.Parse(a.www.text);
			
			// Whether the first field node under hub/schema exists decides if the server returned
			// a fighter.
			XMLNode firstNode = rootNode.GetNode( "hub>0>schema>0>field>0" );
			
			
			if (firstNode == null)
			{
				ChangePopupMessage( "No Fighter Found" );
				
				timer.onExit += this.OnNoFighterLoaded;
			}
			else
			{	
				ChangePopupMessage( "Fighter Loaded" );
				timer.onExit += this.OnFighterLoaded;
				Debug.Log ("Fighter Loaded");
				// The global fighter has to be built from the response before SaveToCache can
				// store it.
				Globals.XARMAPI_CREATEPLAYERFIGHTERFROMXML( a.www.text );
				
				Debug.Log ("Saved to XML");
				
				Globals.XARM_PLAYERSFIGHTER.SaveToCache();
				Debug.Log ("Saved to cache");
			}
		}
		else
		{
			ChangePopupMessage( "Load Fighter Failed" );	
			if( onFighterFail != null )
			{
				onFighterFail( );
			}
		}
		
		// Added on every path; after an error no handler is attached to it.
		mActionsController.AddAction( timer, false );
	}
	
	private void OnNoFighterLoaded( IUpdateable aUpdateable )
	{
		HidePopupMessage( );
		if( onNoFighterFound != null )
		{
			onNoFighterFound( );
		}
	}
	
	private void OnFighterLoaded( IUpdateable aUpdateable )
	{
		Debug.Log ("OnFighterLoaded");
		HidePopupMessage( );
		if( onFighterLoaded != null )
		{
			onFighterLoaded( );
		}
	}
}
