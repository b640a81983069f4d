/*
 * Opens the settings page by creating the screen, handing it to a SettingsWorldState and switching
 * to that state. The state's back and credits events lead to the title and credits worlds.
 */
using UnityEngine;
using System.Collections;

public class XArmSettingsWorld : XArmGuiWorld 
{
	protected SettingsWorldState mSettingsWorldState;
	protected SettingsScreen mScreen;
	
	protected override void OnStart()
	{
		base.OnStart();
		
		Globals.FLURRY_LOGFLURRYCALL("Screen - Settings");
		
		mScreen = ScriptableObject.CreateInstance<SettingsScreen>();
		mScreen.Constructor(new Hashtable() {{ "toolkits",mToolkits }});
	
		mSettingsWorldState = ScriptableObject.CreateInstance<SettingsWorldState>();
		mSettingsWorldState.Constructor(new Hashtable() {{ "screen", mScreen }});
		mSettingsWorldState.onBack += OnBack;
		mSettingsWorldState.onCredits += OnCredits;
		
		mStateController.ChangeState(mSettingsWorldState);
	}
	
	protected override void ClearStage()
	{
		// Hides the screen's widgets before the world changes.
		mScreen.Hide();
		
		mSettingsWorldState.onBack -= OnBack;
	}
	
	private void OnBack()
	{
		TransitionToWorld("XArmTitleWorld");
	}
	
	private void OnCredits()
	{
		TransitionToWorld("XArmCreditsWorld");
	}

	/// <summary>
	/// The Android back key goes straight to the title world; unlike the on-screen back button, it
	/// does not pass through SettingsWorldState.OnBackButton.
	/// </summary>
	protected override void OnAndroidBackButton ()
	{
		OnBack();
	}
}
