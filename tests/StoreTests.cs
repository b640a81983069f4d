// Tests of the store (issue 8): boosts and credit packs, and the moves page (issue 13), through
// the host's levels against the server stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static void TAP(string aFile)
	{
		GameRun.Tap(aFile);
		GameRun.Frames(40);
	}
	
	/// <summary>
	/// In one start, as a new player: buys the first base fighter (700 of 1000 credits), names it
	/// in the two text fields, and at the title taps Fight, which opens the store on the boosts
	/// tab; its first-visit popup is closed.
	/// </summary>
	static void INSTORE(string aName)
	{
		GameRun.Start(GameRun.NEWDEVICE(aName));
		Assert.True(GameRun.RunUntilLevel("XArmPurchaseFighterWorld"));
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("button X_Up.png")), GameRun.SCREEN);
		GameRun.Frames(60);
		TAP("X_Up.png");
		TAP("BuyNow_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmNameFighterWorld"));
		GameRun.Frames(60);
		foreach(KeyValuePair<float, string> field in new Dictionary<float, string> { { 494, "Hank" }, { 314, "Tester" } })
		{
			Input.QueueTap(new Vector2(512, field.Key));
			GameRun.Frames(5);
			GUI.TypeText(field.Value);
			GameRun.Frames(5);
		}
		TAP("Next_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		GameRun.Frames(60);
		TAP("Fight_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmStoreWorld"));
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("text \"Energy Drink\"")), GameRun.SCREEN);
		GameRun.Frames(60);
		TAP("X_Up.png");
	}
	
	/// <summary>
	/// The stand-in's record (hub>0>schema>0>field>0) of the player or of the player's fighter.
	/// </summary>
	static XMLNode SERVER(string aRequest)
	{
		return GameRun.POST("xarmapi_user_" + aRequest + ".php",
			new Dictionary<string, string> { { "xarm_player_id", Globals.XARM_PLAYER.playerid } }).GetNode("hub>0>schema>0>field>0");
	}
	
	[Fact]
	public void BuyingABoostChargesItsCostOnTheServerAndRaisesTheFightersStats()
	{
		INSTORE("storeboost");
		Assert.Equal("300", SERVER("RefreshPlayer").GetValue("@xarm_player_xarmcredits"));
		
		// Protein Shake: 150 credits, strength +4, punching +3.
		TAP("SCROLLNEXT_UP.png");
		Assert.True(GameRun.SHOWS("text \"Protein Shake\""), GameRun.SCREEN);
		TAP("BuyNow_Up.png");
		TAP("Yes_Up.png");
		Assert.True(GameRun.RunUntil(() => Globals.XARM_PLAYER.credits == 150 && GameRun.SHOWS("text \"150\" x=150")), GameRun.SCREEN);
		
		XMLNode fighter = SERVER("LoadPlayersFighter");
		Assert.Equal("150", SERVER("RefreshPlayer").GetValue("@xarm_player_xarmcredits"));
		Assert.Equal(new[] { "49", "68", "55" }, new[] { fighter.GetValue("@fighter_strength"), fighter.GetValue("@fighter_punching"), fighter.GetValue("@fighter_stamina") });
		Assert.Equal("49", Globals.XARM_PLAYERSFIGHTER.strength);
		
		// Sparring Session costs 250, more than the 150 left: the credit packs open, not the confirm.
		TAP("SCROLLNEXT_UP.png");
		TAP("BuyNow_Up.png");
		Assert.True(GameRun.SHOWS("button BTTN---1000_UP.png") && !GameRun.SHOWS("button Yes_Up.png"), GameRun.SCREEN);
	}
	
	[Fact]
	public void AnUnpaidPackChangesNothingAndAPaidPackReachesTheServerOnce()
	{
		INSTORE("storecredits");
		TAP("BTTN---Buy-Credits_UP.png");
		
		TAP("BTTN---5500_UP.png");
		Assert.True(GameRun.SHOWS("text \"Failed: \\n\""), GameRun.SCREEN);
		Assert.Equal(300, Globals.XARM_PLAYER.credits);
		
		// The store pays the 1000 pack: the test answers the billing in place of the stand-in.
		Action<string, string> paid = (aProduct, aReason) => IABAndroidManager.raisePurchaseSucceeded(aProduct, "");
		IABAndroidManager.purchaseFailedEvent += paid;
		try
		{
			TAP("BTTN---1000_UP.png");
		}
		finally
		{
			IABAndroidManager.purchaseFailedEvent -= paid;
		}
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("Purchase Complete!")), GameRun.SCREEN);
		Assert.True(GameRun.RunUntil(() => GameRun.SHOWS("text \"1300\" x=150")), GameRun.SCREEN);
		Assert.Equal("1300", SERVER("RefreshPlayer").GetValue("@xarm_player_xarmcredits"));
	}
	
	[Fact]
	public void TheMovesPageShowsOwnedFirstThenLockedAboveTheFightersLevelThenTheCost()
	{
		INSTORE("storemoves");
		TAP("BTTN(TOP)---Moves_UP.png");
		TAP("X_Up.png");
		StorePrefab_Skill page = GameObject.FindAllObjects().Select(o => o.GetComponent<StorePrefab_Skill>()).First(p => p != null);
		Assert.Equal(new[] { "Jab", "OWN" }, new[] { page.videoNameText.text, page.costText.text });
		
		// The new player owns video 11 and not 10; the fighter is at level 1.
		int level = Globals.XARM_PLAYERSFIGHTER.level;
		foreach(string[] video in new[] { new[] { "11", "9", "OWN" }, new[] { "10", level + 1 + "", "LOCKED" }, new[] { "10", level + "", "300" } })
		{
			page.SetupFromXmlNode(new XMLParser().Parse("<field video_id='" + video[0] + "' unlockable_requiredlevel='" + video[1] + "' unlockable_cost='300' />").GetNode("field>0"));
			Assert.Equal(video[2], page.costText.text);
		}
		
		// Watch, on the owned Jab, takes its video with its unlockable to the video level.
		TAP("Watch_Up.png");
		Assert.True(GameRun.RunUntilLevel("XArmPlaySkillVideoWorld"));
		Assert.Equal(new[] { "Jab", "11" }, new[] { XArmStoreWorld.XARM_CURRENTSKILLVIDEO.videoName, XArmStoreWorld.XARM_CURRENTSKILLVIDEO.unlockableId });
	}
}
