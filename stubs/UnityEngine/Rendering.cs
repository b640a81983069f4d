// A plain stand-in for the Unity engine: rendering is blank. Textures, materials, meshes,
// renderers, cameras, lights and text meshes keep the values set and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int aWidth, int aHeight)
		{
			width = Math.Max(1, aWidth);
			height = Math.Max(1, aHeight);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		/// <summary>
		/// Unity's Material has no parameterless constructor and needs a shader or a material to
		/// copy. Here such a material starts with only _Color, set to white.
		/// </summary>
		public Material() { m_Colors["_Color"] = Color.white; }

		// A copy with the same values (what Renderer.material hands out).
		internal Material(Material source)
		{
			foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
			name = source.name + " (Instance)";
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0);
		}
		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Mesh : Object { }

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[] { new Material() };
		[NonSerialized] bool m_Instanced;

		public bool enabled { get; set; } = true;

		// Reading material or materials gives this renderer its own copies, as in Unity.
		void Instance()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
		}

		public Material material
		{
			get
			{
				Instance();
				return m_Materials.Length > 0 ? m_Materials[0] : null;
			}
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}
		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}

	// A blank camera: a perspective projection of its transform onto the screen.
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindAllObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float s = local.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Math.Abs(s) < 1e-6f) s = 1e-6f;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((0.5f + local.x / (s * aspect) * 0.5f) * Screen.width, (0.5f + local.y / s * 0.5f) * Screen.height, local.z);
		}
	}

	public class Light : Behaviour { }

	public class Font : Object { }

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

	// A blank 3D text block: it keeps its text and settings.
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public TextAlignment alignment { get; set; } = TextAlignment.Left;
		public Color color { get; set; } = Color.white;
	}
}
