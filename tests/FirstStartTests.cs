// Tests of a new player's first start (login, purchase fighter, name fighter) and a returning
// player's start, through the host's levels against the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test asks NEWDEVICE for a device of its own, so a player cached by one test does not meet
/// another. Only the first test starts twice on one device, to check the returning start.
/// </summary>
public class FirstStartTests
{
	// The two name fields of the name-fighter screen, in tap coordinates (1024 x 768, HD).
	static readonly Vector2 FIRSTNAME = new Vector2(512, 494);
	static readonly Vector2 LASTNAME = new Vector2(512, 314);
	
	/// <summary>
	/// The fighter the server stand-in keeps for the player, or null when the player has none.
	/// </summary>
	static XMLNode SERVERFIGHTER(string aPlayerId)
	{
		// The fighter is the first field of the first hub schema in the reply. The Assert.Null
		// checks below count on this lookup giving null when no fighter is kept.
		return GameRun.POST("xarmapi_user_LoadPlayersFighter.php",
			new Dictionary<string, string> { { "xarm_player_id", aPlayerId } }).GetNode("hub>0>schema>0>field>0");
	}
	
	/// <summary>
	/// Waits for the button, lets its popup or screen settle, and taps it.
	/// </summary>
	static void TAPWHENSHOWN(string aFile)
	{
		// The space after the file name ends the match, so a longer name that only begins with
		// aFile does not count. The failure message carries the screen dump, so a failed wait
		// shows what was on screen instead.
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("button " + aFile + " ")), "no " + aFile + ":\n" + GameRun.SCREEN);
		GameRun.Frames(40);
		GameRun.Tap(aFile);
		// Ten frames after the tap let it be handled before the caller's next check or input.
		GameRun.Frames(10);
	}
	
	static void TYPE(Vector2 aField, string aText)
	{
		// The field is tapped first and given frames to take focus. Typing before that has no
		// field to land in.
		Input.QueueTap(aField);
		GameRun.Frames(5);
		GUI.TypeText(aText);
		GameRun.Frames(5);
	}
	
	/// <summary>
	/// Trace of the credits: a new player has 1000, as the second test shows. The fighter shown
	/// first is Bond Lapua at 700, so buying it leaves 1000 - 700 = 300, and the base model saved
	/// is "1".
	/// </summary>
	[Fact]
	public void ANewPlayerBuysAndNamesAFighterThatTheServerKeepsForTheNextStart()
	{
		string device = GameRun.NEWDEVICE("firststart");
		GameRun.Start(device);
		
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("\"No Fighter Found\"")));
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		// X_Up.png is the close button. The second test shows a tap on it removing a popup.
		TAPWHENSHOWN("X_Up.png");
		TAPWHENSHOWN("BuyNow_Up.png");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("\"Purchase Complete!\"")));
		Assert.True(GameRun.RunUntilLevel("XArmNameFighterWorld"));
		// The name screen gets 40 frames to settle before the first field is tapped.
		GameRun.Frames(40);
		TYPE(FIRSTNAME, "Rocky");
		TYPE(LASTNAME, "Stone");
		// The screen has already been waited for, so Next is tapped at once, without TAPWHENSHOWN.
		GameRun.Tap("Next_Up.png");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("\"Save Successful!\"")));
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		
		XMLNode fighter = SERVERFIGHTER(Globals.XARM_PLAYER.playerid);
		Assert.Equal("1", fighter.GetValue("@fighter_basemodel"));
		Assert.Equal("Rocky Stone", fighter.GetValue("@fighter_firstname") + " " + fighter.GetValue("@fighter_lastname"));
		Assert.Equal(300, Globals.XARM_PLAYER.credits);
		
		// The second start on the same device finds the cached player and loads the fighter.
		GameRun.Start(device);
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("\"Fighter Loaded\"")));
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		Assert.Equal("Rocky", Globals.XARM_PLAYERSFIGHTER.firstname);
		// The credits are unchanged by the second start, so loading the fighter neither charges
		// nor refunds.
		Assert.Equal(300, Globals.XARM_PLAYER.credits);
	}
	
	/// <summary>
	/// Arrows wrap both ways. Back from the first fighter wraps to Frederick Steen at 1800, above
	/// the player's 1000 credits, so Buy Now opens the buy-credits popup. Next from there wraps
	/// back to Bond Lapua at 700.
	/// </summary>
	[Fact]
	public void TheArrowsWrapThroughTheBaseFightersAndBuyNowBeyondTheCreditsOpensTheBuyCreditsPopup()
	{
		GameRun.Start(GameRun.NEWDEVICE("choosefighter"));
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		TAPWHENSHOWN("X_Up.png");
		
		GameRun.Tap("ScrollBack_Up.png");
		GameRun.Frames(10);
		Assert.True(GameRun.SHOWS("text \"Frederick Steen\"") && GameRun.SHOWS("text \"1800\"") && GameRun.SHOWS("text \"75\""), GameRun.SCREEN);
		
		GameRun.Tap("BuyNow_Up.png");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("button BTTN---1000_UP.png")), GameRun.SCREEN);
		TAPWHENSHOWN("X_Up.png");
		GameRun.Frames(40);
		Assert.False(GameRun.SHOWS("button BTTN---1000_UP.png"), GameRun.SCREEN);
		
		GameRun.Tap("SCROLLNEXT_UP.png");
		GameRun.Frames(10);
		Assert.True(GameRun.SHOWS("text \"Bond Lapua\"") && GameRun.SHOWS("text \"700\"") && GameRun.SHOWS("text \"65\""), GameRun.SCREEN);
		// Nothing was bought: the level is unchanged, no fighter is kept, and the credits are
		// still 1000.
		Assert.Equal("XArmPurchaseFighterWorld", Application.loadedLevelName);
		Assert.Null(SERVERFIGHTER(Globals.XARM_PLAYER.playerid));
		Assert.Equal(1000, Globals.XARM_PLAYER.credits);
	}
	
	[Fact]
	public void NextWithoutAFirstOrLastNameShowsTheGameMessageAndSavesNothing()
	{
		GameRun.Start(GameRun.NEWDEVICE("namefighter"));
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		// The level is loaded straight away, skipping the purchase, so the player has no fighter.
		// The final Assert.Null shows that a refused Next did not save one.
		Globals.LOADLEVEL("XArmNameFighterWorld");
		Assert.True(GameRun.RunUntilLevel("XArmNameFighterWorld"));
		
		TAPWHENSHOWN("Next_Up.png");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("\"Please enter a first name\"")), GameRun.SCREEN);
		GameRun.Frames(80);
		TYPE(FIRSTNAME, "Rocky");
		GameRun.Tap("Next_Up.png");
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("\"Please enter a last name\"")), GameRun.SCREEN);
		GameRun.Frames(80);
		Assert.Equal("XArmNameFighterWorld", Application.loadedLevelName);
		Assert.Null(SERVERFIGHTER(Globals.XARM_PLAYER.playerid));
	}
	
	[Fact]
	public void ALoginThatFailsRetriesAndThenLogsInOnce()
	{
		// Binding port 0 gets a free loopback port. Stopping the listener leaves a port that
		// nothing listens on, so every login to it fails.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int stopped = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured so the login lines can be counted. The finally block puts the
		// console back even when an assertion fails.
		Console.SetOut(log);
		try
		{
			GameRun.Start(GameRun.NEWDEVICE("loginretry"), stopped);
			Assert.True(GameRun.RunUntil(() => Regex.Matches(log.ToString(), "Login - Fail").Count >= 3));
			// Http.Client in the WWW class reads http_proxy on every request and keys its clients
			// by it. Requests made from here on get a client that sends non-loopback hosts through
			// the proxy at the server's port.
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + GameRun.SERVERPORT);
			Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
			// Two hundred more frames give any extra retry time to show itself, so the Single
			// checks prove the game logged in and loaded the level just once.
			GameRun.Frames(200);
		}
		finally
		{
			Console.SetOut(output);
		}
		Assert.Single(Regex.Matches(log.ToString(), "Flurry: Login - Success"));
		Assert.Single(Regex.Matches(log.ToString(), "Loading level XArmPurchaseFighterWorld"));
	}
}
