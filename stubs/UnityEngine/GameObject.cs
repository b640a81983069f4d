// A plain stand-in for the Unity engine: GameObject (components, activation, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live scene object, in creation order (templates from Resources are not in the scene).
		internal static readonly List<GameObject> s_Scene = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		internal bool m_IsTemplate;
		Transform m_Transform;

		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string aName, bool aTemplate)
		{
			name = aName;
			m_IsTemplate = aTemplate;
			m_Transform = (Transform)AddComponentInternal(typeof(Transform));
			if (!aTemplate) s_Scene.Add(this);
		}

		// Every live GameObject of the scene, active or not (for the host and tests).
		public static GameObject[] FindAllObjects()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in s_Scene)
				if (!go.m_Destroyed) r.Add(go);
			return r.ToArray();
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed) return false;
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			Lifecycle.ChangeHierarchy(this, () => m_ActiveSelf = value);
		}

		public void SetActiveRecursively(bool state)
		{
			Lifecycle.ChangeHierarchy(this, () => SetActiveFlagRecursively(this, state));
		}
		static void SetActiveFlagRecursively(GameObject go, bool state)
		{
			go.m_ActiveSelf = state;
			foreach (Transform c in go.m_Transform.m_Children.ToArray()) SetActiveFlagRecursively(c.m_GameObject, state);
		}

		// Components ----------------------------------------------------------------------

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				Debug.LogError("Can't add component 'Transform' to " + name + " because such a component is already added to the game object!");
				return null;
			}
			Component c = AddComponentInternal(componentType);
			Lifecycle.OnComponentAdded(c);
			return c;
		}

		internal Component AddComponentInternal(Type componentType)
		{
			GameObject previous = Component.s_Constructing;
			Component.s_Constructing = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
			finally
			{
				Component.s_Constructing = previous;
			}
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T) r.Add((T)(object)c);
			return r.ToArray();
		}

		// Self first, then the children depth first; inactive objects only when asked for.
		void Collect<T>(List<T> aInto, Type aType, bool aIncludeInactive, bool aFirstOnly)
		{
			if (m_Destroyed) return;
			if (!aIncludeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
			{
				if (c.m_Destroyed) continue;
				if (aType != null ? aType.IsInstanceOfType(c) : c is T)
				{
					aInto.Add((T)(object)c);
					if (aFirstOnly) return;
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.m_GameObject.Collect(aInto, aType, aIncludeInactive, aFirstOnly);
				if (aFirstOnly && aInto.Count > 0) return;
			}
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(r, type, includeInactive, true);
			return r.Count > 0 ? r[0] : null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(r, null, includeInactive, true);
			return r.Count > 0 ? r[0] : default(T);
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(r, type, includeInactive, false);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(r, null, includeInactive, false);
			return r.ToArray();
		}

		// Blank engine components the shortcuts give where the object has none.
		T GetOrAdd<T>() where T : Component
		{
			T c = GetComponent<T>();
			if (c != null) return c;
			return (T)(m_Destroyed ? null : AddComponent(typeof(T)));
		}
		T GetOrAdd<T, TBlank>() where T : Component where TBlank : T
		{
			T c = GetComponent<T>();
			if (c != null) return c;
			return (T)(m_Destroyed ? null : AddComponent(typeof(TBlank)));
		}

		/// <summary>
		/// Unity's shortcut properties give null when the object has no such component. These add
		/// one instead, and they give null only once the object is destroyed.
		/// </summary>
		public Renderer renderer { get { return GetOrAdd<Renderer, MeshRenderer>(); } }
		public AudioSource audio { get { return GetOrAdd<AudioSource>(); } }
		public Animation animation { get { return GetOrAdd<Animation>(); } }
		public Rigidbody rigidbody { get { return GetOrAdd<Rigidbody>(); } }
		public Camera camera { get { return GetOrAdd<Camera>(); } }
		public Collider collider { get { return GetOrAdd<Collider, BoxCollider>(); } }
		public Light light { get { return GetOrAdd<Light>(); } }

		// Find ----------------------------------------------------------------------------

		// An active scene object by name, or by a path "a/b" ("/a/b" starts at a root).
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in s_Scene)
					if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in s_Scene)
			{
				if (go.m_Destroyed || go.name != first) continue;
				if (fromRoot && go.m_Transform.m_Parent != null) continue;
				Transform t = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
				if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}
	}
}
