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
		public static bool use32BitDisplayBuffer { get; set; } = true;

		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path);
			return true;
		}

		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class SystemInfo
	{
		static string s_DeviceUniqueIdentifier;

		// XARM_DEVICE_ID if set, else a stable id from the machine's name; tests may set it.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceUniqueIdentifier != null) return s_DeviceUniqueIdentifier;
				string env = Environment.GetEnvironmentVariable("XARM_DEVICE_ID");
				if (!string.IsNullOrEmpty(env)) return env;
				using (SHA1 sha = SHA1.Create())
				{
					byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("xarm-device:" + Environment.MachineName));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in hash) sb.Append(b.ToString("x2"));
					return sb.ToString();
				}
			}
			set { s_DeviceUniqueIdentifier = value; }
		}

		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "XArm stand-in phone"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
		public static int systemMemorySize { get { return 1024; } }
		public static int graphicsMemorySize { get { return 256; } }
		public static string graphicsDeviceName { get { return "Blank"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static bool supportsVibration { get { return true; } }
		public static bool supportsAccelerometer { get { return true; } }
	}

	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return 0; } }
		public string externalIP { get { return "127.0.0.1"; } }
		public override string ToString() { return "0"; }
	}

	public class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public class TouchScreenKeyboard
	{
		public string text { get; set; } = "";
		public bool active { get; set; }
		public bool done { get; set; }
		public static bool hideInput { get; set; }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text ?? "";
			k.active = true;
			return k;
		}
	}
}
