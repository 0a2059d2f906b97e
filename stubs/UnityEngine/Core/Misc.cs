// Stand-in for the Unity engine: immediate-mode GUI (nothing drawn), Android bridge (calls do nothing), navigation (straight paths), assertions
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ContextClick = 16 }
	[Flags] public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8, Numeric = 16, CapsLock = 32, FunctionKey = 64 }
	public sealed class Event
	{
		public static Event current { get; set; } = new Event();
		public EventType type { get; set; } = EventType.Layout;
		public EventType rawType => type;
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public Vector2 mousePosition { get; set; }
		public Vector2 delta { get; set; }
		public int button { get; set; }
		public int clickCount { get; set; }
		public EventModifiers modifiers { get; set; }
		public bool shift => (modifiers & EventModifiers.Shift) != 0;
		public bool control => (modifiers & EventModifiers.Control) != 0;
		public bool alt => (modifiers & EventModifiers.Alt) != 0;
		public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
		public bool isMouse => type <= EventType.MouseDrag;
		public void Use() => type = EventType.Used;
	}

	public enum TextClipping { Overflow = 0, Clip = 1 }
	public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
	[Serializable] public class GUIStyleState { public Color textColor { get; set; } = Color.black; public Texture2D background { get; set; } }
	[Serializable]
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText; normal.textColor = other.normal.textColor; name = other.name; } }
		public static GUIStyle none => new GUIStyle();
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public Font font { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; } = true;
		public bool stretchWidth { get; set; } = true;
		public bool stretchHeight { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public TextClipping clipping { get; set; }
		public ImagePosition imagePosition { get; set; }
		public Vector2 contentOffset { get; set; }
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public RectOffset border { get; set; } = new RectOffset();
		public RectOffset overflow { get; set; } = new RectOffset();
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();
		public float lineHeight => fontSize > 0 ? fontSize : 13;
		public Vector2 CalcSize(GUIContent content) => new Vector2((content?.text?.Length ?? 0) * lineHeight * 0.5f, lineHeight);
		public float CalcHeight(GUIContent content, float width) => lineHeight;
		public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
	}
	public class GUIContent
	{
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(GUIContent src) { if (src != null) { text = src.text; image = src.image; tooltip = src.tooltip; } }
		public static GUIContent none => new GUIContent("");
		public string text { get; set; } = "";
		public Texture image { get; set; }
		public string tooltip { get; set; } = "";
	}
	public sealed class GUISkin : ScriptableObject
	{
		public Font font { get; set; }
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
		public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
		public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
		public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
		public GUIStyle horizontalSlider { get; set; } = new GUIStyle();
		public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle();
		public GUIStyle verticalScrollbar { get; set; } = new GUIStyle();
		public GUIStyle GetStyle(string styleName) => new GUIStyle { name = styleName };
		public GUIStyle FindStyle(string styleName) => new GUIStyle { name = styleName };
	}

	// immediate-mode GUI: OnGUI is never called here; the calls return their inputs
	public static class GUI
	{
		static string s_next = "", s_focused = "";
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get; set; }
		public static string tooltip { get; set; } = "";
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) => false;
		public static bool Button(Rect position, string text, GUIStyle style) => false;
		public static bool Button(Rect position, GUIContent content) => false;
		public static bool Button(Rect position, Texture image) => false;
		public static bool RepeatButton(Rect position, string text) => false;
		public static bool Toggle(Rect position, bool value, string text) => value;
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => value;
		public static string TextField(Rect position, string text) => text;
		public static string TextField(Rect position, string text, int maxLength) => text;
		public static string TextField(Rect position, string text, GUIStyle style) => text;
		public static string TextArea(Rect position, string text) => text;
		public static string PasswordField(Rect position, string password, char maskChar) => password;
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => value;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) => clientRect;
		public static void DragWindow() { }
		public static void DragWindow(Rect position) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
		public static void EndScrollView() { }
		public static void SetNextControlName(string name) => s_next = name ?? "";
		public static string GetNameOfFocusedControl() => s_focused;
		public static void FocusControl(string name) => s_focused = name ?? "";
		public static void FocusWindow(int windowID) { }
		public delegate void WindowFunction(int id);
	}
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
	public sealed class GUILayoutOption { }
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => false;
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => value;
		public static string TextField(string text, params GUILayoutOption[] options) => text;
		public static string TextArea(string text, params GUILayoutOption[] options) => text;
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static GUILayoutOption MinWidth(float v) => new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float v) => new GUILayoutOption();
		public static GUILayoutOption MinHeight(float v) => new GUILayoutOption();
		public static GUILayoutOption MaxHeight(float v) => new GUILayoutOption();
		public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
	}

	public delegate void AndroidJavaRunnable();
	public class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }
	// the Java bridge is absent off Android: calls do nothing and return default values
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
		internal string ClassName { get; }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default;
		public FieldType Get<FieldType>(string fieldName) => default;
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public FieldType GetStatic<FieldType>(string fieldName) => typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(fieldName) : default;
		public void SetStatic<FieldType>(string fieldName, FieldType val) { }
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public class AndroidJavaProxy
	{
		public readonly string javaInterfaceName;
		public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
	}
}

