// A plain stand-in for the Unity engine: Application (level loading through the host's hook,
// platform, reachability).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static string s_PendingLevel;
		static string s_LoadedLevelName = "";

		// Set by the host: called with the level name after the end-of-frame teardown of a LoadLevel.
		public static Action<string> levelLoader;

		public static int targetFrameRate { get; set; } = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		// Unity loads at the end of the frame (the next frame's end when no frame runs).
		public static void LoadLevel(string name) { s_PendingLevel = name; }

		// At the end of the frame: destroys what DontDestroyOnLoad did not keep, then asks the host.
		internal static void ProcessPendingLoad()
		{
			while (s_PendingLevel != null)
			{
				string name = s_PendingLevel;
				s_PendingLevel = null;
				Lifecycle.DestroySceneForLoad();
				s_LoadedLevelName = name;
				Action<string> loader = levelLoader;
				if (loader == null)
				{
					Debug.LogError("Level '" + name + "' cannot be loaded: no level loader is set");
					continue;
				}
				try { loader(name); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void Reset()
		{
			s_PendingLevel = null;
			s_LoadedLevelName = "";
			levelLoader = null;
			targetFrameRate = -1;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
