// A plain stand-in for the Unity engine: Resources.Load gives blank placeholders for the files
// shipped under Resources/ in the repository (found by walking up from the current directory,
// then from the program's folder): an image a blank Texture2D, a sound a blank AudioClip, a
// .prefab a GameObject template with the engine components named in the file, one a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] kImages = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		static readonly string[] kSounds = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly string[] kPrefabs = { ".prefab" };

		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		// The Resources folder: walking up from the current directory, then from the program's folder.
		static string FindRoot()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string r = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(r)) return r;
				}
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string root = FindRoot();
			if (root == null) return null;
			string rel = path.Replace('\\', '/').TrimStart('/');
			string key = root + "|" + rel + "|" + systemTypeInstance.FullName;
			Object o;
			lock (s_Loaded)
				if (s_Loaded.TryGetValue(key, out o) && !Object.IsNull(o)) return o;

			string file;
			if ((Wants(systemTypeInstance, typeof(GameObject)) && (file = FindFile(root, rel, kPrefabs)) != null))
				o = LoadPrefab(file, Path.GetFileName(rel));
			else if (Wants(systemTypeInstance, typeof(Texture2D)) && (file = FindFile(root, rel, kImages)) != null)
			{
				Texture2D t = new Texture2D(1, 1);
				t.name = Path.GetFileName(rel);
				o = t;
			}
			else if (Wants(systemTypeInstance, typeof(AudioClip)) && (file = FindFile(root, rel, kSounds)) != null)
			{
				AudioClip c = new AudioClip();
				c.name = Path.GetFileName(rel);
				o = c;
			}
			else return null;

			lock (s_Loaded) s_Loaded[key] = o;
			return o;
		}

		static bool Wants(Type asked, Type kind) { return asked.IsAssignableFrom(kind); }

		static string FindFile(string root, string rel, string[] extensions)
		{
			string dir = Path.GetDirectoryName(Path.Combine(root, rel));
			string name = Path.GetFileName(rel);
			if (!Directory.Exists(dir)) return null;
			foreach (string ext in extensions)
			{
				string f = Path.Combine(dir, name + ext);
				if (File.Exists(f)) return f;
			}
			// Unity's paths do not care about case.
			foreach (string f in Directory.GetFiles(dir))
			{
				string fn = Path.GetFileName(f);
				foreach (string ext in extensions)
					if (string.Equals(fn, name + ext, StringComparison.OrdinalIgnoreCase)) return f;
			}
			return null;
		}

		// A template (not in the scene) with one engine component a line; '#' starts a comment.
		static GameObject LoadPrefab(string file, string name)
		{
			GameObject go = new GameObject(name, true);
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Type t = Lifecycle.FindType("UnityEngine." + line, typeof(Component)) ?? Lifecycle.FindType(line, typeof(Component));
				if (t == null)
				{
					Debug.LogError("Resources: " + file + " names an unknown component '" + line + "'");
					continue;
				}
				if (t == typeof(Transform) || go.GetComponent(t) != null) continue;
				go.AddComponentInternal(t);
			}
			return go;
		}
	}
}
