// A plain stand-in for the Unity engine: Transform (hierarchy, local and world placement).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		protected Transform() { }

		// Hierarchy ----------------------------------------------------------------------

		// Setting the parent keeps the world placement, as in Unity.
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		/// <summary>
		/// Internal here, while Unity's SetParent(Transform, bool) is public. Code in other
		/// assemblies can reparent only through the parent property, which always keeps the world
		/// placement.
		/// </summary>
		internal void SetParent(Transform aParent, bool worldPositionStays)
		{
			if (IsNull(aParent)) aParent = null;
			if (aParent == m_Parent) return;
			for (Transform t = aParent; t != null; t = t.m_Parent)
				if (t == this)
				{
					Debug.LogError("Cannot make a transform a child of itself or of its children");
					return;
				}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Lifecycle.ChangeHierarchy(m_GameObject, () =>
			{
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = aParent;
				if (aParent != null) aParent.m_Children.Add(this);
				if (worldPositionStays)
				{
					position = pos;
					rotation = rot;
					Vector3 ps = aParent == null ? Vector3.one : aParent.lossyScale;
					m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				}
			});
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }
		/// <summary>
		/// A bad index throws the List's ArgumentOutOfRangeException here, where Unity throws a
		/// UnityException saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }

		// A descendant by a path of child names "a/b/c", active or not.
		public Transform Find(string name)
		{
			if (name == null) return null;
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (!c.m_Destroyed && c.m_GameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		// Placement ----------------------------------------------------------------------

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = Quaternion.Normalize(value); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = Quaternion.Normalize(m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value); }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 r = Quaternion.Inverse(m_LocalRotation) * (q - m_LocalPosition);
			return new Vector3(Div(r.x, m_LocalScale.x), Div(r.y, m_LocalScale.y), Div(r.z, m_LocalScale.z));
		}

		// About the object's own axes.
		public void Rotate(Vector3 eulerAngles) { localRotation = m_LocalRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
