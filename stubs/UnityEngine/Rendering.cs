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
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public int anisoLevel { get; set; } = 1;
	}

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }

	// A blank texture: it keeps a size and its pixels as set.
	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int aWidth, int aHeight) : this(aWidth, aHeight, TextureFormat.RGBA32, false) { }
		public Texture2D(int aWidth, int aHeight, TextureFormat aFormat, bool aMipmap)
		{
			width = Math.Max(1, aWidth);
			height = Math.Max(1, aHeight);
			format = aFormat;
		}

		public TextureFormat format { get; private set; }
		public int mipmapCount { get { return 1; } }

		Color[] Pixels()
		{
			if (m_Pixels == null || m_Pixels.Length != width * height) m_Pixels = new Color[width * height];
			return m_Pixels;
		}

		public Color GetPixel(int x, int y)
		{
			Color[] p = Pixels();
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return p[y * width + x];
		}
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			Pixels()[y * width + x] = color;
		}
		public Color[] GetPixels() { return (Color[])Pixels().Clone(); }
		public void SetPixels(Color[] colors)
		{
			Color[] p = Pixels();
			Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int aWidth, int aHeight)
		{
			width = Math.Max(1, aWidth);
			height = Math.Max(1, aHeight);
			m_Pixels = null;
			return true;
		}
		// Image bytes are not decoded: the texture stays blank.
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int aWidth, int aHeight, int aDepth)
		{
			width = aWidth;
			height = aHeight;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		public Material() : this((Shader)null) { }
		public Material(Shader aShader)
		{
			shader = aShader;
			m_Colors["_Color"] = Color.white;
		}
		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			name = source.name;
		}
		public Material(string contents) : this((Shader)null) { }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.clear;
		}
		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float f;
			return m_Floats.TryGetValue(propertyName, out f) ? f : 0f;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return m_Scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}
		public bool HasProperty(string propertyName) { return true; }

		public void CopyPropertiesFromMaterial(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
			foreach (KeyValuePair<string, float> p in source.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector2> p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector2> p in source.m_Scales) m_Scales[p.Key] = p.Value;
		}
	}

	public struct Bounds
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public Bounds(Vector3 aCenter, Vector3 aSize)
		{
			center = aCenter;
			size = aSize;
		}

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.y >= a.y && p.z >= a.z && p.x <= b.x && p.y <= b.y && p.z <= b.z;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices == null ? 0 : vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[] { new Material() };
		[NonSerialized] bool m_Instanced;

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// Reading material or materials gives this renderer its own copies, as in Unity.
		void Instance()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
			{
				if (m_Materials[i] == null) continue;
				Material m = new Material(m_Materials[i]);
				m.name = m_Materials[i].name + " (Instance)";
				m_Materials[i] = m;
			}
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
		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public bool updateWhenOffscreen { get; set; }
	}

	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int count) { }
		public void SetPosition(int index, Vector3 position) { }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 aOrigin, Vector3 aDirection)
		{
			origin = aOrigin;
			direction = aDirection.normalized;
		}
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	// A blank camera: a perspective (or orthographic) projection of its transform onto the screen.
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }
		public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
		public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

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
		public static Camera current { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (GameObject go in GameObject.FindAllObjects())
				{
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) r.Add(c);
				}
				return r.ToArray();
			}
		}

		float ScreenScale(float aDepth)
		{
			if (orthographic) return orthographicSize;
			return aDepth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float s = ScreenScale(local.z);
			if (Math.Abs(s) < 1e-6f) s = 1e-6f;
			return new Vector3(0.5f + local.x / (s * aspect) * 0.5f, 0.5f + local.y / s * 0.5f, local.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float s = ScreenScale(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * s * aspect, (position.y - 0.5f) * 2f * s, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
			return new Ray(orthographic ? near : transform.position, far - (orthographic ? near : transform.position));
		}
		public Ray ViewportPointToRay(Vector3 position) { return ScreenPointToRay(ViewportToScreenPoint(position)); }
		public void Render() { }
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
	}

	public class Font : Object
	{
		public Material material { get; set; } = new Material();
	}

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	// A blank 3D text block: it keeps its text and settings.
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public float offsetZ { get; set; }
		public float tabSize { get; set; } = 4f;
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public TextAlignment alignment { get; set; } = TextAlignment.Left;
		public Color color { get; set; } = Color.white;
		public bool richText { get; set; } = true;
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return false; }
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public Material material { get; set; } = new Material();
		public Vector2 pixelOffset { get; set; }
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public bool playOnAwake { get; set; } = true;
		public int particleCount { get { return 0; } }
		public void Play() { m_Playing = true; }
		public void Play(bool withChildren) { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public int particleCount { get { return 0; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct { get; set; }
	}

	public class ParticleRenderer : Renderer { }
}
