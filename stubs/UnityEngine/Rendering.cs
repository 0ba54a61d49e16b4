// Stand-in for the Unity engine (renderers, materials, textures, sprites, meshes, cameras): written from the game's callers, not from Unity's source. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	/// <summary>Base of the renderers: material, sorting and visibility state only.</summary>
	public class Renderer : Component
	{
		Material m_material;
		Material[] m_materials = new Material[0];
		public bool enabled { get; set; }
		public Renderer() { enabled = true; }
		/// <summary>A renderer made in the editor holds a material: a blank one is made when none was set.</summary>
		public Material material { get { if (m_material == null) m_material = new Material(Shader.Find("Standard")) { name = "Default-Material" }; return m_material; } set { m_material = value; } }
		/// <summary>
		/// material and sharedMaterial read and write the same field here, so a change made through
		/// material reaches every user of that material. Unity's material getter instead gives the
		/// renderer its own copy.
		/// </summary>
		public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
		public Material[] materials { get { return m_materials; } set { m_materials = value ?? new Material[0]; if (m_materials.Length > 0) m_material = m_materials[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
		/// <summary>
		/// Unity's isVisible is true only when some camera renders the object; this stub only
		/// checks that the renderer is enabled and its object is active.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// A zero-size box at the object's position, unlike Unity, which gives the world-space box
		/// of what is drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (Renderer)source;
			enabled = s.enabled; m_material = s.m_material; m_materials = (Material[])s.m_materials.Clone();
			sortingOrder = s.sortingOrder; sortingLayerName = s.sortingLayerName;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public SpriteRenderer() { color = Color.white; }
		public Sprite sprite { get; set; }
		public Color color { get; set; }
		public bool flipX { get; set; }
		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			base.CopyEngineState(source, remap);
			var s = (SpriteRenderer)source; sprite = s.sprite; color = s.color; flipX = s.flipX;
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
		/// <summary>
		/// Clear does nothing here, whereas Unity's TrailRenderer.Clear removes the trail's points.
		/// </summary>
		public void Clear() { }
		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			base.CopyEngineState(source, remap);
			var s = (TrailRenderer)source; time = s.time; startWidth = s.startWidth; endWidth = s.endWidth;
		}
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];
		public bool useWorldSpace { get; set; }
		public Color startColor { get; set; }
		public Color endColor { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
		public int positionCount { get { return m_positions.Length; } set { Array.Resize(ref m_positions, value); } }
		[Obsolete] public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_positions[index]; }
		[Obsolete] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		[Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			base.CopyEngineState(source, remap);
			var s = (LineRenderer)source; m_positions = (Vector3[])s.m_positions.Clone(); useWorldSpace = s.useWorldSpace;
			startColor = s.startColor; endColor = s.endColor; startWidth = s.startWidth; endWidth = s.endWidth;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// A new shader with the given name is always returned here, while Unity's Shader.Find
		/// returns null when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>A material: shader and the named properties callers set.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_offset", Vector2.zero); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_ST_scale", Vector2.one); } set { m_props["_MainTex_ST_scale"] = value; } }
		T Get<T>(string key, T def) { object v; return m_props.TryGetValue(key, out v) && v is T ? (T)v : def; }
		/// <summary>
		/// Only names that were set on this material count here, unlike Unity, which asks the
		/// material's shader whether it declares the property.
		/// </summary>
		public bool HasProperty(string name) { return m_props.ContainsKey(name); }
		public void SetColor(string name, Color value) { m_props[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetFloat(string name, float value) { m_props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetInt(string name, int value) { m_props[name] = (float)value; }
		public void SetTexture(string name, Texture value) { m_props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 value) { m_props[name + "_ST_offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { m_props[name + "_ST_scale"] = value; }
		public void SetVector(string name, Vector4 value) { m_props[name] = value; }
	}

	public class Texture : Object
	{
		internal int m_width, m_height;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	/// <summary>A placeholder texture: keeps the bytes it was given and the size read from a PNG/JPEG header.</summary>
	public sealed class Texture2D : Texture
	{
		byte[] m_data;
		public Texture2D(int width, int height) { m_width = width; m_height = height; format = TextureFormat.RGBA32; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; this.format = format; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { m_width = width; m_height = height; this.format = format; }
		public TextureFormat format { get; private set; }
		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			m_data = (byte[])data.Clone();
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				m_height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 8 < data.Length;)
				{
					if (data[i] != 0xFF) break;
					int marker = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC2) { m_height = (data[i + 5] << 8) | data[i + 6]; m_width = (data[i + 7] << 8) | data[i + 8]; return true; }
					i += 2 + len;
				}
				return true;
			}
			m_width = 8; m_height = 8;
			return false;
		}
		public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }
		/// <summary>
		/// The bytes last given to LoadImage are returned as they are (a JPEG stays a JPEG),
		/// whereas Unity encodes the texture's current pixels as PNG.
		/// </summary>
		public byte[] EncodeToPNG() { return m_data == null ? new byte[0] : (byte[])m_data.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height) { m_width = width; m_height = height; return true; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		/// <summary>
		/// The array always holds default colours here (width times height, each shifted right by
		/// miplevel), since no pixels are stored, unlike Unity, which returns the texture's real
		/// pixels.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return new Color[Math.Max(0, (m_width >> miplevel) * (m_height >> miplevel))]; }
		/// <summary>
		/// SetPixels ignores its colours in this stub, while Unity writes them into the texture.
		/// </summary>
		public void SetPixels(Color[] colors) { }
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_width = width; m_height = height; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
	}

	/// <summary>A placeholder sprite: a rectangle of a texture.</summary>
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// The pivot keeps the normalized value passed to Create, while Unity's Sprite.pivot is
		/// given in pixels.
		/// </summary>
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		/// <summary>
		/// The box is always centred at the origin here, while Unity's sprite bounds are offset
		/// according to the pivot.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
		}
		internal static Sprite Placeholder(string name) { var t = new Texture2D(8, 8) { name = name }; var s = Create(t, new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f)); s.name = name; return s; }
	}

	/// <summary>Mesh data kept as given; nothing is drawn.</summary>
	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public Color[] colors { get; set; }
		public int[] triangles { get; set; }
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices == null ? 0 : vertices.Length; } }
		int[] m_indices = new int[0];
		public Mesh() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; m_indices = new int[0]; }
		public void MarkDynamic() { }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { m_indices = indices; }
	}

	public sealed class MeshFilter : Component
	{
		/// <summary>
		/// The mesh is shared, not copied, here; Unity's MeshFilter.mesh getter gives the filter
		/// its own instance of a shared mesh.
		/// </summary>
		public Mesh mesh { get; set; }
		internal override void CopyEngineState(Component source, Func<object, object> remap) { mesh = ((MeshFilter)source).mesh; }
	}


	/// <summary>3D text: text and colour only.</summary>
	public sealed class TextMesh : Component
	{
		public TextMesh() { text = ""; color = Color.white; }
		public string text { get; set; }
		public Color color { get; set; }
		public int fontSize { get; set; }
		internal override void CopyEngineState(Component source, Func<object, object> remap) { var s = (TextMesh)source; text = s.text; color = s.color; fontSize = s.fontSize; }
	}


	/// <summary>A camera: projection math for the orthographic and perspective cases; nothing is rendered.</summary>
	public sealed class Camera : Behaviour
	{
		public Camera() { orthographicSize = 5f; fieldOfView = 60f; nearClipPlane = 0.3f; farClipPlane = 1000f; rect = new Rect(0, 0, 1, 1); depth = 0f; cullingMask = -1; }
		public static Camera main
		{
			get
			{
				foreach (var go in StandIn.Player.LiveObjects())
					if (go.activeInHierarchy && go.CompareTag("MainCamera")) { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		/// <summary>
		/// This returns the main camera at any time, whereas Unity's Camera.current is the camera
		/// that is rendering at that moment.
		/// </summary>
		public static Camera current { get { return main; } }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; }
		public float fieldOfView { get; set; }
		public float nearClipPlane { get; set; }
		public float farClipPlane { get; set; }
		public float depth { get; set; }
		public int cullingMask { get; set; }
		public Rect rect { get; set; }
		public RenderTexture targetTexture { get; set; }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
		public int pixelWidth { get { return Math.Max(1, (int)(Screen.width * rect.width)); } }
		public int pixelHeight { get { return Math.Max(1, (int)(Screen.height * rect.height)); } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }
		public void Render() { }

		float HalfHeightAt(float dist) { return orthographic ? orthographicSize : dist * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// The camera's view ignores its scale (a UI camera under a scaled UI root), as Unity's does.
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeightAt(l.z); if (h == 0f) h = 1f;
			var pr = pixelRect;
			return new Vector3(pr.x + (l.x / (h * aspect) + 1f) * 0.5f * pr.width, pr.y + (l.y / h + 1f) * 0.5f * pr.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var pr = pixelRect;
			float h = HalfHeightAt(position.z);
			float nx = (position.x - pr.x) / pr.width * 2f - 1f, ny = (position.y - pr.y) / pr.height * 2f - 1f;
			return transform.position + transform.rotation * new Vector3(nx * h * aspect, ny * h, position.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var s = WorldToScreenPoint(position); var pr = pixelRect;
			return new Vector3((s.x - pr.x) / pr.width, (s.y - pr.y) / pr.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var pr = pixelRect;
			return ScreenToWorldPoint(new Vector3(pr.x + position.x * pr.width, pr.y + position.y * pr.height, position.z));
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic) { var o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)); return new Ray(o, transform.forward); }
			// from the near plane, as Unity's rays start
			var p = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(p, p - transform.position);
		}
		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (Camera)source;
			m_enabled = s.m_enabled; orthographic = s.orthographic; orthographicSize = s.orthographicSize; fieldOfView = s.fieldOfView;
			nearClipPlane = s.nearClipPlane; farClipPlane = s.farClipPlane; depth = s.depth; cullingMask = s.cullingMask; rect = s.rect;
			targetTexture = s.targetTexture;
		}
	}
}
