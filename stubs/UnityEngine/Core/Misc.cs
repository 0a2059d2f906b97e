// Stand-in for the Unity engine: immediate-mode GUI (nothing drawn), Android bridge (calls do nothing), navigation (straight paths), the Assertions namespace that the game imports
using System;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ContextClick = 16 }
	public sealed class Event
	{
		/// <summary>
		/// This stub always holds one Layout event, even outside OnGUI. In Unity, Event.current is
		/// null outside GUI event handling.
		/// </summary>
		public static Event current { get; set; } = new Event();
		public EventType type { get; set; } = EventType.Layout;
		public KeyCode keyCode { get; set; }
	}
	[Serializable] public class GUIStyleState { public Color textColor { get; set; } = Color.black; }
	[Serializable]
	public class GUIStyle
	{
		public GUIStyle() { }
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
	}
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
	}

	// immediate-mode GUI: OnGUI is never called here; the calls return their inputs
	public static class GUI
	{
		static string s_next = "", s_focused = "";
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static string TextField(Rect position, string text) => text;
		public static void SetNextControlName(string name) => s_next = name ?? "";
		public static string GetNameOfFocusedControl() => s_focused;
		public static void FocusControl(string name) => s_focused = name ?? "";
	}

	public delegate void AndroidJavaRunnable();
	// the Java bridge is absent off Android: calls do nothing and return default values
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
		internal string ClassName { get; }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
		public void CallStatic(string methodName, params object[] args) { }
		public FieldType Get<FieldType>(string fieldName) => default;
		public FieldType GetStatic<FieldType>(string fieldName) => typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(fieldName) : default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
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
	}
	// no navigation mesh: every path is the straight line between its ends
	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 source, Vector3 target, int areaMask, NavMeshPath path) { path.m_corners = new[] { source, target }; path.status = NavMeshPathStatus.PathComplete; return true; }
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
		public bool autoRepath { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool isStopped { get; set; }
		public int areaMask { get; set; } = -1;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public bool pathPending => false;
		public NavMeshPath path { get => m_path; set => m_path = value ?? new NavMeshPath(); }
		/// <summary>
		/// This only stores a two-corner path and returns true. Nothing here moves the transform or
		/// reads speed, isStopped or the other settings, whereas a Unity agent walks toward the
		/// target each frame.
		/// </summary>
		public bool SetDestination(Vector3 target) { m_dest = target; NavMesh.CalculatePath(transform.position, target, areaMask, m_path); return true; }
		public void ResetPath() => m_path = new NavMeshPath();
		[Obsolete] public void Stop() => isStopped = true;
	}
}

namespace UnityEngine.Assertions
{
	// the game's files import this namespace; nothing of it is called
	public class AssertionException : Exception { }
}