namespace UnityEngine.AI
{
	public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
	public sealed class NavMeshPath
	{
		internal Vector3[] m_corners = new Vector3[0];
		public Vector3[] corners => (Vector3[])m_corners.Clone();
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
		public int GetCornersNonAlloc(Vector3[] results) { int n = Math.Min(results.Length, m_corners.Length); Array.Copy(m_corners, results, n); return n; }
		public void ClearCorners() { m_corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}
	public struct NavMeshHit { public Vector3 position { get; set; } public Vector3 normal { get; set; } public float distance { get; set; } public int mask { get; set; } public bool hit { get; set; } }
	// no navigation mesh: every path is the straight line between its ends
	public static class NavMesh
	{
		public const int AllAreas = -1;
		public static bool CalculatePath(Vector3 source, Vector3 target, int areaMask, NavMeshPath path) { path.m_corners = new[] { source, target }; path.status = NavMeshPathStatus.PathComplete; return true; }
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) { hit = new NavMeshHit { position = sourcePosition, hit = true }; return true; }
		public static bool Raycast(Vector3 source, Vector3 target, out NavMeshHit hit, int areaMask) { hit = new NavMeshHit { position = target }; return false; }
		public static int GetAreaFromName(string areaName) => 0;
	}
	public sealed class NavMeshAgent : Behaviour
	{
		NavMeshPath m_path = new NavMeshPath();
		Vector3 m_dest;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float baseOffset { get; set; }
		public bool autoRepath { get; set; } = true;
		public bool autoBraking { get; set; } = true;
		public bool autoTraverseOffMeshLink { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool isStopped { get; set; }
		public int areaMask { get; set; } = -1;
		public int avoidancePriority { get; set; } = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public Vector3 velocity { get; set; }
		public Vector3 desiredVelocity => Vector3.zero;
		public Vector3 nextPosition { get => transform.position; set { } }
		public Vector3 steeringTarget => hasPath ? m_dest : transform.position;
		public bool isOnNavMesh => true;
		public bool isOnOffMeshLink => false;
		public bool pathPending => false;
		public bool hasPath => m_path.status == NavMeshPathStatus.PathComplete && m_path.m_corners.Length > 0;
		public bool isPathStale => false;
		public NavMeshPathStatus pathStatus => m_path.status;
		public Vector3 destination { get => m_dest; set => SetDestination(value); }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, m_dest) : 0f;
		public NavMeshPath path { get => m_path; set => m_path = value ?? new NavMeshPath(); }
		public bool SetDestination(Vector3 target) { m_dest = target; NavMesh.CalculatePath(transform.position, target, areaMask, m_path); return true; }
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath p) => NavMesh.CalculatePath(transform.position, targetPosition, areaMask, p);
		public bool SetPath(NavMeshPath p) { m_path = p; return true; }
		public void ResetPath() => m_path = new NavMeshPath();
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
		public void Move(Vector3 offset) => transform.position += offset;
		[Obsolete] public void Stop() => isStopped = true;
		[Obsolete] public void Resume() => isStopped = false;
		public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit) { hit = default; return false; }
		public bool Raycast(Vector3 targetPosition, out NavMeshHit hit) { hit = default; return false; }
		public bool FindClosestEdge(out NavMeshHit hit) { hit = default; return false; }
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception { public AssertionException(string message, string userMessage) : base(message + (userMessage != null ? " " + userMessage : "")) { } }
	public static class Assert
	{
		public static bool raiseExceptions = false;
		static void Fail(string m, string u) { var msg = "Assertion failed. " + m + (u != null ? " " + u : ""); if (raiseExceptions) throw new AssertionException(m, u); Debug.LogAssertion(msg); }
		public static void IsTrue(bool c) { if (!c) Fail("Value was False", null); }
		public static void IsTrue(bool c, string message) { if (!c) Fail("Value was False", message); }
		public static void IsFalse(bool c) { if (c) Fail("Value was True", null); }
		public static void IsFalse(bool c, string message) { if (c) Fail("Value was True", message); }
		public static void IsNull<T>(T value) where T : class { if (value != null && !(value is Object o && !o)) Fail("Value was not Null", null); }
		public static void IsNull<T>(T value, string message) where T : class { if (value != null && !(value is Object o && !o)) Fail("Value was not Null", message); }
		public static void IsNotNull<T>(T value) where T : class { if (value == null || (value is Object o && !o)) Fail("Value was Null", null); }
		public static void IsNotNull<T>(T value, string message) where T : class { if (value == null || (value is Object o && !o)) Fail("Value was Null", message); }
		public static void AreEqual<T>(T expected, T actual) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " == " + actual, null); }
		public static void AreEqual<T>(T expected, T actual, string message) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal.", message); }
		public static void AreNotEqual<T>(T expected, T actual) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal.", null); }
		public static void AreNotEqual<T>(T expected, T actual, string message) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal.", message); }
	}
}
