// A plain stand-in for the Unity engine: how behaviours get their messages (Awake, OnEnable,
// OnDisable, OnDestroy), deferred Destroy, Instantiate's copy, and finding methods and types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		// Every scene behaviour, in the order it was added.
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		struct PendingDestroy
		{
			public Object m_Object;
			public float m_Time;
		}
		static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();

		static bool InScene(Component c)
		{
			return !ReferenceEquals(c.m_GameObject, null) && !c.m_GameObject.m_IsTemplate;
		}

		// Awake and OnEnable ---------------------------------------------------------------

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !InScene(b)) return;
			s_Behaviours.Add(b);
			if (b.m_GameObject.activeInHierarchy) Awaken(b);
		}

		static void Awaken(MonoBehaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Messages.Send(b, "Awake");
			}
			if (!Object.IsNull(b) && b.m_Enabled && !b.m_OnEnableSent && b.m_GameObject.activeInHierarchy)
			{
				b.m_OnEnableSent = true;
				Messages.Send(b, "OnEnable");
			}
		}

		static void SendDisable(MonoBehaviour b)
		{
			if (!b.m_OnEnableSent) return;
			b.m_OnEnableSent = false;
			Messages.Send(b, "OnDisable");
		}

		internal static void OnEnabledChanged(Behaviour aBehaviour)
		{
			MonoBehaviour b = aBehaviour as MonoBehaviour;
			if (b == null || Object.IsNull(b) || !InScene(b) || !b.m_Awoken) return;
			if (b.m_Enabled && b.m_GameObject.activeInHierarchy) Awaken(b);
			else SendDisable(b);
		}

		static void CollectActive(GameObject go, List<GameObject> into)
		{
			if (go.m_Destroyed || !go.m_ActiveSelf) return;
			into.Add(go);
			foreach (Transform c in go.transform.m_Children) CollectActive(c.m_GameObject, into);
		}

		static List<GameObject> ActiveSubtree(GameObject root)
		{
			List<GameObject> r = new List<GameObject>();
			if (root.activeInHierarchy) CollectActive(root, r);
			return r;
		}

		// Runs a change of activation or parenting, then sends what Unity sends for it.
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			if (root.m_IsTemplate || root.m_Destroyed)
			{
				change();
				return;
			}
			List<GameObject> before = ActiveSubtree(root);
			change();
			List<GameObject> after = ActiveSubtree(root);
			HashSet<GameObject> afterSet = new HashSet<GameObject>(after);
			HashSet<GameObject> beforeSet = new HashSet<GameObject>(before);
			foreach (GameObject go in before)
			{
				if (afterSet.Contains(go) || go.m_Destroyed) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed) continue;
					SendDisable(b);
					b.StopAllCoroutines();
				}
			}
			foreach (GameObject go in after)
			{
				if (beforeSet.Contains(go) || go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed) continue;
					Awaken(b);
				}
			}
		}

		// Destroy ----------------------------------------------------------------------------

		internal static void Destroy(Object o, float t)
		{
			if (Object.IsNull(o)) return;
			PendingDestroy p;
			p.m_Object = o;
			p.m_Time = Time.time + Math.Max(0f, t);
			s_PendingDestroys.Add(p);
		}

		// At the end of the frame: destroys what is due.
		internal static void ProcessDestroys()
		{
			for (int i = 0; i < s_PendingDestroys.Count; i++)
			{
				PendingDestroy p = s_PendingDestroys[i];
				if (p.m_Time > Time.time) continue;
				s_PendingDestroys.RemoveAt(i);
				i--;
				DestroyNow(p.m_Object);
			}
		}

		internal static void ClearPendingDestroys() { s_PendingDestroys.Clear(); }

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject)
			{
				DestroyGameObject((GameObject)o);
				return;
			}
			if (o is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			if (o is Component)
			{
				Component c = (Component)o;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
				{
					SendDisable(b);
					if (b.m_Awoken && InScene(b)) Messages.Send(b, "OnDestroy");
					ForgetBehaviour(b);
				}
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			if (o is ScriptableObject)
			{
				Messages.Send(o, "OnDisable");
				Messages.Send(o, "OnDestroy");
			}
			o.m_Destroyed = true;
		}

		static void ForgetBehaviour(MonoBehaviour b)
		{
			b.StopAllCoroutines();
			b.m_Invocations.Clear();
			s_Behaviours.Remove(b);
		}

		static void CollectAll(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform c in go.transform.m_Children) CollectAll(c.m_GameObject, into);
		}

		static void DestroyGameObject(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			CollectAll(root, all);
			bool scene = !root.m_IsTemplate;
			if (scene)
			{
				foreach (GameObject go in all)
				{
					if (go.m_Destroyed || !go.activeInHierarchy) continue;
					foreach (Component c in go.m_Components.ToArray())
						if (c is MonoBehaviour && !c.m_Destroyed) SendDisable((MonoBehaviour)c);
				}
				foreach (GameObject go in all)
				{
					foreach (Component c in go.m_Components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b == null || b.m_Destroyed) continue;
						if (b.m_Awoken) Messages.Send(b, "OnDestroy");
					}
				}
			}
			foreach (GameObject go in all)
			{
				foreach (Component c in go.m_Components)
				{
					if (c is MonoBehaviour) ForgetBehaviour((MonoBehaviour)c);
					c.m_Destroyed = true;
				}
				go.m_Destroyed = true;
				GameObject.s_Scene.Remove(go);
			}
			Transform t = root.transform;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
		}

		// Level load: destroys every root not kept by DontDestroyOnLoad (a kept child is kept as a root).
		internal static void DestroySceneForLoad()
		{
			foreach (GameObject go in GameObject.FindAllObjects())
			{
				if (go.m_Destroyed || !go.m_DontDestroyOnLoad) continue;
				bool keptAbove = false;
				for (Transform p = go.transform.m_Parent; p != null; p = p.m_Parent)
					if (p.m_GameObject.m_DontDestroyOnLoad) keptAbove = true;
				if (!keptAbove && go.transform.m_Parent != null) go.transform.SetParent(null, true);
			}
			foreach (GameObject go in GameObject.FindAllObjects())
			{
				if (go.m_Destroyed || go.transform.m_Parent != null || go.m_DontDestroyOnLoad) continue;
				DestroyNow(go);
			}
			s_PendingDestroys.RemoveAll(p => Object.IsNull(p.m_Object));
		}

		// Every scene object, kept ones too.
		internal static void DestroyEverything()
		{
			foreach (GameObject go in GameObject.FindAllObjects())
				if (!go.m_Destroyed && go.transform.m_Parent == null)
				{
					try { DestroyNow(go); }
					catch (Exception e) { Debug.LogException(e); }
				}
			GameObject.s_Scene.Clear();
			s_Behaviours.Clear();
			s_PendingDestroys.Clear();
		}

		// Instantiate ------------------------------------------------------------------------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp != null) go = comp.gameObject;
			if (go == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneHierarchy(go, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			clone.name = go.name + "(Clone)";
			if (position.HasValue)
			{
				clone.transform.position = position.Value;
				clone.transform.rotation = rotation.Value;
			}
			else
			{
				clone.transform.position = go.transform.position;
				clone.transform.rotation = go.transform.rotation;
			}

			// Into the scene: then Awake and OnEnable as the copy's objects are active.
			List<GameObject> all = new List<GameObject>();
			CollectAll(clone, all);
			foreach (GameObject g in all)
			{
				g.m_IsTemplate = false;
				GameObject.s_Scene.Add(g);
				foreach (Component c in g.m_Components)
					if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
			}
			foreach (GameObject g in all)
			{
				if (g.m_Destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed) Awaken((MonoBehaviour)c);
			}
			return comp != null ? (Object)map[comp] : clone;
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map,
			List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.tag = src.tag;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component d = dst.AddComponentInternal(c.GetType());
				if (c is Behaviour) ((Behaviour)d).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in st.m_Children)
				if (!child.m_Destroyed) CloneHierarchy(child.m_GameObject, dt, map, pairs);
			return dst;
		}

		const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// A script's serialized fields (its public fields of types Unity saves, as Unity copies them);
		// every field of an engine component.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool script = src is MonoBehaviour;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(kFields))
				{
					if (script && !IsSerialized(f)) continue;
					if (!script && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))) continue;
					object v = f.GetValue(src);
					f.SetValue(dst, script ? CopyValue(v, f.FieldType, map, 0) : CopyEngineValue(v, map));
				}
			}
			if (src is Animation) ((Animation)dst).CopyStatesFrom((Animation)src);
		}

		// An engine component's field: its own arrays are copied, references into the copy remapped.
		static object CopyEngineValue(object v, Dictionary<Object, Object> map)
		{
			Array a = v as Array;
			if (a == null) return Remap(v, map);
			Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
			return r;
		}

