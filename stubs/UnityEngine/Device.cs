// A plain stand-in for the Unity engine: the phone itself. Movies and vibration are blank
// (they log); the device id and network address are fixed or set by the host.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path);
			return true;
		}

		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public static class SystemInfo
	{
		static string s_DeviceUniqueIdentifier;

		// XARM_DEVICE_ID if set, else a stable id from the machine's name; tests may set it
		// (null goes back to those).
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceUniqueIdentifier != null) return s_DeviceUniqueIdentifier;
				string env = Environment.GetEnvironmentVariable("XARM_DEVICE_ID");
				if (!string.IsNullOrEmpty(env)) return env;
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("xarm-device:" + Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
			set { s_DeviceUniqueIdentifier = value; }
		}
	}

	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
	}
}
