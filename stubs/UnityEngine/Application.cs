// A plain stand-in for the Unity engine: Application (level loading through the host's hook,
// platform, reachability, log callbacks).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, LinuxPlayer = 13,
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string s_PendingLevel;
		static string s_LoadedLevelName = "";
		static int s_LoadedLevel;

		// Set by the host: called with the level name after the end-of-frame teardown of a LoadLevel.
		public static Action<string> levelLoader;

		// Set when the game calls Quit (the host then stops).
		public static bool quitRequested { get; private set; }

		public static event LogCallback logMessageReceived;
		static LogCallback s_RegisteredLogCallback;
		public static void RegisterLogCallback(LogCallback handler) { s_RegisteredLogCallback = handler; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback a = logMessageReceived, b = s_RegisteredLogCallback;
			if (a != null) a(condition, stackTrace, type);
			if (b != null) b(condition, stackTrace, type);
		}

		public static int targetFrameRate { get; set; } = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath { get { return System.IO.Path.GetFullPath(".xarm"); } }
		public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
		public static string unityVersion { get { return "3.5.7f6"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static bool isLoadingLevel { get { return s_PendingLevel != null; } }

		// Unity loads at the end of the frame (the next frame's end when no frame runs).
		public static void LoadLevel(string name)
		{
			s_PendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}

		internal static void ProcessPendingLoad()
		{
			while (s_PendingLevel != null)
			{
				string name = s_PendingLevel;
				s_PendingLevel = null;
				Lifecycle.DestroySceneForLoad();
				s_LoadedLevelName = name;
				Time.LevelLoaded();
				Action<string> loader = levelLoader;
				if (loader != null)
				{
					try { loader(name); }
					catch (Exception e) { Debug.LogException(e); }
				}
				else Debug.LogError("Level '" + name + "' (no level loader is set)");
			}
		}

		internal static void Reset()
		{
			s_PendingLevel = null;
			s_LoadedLevelName = "";
			s_LoadedLevel = 0;
			levelLoader = null;
			quitRequested = false;
			targetFrameRate = -1;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			if (!quitRequested) PlayerLoop.SendToAll("OnApplicationQuit");
			quitRequested = true;
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void ExternalCall(string functionName, params object[] args) { }
	}

	public enum SystemLanguage { English = 10, Unknown = 42 }
}
