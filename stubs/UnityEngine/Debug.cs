// A plain stand-in for the Unity engine: Debug (messages to standard output, errors to standard error).
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static readonly object s_Lock = new object();

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, message, Environment.StackTrace); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, Trim(exception.StackTrace));
		}

		// The game's frames only: not the reflection frames through which the stand-in sent the message.
		static string Trim(string stackTrace)
		{
			if (string.IsNullOrEmpty(stackTrace)) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (string line in stackTrace.Split('\n'))
			{
				string t = line.TrimEnd('\r');
				if (t.Contains("System.Reflection.") || t.Contains("InvokeStub_") || t.Contains("System.RuntimeMethodHandle")) continue;
				if (sb.Length > 0) sb.Append('\n');
				sb.Append(t);
			}
			return sb.ToString();
		}
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_Lock)
			{
				if (type == LogType.Log) Console.Out.WriteLine(text);
				else if (type == LogType.Warning) Console.Out.WriteLine("Warning: " + text);
				else
				{
					Console.Error.WriteLine((type == LogType.Exception ? "Exception: " : "Error: ") + text);
					if (type == LogType.Exception && !string.IsNullOrEmpty(stackTrace)) Console.Error.WriteLine(stackTrace);
				}
			}
			Application.RaiseLog(text, stackTrace ?? "", type);
		}
	}
}
