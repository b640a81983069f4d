// A plain stand-in for the Unity engine: Object (with Unity's null tests), Component, Behaviour,
// MonoBehaviour (coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID = 1;

		internal bool m_Destroyed;
		internal int m_InstanceID = s_NextInstanceID++;
		string m_Name = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string aName) { m_Name = aName ?? ""; }

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.m_InstanceID = s_NextInstanceID++;
			o.m_Destroyed = false;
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

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { Lifecycle.Destroy(o, t); }
		public static void DestroyImmediate(Object o) { Lifecycle.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Unlike Unity, which applies DontDestroyOnLoad only to root GameObjects and warns for
			// any other, this stub flags the given GameObject, or the component's own GameObject,
			// whether or not it is a root, and gives no warning.
			GameObject go = target as GameObject;
			if (IsNull(go) && target is Component) go = ((Component)target).gameObject;
			if (!IsNull(go)) go.m_DontDestroyOnLoad = true;
		}
	}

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

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Light light { get { return m_GameObject.light; } }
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
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableSent;
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal List<Invocation> m_Invocations = new List<Invocation>();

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

		public void Invoke(string methodName, float time)
		{
			Invocation inv = new Invocation();
			inv.m_MethodName = methodName;
			inv.m_Time = Time.time + Math.Max(0f, time);
			m_Invocations.Add(inv);
		}

		// Called by the frame loop after Update.
		internal void RunInvocations()
		{
			if (m_Invocations.Count == 0) return;
			foreach (Invocation inv in m_Invocations.ToArray())
			{
				if (IsNull(this)) return;
				if (!m_Invocations.Contains(inv) || inv.m_Time > Time.time) continue;
				m_Invocations.Remove(inv);
				if (!Messages.Send(this, inv.m_MethodName, null, false))
					Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + inv.m_MethodName + " couldn't be called.");
			}
		}
	}

	internal class Invocation
	{
		public string m_MethodName;
		public float m_Time;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Update, Seconds, Child, WWW }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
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

		// True when what it waits for has come (checked after Update).
		internal bool IsReady()
		{
			if (m_Done) return false;
			// What waits for an Update goes on no earlier than the next frame's.
			bool nextFrame = Time.frameCount > m_YieldFrame;
			switch (m_Wait)
			{
				case Wait.Update: return nextFrame;
				case Wait.Seconds: return nextFrame && Time.time >= m_WaitUntil;
				case Wait.WWW: return nextFrame && m_WWW.isDone;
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
}
