// A plain stand-in for the Unity engine: Resources.Load gives blank placeholders for the files
// shipped under Resources/ in the repository (found by walking up from the current directory,
// then from the program's folder): an image a blank Texture2D, a sound a blank AudioClip, a
// .prefab a GameObject template built from its lines: children, components and their settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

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

		// A template (not in the scene) built from its lines ('#' starts a comment). A line is
		// "[child/path:] [Component] [member=value ...]": a path alone makes that chain of children
		// (bones); a component, the engine's or one of the game's scripts, goes on the root or on
		// the child (a line each, so a component can be there twice); each setting is what the
		// scene would have made: a path in the template ("." the root) for an object or component,
		// a count of blank items for an asset array, a list split by commas, or a plain value.
		static GameObject LoadPrefab(string file, string name)
		{
			GameObject go = new GameObject(name, true);
			List<KeyValuePair<Component, string>> settings = new List<KeyValuePair<Component, string>>();
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				GameObject target = go;
				int first = 0;
				if (words[0].EndsWith(":")) target = Child(go, words[first++].TrimEnd(':'));
				else if (words.Length == 1 && FindComponent(words[0]) == null)
				{
					Child(go, words[0]);
					continue;
				}
				if (first == words.Length) continue;
				Type t = FindComponent(words[first]);
				if (t == null)
				{
					Debug.LogError("Resources: " + file + " names an unknown component '" + words[first] + "'");
					continue;
				}
				Component c = target.AddComponentInternal(t);
				for (int i = first + 1; i < words.Length; i++) settings.Add(new KeyValuePair<Component, string>(c, words[i]));
			}
			foreach (KeyValuePair<Component, string> setting in settings)
			{
				int eq = setting.Value.IndexOf('=');
				if (eq < 0 || !Set(setting.Key, setting.Value.Substring(0, eq), setting.Value.Substring(eq + 1), go))
					Debug.LogError("Resources: " + file + " can't set '" + setting.Value + "' on " + setting.Key.GetType().Name);
			}
			return go;
		}

		static Type FindComponent(string aName)
		{
			return Lifecycle.FindType("UnityEngine." + aName, typeof(Component)) ?? Lifecycle.FindType(aName, typeof(Component));
		}

		// The child at the path, making each missing link of the chain.
		static GameObject Child(GameObject aRoot, string aPath)
		{
			Transform t = aRoot.transform;
			foreach (string part in aPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Transform next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part, true).transform;
					next.m_Parent = t;
					t.m_Children.Add(next);
				}
				t = next;
			}
			return t.gameObject;
		}

		static bool Set(Component aComponent, string aMember, string aValue, GameObject aRoot)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo field = aComponent.GetType().GetField(aMember, flags);
			PropertyInfo property = field == null ? aComponent.GetType().GetProperty(aMember, flags) : null;
			Type type = field != null ? field.FieldType : property != null ? property.PropertyType : null;
			if (type == null) return false;
			object value = Value(type, aValue, aRoot);
			if (field != null) field.SetValue(aComponent, value);
			else property.SetValue(aComponent, value);
			return true;
		}

		static object Value(Type aType, string aValue, GameObject aRoot)
		{
			Type item = aType.IsArray ? aType.GetElementType() : aType.IsGenericType ? aType.GetGenericArguments()[0] : null;
			int count;
			if (item != null && typeof(Object).IsAssignableFrom(item) && int.TryParse(aValue, out count))
			{
				Array blanks = Array.CreateInstance(item, count);
				for (int i = 0; i < count; i++) blanks.SetValue(Activator.CreateInstance(item), i);
				return aType.IsArray ? blanks : Activator.CreateInstance(aType, blanks);
			}
			if (item != null)
			{
				string[] parts = aValue.Split(',');
				Array items = Array.CreateInstance(item, parts.Length);
				for (int i = 0; i < parts.Length; i++) items.SetValue(Value(item, parts[i], aRoot), i);
				return aType.IsArray ? items : Activator.CreateInstance(aType, items);
			}
			if (typeof(Object).IsAssignableFrom(aType))
			{
				GameObject at = aValue == "." ? aRoot : aRoot.transform.Find(aValue).gameObject;
				return aType == typeof(GameObject) ? (object)at : at.GetComponent(aType);
			}
			if (aType.IsEnum) return Enum.Parse(aType, aValue);
			return Convert.ChangeType(aValue, aType, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
