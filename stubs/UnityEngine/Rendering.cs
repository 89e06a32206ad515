// Stand-in for Unity's rendering side (Renderer, Material, Shader, Texture, Mesh, Camera, Light,
// lightmaps, static batching): plain replacement so the game's scripts run without Unity. Nothing is
// drawn; the objects keep their values, and Camera does the plain projection maths.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material[] m_Materials = new Material[0];
		[NonSerialized] bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset = new Vector4(1, 1, 0, 0);
		public bool castShadows = true;
		public bool receiveShadows = true;
		/// <summary>
		/// True whenever the renderer is enabled and its object active, while Unity reports whether
		/// any camera actually sees it.
		/// </summary>
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// A zero-size box at the transform's position, while Unity gives the world-space bounds of
		/// the drawn mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// A renderer without art gets a blank material, so scripts that tint it keep working.
		public Material sharedMaterial
		{
			// Where Unity gives null for a renderer with no material, this getter stores and
			// returns a new blank one.
			get { if (m_Materials.Length == 0 || m_Materials[0] == null) sharedMaterial = new Material((Shader)null) { name = "Default-Diffuse" }; return m_Materials[0]; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); m_Instanced = false; } }
		// Like the engine: the first access gives this renderer its own copies of its materials.
		public Material material
		{
			get { var m = sharedMaterial; Instance(); return m_Materials[0]; }
			set { sharedMaterial = value; m_Instanced = true; }
		}
		public Material[] materials
		{
			get { if (m_Materials.Length == 0) { var m = sharedMaterial; } Instance(); return (Material[])m_Materials.Clone(); }
			set { sharedMaterials = value; m_Instanced = true; }
		}
		void Instance()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null)
				{
					var c = (Material)m_Materials[i].CloneAsset();
					c.name = m_Materials[i].name + " (Instance)";
					m_Materials[i] = c;
				}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public Mesh sharedMesh;
	}
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Gives the shared mesh itself, while Unity copies it for this filter on first access of
		/// mesh.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		/// <summary>A shader object of that name (the same one for the same name).</summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			// Any name yields a shader, even one the project never defines, while Unity's Find
			// returns null for an unknown shader.
			if (!s_Shaders.TryGetValue(name, out var s) || !s) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
		public int renderQueue { get; set; } = 2000;
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = -1;

		Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			m_Props = new Dictionary<string, object>(source.m_Props);
			name = source.name;
		}
		/// <summary>
		/// The text is ignored and the shader stays null, while Unity builds a shader from that
		/// source.
		/// </summary>
		public Material(string contents) { }
		internal override Object CloneAsset()
		{
			var c = (Material)base.CloneAsset();
			c.m_Props = new Dictionary<string, object>(m_Props);
			return c;
		}

		T Get<T>(string n, T def) { return m_Props.TryGetValue(n, out var v) && v is T t ? t : def; }
		public bool HasProperty(string propertyName) { return m_Props.ContainsKey(propertyName); }
		/// <summary>Unset colors read as white.</summary>
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetVector(string propertyName, Vector4 vector) { m_Props[propertyName] = vector; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Props[propertyName + "#offset"] = offset; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", Vector2.one); }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Props[propertyName + "#scale"] = scale; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void CopyPropertiesFromMaterial(Material mat) { m_Props = new Dictionary<string, object>(mat.m_Props); }
	}

	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Nothing is decoded and width and height stay as they were; any non-empty array counts as
		/// success, while Unity decodes the image, resizes the texture and fails on data it cannot
		/// read.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Apply() { }
	}

	public class Mesh : Object
	{
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public int vertexCount { get { return vertices.Length; } }
		public Bounds bounds { get; set; }
		/// <summary>
		/// Neither recalculation does anything, so bounds and normals keep whatever was assigned,
		/// unlike Unity.
		/// </summary>
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		internal override Object CloneAsset()
		{
			var c = (Mesh)base.CloneAsset();
			c.bindposes = (Matrix4x4[])bindposes.Clone(); c.vertices = (Vector3[])vertices.Clone(); c.normals = (Vector3[])normals.Clone();
			c.uv = (Vector2[])uv.Clone(); c.colors = (Color[])colors.Clone(); c.triangles = (int[])triangles.Clone();
			return c;
		}
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.objects.ToArray())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach (var c in go.components) if (c is Camera cam && cam.enabled) return cam;
				}
				return null;
			}
		}
		[Obsolete("Unity 4 API")] public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				var l = new List<Camera>();
				foreach (var go in Engine.objects.ToArray())
					if (go.activeInHierarchy) foreach (var c in go.components) if (c is Camera cam && cam.enabled) l.Add(cam);
				return l.ToArray();
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { var p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; } }

		// Camera-space point (x right, y up, z forward) on the plane at depth z for a screen point.
		Vector3 CameraPoint(Vector3 screen, float z)
		{
			var p = pixelRect;
			float nx = (screen.x - p.x) / p.width * 2f - 1f, ny = (screen.y - p.y) / p.height * 2f - 1f;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * t * aspect * z, ny * t * z, z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			var t = transform;
			var near = t.position + t.rotation * CameraPoint(position, nearClipPlane);
			var dir = orthographic ? t.forward : near - t.position;
			return new Ray(near, dir);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { var t = transform; return t.position + t.rotation * CameraPoint(position, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var t = transform;
			var c = Quaternion.Inverse(t.rotation) * (position - t.position);
			var p = pixelRect;
			float nx, ny;
			if (orthographic) { nx = c.x / (orthographicSize * aspect); ny = c.y / orthographicSize; }
			else
			{
				float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				float z = Math.Abs(c.z) < 1e-6f ? 1e-6f : c.z;
				nx = c.x / (z * tan * aspect); ny = c.y / (z * tan);
			}
			return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, c.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var s = WorldToScreenPoint(position); var p = pixelRect;
			return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var p = pixelRect;
			return ScreenToWorldPoint(new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z));
		}
		public Ray ViewportPointToRay(Vector3 position)
		{
			var p = pixelRect;
			return ScreenPointToRay(new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, 0f));
		}
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
	}

	public enum LightmapsMode { Single = 0, Dual = 1, Directional = 2 }
	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
	}
	public sealed class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; } = LightmapsMode.Single;
	}

	public sealed class StaticBatchingUtility
	{
		/// <summary>
		/// Both do nothing, while Unity merges the static meshes under the root.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
		public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
	}
}
