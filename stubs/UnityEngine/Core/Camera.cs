// Stand-in for the Unity engine: Camera, Canvas family, RectTransformUtility and text-generation types (values kept; projection math real)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
	public enum OpaqueSortMode { Default = 0, FrontToBack = 1, NoDistanceSort = 2 }

	public sealed class Camera : Behaviour
	{
		public static Camera main => Engine.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));
		public static Camera current => main;
		public static Camera[] allCameras => Engine.FindObjects(typeof(Camera), false).Cast<Camera>().Where(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;
		public float fieldOfView { get; set; } = 60f;
		[Obsolete] public float fov { get => fieldOfView; set => fieldOfView = value; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		[Obsolete] public float near { get => nearClipPlane; set => nearClipPlane = value; }
		[Obsolete] public float far { get => farClipPlane; set => farClipPlane = value; }
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public OpaqueSortMode opaqueSortMode { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public bool allowHDR { get; set; }
		[Obsolete] public bool hdr { get => allowHDR; set => allowHDR = value; }
		public bool allowMSAA { get; set; } = true;
		public float[] layerCullDistances { get; set; } = new float[32];
		public bool layerCullSpherical { get; set; }
		public int targetDisplay { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		float m_aspect = -1f;
		public float aspect { get => m_aspect > 0f ? m_aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_aspect = value; }
		public void ResetAspect() => m_aspect = -1f;
		int FullW => targetTexture != null ? targetTexture.width : Screen.width;
		int FullH => targetTexture != null ? targetTexture.height : Screen.height;
		public Rect pixelRect { get => new Rect(rect.x * FullW, rect.y * FullH, rect.width * FullW, rect.height * FullH); set => rect = new Rect(value.x / FullW, value.y / FullH, value.width / FullW, value.height / FullH); }
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		Matrix4x4? m_proj;
		public Matrix4x4 projectionMatrix
		{
			get => m_proj ?? (orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane));
			set => m_proj = value;
		}
		public void ResetProjectionMatrix() => m_proj = null;
		public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix;
		public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var v = worldToCameraMatrix.MultiplyPoint(p);
			var c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
			float w = c.w == 0f ? 1f : c.w;
			return new Vector3((c.x / w + 1f) * 0.5f, (c.y / w + 1f) * 0.5f, -v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			var inv = (projectionMatrix * worldToCameraMatrix).inverse;
			var ndc = new Vector3(p.x * 2f - 1f, p.y * 2f - 1f, 0.95f);
			var far = inv.MultiplyPoint(ndc);
			var origin = orthographic ? inv.MultiplyPoint(new Vector3(ndc.x, ndc.y, -1f)) : transform.position;
			var dir = (far - origin).normalized;
			var fwd = transform.forward; float d = Vector3.Dot(dir, fwd);
			if (orthographic) { origin = origin - fwd * Vector3.Dot(origin - transform.position, fwd); return origin + fwd * p.z; }
			return d == 0f ? origin : origin + dir * (p.z / d);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
		public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.width == 0 ? 0 : (p.x - r.x) / r.width, r.height == 0 ? 0 : (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Ray ViewportPointToRay(Vector3 p)
		{
			var a = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			var b = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
			return new Ray(a, b - a);
		}
		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
		public void Render() { }
		public void RenderWithShader(Shader s, string tag) { }
		public void SetReplacementShader(Shader s, string tag) { }
		public void ResetReplacementShader() { }
		public void CopyFrom(Camera other) { if (other == null) return; fieldOfView = other.fieldOfView; orthographic = other.orthographic; orthographicSize = other.orthographicSize; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; cullingMask = other.cullingMask; backgroundColor = other.backgroundColor; clearFlags = other.clearFlags; rect = other.rect; depth = other.depth; }
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	[Flags] public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public delegate void WillRenderCanvases();
		public static event WillRenderCanvases willRenderCanvases;
		public static void ForceUpdateCanvases() => willRenderCanvases?.Invoke();
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public bool overridePixelPerfect { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public int targetDisplay { get; set; }
		public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
		public int renderOrder => 0;
		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
		public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
		public static Material GetDefaultCanvasMaterial() => new Material((Shader)null);
	}

	public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
		public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;
	}

	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

	public sealed class CanvasRenderer : Component
	{
		Color m_color = Color.white;
		public bool cull { get; set; }
		public bool hasMoved => false;
		public int absoluteDepth => 0;
		public int materialCount { get; set; }
		public bool cullTransparentMesh { get; set; }
		public void SetColor(Color c) => m_color = c;
		public Color GetColor() => m_color;
		public void SetAlpha(float a) => m_color.a = a;
		public float GetAlpha() => m_color.a;
		public void Clear() { }
		public void SetMaterial(Material m, int index) { }
		public void SetMaterial(Material m, Texture t) { }
		public void SetTexture(Texture t) { }
		public void SetMesh(Mesh m) { }
		public void EnableRectClipping(Rect r) { }
		public void DisableRectClipping() { }
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
		public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos) => cam != null ? cam.ScreenPointToRay(screenPos) : new Ray(new Vector3(screenPos.x, screenPos.y, -100f), Vector3.forward);
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector2.zero;
			var ray = ScreenPointToRay(cam, screenPoint);
			var plane = new Plane(rect.rotation * Vector3.back, rect.position);
			if (!plane.Raycast(ray, out float d) && Mathf.Abs(plane.GetDistanceToPoint(ray.origin)) > 1e-4f) return false;
			worldPoint = ray.GetPoint(d); return true;
		}
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w)) return false;
			localPoint = rect.InverseTransformPoint(w); return true;
		}
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			if (rect == null || !ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var lp)) return false;
			return rect.rect.Contains(lp);
		}
		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) => point;
		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;
		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			var rt = child as RectTransform; if (rt == null) return new Bounds();
			var c = new Vector3[4]; rt.GetWorldCorners(c);
			var b = new Bounds(root.InverseTransformPoint(c[0]), Vector3.zero);
			for (int i = 1; i < 4; i++) b.Encapsulate(root.InverseTransformPoint(c[i]));
			return b;
		}
		public static Bounds CalculateRelativeRectTransformBounds(Transform trans) => CalculateRelativeRectTransformBounds(trans, trans);
		public static void FlipLayoutOnAxis(RectTransform rect, int axis, bool keepPositioning, bool recursive) { }
		public static void FlipLayoutAxes(RectTransform rect, bool keepPositioning, bool recursive) { }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector2 uv0, uv1, uv2, uv3;
		public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) };
	}

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
	public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

	public struct CharacterInfo { public int index; public int advance; public int glyphWidth; public int glyphHeight; public int size; public FontStyle style; }
	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		public string[] fontNames { get; set; } = new string[0];
		public bool dynamic => true;
		public int fontSize { get; set; } = 16;
		public int ascent => fontSize;
		public int lineHeight => fontSize + 2;
		public static event Action<Font> textureRebuilt;
		public bool HasCharacter(char c) => true;
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
		public bool GetCharacterInfo(char ch, out CharacterInfo info) => GetCharacterInfo(ch, out info, fontSize, FontStyle.Normal);
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			int s = size > 0 ? size : fontSize; int adv = ch < 0x2000 ? (s + 1) / 2 : s;
			info = new CharacterInfo { index = ch, advance = adv, glyphWidth = adv, glyphHeight = s, size = s, style = style }; return true;
		}
		public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname) { fontSize = size };
		public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) => new Font(fontnames.FirstOrDefault()) { fontSize = size };
		public static string[] GetOSInstalledFontNames() => new string[0];
	}

	public struct UICharInfo { public Vector2 cursorPos; public float charWidth; }
	public struct UILineInfo { public int startCharIdx; public int height; public float topY; public float leading; }
	public struct TextGenerationSettings
	{
		public Font font; public Color color; public int fontSize; public float lineSpacing; public bool richText; public float scaleFactor;
		public FontStyle fontStyle; public TextAnchor textAnchor; public bool alignByGeometry; public bool resizeTextForBestFit; public int resizeTextMinSize; public int resizeTextMaxSize;
		public bool updateBounds; public VerticalWrapMode verticalOverflow; public HorizontalWrapMode horizontalOverflow; public Vector2 generationExtents; public Vector2 pivot; public bool generateOutOfBounds;
	}

	// lays text out on a fixed-width grid (half width for narrow characters), no glyphs
	public sealed class TextGenerator
	{
		readonly List<UICharInfo> m_chars = new List<UICharInfo>();
		readonly List<UILineInfo> m_lines = new List<UILineInfo>();
		readonly List<UIVertex> m_verts = new List<UIVertex>();
		public TextGenerator() { }
		public TextGenerator(int initialCapacity) { }
		public IList<UICharInfo> characters => m_chars;
		public IList<UILineInfo> lines => m_lines;
		public IList<UIVertex> verts => m_verts;
		public int characterCount => m_chars.Count;
		public int characterCountVisible => m_chars.Count;
		public int lineCount => m_lines.Count;
		public int vertexCount => m_verts.Count;
		public int fontSizeUsedForBestFit { get; private set; }
		public Rect rectExtents { get; private set; }
		public void GetCharacters(List<UICharInfo> l) { l.Clear(); l.AddRange(m_chars); }
		public void GetLines(List<UILineInfo> l) { l.Clear(); l.AddRange(m_lines); }
		public UICharInfo[] GetCharactersArray() => m_chars.ToArray();
		public UILineInfo[] GetLinesArray() => m_lines.ToArray();
		public void Invalidate() { m_chars.Clear(); m_lines.Clear(); m_verts.Clear(); }
		static float Advance(char c, int size) => c < 0x2000 ? size * 0.5f : size;
		public bool Populate(string str, TextGenerationSettings s)
		{
			Invalidate(); str = str ?? ""; int size = s.fontSize > 0 ? s.fontSize : 14; fontSizeUsedForBestFit = size;
			float maxW = s.horizontalOverflow == HorizontalWrapMode.Wrap && s.generationExtents.x > 0 ? s.generationExtents.x : float.MaxValue;
			float x = 0f, y = 0f, widest = 0f; float lh = size * Mathf.Max(0.01f, s.lineSpacing == 0 ? 1f : s.lineSpacing);
			m_lines.Add(new UILineInfo { startCharIdx = 0, height = size, topY = 0f });
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i]; float w = c == '\n' ? 0f : Advance(c, size);
				if (c != '\n' && x + w > maxW && x > 0f) { x = 0f; y -= lh; m_lines.Add(new UILineInfo { startCharIdx = i, height = size, topY = y }); }
				m_chars.Add(new UICharInfo { cursorPos = new Vector2(x, y), charWidth = w });
				x += w; widest = Mathf.Max(widest, x);
				if (c == '\n') { x = 0f; y -= lh; m_lines.Add(new UILineInfo { startCharIdx = i + 1, height = size, topY = y }); }
			}
			m_chars.Add(new UICharInfo { cursorPos = new Vector2(x, y), charWidth = 0f });
			rectExtents = new Rect(0, y - size, widest, -y + size);
			return true;
		}
		public float GetPreferredWidth(string str, TextGenerationSettings s) { Populate(str, s); return rectExtents.width; }
		public float GetPreferredHeight(string str, TextGenerationSettings s) { Populate(str, s); return rectExtents.height; }
		public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings { generationExtents = extents };
	}

	[Serializable]
	public class RectOffset
	{
		[SerializeField] int m_Left, m_Right, m_Top, m_Bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { m_Left = left; m_Right = right; m_Top = top; m_Bottom = bottom; }
		public int left { get => m_Left; set => m_Left = value; }
		public int right { get => m_Right; set => m_Right = value; }
		public int top { get => m_Top; set => m_Top = value; }
		public int bottom { get => m_Bottom; set => m_Bottom = value; }
		public int horizontal => m_Left + m_Right;
		public int vertical => m_Top + m_Bottom;
		public Rect Add(Rect r) => new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical);
		public Rect Remove(Rect r) => new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical);
	}
}
