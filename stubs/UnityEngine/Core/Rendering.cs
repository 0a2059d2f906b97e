// Stand-in for the Unity engine: rendering objects (values kept and handed back, nothing drawn)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
	public enum GraphicsDeviceType { OpenGL2 = 0, Direct3D9 = 1, Direct3D11 = 2, Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Vulkan = 21 }
	public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
	public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
	public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
	public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2 }
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
		static readonly Dictionary<int, object> s_globals = new Dictionary<int, object>();
		public static int PropertyToID(string name) { lock (s_ids) { if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1; return id; } }
		public static Shader Find(string name) => new Shader { name = name };
		public bool isSupported => true;
		public int renderQueue => 2000;
		public int maximumLOD { get; set; }
		public static int globalMaximumLOD { get; set; }
		public static void SetGlobalColor(string name, Color v) => s_globals[PropertyToID(name)] = v;
		public static void SetGlobalColor(int id, Color v) => s_globals[id] = v;
		public static void SetGlobalVector(string name, Vector4 v) => s_globals[PropertyToID(name)] = v;
		public static void SetGlobalVector(int id, Vector4 v) => s_globals[id] = v;
		public static void SetGlobalFloat(string name, float v) => s_globals[PropertyToID(name)] = v;
		public static void SetGlobalFloat(int id, float v) => s_globals[id] = v;
		public static void SetGlobalInt(string name, int v) => s_globals[PropertyToID(name)] = (float)v;
		public static void SetGlobalTexture(string name, Texture v) => s_globals[PropertyToID(name)] = v;
		public static void SetGlobalMatrix(string name, Matrix4x4 v) => s_globals[PropertyToID(name)] = v;
		public static Color GetGlobalColor(string name) => s_globals.TryGetValue(PropertyToID(name), out var v) && v is Color c ? c : default;
		public static Vector4 GetGlobalVector(string name) => s_globals.TryGetValue(PropertyToID(name), out var v) && v is Vector4 c ? c : default;
		public static float GetGlobalFloat(string name) => s_globals.TryGetValue(PropertyToID(name), out var v) && v is float c ? c : 0f;
		public static void EnableKeyword(string k) { }
		public static void DisableKeyword(string k) { }
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> m_props = new Dictionary<int, object>();
		readonly HashSet<string> m_keywords = new HashSet<string>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { if (source != null) { shader = source.shader; CopyPropertiesFromMaterial(source); name = source.name; } }
		public Material(string contents) { }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
		public string[] shaderKeywords { get => m_keywords.ToArray(); set { m_keywords.Clear(); if (value != null) foreach (var k in value) m_keywords.Add(k); } }
		public int passCount => 1;
		T Get<T>(int id, T def) => m_props.TryGetValue(id, out var v) && v is T t ? t : def;
		public bool HasProperty(string name) => true;
		public bool HasProperty(int id) => true;
		public void SetFloat(string name, float v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetFloat(int id, float v) => m_props[id] = v;
		public float GetFloat(string name) => Get(Shader.PropertyToID(name), 0f);
		public float GetFloat(int id) => Get(id, 0f);
		public void SetInt(string name, int v) => SetFloat(name, v);
		public void SetInt(int id, int v) => SetFloat(id, v);
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetColor(string name, Color v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetColor(int id, Color v) => m_props[id] = v;
		public Color GetColor(string name) => Get(Shader.PropertyToID(name), Color.white);
		public Color GetColor(int id) => Get(id, Color.white);
		public void SetVector(string name, Vector4 v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetVector(int id, Vector4 v) => m_props[id] = v;
		public Vector4 GetVector(string name) => Get(Shader.PropertyToID(name), Vector4.zero);
		public Vector4 GetVector(int id) => Get(id, Vector4.zero);
		public void SetMatrix(string name, Matrix4x4 v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetTexture(string name, Texture v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetTexture(int id, Texture v) => m_props[id] = v;
		public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
		public Texture GetTexture(int id) => Get<Texture>(id, null);
		public void SetTextureOffset(string name, Vector2 v) => m_props[Shader.PropertyToID(name + "_ST_offset")] = v;
		public Vector2 GetTextureOffset(string name) => Get(Shader.PropertyToID(name + "_ST_offset"), Vector2.zero);
		public void SetTextureScale(string name, Vector2 v) => m_props[Shader.PropertyToID(name + "_ST_scale")] = v;
		public Vector2 GetTextureScale(string name) => Get(Shader.PropertyToID(name + "_ST_scale"), Vector2.one);
		public void CopyPropertiesFromMaterial(Material mat) { if (mat == null) return; foreach (var p in mat.m_props) m_props[p.Key] = p.Value; }
		public void EnableKeyword(string k) => m_keywords.Add(k);
		public void DisableKeyword(string k) => m_keywords.Remove(k);
		public bool IsKeywordEnabled(string k) => m_keywords.Contains(k);
		public void SetOverrideTag(string tag, string val) { }
		public bool SetPass(int pass) => true;
	}

	public sealed class MaterialPropertyBlock
	{
		readonly Dictionary<int, object> m_props = new Dictionary<int, object>();
		public bool isEmpty => m_props.Count == 0;
		public void Clear() => m_props.Clear();
		public void SetFloat(string name, float v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetFloat(int id, float v) => m_props[id] = v;
		public void SetColor(string name, Color v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetColor(int id, Color v) => m_props[id] = v;
		public void SetVector(string name, Vector4 v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetVector(int id, Vector4 v) => m_props[id] = v;
		public void SetTexture(string name, Texture v) => m_props[Shader.PropertyToID(name)] = v;
		public void SetTexture(int id, Texture v) => m_props[id] = v;
		public float GetFloat(string name) => m_props.TryGetValue(Shader.PropertyToID(name), out var v) && v is float f ? f : 0f;
		public float GetFloat(int id) => m_props.TryGetValue(id, out var v) && v is float f ? f : 0f;
		public Color GetColor(string name) => m_props.TryGetValue(Shader.PropertyToID(name), out var v) && v is Color c ? c : default;
		public Vector4 GetVector(string name) => m_props.TryGetValue(Shader.PropertyToID(name), out var v) && v is Vector4 c ? c : default;
		internal void CopyTo(MaterialPropertyBlock o) { o.m_props.Clear(); foreach (var p in m_props) o.m_props[p.Key] = p.Value; }
	}

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RFloat = 18, RGBAFloat = 20, ETC_RGB4 = 34, ETC2_RGBA8 = 47, ASTC_RGB_4x4 = 48 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, DefaultHDR = 9 }
	public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public virtual int width { get => m_width; set => m_width = value; }
		public virtual int height { get => m_height; set => m_height = value; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
		public Vector2 texelSize => new Vector2(m_width == 0 ? 0 : 1f / m_width, m_height == 0 ? 0 : 1f / m_height);
		public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; this.format = format; m_pixels = new Color[Math.Max(0, width * height)]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
		public TextureFormat format { get; private set; }
		public int mipmapCount => 1;
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); return t; } }
		public static Texture2D blackTexture => new Texture2D(4, 4);
		public Color GetPixel(int x, int y) => m_pixels.Length == 0 ? Color.clear : m_pixels[Mathf.Clamp(y, 0, m_height - 1) * m_width + Mathf.Clamp(x, 0, m_width - 1)];
		public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * m_width), (int)(v * m_height));
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = c; }
		public Color[] GetPixels() => (Color[])m_pixels.Clone();
		public Color[] GetPixels(int x, int y, int w, int h) { var r = new Color[w * h]; for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j); return r; }
		public void SetPixels(Color[] colors) { if (colors != null) Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }
		public void SetPixels(int x, int y, int w, int h, Color[] colors) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]); }
		public Color32[] GetPixels32() => m_pixels.Select(c => (Color32)c).ToArray();
		public void SetPixels32(Color32[] colors) { if (colors != null) for (int i = 0; i < Math.Min(colors.Length, m_pixels.Length); i++) m_pixels[i] = colors[i]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int w, int h) { m_width = w; m_height = h; m_pixels = new Color[w * h]; return true; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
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
		public bool LoadRawTextureData(byte[] data) => true;
		public byte[] GetRawTextureData() => new byte[m_pixels.Length * 4];
		public byte[] EncodeToPNG() => m_encoded ?? new byte[0];
		public byte[] EncodeToJPG() => m_encoded ?? new byte[0];
		public byte[] EncodeToJPG(int quality) => EncodeToJPG();
		public void Compress(bool highQuality) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format) { }
		public static RenderTexture active { get; set; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; } = 1;
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; }
		public bool enableRandomWrite { get; set; }
		public bool isPowerOfTwo { get; set; }
		public bool IsCreated() => true;
		public bool Create() => true;
		public void Release() { }
		public void DiscardContents() { }
		public void MarkRestoreExpected() { }
		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
		public static RenderTexture GetTemporary(int width, int height, int depth) => new RenderTexture(width, height, depth);
		public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format) => new RenderTexture(width, height, depth, format);
		public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite rw) => new RenderTexture(width, height, depth, format);
		public static void ReleaseTemporary(RenderTexture temp) { }
		public static bool SupportsStencil(RenderTexture rt) => true;
	}

	public enum SpriteMeshType { FullRect = 0, Tight = 1 }
	public enum SpritePackingMode { Tight = 0, Rectangle = 1 }
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect => rect;
		public Vector2 textureRectOffset => Vector2.zero;
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }
		public bool packed => false;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
		public Vector2[] uv => new[] { Vector2.zero, Vector2.up, Vector2.one, Vector2.right };
		public Vector2[] vertices => new Vector2[0];
		public ushort[] triangles => new ushort[0];
		public Texture2D associatedAlphaSplitTexture => null;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			if (texture == null) return null;
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, border = border, name = texture.name };
		}
	}

	public struct BoneWeight
	{
		public float weight0, weight1, weight2, weight3;
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
	}

	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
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
		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
		public int vertexCount => vertices.Length;
		public int subMeshCount { get => m_sub.Count; set { while (m_sub.Count < value) m_sub.Add(new int[0]); while (m_sub.Count > value && m_sub.Count > 1) m_sub.RemoveAt(m_sub.Count - 1); } }
		public int[] triangles { get => m_sub.SelectMany(s => s).ToArray(); set { m_sub.Clear(); m_sub.Add(value ?? new int[0]); } }
		public Bounds bounds { get; set; }
		public int blendShapeCount => 0;
		public bool isReadable => true;
		public int[] GetTriangles(int submesh) => (int[])m_sub[submesh].Clone();
		public int[] GetIndices(int submesh) => GetTriangles(submesh);
		public void SetTriangles(int[] triangles, int submesh) { subMeshCount = Math.Max(subMeshCount, submesh + 1); m_sub[submesh] = triangles ?? new int[0]; }
		public void SetTriangles(int[] triangles, int submesh, bool calculateBounds) => SetTriangles(triangles, submesh);
		public void SetTriangles(List<int> triangles, int submesh) => SetTriangles(triangles?.ToArray(), submesh);
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetTriangles(indices, submesh);
		public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
		public void SetNormals(List<Vector3> v) => normals = v.ToArray();
		public void SetTangents(List<Vector4> v) => tangents = v.ToArray();
		public void SetColors(List<Color> v) => colors = v.ToArray();
		public void SetColors(List<Color32> v) => colors32 = v.ToArray();
		public void SetUVs(int channel, List<Vector2> uvs) => m_uvs[channel] = uvs.Select(x => (Vector4)x).ToList();
		public void SetUVs(int channel, List<Vector3> uvs) => m_uvs[channel] = uvs.Select(x => (Vector4)x).ToList();
		public void SetUVs(int channel, List<Vector4> uvs) => m_uvs[channel] = uvs.ToList();
		public void GetUVs(int channel, List<Vector2> uvs) { uvs.Clear(); if (m_uvs.TryGetValue(channel, out var l)) uvs.AddRange(l.Select(v => (Vector2)v)); }
		public void GetUVs(int channel, List<Vector4> uvs) { uvs.Clear(); if (m_uvs.TryGetValue(channel, out var l)) uvs.AddRange(l); }
		public void GetVertices(List<Vector3> l) { l.Clear(); l.AddRange(vertices); }
		public void Clear() => Clear(true);
		public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; colors = new Color[0]; m_uvs.Clear(); m_sub.Clear(); m_sub.Add(new int[0]); boneWeights = new BoneWeight[0]; }
		public void RecalculateBounds()
		{
			var v = vertices; if (v.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(v[0], Vector3.zero); foreach (var p in v) b.Encapsulate(p); bounds = b;
		}
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void RecalculateTangents() { tangents = new Vector4[vertices.Length]; }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }
		public void Optimize() { }
		public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) => CombineMeshes(combine, mergeSubMeshes, true);
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var verts = new List<Vector3>(); var subs = new List<int[]>(); var all = new List<int>();
			var uvs = new Dictionary<int, List<Vector4>>();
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
		public Vector4 lightmapScaleOffset { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		MaterialPropertyBlock m_block;
		bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial { get => m_materials.Length > 0 ? m_materials[0] : null; set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; } }
		public Material[] sharedMaterials { get => (Material[])m_materials.Clone(); set => m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		// the first read of .material(s) gives this renderer its own copies, like the engine
		bool m_ownCopies;
		void OwnCopies() { if (m_ownCopies) return; m_ownCopies = true; for (int i = 0; i < m_materials.Length; i++) if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" }; }
		public Material material { get { OwnCopies(); return sharedMaterial; } set { sharedMaterial = value; m_ownCopies = true; } }
		public Material[] materials { get { OwnCopies(); return sharedMaterials; } set { sharedMaterials = value; m_ownCopies = true; } }
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
		public int realtimeLightmapIndex { get; set; } = -1;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool useLightProbes { get; set; }
		public LightProbeUsage lightProbeUsage { get; set; }
		public ReflectionProbeUsage reflectionProbeUsage { get; set; }
		public Transform probeAnchor { get; set; }
		public void SetPropertyBlock(MaterialPropertyBlock p) { m_block = new MaterialPropertyBlock(); p?.CopyTo(m_block); }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { if (m_block != null) m_block.CopyTo(dest); else dest.Clear(); }
	}
	public class MeshRenderer : Renderer { public Mesh additionalVertexStreams { get; set; } }
	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> m_blend = new Dictionary<int, float>();
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public Bounds localBounds { get; set; }
		public SkinQuality quality { get; set; }
		public void SetBlendShapeWeight(int index, float value) => m_blend[index] = value;
		public float GetBlendShapeWeight(int index) => m_blend.TryGetValue(index, out var v) ? v : 0f;
		public void BakeMesh(Mesh mesh) { if (sharedMesh != null) mesh.vertices = sharedMesh.vertices; }
	}
	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; }
	}
	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;
		bool m_own;
		public Mesh sharedMesh { get => m_mesh; set { m_mesh = value; m_own = false; } }
		public Mesh mesh
		{
			get { if (!m_own && m_mesh != null) { m_mesh = (Mesh)Instantiate(m_mesh); m_own = true; } else if (m_mesh == null) { m_mesh = new Mesh(); m_own = true; } return m_mesh; }
			set { m_mesh = value; m_own = true; }
		}
	}

	public enum LineAlignment { View = 0, Local = 1, TransformZ = 1 }
	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];
		public int positionCount { get => m_positions.Length; set => Array.Resize(ref m_positions, value); }
		[Obsolete] public int numPositions { get => positionCount; set => positionCount = value; }
		[Obsolete] public void SetVertexCount(int count) => positionCount = count;
		public void SetPosition(int i, Vector3 p) { if (i >= 0 && i < m_positions.Length) m_positions[i] = p; }
		public Vector3 GetPosition(int i) => m_positions[i];
		public void SetPositions(Vector3[] positions) { if (positions != null) { if (positions.Length > m_positions.Length) positionCount = positions.Length; Array.Copy(positions, m_positions, positions.Length); } }
		public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, m_positions.Length); Array.Copy(m_positions, positions, n); return n; }
		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		[Obsolete] public void SetWidth(float s, float e) { startWidth = s; endWidth = e; }
		[Obsolete] public void SetColors(Color s, Color e) { startColor = s; endColor = e; }
	}
	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool emitting { get; set; } = true;
		public bool autodestruct { get; set; }
		public float minVertexDistance { get; set; } = 0.1f;
		public void Clear() { }
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float bounceIntensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public int cullingMask { get; set; } = -1;
		public LightShadows shadows { get; set; }
		public float shadowStrength { get; set; } = 1f;
	}

	public sealed class Projector : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.1f;
		public float farClipPlane { get; set; } = 100f;
		public float aspectRatio { get; set; } = 1f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 10f;
		public int ignoreLayers { get; set; }
		public Material material { get; set; }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
	public sealed class RenderSettings : Object
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Color ambientLight { get; set; } = Color.gray;
		public static Color ambientSkyColor { get; set; } = Color.gray;
		public static float ambientIntensity { get; set; } = 1f;
		public static Material skybox { get; set; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void Blit(Texture source, Material mat) { }
		public static void Blit(Texture source, Material mat, int pass) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
		public static RenderTexture activeColorBuffer => null;
	}

	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys { get; set; } = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys { get; set; } = new GradientAlphaKey[0];
		public void SetKeys(GradientColorKey[] c, GradientAlphaKey[] a) { colorKeys = c; alphaKeys = a; }
		public Color Evaluate(float t)
		{
			var c = Color.white;
			if (colorKeys.Length > 0) { var k = colorKeys.OrderBy(x => x.time).ToArray(); c = k[0].color; for (int i = 1; i < k.Length; i++) if (t >= k[i - 1].time && t <= k[i].time) { c = Color.Lerp(k[i - 1].color, k[i].color, Mathf.InverseLerp(k[i - 1].time, k[i].time, t)); break; } else if (t > k[i].time) c = k[i].color; }
			return c;
		}
	}
	public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color col, float time) { color = col; this.time = time; } }
	public struct GradientAlphaKey { public float alpha; public float time; public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; } }
}
