/*
 * Sends form posts and reports the results through events. The constructor reads its settings and
 * then at once starts either the sync post alone (onlySync true) or the API post. When the API
 * post succeeds and sync is set, onRequestComplete fires and then the sync post starts. Each post
 * is wrapped in a WaitForWWWAction inside a private ActionsController, which moves forward only
 * through Execute, so the owner must keep calling Execute for completions to arrive. DestroyObject
 * drops the requests and value tables and then destroys the controller.
 */
using UnityEngine;
using System.Collections;

public class XArmApiRequest : UpdateableObject
{
	public delegate void ApiDelegate(XArmApiRequest request);
	
	public event ApiDelegate onRequestComplete;
	public event ApiDelegate onSyncComplete;
	public event ApiDelegate onRequestError;
	public event ApiDelegate onSyncError;
	
	protected ActionsController mActionsController;
	protected string mLink;
	protected bool mSync;
	/// <summary>
	/// When true, the API post is skipped entirely and only the sync post is sent.
	/// </summary>
	protected bool mOnlySync;
	
	protected Hashtable mSyncValues;
	protected Hashtable mApiValues;
	
	protected WWW mApiRequest;
	protected WWW mSyncRequest;
	
	//Priority:1 Global:True
	public string link
	{
		get { return mLink; }
	}
	
	//Priority:2 Global:True
	public bool sync
	{
		get { return mSync; }
	}
	
	//Priority:3 Global:True
	public bool onlySync
	{
		get { return mOnlySync;}
	}
	
	//Priority:4 Global:True
 	public Hashtable syncValues
	{
		get { return mSyncValues; }
	}
	
	//Priority:5 Global:True
	public Hashtable apiValues
	{
		get { return mApiValues; }
	}
	
	//Priority:6 Global:True
	public WWW apiRequest
	{
		get { return mApiRequest; }
	}
	
	//Priority:7 Global:True
	public WWW syncRequest
	{
		get { return mSyncRequest; }
	}
	
	/**
	 * Global:True
	 **/
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor (aObject);
		
		mActionsController = ScriptableObject.CreateInstance("ActionsController") as ActionsController;
		
		mLink = (string )aObject["link"];
		
		// Without the key, sync stays false, so a successful API post ends the chain.
		if(aObject.ContainsKey("sync"))
			mSync = (bool) aObject["sync"];
		
		// Whichever table is sent must be non-null, because ConvertDictionaryToForm enumerates it.
		mSyncValues  = (Hashtable) aObject["syncValues"];
		mApiValues = (Hashtable) aObject["apiValues"];
		
		// An onlySync key that is present but false takes the same API path as a missing key.
		if(aObject["onlySync"] != null)
		{
			mOnlySync = (bool)aObject["onlySync"];
			if( mOnlySync )
			{
				OnSync();			
			}else{
				OnApi();	
			}
		}else{
			OnApi();
		}
	}
	
	/**
	 * Priority:0
	 **/
	protected virtual void OnApi()
	{
		Debug.Log("API KEYS TO FOLLOW ->");
		mApiRequest = new WWW(mLink, ConvertDictionaryToForm ( mApiValues ) );
		
		WaitForWWWAction action = ScriptableObject.CreateInstance("WaitForWWWAction") as WaitForWWWAction;
		
		action.Constructor( new Hashtable() { {"WWW", mApiRequest } } );
		
		// Completion is handled when the action exits, which happens only while Execute keeps
		// stepping the controller.
		action.onExit += OnApiComplete;
		
		mActionsController.AddAction(action, true);
	}
	
	/**
	 * Priority:0
	 **/
	protected virtual void OnApiComplete(IUpdateable aUpdateable)
	{
		WaitForWWWAction wwwaction = (WaitForWWWAction) aUpdateable;
		
		Debug.Log(wwwaction.www.url + " API MESSAGE -> \n" + wwwaction.www.text);
		
		// A null WWW error means success. onRequestComplete fires before the sync post starts, so
		// listeners see the API result first.
		if(wwwaction.www.error == null)
		{
			if(mSync)
			{
				if(onRequestComplete != null)
					onRequestComplete(this);
				
				OnSync();
			}
			else
			{
				if(onRequestComplete != null)
					onRequestComplete(this);
			}
			
		}else{
			// After an API error the sync post is never attempted.
			if(onRequestError != null)
				onRequestError(this);
		}
	}
	
	/**
	 * Global:True
	 **/
	protected void OnSync()
	{
	    Debug.Log("SYNC KEYS TO FOLLOW ->");
		mSyncRequest = new WWW("http://api.example/admin/project/xarmrequests/xarmapi_user_SyncPlayer.php", ConvertDictionaryToForm ( mSyncValues ) );
		
		WaitForWWWAction action = ScriptableObject.CreateInstance("WaitForWWWAction") as WaitForWWWAction;
		
		action.Constructor( new Hashtable() { {"WWW", mSyncRequest } } );
		
		action.onExit += OnSyncComplete;
		
		mActionsController.AddAction(action, true);
	}
	
	/**
	 * Priority:0
	 **/
	protected void OnSyncComplete(IUpdateable aUpdateable)
	{
		WaitForWWWAction wwwaction = (WaitForWWWAction) aUpdateable;
		
		Debug.Log("SYNC MESSAGE -> \n" + wwwaction.www.text);
		
		if(wwwaction.www.error == null)
		{
			if(onSyncComplete != null)
				onSyncComplete(this);
		}
		else
		{
			if(onSyncError != null)
				onSyncError(this);
		}
	}
	
	/**
	 * Priority:0
	 **/
	protected WWWForm ConvertDictionaryToForm(Hashtable aDictionary)
	{
		WWWForm form = new WWWForm();

		foreach(DictionaryEntry de in aDictionary)
		{			
			Debug.Log("Sending KEY " + (string) de.Key);
			
			// Every key and value must be a string; any other type throws at the cast.
			form.AddField((string) de.Key, (string) de.Value);
		}
		
		return form;
	}
	
	/**
	 * Global:True
	 **/
	public override void Execute(int aStep)
	{
		mActionsController.Execute(aStep);
	}
	
	/**
	 * Global:True
	 **/
	public override void DestroyObject()
	{
		base.DestroyObject ();
		
		//null references
		mSyncRequest = null;
		mApiRequest = null;
		
		mSyncValues = null;
		mApiValues = null;
		
		// The controller is destroyed after the base cleanup, which ends any pending wait actions
		// it holds.
		mActionsController.DestroyObject();
	}
}
