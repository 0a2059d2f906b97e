// Stand-in for the Unity engine: devices — Input (nothing pressed, no touches), Screen, SystemInfo, QualitySettings, Gizmos, GUI, PlayerPrefs, Profiler
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, LeftCommand = 310, RightCommand = 309,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
	public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public float pressure { get; set; }
		public float maximumPossiblePressure { get; set; }
		public TouchType type { get; set; }
		public float radius { get; set; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKey(string name) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyDown(string name) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetKeyUp(string name) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static bool GetButton(string name) => false;
		public static bool GetButtonDown(string name) => false;
		public static bool GetButtonUp(string name) => false;
		public static float GetAxis(string name) => 0f;
		public static float GetAxisRaw(string name) => 0f;
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static Touch[] touches => new Touch[0];
		public static int touchCount => 0;
		public static bool touchSupported => true;
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool mousePresent => false;
		public static Vector3 mousePosition => Vector3.zero;
		public static Vector2 mouseScrollDelta => Vector2.zero;
		public static bool anyKey => false;
		public static bool anyKeyDown => false;
		public static string inputString => "";
		public static string compositionString => "";
		public static IMECompositionMode imeCompositionMode { get; set; }
		public static Vector2 compositionCursorPos { get; set; }
		public static Vector3 acceleration => new Vector3(0, -1, 0);
		public static DeviceOrientation deviceOrientation => DeviceOrientation.LandscapeLeft;
		public static bool backButtonLeavesApp { get; set; }
		public static void ResetInputAxes() { }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
	public struct Resolution { public int width { get; set; } public int height { get; set; } public int refreshRate { get; set; } }
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		static int s_w = 1334, s_h = 750;
		public static int width => s_w;
		public static int height => s_h;
		public static float dpi => 326f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static Resolution currentResolution => new Resolution { width = s_w, height = s_h, refreshRate = 60 };
		public static Resolution[] resolutions => new[] { currentResolution };
		public static Rect safeArea => new Rect(0, 0, s_w, s_h);
		public static void SetResolution(int w, int h, bool fullscreen) { s_w = w; s_h = h; fullScreen = fullscreen; }
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) => SetResolution(w, h, fullscreen);
		internal static void Reset() { s_w = 1334; s_h = 750; }
	}

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
	public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }
	public static class SystemInfo
	{
		static string s_id;
		public static string deviceUniqueIdentifier => s_id ?? (s_id = Guid.NewGuid().ToString("N"));
		public static string deviceModel => "PC";
		public static string deviceName => Environment.MachineName;
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Linux;
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
		public static string graphicsDeviceName => "Null";
		public static string graphicsDeviceVendor => "Null";
		public static string graphicsDeviceVersion => "Null";
		public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
		public static int graphicsShaderLevel => 50;
		public static int processorCount => Environment.ProcessorCount;
		public static string processorType => "CPU";
		public static bool supportsImageEffects => true;
		public static bool supportsRenderTextures => true;
		public static bool supportsShadows => true;
		public static bool supportsInstancing => true;
		public static bool supportsGyroscope => false;
		public static bool supportsAccelerometer => false;
		public static bool supportsVibration => false;
		public static int maxTextureSize => 8192;
		public static bool SupportsRenderTextureFormat(RenderTextureFormat f) => true;
		public static bool SupportsTextureFormat(TextureFormat f) => true;
		public const string unsupportedIdentifier = "n/a";
	}

	public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		public static int masterTextureLimit { get; set; }
		public static float lodBias { get; set; } = 1f;
		public static int pixelLightCount { get; set; } = 4;
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
		public static float shadowDistance { get; set; } = 150f;
		public static string[] names => new[] { "Low", "Medium", "High" };
		static int s_level = 2;
		public static int GetQualityLevel() => s_level;
		public static void SetQualityLevel(int index) => s_level = index;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => s_level = index;
	}

	public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path) => true;
		public static bool PlayFullScreenMovie(string path, Color bgColor) => true;
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode) => true;
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode, FullScreenMovieScalingMode scaling) => true;
		public static void Vibrate() { }
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }
	public class TouchScreenKeyboard
	{
		public enum Status { Visible = 0, Done = 1, Canceled = 2, LostFocus = 3 }
		public static bool isSupported => false;
		public static bool visible => false;
		public static bool hideInput { get; set; }
		public static Rect area => new Rect();
		public string text { get; set; } = "";
		public bool active { get; set; }
		public bool done => true;
		public bool wasCanceled => false;
		public Status status => Status.Done;
		public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard { text = text };
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t) => Open(text);
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t, bool autocorrection, bool multiline, bool secure) => Open(text);
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) => Open(text);
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 dir) { }
		public static void DrawRay(Ray r) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { }
	}

	public static class Caching
	{
		public static bool ready => true;
		public static bool CleanCache() => true;
		public static bool ClearCache() => true;
		public static bool IsVersionCached(string url, int version) => false;
		public static bool IsVersionCached(string url, Hash128 hash) => false;
		public static bool compressionEnabled { get; set; } = true;
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
		public static long spaceOccupied => 0;
	}

	[Serializable]
	public struct Hash128 : IEquatable<Hash128>
	{
		readonly ulong m_a, m_b;
		public Hash128(uint a, uint b, uint c, uint d) { m_a = ((ulong)a << 32) | b; m_b = ((ulong)c << 32) | d; }
		Hash128(ulong a, ulong b) { m_a = a; m_b = b; }
		public bool isValid => m_a != 0 || m_b != 0;
		public static Hash128 Parse(string s)
		{
			s = (s ?? "").PadRight(32, '0');
			ulong.TryParse(s.Substring(0, 16), System.Globalization.NumberStyles.HexNumber, null, out var a);
			ulong.TryParse(s.Substring(16, 16), System.Globalization.NumberStyles.HexNumber, null, out var b);
			return new Hash128(a, b);
		}
		public override string ToString() => m_a.ToString("x16") + m_b.ToString("x16");
		public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
		public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
		public bool Equals(Hash128 o) => m_a == o.m_a && m_b == o.m_b;
		public override bool Equals(object o) => o is Hash128 h && Equals(h);
		public override int GetHashCode() => (m_a ^ m_b).GetHashCode();
	}

	// PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_raw;
		static Dictionary<string, object> s_values;
		static string s_loadedFrom;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, object> Values
		{
			get
			{
				var path = FilePath;
				if (s_values != null && s_loadedFrom == path) return s_values;
				s_values = new Dictionary<string, object>(); s_loadedFrom = path;
				try
				{
					if (File.Exists(path))
						foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
						{
							var e = p.Value;
							if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("t", out var t) && e.TryGetProperty("v", out var v))
								s_values[p.Key] = t.GetString() == "i" ? v.GetInt32() : t.GetString() == "f" ? (object)v.GetSingle() : v.GetString();
						}
				}
				catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message); }
				return s_values;
			}
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			var d = new Dictionary<string, object>();
			foreach (var p in Values) d[p.Key] = new Dictionary<string, object> { ["t"] = p.Value is int ? "i" : p.Value is float ? "f" : "s", ["v"] = p.Value };
			try { File.WriteAllText(FilePath, JsonSerializer.Serialize(d)); }
			catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not write: " + e.Message); }
		}
		internal static void Forget() { s_values = null; s_loadedFrom = null; }
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static bool enabled { get; set; }
		public static long usedHeapSizeLong => GC.GetTotalMemory(false);
		public static uint usedHeapSize => (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
		public static long GetMonoHeapSizeLong() => GC.GetTotalMemory(false);
		public static uint GetMonoHeapSize() => (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
		public static uint GetMonoUsedSize() => GetMonoHeapSize();
		public static long GetMonoUsedSizeLong() => GetMonoHeapSizeLong();
		public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
		public static long GetTotalReservedMemoryLong() => GC.GetTotalMemory(false);
		public static void BeginSample(string name) { }
		public static void BeginSample(string name, Object targetObject) { }
		public static void EndSample() { }
	}
}
