// A plain stand-in for the Unity engine: Debug (messages to standard output, errors and
// exceptions to standard error).
using System;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_Lock = new object();

		public static void Log(object message) { Write(Console.Out, "", message); }
		public static void LogWarning(object message) { Write(Console.Out, "Warning: ", message); }
		public static void LogError(object message) { Write(Console.Error, "Error: ", message); }
		public static void LogException(Exception exception)
		{
			Write(Console.Error, "Exception: ", exception.GetType().Name + ": " + exception.Message + "\n" + Trim(exception.StackTrace));
		}

		static void Write(System.IO.TextWriter aWriter, string aPrefix, object message)
		{
			lock (s_Lock) aWriter.WriteLine(aPrefix + (message == null ? "Null" : message.ToString()));
		}

		// The game's frames only: not the reflection frames through which the stand-in sent the message.
		static string Trim(string stackTrace)
		{
			if (string.IsNullOrEmpty(stackTrace)) return "";
			StringBuilder sb = new StringBuilder();
			foreach (string line in stackTrace.Split('\n'))
			{
				string t = line.TrimEnd('\r');
				if (t.Contains("System.Reflection.") || t.Contains("InvokeStub_") || t.Contains("System.RuntimeMethodHandle")) continue;
				if (sb.Length > 0) sb.Append('\n');
				sb.Append(t);
			}
			return sb.ToString();
		}
	}
}
