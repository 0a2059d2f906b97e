// Stand-in for the Unity engine: devices — Input (nothing pressed; a touch for each tap or drag the host gives), Screen, SystemInfo, QualitySettings, Gizmos, GUI, PlayerPrefs, Profiler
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

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		/// <summary>
		/// No device is read in this stub: every key, button and mouse query is false, and every
		/// axis is 0, unlike Unity.
		/// </summary>
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyDown(string name) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static float GetAxis(string name) => 0f;
		public static Touch GetTouch(int index) => index >= 0 && index < touchCount ? touches[index] : throw new ArgumentException("Index out of bounds.");
		public static Touch[] touches
		{
			get
			{
				int now = Time.frameCount;
				s_touches.RemoveAll(t => now > t.frame + t.moves + 1 || t.frame > now + 1);
				return s_touches.FindAll(t => t.frame <= now).ConvertAll(t =>
				{
					int k = now - t.frame;
					var step = t.moves > 0 ? t.offset / t.moves : Vector2.zero;
					return new Touch { fingerId = t.finger, position = t.pos + step * Math.Min(k, t.moves), deltaPosition = k > 0 && k <= t.moves ? step : Vector2.zero, deltaTime = Time.deltaTime,
						phase = k == 0 ? TouchPhase.Began : k <= t.moves ? TouchPhase.Moved : TouchPhase.Ended };
				}).ToArray();
			}
		}
		public static int touchCount => touches.Length;
		// a touch at a screen point: the finger touches down on the next frame, moves by offset over the given frames, and
		// lifts on the one after (a tap moves over none)
		static readonly List<(Vector2 pos, Vector2 offset, int frame, int moves, int finger)> s_touches = new List<(Vector2, Vector2, int, int, int)>();
		public static void Tap(Vector2 position) => Drag(position, Vector2.zero, 0);
		public static void Drag(Vector2 position, Vector2 offset, int frames) => s_touches.Add((position, offset, Time.frameCount + 1, frames, s_touches.Count == 0 ? 0 : s_touches[s_touches.Count - 1].finger + 1));
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Always zero here, whereas Unity reports the pointer's position.
		/// </summary>
		public static Vector3 mousePosition => Vector3.zero;
		public static bool anyKeyDown => false;
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Width and height are only the last SetResolution values, 1334 by 750 at first, rather
		/// than a real display's size. Unity applies SetResolution at the end of the frame, whereas
		/// this stub applies it at once.
		/// </summary>
		static int s_w = 1334, s_h = 750;
		public static int width => s_w;
		public static int height => s_h;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int w, int h, bool fullscreen) { s_w = w; s_h = h; fullScreen = fullscreen; }
		/// <summary>
		/// The refresh rate is ignored here, whereas Unity passes it to the display.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) => SetResolution(w, h, fullscreen);
		internal static void Reset() { s_w = 1334; s_h = 750; }
	}
	public static class SystemInfo
	{
		static string s_id;
		/// <summary>
		/// This is a new random value in every process, whereas Unity's identifier stays the same
		/// on a device.
		/// </summary>
		public static string deviceUniqueIdentifier => s_id ?? (s_id = Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Always Null here, whereas Unity reports the graphics API in use.
		/// </summary>
		public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
		public static bool supportsImageEffects => true;
		public static bool supportsRenderTextures => true;
	}
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
	public static class Handheld
	{
		/// <summary>
		/// Nothing is played in this stub, and it always returns true.
		/// </summary>
		public static bool PlayFullScreenMovie(string path) => true;
	}
	public class TouchScreenKeyboard
	{
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		/// <summary>
		/// Nothing is drawn by any Gizmos call here, unlike Unity, which draws them in the Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class Caching
	{
		public static bool ready => true;
		/// <summary>
		/// Always true here, and no cache is deleted.
		/// </summary>
		public static bool CleanCache() => true;
	}

	[Serializable]
	public struct Hash128 : IEquatable<Hash128>
	{
		readonly ulong m_a, m_b;
		public override string ToString() => m_a.ToString("x16") + m_b.ToString("x16");
		public bool Equals(Hash128 o) => m_a == o.m_a && m_b == o.m_b;
		public override bool Equals(object o) => o is Hash128 h && Equals(h);
		public override int GetHashCode() => (m_a ^ m_b).GetHashCode();
	}

	// PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath
	public static class PlayerPrefs
	{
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
		public static uint usedHeapSize => (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
		/// <summary>
		/// This returns the memory the garbage collector has in use, the same as usedHeapSize,
		/// whereas Unity's GetMonoHeapSize gives the size reserved for the managed heap.
		/// </summary>
		public static uint GetMonoHeapSize() => (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
	}
}
