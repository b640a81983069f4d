// Test helper: runs the game through the host's own level loading, against the server stand-in
// started in the test process, on a fresh device with its own PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class GameRun
{
	static int sServerPort;
	
	/// <summary>
	/// The server stand-in, started once for the whole run on a free port of 127.0.0.1.
	/// </summary>
	public static int SERVERPORT
	{
		get
		{
			if(sServerPort == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				MethodInfo main = Assembly.Load("Server").EntryPoint;
				Thread server = new Thread(() => main.Invoke(null, new object[] { new[] { port.ToString() } }));
				server.IsBackground = true;
				server.Start();
				for(int i = 0; i < 200 && !Listening(port); i++)
					Thread.Sleep(50);
				sServerPort = port;
			}
			return sServerPort;
		}
	}
	
	static bool Listening(int aPort)
	{
		try { using(TcpClient client = new TcpClient("127.0.0.1", aPort)) return true; }
		catch(SocketException) { return false; }
	}
	
	/// <summary>
	/// Starts the game from XArmInitWorld as the device aDeviceId, with the game's statics as at
	/// its first start. aServerPort 0 means the server stand-in; another port, a stopped server.
	/// </summary>
	public static void Start(string aDeviceId, int aServerPort = 0)
	{
		PlayerLoop.Reset();
		foreach(FieldInfo handlers in typeof(IABAndroidManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if(typeof(Delegate).IsAssignableFrom(handlers.FieldType))
				handlers.SetValue(null, null);
		foreach(Type type in new[] { typeof(Globals), typeof(XArmStoreWorld), typeof(XArmAppSettings), typeof(XArmMusic) })
			type.TypeInitializer?.Invoke(null, null);
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "xarm-tests", aDeviceId + ".txt");
		SystemInfo.deviceUniqueIdentifier = aDeviceId;
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + (aServerPort == 0 ? SERVERPORT : aServerPort));
		Host.Start();
	}
	
	/// <summary>
	/// A new device: no PlayerPrefs file yet.
	/// </summary>
	public static string NEWDEVICE(string aName)
	{
		string device = aName + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
		Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xarm-tests"));
		return device;
	}
	
	/// <summary>
	/// Runs frames until aCondition holds; false when it still does not after aMaxFrames.
	/// </summary>
	public static bool RunUntil(Func<bool> aCondition, int aMaxFrames = 3000)
	{
		for(int i = 0; i < aMaxFrames; i++)
		{
			if(aCondition())
				return true;
			PlayerLoop.RunFrame();
			Thread.Sleep(1);
		}
		return aCondition();
	}
	
	public static bool RunUntilLevel(string aLevel, int aMaxFrames = 3000)
	{
		return RunUntil(() => Application.loadedLevelName == aLevel, aMaxFrames);
	}
	
	public static void Frames(int aCount)
	{
		RunUntil(() => false, aCount);
	}
	
	/// <summary>
	/// The phone's back button. The worlds read it in their fixed step, which a 60 fps frame does
	/// not always hold, so it is held two frames, as a press on a phone lasts longer than one.
	/// </summary>
	public static void BACKKEY()
	{
		Input.QueueKey(KeyCode.Escape);
		Input.QueueKey(KeyCode.Escape);
	}
	
	/// <summary>
	/// Posts a request to the server stand-in, as the game's host names reach it, and parses the reply.
	/// </summary>
	public static XMLNode POST(string aFile, Dictionary<string, string> aFields)
	{
		HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + SERVERPORT), UseProxy = true });
		string reply = client.PostAsync("http://game-server.example/" + aFile, new FormUrlEncodedContent(aFields)).Result.Content.ReadAsStringAsync().Result;
		return new XMLParser().Parse(reply);
	}
	
	/// <summary>
	/// What the game logs as errors and exceptions (standard error) while aRun runs.
	/// </summary>
	public static string ERRORS(Action aRun)
	{
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			aRun();
		}
		finally
		{
			Console.SetError(error);
		}
		return log.ToString();
	}
	
	public static string SCREEN
	{
		get { return string.Join("\n", UI.describeScreen()); }
	}
	
	public static bool SHOWS(string aText)
	{
		return SCREEN.Contains(aText);
	}
	
	/// <summary>
	/// Taps the middle of the aIndex-th shown button whose up-state file is aFile. A button that a
	/// server reply brings is waited for, and its popup or screen let settle, before the tap.
	/// </summary>
	public static void Tap(string aFile, int aIndex = 0)
	{
		if(Button(aFile, aIndex) == null)
		{
			if(!RunUntil(() => Button(aFile, aIndex) != null))
				throw new InvalidOperationException("No button " + aFile + " on the screen:\n" + SCREEN);
			Frames(40);
		}
		string line = Button(aFile, aIndex);
		float x = Number(line, "x="), y = Number(line, "y="), w = Number(line, "w="), h = Number(line, "h=");
		Input.QueueTap(new Vector2(x + w / 2, y + h / 2));
	}
	
	static string Button(string aFile, int aIndex)
	{
		return UI.describeScreen().Where(l => l.StartsWith("button " + aFile + " ")).ElementAtOrDefault(aIndex);
	}
	
	static float Number(string aLine, string aKey)
	{
		int start = aLine.IndexOf(aKey) + aKey.Length;
		int end = aLine.IndexOf(' ', start);
		return float.Parse(end < 0 ? aLine.Substring(start) : aLine.Substring(start, end - start), CultureInfo.InvariantCulture);
	}
}
