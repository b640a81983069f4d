// A plain stand-in for the Unity engine: PlayerPrefs, kept in a text file so that a second start
// of the program finds what the first saved (each Set writes the file through).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly object s_Lock = new object();
		static Dictionary<string, string> s_Values;
		static string s_FilePath;

		// XARM_PLAYERPREFS if set, else .xarm/PlayerPrefs.txt under the current directory.
		// Tests may set it: the values are then read from the new file.
		public static string filePath
		{
			get
			{
				lock (s_Lock)
				{
					if (s_FilePath == null)
					{
						string env = Environment.GetEnvironmentVariable("XARM_PLAYERPREFS");
						s_FilePath = Path.GetFullPath(!string.IsNullOrEmpty(env) ? env : Path.Combine(".xarm", "PlayerPrefs.txt"));
					}
					return s_FilePath;
				}
			}
			// Unity's PlayerPrefs has no such property. Setting it here clears the cached values,
			// so the next read loads the new file.
			set
			{
				lock (s_Lock)
				{
					s_FilePath = value == null ? null : Path.GetFullPath(value);
					s_Values = null;
				}
			}
		}

		// One entry a line: the key and the value, each escaped, separated by a tab.
		static Dictionary<string, string> Values()
		{
			if (s_Values != null) return s_Values;
			s_Values = new Dictionary<string, string>();
			string path = filePath;
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
				{
					int tab = line.IndexOf('\t');
					if (tab < 0) continue;
					s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
			}
			return s_Values;
		}

		static void Write()
		{
			string path = filePath;
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> p in s_Values)
				sb.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp, path, true);
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static void Set(string key, string value)
		{
			lock (s_Lock)
			{
				Values()[key] = value;
				// Each Set rewrites the whole file, through a temporary file that then replaces
				// it. Unity keeps changes in memory and writes them out on Save or when the
				// application quits.
				Write();
			}
		}

		static bool TryGet(string key, out string value)
		{
			lock (s_Lock) return Values().TryGetValue(key, out value);
		}

		public static void SetString(string key, string value) { Set(key, "s:" + (value ?? "")); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			if (TryGet(key, out v) && v.StartsWith("s:")) return v.Substring(2);
			return defaultValue;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int r;
			if (TryGet(key, out v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), NumberStyles.Integer, CultureInfo.InvariantCulture, out r)) return r;
			return defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			float r;
			if (TryGet(key, out v) && v.StartsWith("f:") && float.TryParse(v.Substring(2), NumberStyles.Float, CultureInfo.InvariantCulture, out r)) return r;
			return defaultValue;
		}
	}
}