#pragma warning disable SYSLIB0050 // the serialization flags are what Unity's copy reads
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			// Unity's copy also takes non-public fields marked [SerializeField]. Here every
			// non-public script field is skipped, so the copy keeps the value its own field
			// initializer set.
			if (!f.IsPublic) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType()) && !t.GetElementType().IsArray;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0 && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

#pragma warning restore SYSLIB0050

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object m;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m)) return m;
			return v;
		}

		static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			// Unity's serialized copy never leaves a serializable array, list or plain class field
			// null; it builds an empty or default one. Here a null stays null in the copy.
			if (v == null) return null;
			if (v is Object || v is string || v.GetType().IsValueType) return Remap(v, map);
			if (depth > 7) return null;
			if (v is Array)
			{
				Array a = (Array)v;
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), null, map, depth + 1), i);
				return r;
			}
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v;
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) r.Add(CopyValue(e, null, map, depth + 1));
				return r;
			}
			// A [Serializable] plain class: a copy of its serialized fields.
			Type t = v.GetType();
			object copy;
			try { copy = Activator.CreateInstance(t, true); }
			catch (Exception) { return v; }
			for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(kFields))
					if (IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
			return copy;
		}

		// Types ------------------------------------------------------------------------------

		static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();

		// A type of the loaded assemblies by full or plain name, deriving from aBase.
		internal static Type FindType(string aName, Type aBase)
		{
			if (string.IsNullOrEmpty(aName)) return null;
			string key = aBase.FullName + ":" + aName;
			Type found;
			lock (s_TypeCache)
				if (s_TypeCache.TryGetValue(key, out found) && found != null) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || !aBase.IsAssignableFrom(t) || t.IsAbstract) continue;
					if (t.FullName == aName) { found = t; break; }
					if (t.Name == aName && found == null) found = t;
				}
				if (found != null && found.FullName == aName) break;
			}
			if (found != null) lock (s_TypeCache) s_TypeCache[key] = found;
			return found;
		}
	}

	// Finds a message's method as Unity does: by name, private or public, on the class or a base.
	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

		const BindingFlags kMethods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + withArg;
			MethodInfo found;
			lock (s_Cache)
				if (s_Cache.TryGetValue(key, out found)) return found;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject)
				&& t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(kMethods))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					else if (n == 1 && one == null) one = m;
				}
				if (zero != null || one != null) break;
			}
			found = withArg ? (one ?? zero) : (zero ?? one);
			lock (s_Cache) s_Cache[key] = found;
			return found;
		}

		internal static bool Has(Type type, string name) { return Find(type, name, false) != null; }

		// Calls the message if the object has it; an exception is logged and the caller goes on.
		internal static bool Send(Object target, string name) { return Send(target, name, null, false); }
		internal static bool Send(Object target, string name, object arg, bool withArg)
		{
			if (Object.IsNull(target)) return false;
			MethodInfo m = Find(target.GetType(), name, withArg);
			if (m == null) return false;
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object a = arg;
				if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
				else if (a != null && !pt.IsInstanceOfType(a) && a is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
				{
					try { a = Convert.ChangeType(a, pt); }
					catch (Exception) { }
				}
				args = new object[] { a };
			}
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator && target is MonoBehaviour)
				{
					MonoBehaviour b = (MonoBehaviour)target;
					if (!Object.IsNull(b)) b.StartCoroutine((IEnumerator)r);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return true;
		}
	}
}
