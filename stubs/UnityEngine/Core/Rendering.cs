// Stand-in for the Unity engine: rendering objects (values kept and handed back, nothing drawn)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
	public enum GraphicsDeviceType { OpenGL2 = 0, Direct3D9 = 1, Direct3D11 = 2, Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Vulkan = 21 }
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
		static readonly Dictionary<int, object> s_globals = new Dictionary<int, object>();
		public static int PropertyToID(string name) { lock (s_ids) { if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1; return id; } }
		/// <summary>
		/// A new shader is always returned in this stub, unlike Unity, which gives null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
		public bool isSupported => true;
		public static void SetGlobalColor(string name, Color v) => s_globals[PropertyToID(name)] = v;
		public static void SetGlobalVector(string name, Vector4 v) => s_globals[PropertyToID(name)] = v;
		public static void SetGlobalFloat(string name, float v) => s_globals[PropertyToID(name)] = v;
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> m_props = new Dictionary<int, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { if (source != null) { shader = source.shader; CopyPropertiesFromMaterial(source); name = source.name; } }
		public Shader shader { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
		T Get<T>(int id, T def) => m_props.TryGetValue(id, out var v) && v is T t ? t : def;
		/// <summary>
		/// This stub always answers true, unlike Unity, which gives false when the material's
		/// shader has no such property.
		/// </summary>
		public bool HasProperty(int id) => true;
		public void SetFloat(string name, float v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetFloat(int id, float v) => m_props[id] = v;
		public float GetFloat(int id) => Get(id, 0f);
		public void SetColor(string name, Color v) => m_props[Shader.PropertyToID(name)] = v;
		public Color GetColor(string name) => Get(Shader.PropertyToID(name), Color.white);
		public void SetVector(string name, Vector4 v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetTexture(string name, Texture v) => m_props[Shader.PropertyToID(name)] = v;
		public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
		public void SetTextureOffset(string name, Vector2 v) => m_props[Shader.PropertyToID(name + "_ST_offset")] = v;
		public Vector2 GetTextureOffset(string name) => Get(Shader.PropertyToID(name + "_ST_offset"), Vector2.zero);
		public void SetTextureScale(string name, Vector2 v) => m_props[Shader.PropertyToID(name + "_ST_scale")] = v;
		public Vector2 GetTextureScale(string name) => Get(Shader.PropertyToID(name + "_ST_scale"), Vector2.one);
		public void CopyPropertiesFromMaterial(Material mat) { if (mat == null) return; foreach (var p in mat.m_props) m_props[p.Key] = p.Value; }
	}

	public sealed class MaterialPropertyBlock
	{
		readonly Dictionary<int, object> m_props = new Dictionary<int, object>();
		public void SetFloat(string name, float v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetFloat(int id, float v) => m_props[id] = v;
		public void SetColor(int id, Color v) => m_props[id] = v;
		internal void CopyTo(MaterialPropertyBlock o) { o.m_props.Clear(); foreach (var p in m_props) o.m_props[p.Key] = p.Value; }
	}
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RFloat = 18, RGBAFloat = 20, ETC_RGB4 = 34, ETC2_RGBA8 = 47, ASTC_RGB_4x4 = 48 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, DefaultHDR = 9 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public virtual int width { get => m_width; set => m_width = value; }
		public virtual int height { get => m_height; set => m_height = value; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; this.format = format; m_pixels = new Color[Math.Max(0, width * height)]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
		public TextureFormat format { get; private set; }
		/// <summary>
		/// Out-of-range coordinates are always clamped to the edge here, unlike Unity, which clamps
		/// or repeats them according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) => m_pixels.Length == 0 ? Color.clear : m_pixels[Mathf.Clamp(y, 0, m_height - 1) * m_width + Mathf.Clamp(x, 0, m_width - 1)];
		/// <summary>
		/// No filtering is done in this stub: the call gives the single pixel under (u, v), unlike
		/// Unity, which blends the neighbouring pixels.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * m_width), (int)(v * m_height));
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = c; }
		public void Apply() { }
		/// <summary>
		/// This stub leaves the pixels unchanged, unlike Unity, which copies them from the active
		/// render texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		// image files are not decoded: the size is read from a PNG/JPEG header when possible
		public bool LoadImage(byte[] data) => LoadImage(data, false);
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			if (data == null || data.Length < 24) return false;
			int w = 8, h = 8;
			if (data[0] == 0x89 && data[1] == 'P') { w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19]; h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]; }
			else if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 8 < data.Length;)
				{
					if (data[i] != 0xFF) break;
					int marker = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3) { h = (data[i + 5] << 8) | data[i + 6]; w = (data[i + 7] << 8) | data[i + 8]; break; }
					i += 2 + len;
				}
			}
			else return false;
			if (w <= 0 || h <= 0 || w > 16384 || h > 16384) return false;
			m_width = w; m_height = h; m_pixels = new Color[w * h]; m_encoded = data;
			return true;
		}
		byte[] m_encoded;
		/// <summary>
		/// Both encoders hand back the bytes last given to LoadImage unchanged, and an empty array
		/// if there were none, unlike Unity, which encodes the current pixels in the requested
		/// format.
		/// </summary>
		public byte[] EncodeToPNG() => m_encoded ?? new byte[0];
		public byte[] EncodeToJPG() => m_encoded ?? new byte[0];
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		public static RenderTexture active { get; set; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
	}

	public enum SpriteMeshType { FullRect = 0, Tight = 1 }
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			if (texture == null) return null;
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, border = border, name = texture.name };
		}
	}

	public struct BoneWeight
	{
	}
	public sealed class Mesh : Object
	{
		readonly List<int[]> m_sub = new List<int[]> { new int[0] };
		readonly Dictionary<int, List<Vector4>> m_uvs = new Dictionary<int, List<Vector4>>();
		public Mesh() { }
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get => colors.Select(c => (Color32)c).ToArray(); set => colors = value?.Select(c => (Color)c).ToArray() ?? new Color[0]; }
		Vector2[] UV(int ch) => m_uvs.TryGetValue(ch, out var l) ? l.Select(v => (Vector2)v).ToArray() : new Vector2[0];
		void UV(int ch, Vector2[] v) => m_uvs[ch] = v?.Select(x => (Vector4)x).ToList() ?? new List<Vector4>();
		public Vector2[] uv { get => UV(0); set => UV(0, value); }
		public Vector2[] uv2 { get => UV(1); set => UV(1, value); }
		public Vector2[] uv3 { get => UV(2); set => UV(2, value); }
		public Vector2[] uv4 { get => UV(3); set => UV(3, value); }
		public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
		public int vertexCount => vertices.Length;
		public int subMeshCount { get => m_sub.Count; set { while (m_sub.Count < value) m_sub.Add(new int[0]); while (m_sub.Count > value && m_sub.Count > 1) m_sub.RemoveAt(m_sub.Count - 1); } }
		public int[] triangles { get => m_sub.SelectMany(s => s).ToArray(); set { m_sub.Clear(); m_sub.Add(value ?? new int[0]); } }
		public Bounds bounds { get; set; }
		public int[] GetTriangles(int submesh) => (int[])m_sub[submesh].Clone();
		public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
		public void SetNormals(List<Vector3> v) => normals = v.ToArray();
		public void SetTangents(List<Vector4> v) => tangents = v.ToArray();
		public void SetColors(List<Color32> v) => colors32 = v.ToArray();
		public void SetUVs(int channel, List<Vector2> uvs) => m_uvs[channel] = uvs.Select(x => (Vector4)x).ToList();
		public void Clear() => Clear(true);
		public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; colors = new Color[0]; m_uvs.Clear(); m_sub.Clear(); m_sub.Add(new int[0]); boneWeights = new BoneWeight[0]; }
		public void RecalculateBounds()
		{
			var v = vertices; if (v.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(v[0], Vector3.zero); foreach (var p in v) b.Encapsulate(p); bounds = b;
		}
		public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) => CombineMeshes(combine, mergeSubMeshes, true);
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var verts = new List<Vector3>(); var subs = new List<int[]>(); var all = new List<int>();
			var uvs = new Dictionary<int, List<Vector4>>();
			// Only positions, UV channels and triangles are carried over in this stub, unlike
			// Unity, which also combines the inputs' normals, tangents and colors.
			foreach (var ci in combine)
			{
				if (ci.mesh == null) continue;
				int off = verts.Count;
				verts.AddRange(useMatrices ? ci.mesh.vertices.Select(p => ci.transform.MultiplyPoint3x4(p)) : ci.mesh.vertices);
				foreach (var ch in ci.mesh.m_uvs) { if (!uvs.TryGetValue(ch.Key, out var l)) uvs[ch.Key] = l = new List<Vector4>(); l.AddRange(ch.Value); }
				var tris = ci.mesh.GetTriangles(Math.Min(ci.subMeshIndex, ci.mesh.subMeshCount - 1)).Select(i => i + off).ToArray();
				if (mergeSubMeshes) all.AddRange(tris); else subs.Add(tris);
			}
			Clear(); vertices = verts.ToArray();
			foreach (var u in uvs) m_uvs[u.Key] = u.Value;
			if (mergeSubMeshes) triangles = all.ToArray();
			else { m_sub.Clear(); m_sub.AddRange(subs); if (m_sub.Count == 0) m_sub.Add(new int[0]); }
			RecalculateBounds();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		MaterialPropertyBlock m_block;
		bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material sharedMaterial { get => m_materials.Length > 0 ? m_materials[0] : null; set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; } }
		public Material[] sharedMaterials { get => (Material[])m_materials.Clone(); set => m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		// the first read of .material(s) gives this renderer its own copies, like the engine
		bool m_ownCopies;
		void OwnCopies() { if (m_ownCopies) return; m_ownCopies = true; for (int i = 0; i < m_materials.Length; i++) if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" }; }
		public Material material { get { OwnCopies(); return sharedMaterial; } set { sharedMaterial = value; m_ownCopies = true; } }
		public Material[] materials { get { OwnCopies(); return sharedMaterials; } set { sharedMaterials = value; m_ownCopies = true; } }
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public void SetPropertyBlock(MaterialPropertyBlock p) { m_block = new MaterialPropertyBlock(); p?.CopyTo(m_block); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> m_blend = new Dictionary<int, float>();
		public Mesh sharedMesh { get; set; }
		public void SetBlendShapeWeight(int index, float value) => m_blend[index] = value;
	}
	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}
	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;
		bool m_own;
		public Mesh sharedMesh { get => m_mesh; set { m_mesh = value; m_own = false; } }
		public Mesh mesh
		{
			get { if (!m_own && m_mesh != null) { m_mesh = Instantiate(m_mesh); m_own = true; } else if (m_mesh == null) { m_mesh = new Mesh(); m_own = true; } return m_mesh; }
			set { m_mesh = value; m_own = true; }
		}
	}
	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];
		public int positionCount { get => m_positions.Length; set => Array.Resize(ref m_positions, value); }
		[Obsolete] public void SetVertexCount(int count) => positionCount = count;
		public void SetPositions(Vector3[] positions) { if (positions != null) { if (positions.Length > m_positions.Length) positionCount = positions.Length; Array.Copy(positions, m_positions, positions.Length); } }
	}
	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float bounceIntensity { get; set; } = 1f;
		public int cullingMask { get; set; } = -1;
	}

	public sealed class Projector : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public Material material { get; set; }
	}
	public sealed class RenderSettings : Object
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}

	public static class Graphics
	{
		/// <summary>
		/// Both overloads do nothing in this stub, unlike Unity, which copies the source into the
		/// destination, through the material when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	[Serializable]
	public class Gradient
	{
	}
}
