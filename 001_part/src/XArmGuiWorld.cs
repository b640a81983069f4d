/*
 * Collects every UIToolkit found under the StandardUI object when the world starts and offers
 * lookup by contained filename. It also runs a timed scene change: it animates out DaCube if one
 * exists, starts a timer, calls ClearStage, then stops all UI animations and loads the stored
 * level once the timer exits. The first Escape press calls the OnAndroidBackButton hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class XArmGuiWorld : XArmWorld
{

	protected List<UIToolkit> mToolkits = new List<UIToolkit>();
	protected GameObject mUIGameObject;
	protected XArmPopupWithTextAndCloseButton mInformationPopup;
	
	protected bool mAndroidBackHitOnce; 
	
	public XArmGuiWorld()
	{
		
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		
		mUIGameObject = GameObject.Find("StandardUI");

		UIToolkit[] elements = mUIGameObject.GetComponentsInChildren<UIToolkit>();
		for(int i=0;i<elements.Length;i++)
		{
			AddToolkitToList(elements[i]);
		}
	}

	public UIToolkit messageToolkit
	{
		get { return GetToolkitByFilename("BG.png"); }
	}

	public UIToolkit creditsToolkit
	{
		get { return GetToolkitByFilename("X-Credit.png"); }
	}

	public UIToolkit fiveBarViewToolkit
	{
		get { return GetToolkitByFilename("StatusBar_FillOrange.png"); }
	}

	public UIToolkit gameObjectToolkit
	{
		// Returns whichever toolkit GetComponentsInChildren listed first, and throws if none were
		// found.
		get { return mToolkits[0]; }
	}

	protected void TransitionToWorld(string aNextLevel)
	{
		GameObject cube = GameObject.Find("DaCube");	
		
		if(cube != null)
		{	
			cube.GetComponent<DaCube>().AnimateOut();
		}
		
		// mNextWorld is set right after the timer is created but before it can expire, so
		// OnLoadLevel always reads the requested level.
		TimerAction ta = TimerAction.GETTIMER(30, mActionsController);	
		ta.onExit += OnLoadLevel;	
		mNextWorld = aNextLevel;
		ClearStage();
	}
	
	/// <summary>
	/// Returns the first toolkit in list order that contains the file, or null, so the toolkit
	/// properties above can return null too.
	/// </summary>
	protected UIToolkit GetToolkitByFilename( string aName)
	{
		for(int i=0;i<mToolkits.Count;i++)
		{
			if(mToolkits[i].containsFilename(aName))
				return mToolkits[i];
		}
		
		return null;
	}
	
	public void AddToolkitToList( UIToolkit aToolkit)
	{
		if(aToolkit != null)
			mToolkits.Add(aToolkit);
	}
	
	protected virtual void ClearStage()
	{
		
	}
	
	private string mNextWorld;
	
	private void OnLoadLevel(IUpdateable aUpdateable)
	{
		UIAnimation.stopAllAnimations();
		Globals.LOADLEVEL(mNextWorld);
	}
	
	public override void Execute (int aStep)
	{
		base.Execute (aStep);
		
		// Only this class sets the flag and nothing here clears it, so the hook fires once unless
		// a subclass resets mAndroidBackHitOnce.
		if(Input.GetKey(KeyCode.Escape) && !mAndroidBackHitOnce)
		{	
			mAndroidBackHitOnce = true;
			OnAndroidBackButton();
		}	
	}
	
	protected virtual void OnAndroidBackButton()
	{
		
	}
}
