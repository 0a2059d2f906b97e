// Stand-in for the Unity engine: Camera, Canvas family, RectTransformUtility and text-generation types (values kept; projection math real)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public static Camera main => Engine.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));
		public static Camera current => main;
		public float fieldOfView { get; set; } = 60f;
		[Obsolete] public float fov { get => fieldOfView; set => fieldOfView = value; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		float m_aspect = -1f;
		public float aspect { get => m_aspect > 0f ? m_aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_aspect = value; }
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
		public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix;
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
		public Ray ViewportPointToRay(Vector3 p)
		{
			var a = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			var b = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
			return new Ray(a, b - a);
		}
		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
		/// <summary>
		/// Nothing is drawn, and a targetTexture receives no pixels, unlike Unity, where this
		/// renders the camera at once.
		/// </summary>
		public void Render() { }
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		/// <summary>
		/// Each call makes a new material with no shader, unlike Unity, which returns its shared
		/// default UI material.
		/// </summary>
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
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			if (rect == null || !ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var lp)) return false;
			return rect.rect.Contains(lp);
		}
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

	public struct UICharInfo { public Vector2 cursorPos; public float charWidth; }
	public struct UILineInfo { public int startCharIdx; public int height; public float topY; }
	public struct TextGenerationSettings
	{
		public int fontSize; public float lineSpacing; public HorizontalWrapMode horizontalOverflow; public Vector2 generationExtents;
	}

	// lays text out on a fixed-width grid (half width for narrow characters), no glyphs
	public sealed class TextGenerator
	{
		readonly List<UICharInfo> m_chars = new List<UICharInfo>();
		readonly List<UILineInfo> m_lines = new List<UILineInfo>();
		readonly List<UIVertex> m_verts = new List<UIVertex>();
		public TextGenerator() { }
		public IList<UICharInfo> characters => m_chars;
		/// <summary>
		/// This always equals the requested font size, since no best-fit shrinking is done here.
		/// </summary>
		public int fontSizeUsedForBestFit { get; private set; }
		public Rect rectExtents { get; private set; }
		public void Invalidate() { m_chars.Clear(); m_lines.Clear(); m_verts.Clear(); }
		static float Advance(char c, int size) => c < 0x2000 ? size * 0.5f : size;
		public bool Populate(string str, TextGenerationSettings s)
		{
			Invalidate(); str = str ?? ""; int size = s.fontSize > 0 ? s.fontSize : 14; fontSizeUsedForBestFit = size;
			float maxW = s.horizontalOverflow == HorizontalWrapMode.Wrap && s.generationExtents.x > 0 ? s.generationExtents.x : float.MaxValue;
			// For example, fontSize 20 with lineSpacing 1.5 gives a step of 30 between lines, and
			// a lineSpacing of 0 counts as 1.
			float x = 0f, y = 0f, widest = 0f; float lh = size * Mathf.Max(0.01f, s.lineSpacing == 0 ? 1f : s.lineSpacing);
			m_lines.Add(new UILineInfo { startCharIdx = 0, height = size, topY = 0f });
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i]; float w = c == '\n' ? 0f : Advance(c, size);
				// A character that would pass maxW starts a new line, but only when the line
				// already holds something, so one character wider than the box still stays on the
				// first line.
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
	}

	[Serializable]
	public class RectOffset
	{
		[SerializeField] int m_Bottom;
		public RectOffset() { }
		public int bottom { get => m_Bottom; set => m_Bottom = value; }
	}
}
