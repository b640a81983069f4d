// Tests of the match job: from the opponent chooser's Fight through the match to the results level,
// which posts the bout and syncs the player against the server stand-in, and the back button on
// the chooser and the results.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// A new device whose player already owns a fighter on the stand-in, so the login leads to the title.
	/// </summary>
	static string WITHFIGHTER(string aName)
	{
		string device = GameRun.NEWDEVICE(aName);
		string id = GameRun.POST("xarmapi_user_CreateOrUpdatePlayer_DeviceId.php", new Dictionary<string, string> { { "xarm_player_udid", device } }).GetValue("hub>0>schema>0>field>0>@xarm_player_id");
		GameRun.POST("xarmapi_user_PurchasePlayersFighter.php", new Dictionary<string, string> { { "xarm_player_id", id }, { "base_fighter_id", "1" } });
		return device;
	}
	
	static void TAPLAST(string aFile)
	{
		string line = GameRun.SCREEN.Split('\n').Last(l => l.StartsWith("button " + aFile + " "));
		float[] rect = line.Split(' ').Skip(2).Select(p => float.Parse(p.Substring(2), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Input.QueueTap(new Vector2(rect[0] + rect[2] / 2, rect[1] + rect[3] / 2));
	}
	
	static object FIELD(object aObject, string aName)
	{
		return aObject == null ? null : aObject.GetType().GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObject);
	}
	
	[Fact]
	public void WithNoInputTheOpponentKnocksThePlayerOutAndTheResultsPostTheBout()
	{
		GameRun.Start(WITHFIGHTER("match"));
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		string playerId = Globals.XARM_PLAYER.playerid;
		Globals.LOADLEVEL("XArmChooseOpponentWorld");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("text \"CASS VARRO\"")), GameRun.SCREEN);
		GameRun.Tap("X_Up.png");
		GameRun.Frames(40);
		GameRun.Tap("Fight_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmInstructionsWorld"));
		GameRun.Tap("Skiptofight_Up.png");
		Assert.True(GameRun.RunUntil(() => Application.loadedLevelName.StartsWith("XArmGameplayWorld_")));
		
		// The first match's moves screen, then the fight, with no input, to the round's result.
		GameRun.Tap("Paused.png");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("button Close_Up.png"), 20000), GameRun.SCREEN);
		GameRun.Frames(60);
		GameRun.Tap("Close_Up.png");
		
		// The round's result is destroyed with its names and scores before the results level loads.
		Assert.True(GameRun.RunUntil(() => !GameObject.FindAllObjects().Any(o => o.GetComponent<TextMesh>() != null && o.GetComponent<TextMesh>().text == "Varro")));
		Assert.StartsWith("XArmGameplayWorld_", Application.loadedLevelName);
		Assert.True(GameRun.RunUntilLevel("XArmResultsWorld"), GameRun.SCREEN);
		XArmMatchInfo match = Globals.XARM_MATCHINFO;
		Assert.Equal(XArmMatchInfo.MATCHDECISION_KO, match.decision);
		Assert.Same(Globals.XARM_OPPONENTFIGHTER, match.winner);
		GameRun.Tap("X_Up.png");
		GameRun.Frames(40);
		GameRun.Tap("Next_Up.png");
		
		// The bout request of the results state, and the stand-in's reply to it.
		XArmApiRequest api = null;
		Assert.True(GameRun.RunUntil(() => (api = (XArmApiRequest)FIELD(FIELD(Host.world, "mResultsState"), "api")) != null && api.syncRequest != null && api.syncRequest.isDone));
		XMLNode bout = new XMLParser().Parse(api.apiRequest.text).GetNode("hub>0>schema>0>field>0");
		Assert.Equal(new[] { match.loserPoints + "", match.winnerPoints + "", "2", "901", "901" }, new[] { "@xarm_player_score", "@xarm_opponent_score", "@xarm_decision", "@xarm_winner_id", "@xarm_opponent_id" }.Select(bout.GetValue));
		
		Dictionary<string, string> player = new Dictionary<string, string> { { "xarm_player_id", playerId } };
		Assert.Equal(Globals.XARM_PLAYER.credits + "", GameRun.POST("xarmapi_user_RefreshPlayer.php", player).GetValue("hub>0>schema>0>field>0>@xarm_player_xarmcredits"));
		Assert.Equal(Globals.XARM_PLAYERSFIGHTER.xp + "", GameRun.POST("xarmapi_user_LoadPlayersFighter.php", player).GetValue("hub>0>schema>0>field>0>@fighter_xp"));
		
		TAPLAST("Next_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmStoreWorld"));
	}
	
	[Fact]
	public void TheBackButtonLeavesTheChooserBeforeItsOpponentsAndTheResultsDuringTheCredits()
	{
		GameRun.Start(WITHFIGHTER("back"));
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		
		// A server that takes the opponents' request and never answers it.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
		string errors = GameRun.ERRORS(() =>
		{
			Globals.LOADLEVEL("XArmChooseOpponentWorld");
			Assert.True(GameRun.RunUntilLevel("XArmChooseOpponentWorld"));
			GameRun.Frames(10);
			GameRun.BACKKEY();
			Assert.True(GameRun.RunUntilLevel("XArmStoreWorld"));
		});
		silent.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + GameRun.SERVERPORT);
		Assert.DoesNotContain("Exception", errors);
		
		// With no match played the results show the placeholder match, which the player won.
		Globals.LOADLEVEL("XArmResultsWorld");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("button Next_Up.png")), GameRun.SCREEN);
		errors = GameRun.ERRORS(() =>
		{
			GameRun.BACKKEY();
			Assert.True(GameRun.RunUntilLevel("XArmStoreWorld"));
		});
		Assert.DoesNotContain("Exception", errors);
	}
}
