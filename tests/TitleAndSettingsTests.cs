using System.Reflection;
using UnityEngine;
using Xunit;

public class TitleAndSettingsTests
{
	[Fact]
	public void Scratch()
	{
		string device = GameRun.NEWDEVICE("titledebug");
		GameRun.Start(device);
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		GameRun.Frames(100);
		GameRun.Tap("X_Up.png");
		GameRun.Frames(60);
		GameRun.Tap("BuyNow_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmNameFighterWorld"));
		GameRun.Start(device);
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		GameRun.Frames(100);
		Input.QueueKey(KeyCode.Escape);
		GameRun.Frames(60);
		GameRun.Tap("SETTINGS_UP.png");
		Assert.True(GameRun.RunUntilLevel("XArmSettingsWorld"));
		GameRun.Frames(100);
		GameRun.Tap("Credits_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmCreditsWorld"));
		GameRun.Frames(100);
		GameRun.Tap("Back_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmSettingsWorld"));
		GameRun.Frames(100);
		GameRun.Tap("Credits_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmCreditsWorld"));
		GameRun.Frames(100);
		FieldInfo f = typeof(XArmGuiWorld).GetField("mAndroidBackHitOnce", BindingFlags.NonPublic | BindingFlags.Instance);
		System.Console.WriteLine("BACKHIT " + f.GetValue(Host.world) + " " + ((XArmGuiWorld)Host.world).stateController.state);
		Input.QueueKey(KeyCode.Escape);
		GameRun.Frames(2);
		System.Console.WriteLine("BACKHIT " + f.GetValue(Host.world));
		Assert.True(GameRun.RunUntilLevel("XArmSettingsWorld", 300));
	}
}
