// A plain stand-in for the Unity engine: Object (with Unity's null tests), Component, Behaviour,
// MonoBehaviour (coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int s_NextInstanceID = 1;

		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		internal int m_InstanceID = s_NextInstanceID++;
		string m_Name = "";

		public HideFlags hideFlags { get; set; }

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string aName) { m_Name = aName ?? ""; }

		public int GetInstanceID() { return m_InstanceID; }

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.m_InstanceID = s_NextInstanceID++;
			o.m_Destroyed = false;
			o.m_DestroyPending = false;
			return o;
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o)
		{
			if (ReferenceEquals(o, null)) return m_Destroyed;
			Object other = o as Object;
			return !ReferenceEquals(other, null) && this == other;
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Lifecycle.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Lifecycle.Instantiate(original, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Lifecycle.Instantiate(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Lifecycle.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { Lifecycle.Destroy(o, t); }
		public static void DestroyImmediate(Object o) { Lifecycle.DestroyNow(o); }
		public static void DestroyImmediate(Object o, bool allowDestroyingAssets) { Lifecycle.DestroyNow(o); }
		public static void DestroyObject(Object o) { Destroy(o); }
		public static void DestroyObject(Object o, float t) { Destroy(o, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (IsNull(go) && target is Component) go = ((Component)target).gameObject;
			if (!IsNull(go)) go.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Active scene objects and their enabled components, as Unity finds them.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.FindAllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components)
					if (!IsNull(c) && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Component : Object
	{
		[ThreadStatic] internal static GameObject s_Constructing;

		internal GameObject m_GameObject;

		public Component() { m_GameObject = s_Constructing; }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

		internal override string GetName() { return ReferenceEquals(m_GameObject, null) ? "" : m_GameObject.name; }
		internal override void SetName(string aName) { if (!ReferenceEquals(m_GameObject, null)) m_GameObject.name = aName; }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}
		public bool CompareTag(string aTag) { return m_GameObject.tag == aTag; }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { m_GameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, value, options); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Light light { get { return m_GameObject.light; } }
		public GUIText guiText { get { return m_GameObject.guiText; } }
		public GUITexture guiTexture { get { return m_GameObject.guiTexture; } }
		public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Lifecycle.OnEnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return !IsNull(this) && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableSent;
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal List<Invocation> m_Invocations = new List<Invocation>();

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (IsNull(this) || m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started: the game object '" + name + "' is inactive.");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			m_Coroutines.Add(c);
			c.Advance();
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
			Coroutine c = StartCoroutine(e);
			if (c != null) c.m_MethodName = methodName;
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (c.m_MethodName == methodName) c.Stop();
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (c.m_Routine == routine) c.Stop();
		}
		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop();
			m_Coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { AddInvocation(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { AddInvocation(methodName, time, repeatRate); }
		void AddInvocation(string methodName, float time, float repeatRate)
		{
			Invocation inv = new Invocation();
			inv.m_MethodName = methodName;
			inv.m_Time = Time.time + Math.Max(0f, time);
			inv.m_RepeatRate = repeatRate;
			m_Invocations.Add(inv);
		}
		public void CancelInvoke() { m_Invocations.Clear(); }
		public void CancelInvoke(string methodName) { m_Invocations.RemoveAll(i => i.m_MethodName == methodName); }
		public bool IsInvoking() { return m_Invocations.Count > 0; }
		public bool IsInvoking(string methodName) { return m_Invocations.Exists(i => i.m_MethodName == methodName); }

		// Called by the frame loop after Update.
		internal void RunInvocations()
		{
			if (m_Invocations.Count == 0) return;
			foreach (Invocation inv in m_Invocations.ToArray())
			{
				if (IsNull(this)) return;
				if (!m_Invocations.Contains(inv) || inv.m_Time > Time.time) continue;
				if (inv.m_RepeatRate > 0f) inv.m_Time += inv.m_RepeatRate;
				else m_Invocations.Remove(inv);
				if (!Messages.Send(this, inv.m_MethodName, null, false))
					Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + inv.m_MethodName + " couldn't be called.");
			}
		}
	}

	internal class Invocation
	{
		public string m_MethodName;
		public float m_Time;
		public float m_RepeatRate;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Update, Seconds, FixedUpdate, EndOfFrame, Child, WWW }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal Wait m_Wait;
		internal float m_WaitUntil;
		internal int m_YieldFrame;
		internal Coroutine m_Child;
		internal Coroutine m_Parent;
		internal WWW m_WWW;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}

		internal void Stop()
		{
			m_Done = true;
			m_Parent = null;
			m_Owner.m_Coroutines.Remove(this);
		}

		// True when what it waits for has come in the given phase.
		internal bool IsReady(Wait phase)
		{
			if (m_Done) return false;
			// What waits for an Update goes on no earlier than the next frame's.
			bool nextFrame = Time.frameCount > m_YieldFrame;
			switch (m_Wait)
			{
				case Wait.Update: return phase == Wait.Update && nextFrame;
				case Wait.Seconds: return phase == Wait.Update && nextFrame && Time.time >= m_WaitUntil;
				case Wait.FixedUpdate: return phase == Wait.FixedUpdate;
				case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
				case Wait.WWW: return phase == Wait.Update && nextFrame && m_WWW.isDone;
				case Wait.Child: return false;
			}
			return false;
		}

		// Runs the routine to its next yield.
		internal void Advance()
		{
			while (true)
			{
				if (m_Done || Object.IsNull(m_Owner)) { m_Done = true; return; }
				bool more;
				try
				{
					more = m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (m_Done) return; // stopped from inside
				if (!more)
				{
					Finish();
					return;
				}
				object y = m_Routine.Current;
				m_YieldFrame = Time.frameCount;
				if (y is WaitForSeconds)
				{
					m_Wait = Wait.Seconds;
					m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForFixedUpdate) m_Wait = Wait.FixedUpdate;
				else if (y is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
				else if (y is WWW)
				{
					m_Wait = Wait.WWW;
					m_WWW = (WWW)y;
				}
				else if (y is Coroutine || y is IEnumerator)
				{
					Coroutine child = y as Coroutine;
					if (child == null) child = m_Owner.StartCoroutine((IEnumerator)y);
					if (child == null || child.m_Done) continue;
					m_Wait = Wait.Child;
					m_Child = child;
					child.m_Parent = this;
				}
				else m_Wait = Wait.Update;
				return;
			}
		}

		void Finish()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
			Coroutine parent = m_Parent;
			m_Parent = null;
			if (parent != null && !parent.m_Done && parent.m_Child == this)
			{
				parent.m_Child = null;
				parent.Advance();
			}
		}
	}

	public class ScriptableObject : Object
	{
		internal bool m_Awoken;

		public static ScriptableObject CreateInstance(string className)
		{
			Type t = Lifecycle.FindType(className, typeof(ScriptableObject));
			if (t == null)
			{
				Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
				return null;
			}
			return CreateInstance(t);
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.m_Awoken = true;
			Messages.Send(o, "Awake");
			if (!IsNull(o)) Messages.Send(o, "OnEnable");
			return o;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
