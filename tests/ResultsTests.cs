// scratch
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ResultsTests
{
	static string POST(string aFile, Dictionary<string, string> aFields)
	{
		HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + GameRun.SERVERPORT), UseProxy = true });
		return client.PostAsync("http://game-server.example/" + aFile, new FormUrlEncodedContent(aFields)).Result.Content.ReadAsStringAsync().Result;
	}

	static string WITHFIGHTER(string aName)
	{
		string device = GameRun.NEWDEVICE(aName);
		string reply = POST("xarmapi_user_CreateOrUpdatePlayer_DeviceId.php", new Dictionary<string, string> { { "xarm_player_udid", device } });
		string id = new XMLParser().Parse(reply).GetValue("hub>0>schema>0>field>0>@xarm_player_id");
		POST("xarmapi_user_PurchasePlayersFighter.php", new Dictionary<string, string> { { "xarm_player_id", id }, { "base_fighter_id", "1" } });
		return device;
	}

	[Fact]
	public void Explore()
	{
		GameRun.Start(WITHFIGHTER("chooser"));
		Assert.True(GameRun.RunUntilLevel("XArmTitleWorld"));
		Globals.LOADLEVEL("XArmResultsWorld");
		Assert.True(GameRun.RunUntilLevel("XArmResultsWorld"));
		GameRun.Frames(200);
		GameRun.Tap("X_Up.png");
		GameRun.Frames(60);
		GameRun.Tap("Next_Up.png");
		GameRun.Frames(200);
		Input.QueueTap(new Vector2(512, 64));
		GameRun.Frames(300);
		System.Console.WriteLine(GameRun.SCREEN);
		Globals.LOADLEVEL("XArmInstructionsWorld");
		Assert.True(GameRun.RunUntilLevel("XArmInstructionsWorld"));
		GameRun.Frames(100);
		GameRun.Tap("Skiptofight_Up.png");
		GameRun.Frames(300);
		System.Console.WriteLine(GameRun.SCREEN);
	}
}
