/*
 * Holds the effects and music volume, each from 0 to 1, while the settings page is open. Enter
 * reads the current levels. Each plus or minus press then changes a value by 0.1 and pushes it at
 * once to the screen's bar and to the live audio setting. Nothing is saved until back is pressed;
 * the values are then stored in XArmAppSettings and written out before onBack fires.
 */
using UnityEngine;
using System.Collections;

public class SettingsWorldState : BasicState {
	
	public delegate void VoidDelegate();
	public event VoidDelegate onBack;
	public event VoidDelegate onCredits;
	
	protected SettingsScreen mScreen;
	
	protected float mMusicVolume;
	protected float mVolume;
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor(aObject);
		
		mScreen = (SettingsScreen)aObject["screen"];
		mScreen.onBack += OnBackButton;
		mScreen.onVolumeUp += OnVolumeUp;
		mScreen.onVolumeDown += OnVolumeDown;
		mScreen.onMusicVolumeUp += OnMusicVolumeUp;
		mScreen.onMusicVolumeDown += OnMusicVolumeDown;
		mScreen.onCredits += OnCredits;
	}
	
	public override void Enter ()
	{
		base.Enter ();
		
		mVolume = XArmAppSettings.SOUND_VOLUMELEVEL;
		mMusicVolume = XArmMusic.VOLUME;
		
		UpdateVolume();
		UpdateMusicVolume();
		
	}
	
	private void OnCredits()
	{
		if(onCredits != null)
			onCredits();
	}
	
	private void OnVolumeUp()
	{
		// Up adds only while the value is below 1, and down clamps at 0 through Mathf.Max. A press
		// at either end therefore just re-applies the current value.
		if(mVolume < 1)
			mVolume += 0.1f;
		UpdateVolume();
	}
	
	private void OnVolumeDown()
	{
		if(mVolume > 0)
			mVolume = Mathf.Max(0f, mVolume - 0.1f);
		UpdateVolume();
	}
	
	private void OnMusicVolumeUp()
	{
		if(mMusicVolume < 1)
			mMusicVolume += 0.1f;
		UpdateMusicVolume();
	}
	
	private void OnMusicVolumeDown()
	{
		if(mMusicVolume > 0)
			mMusicVolume = Mathf.Max(0f, mMusicVolume - 0.1f);
		UpdateMusicVolume();
	}
	
	private void UpdateVolume()
	{
		mScreen.volume = (mVolume);
		XArmAppSettings.SOUND_VOLUMELEVEL = mVolume;
	}
	
	private void UpdateMusicVolume()
	{
		mScreen.musicVolume = (mMusicVolume);
		XArmMusic.VOLUME = mMusicVolume;
	}
	
	private void OnBackButton()
	{
		// The effects level goes to both SOUND_VOLUME and SOUND_VOLUMELEVEL before SAVEAPPSETTINGS
		// persists them.
		XArmAppSettings.SOUND_VOLUME = mVolume;
		XArmAppSettings.SOUND_MUSICVOLUME = mMusicVolume;
		XArmAppSettings.SOUND_VOLUMELEVEL = mVolume;
		XArmAppSettings.SAVEAPPSETTINGS();
		
		if(onBack != null)
			onBack();
	}
}
