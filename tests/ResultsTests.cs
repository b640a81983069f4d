// Tests of the results level: loaded as the match's back button loads it, with the match Globals
// holds, it posts the bout and syncs the player against the server stand-in.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
	public void TheResultsPostTheBoutRaiseXpAndCreditsAndNextGoesToTheStore()
	{
		GameRun.Start(WITHFIGHTER("results"));
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		string playerId = Globals.XARM_PLAYER.playerid;
		int credits = Globals.XARM_PLAYER.credits;
		
		// The match as the chooser and the gameplay world leave it: the first opponent of the
		// stand-in (Cass Varro, owner 901, totals 235, level 1), one round won 10 to 7.
		XMLNode opponent = GameRun.POST("xarmapi_request_LoadOpponents.php", new Dictionary<string, string> { { "xarm_player_id", playerId } }).GetNode("hub>0>schema>0>field>0");
		Globals.XARM_OPPONENTFIGHTER = ScriptableObject.CreateInstance<XArmPlayersFighter>();
		Globals.XARM_OPPONENTFIGHTER.Constructor(new Hashtable() { { "playerNode", opponent } });
		Globals.XARM_MATCHINFO = ScriptableObject.CreateInstance<XArmMatchInfo>();
		Globals.XARM_MATCHINFO.Constructor(new Hashtable() { { "leftFighter", Globals.XARM_PLAYERSFIGHTER }, { "rightFighter", Globals.XARM_OPPONENTFIGHTER }, { "decision", "Decision" } });
		XArmRound round = Globals.XARM_MATCHINFO.CreateNewRound(0);
		for(int i = 0; i < 6; i++)
			round.AddAttack(Globals.XARM_PLAYERSFIGHTER);
		
		Globals.LOADLEVEL("XArmResultsWorld");
		Assert.True(GameRun.RunUntilLevel("XArmResultsWorld"));
		GameRun.Frames(60);
		Assert.Contains("text \"150\"", GameRun.SCREEN);
		Assert.Contains("text \"17\"", GameRun.SCREEN);
		GameRun.Tap("X_Up.png");
		GameRun.Frames(40);
		GameRun.Tap("Next_Up.png");
		
		// The bout request of the results state, and the stand-in's reply to it.
		XArmApiRequest api = null;
		Assert.True(GameRun.RunUntil(() => (api = (XArmApiRequest)FIELD(FIELD(Host.world, "mResultsState"), "api")) != null && api.syncRequest != null && api.syncRequest.isDone));
		XMLNode bout = new XMLParser().Parse(api.apiRequest.text).GetNode("hub>0>schema>0>field>0");
		Assert.Equal(new[] { "10", "7", "1", playerId, "901" }, new[] { "@xarm_player_score", "@xarm_opponent_score", "@xarm_decision", "@xarm_winner_id", "@xarm_opponent_id" }.Select(bout.GetValue));
		
		Dictionary<string, string> player = new Dictionary<string, string> { { "xarm_player_id", playerId } };
		Assert.Equal(credits + 17 + "", GameRun.POST("xarmapi_user_RefreshPlayer.php", player).GetValue("hub>0>schema>0>field>0>@xarm_player_xarmcredits"));
		Assert.Equal("150", GameRun.POST("xarmapi_user_LoadPlayersFighter.php", player).GetValue("hub>0>schema>0>field>0>@fighter_xp"));
		
		TAPLAST("Next_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmStoreWorld"));
	}
}
