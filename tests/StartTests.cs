// Tests of the start: the host's level loading and the login against the server stand-in.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheFirstLevelLeadsToTheLoginWithTheStandardUIToolkits()
	{
		GameRun.Start(GameRun.NEWDEVICE("start"));
		
		// Reaching the login level gets a tighter limit of 300 frames, not the default 3000.
		Assert.True(GameRun.RunUntilLevel("XArmLoginUDIDWorld", 300));
		GameRun.Frames(2);
		XArmGuiWorld world = (XArmGuiWorld)Host.world;
		UIToolkit[] toolkits = GameObject.Find("StandardUI").GetComponentsInChildren<UIToolkit>();
		Assert.Equal(2, toolkits.Length);
		Assert.Same(toolkits[0], world.gameObjectToolkit);
		Assert.Contains("button Login_Up.png", GameRun.SCREEN);
	}
	
	[Fact]
	public void TheLoginCreatesThePlayerOnTheServer()
	{
		string device = GameRun.NEWDEVICE("login");
		GameRun.Start(device);
		
		// A new device owns no fighter, so a finished login lands here rather than at the title.
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		
		XMLNode player = GameRun.POST("xarmapi_user_RefreshPlayer.php",
			new Dictionary<string, string> { { "xarm_player_id", Globals.XARM_PLAYER.playerid } }).GetNode("hub>0>schema>0>field>0");
		Assert.Equal(device, player.GetValue("@xarm_player_udid"));
		Assert.Equal(int.Parse(player.GetValue("@xarm_player_xarmcredits")), Globals.XARM_PLAYER.credits);
		
		// A destroyed cache holds no player for the next start.
		Globals.XARM_PLAYER.DestroyCache();
		Assert.Null(XArmPlayer.LoadFromCache());
	}
}
