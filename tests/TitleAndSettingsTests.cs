// Tests of the title menu, the settings and credits screens and the loading screen between levels,
// through the host's levels against the server stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleAndSettingsTests
{
	/// <summary>
	/// Taps the aIndex-th shown button whose up-state file is aFile (the settings screen has two
	/// of each volume button: music first, then sound).
	/// </summary>
	static void TAP(string aFile, int aIndex = 0)
	{
		GameRun.Tap(aFile, aIndex);
		GameRun.Frames(20);
	}
	
	/// <summary>
	/// A new player, logged in, at the purchase-fighter world.
	/// </summary>
	static string LOGGEDIN(string aName)
	{
		string device = GameRun.NEWDEVICE(aName);
		GameRun.Start(device);
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		GameRun.Frames(60);
		return device;
	}
	
	static void SETTLED(string aLevel)
	{
		Assert.True(GameRun.RunUntilLevel(aLevel), "not at " + aLevel + " but " + Application.loadedLevelName);
		GameRun.Frames(60);
	}
	
	[Fact]
	public void AMusicVolumeChangedInSettingsIsSavedAndReadBackByTheNextLogin()
	{
		string device = LOGGEDIN("musicvolume");
		TAP("X_Up.png");
		TAP("BuyNow_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmNameFighterWorld"));
		
		// The next start finds the bought fighter and goes to the title, which shows the credits.
		GameRun.Start(device);
		SETTLED("XArmTitleWorld");
		Assert.True(GameRun.SHOWS("sprite X-Credit.png") && GameRun.SHOWS("text \"300\""), GameRun.SCREEN);
		TAP("SETTINGS_UP.png");
		SETTLED("XArmSettingsWorld");
		TAP("VolDown_Up.png");
		TAP("VolDown_Up.png");
		Assert.Equal(0.8f, XArmMusic.VOLUME, 3);
		TAP("Back_Up.png");
		SETTLED("XArmTitleWorld");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("PlayerSettings_MusicVolume", 1), 3);
		
		GameRun.Start(device);
		SETTLED("XArmTitleWorld");
		Assert.Equal(0.8f, XArmMusic.VOLUME, 3);
		TAP("SETTINGS_UP.png");
		SETTLED("XArmSettingsWorld");
		Assert.True(GameRun.SHOWS("sprite StatusBar_FillOrange.png x=448 y=448 w=102.4 "), GameRun.SCREEN);
	}
	
	[Fact]
	public void TheSoundVolumeStaysWithinItsBarAndTheBackButtonLeavesWithoutSaving()
	{
		LOGGEDIN("soundvolume");
		Globals.LOADLEVEL("XArmSettingsWorld");
		SETTLED("XArmSettingsWorld");
		
		TAP("VolUp_Up.png", 1);
		Assert.Equal(1f, AudioListener.volume, 3);
		TAP("VolDown_Up.png", 1);
		Assert.Equal(0.9f, AudioListener.volume, 3);
		Assert.True(GameRun.SHOWS("sprite StatusBar_FillOrange.png x=448 y=192 w=115.2 "), GameRun.SCREEN);
		
		GameRun.BACKKEY();
		SETTLED("XArmTitleWorld");
		Assert.Equal(-1f, PlayerPrefs.GetFloat("PlayerSettings_Volume", -1));
	}
	
	[Fact]
	public void CreditsReturnToSettingsByEitherBackAndTheTitleIgnoresTheBackButton()
	{
		LOGGEDIN("credits");
		Globals.LOADLEVEL("XArmTitleWorld");
		SETTLED("XArmTitleWorld");
		GameRun.BACKKEY();
		GameRun.Frames(200);
		Assert.Equal("XArmTitleWorld", Application.loadedLevelName);
		
		TAP("SETTINGS_UP.png");
		SETTLED("XArmSettingsWorld");
		TAP("Credits_Up.png");
		SETTLED("XArmCreditsWorld");
		Assert.True(GameRun.SHOWS("sprite CreditsList.png"), GameRun.SCREEN);
		TAP("Back_Up.png");
		SETTLED("XArmSettingsWorld");
		TAP("Credits_Up.png");
		SETTLED("XArmCreditsWorld");
		GameRun.BACKKEY();
		SETTLED("XArmSettingsWorld");
		TAP("Back_Up.png");
		SETTLED("XArmTitleWorld");
		TAP("Fight_Up.png");
		SETTLED("XArmStoreWorld");
	}
	
	[Fact]
	public void TheLoadingScreenShowsTheNextTipForItsFramesThenLoadsTheNextLevel()
	{
		LOGGEDIN("loading");
		List<string> tips = new List<string>();
		for(int i = 0; i < 2; i++)
		{
			Globals.LOADLEVEL("XArmSettingsWorld");
			Assert.True(GameRun.RunUntilLevel("XArmLoadNextWorld"));
			GameRun.Frames(90);
			Assert.Equal("XArmLoadNextWorld", Application.loadedLevelName);
			tips.Add(((XArmLoadNextWorld)Host.world).tipText.text);
			SETTLED("XArmSettingsWorld");
		}
		Assert.StartsWith("Hint:", tips[0]);
		Assert.NotEqual(tips[0], tips[1]);
		
		// The twelve tips come round in the same order after the last one.
		List<string> next = Enumerable.Range(0, 12).Select(i => XArmAppSettings.GET_TIP()).ToList();
		Assert.Equal(12, next.Concat(tips).Distinct().Count());
		Assert.Equal(tips, next.Skip(10));
	}
}
