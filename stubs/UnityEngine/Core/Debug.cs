// Stand-in for the Unity engine: Debug, Application, Random, Screen and other static services
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>
		/// Fixed to true in this stub, whereas Unity reports whether the player is a development
		/// build.
		/// </summary>
		public static bool isDebugBuild => true;

		internal static void Write(LogType type, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : type == LogType.Assert ? "Assert: " : "Error: ";
			lock (Console.Out) Console.Out.WriteLine(prefix + text);
			Application.RaiseLog(text, type == LogType.Log || type == LogType.Warning ? "" : Environment.StackTrace, type);
		}
		public static void Log(object message) => Write(LogType.Log, message, null);
		public static void LogWarning(object message) => Write(LogType.Warning, message, null);
		public static void LogError(object message) => Write(LogType.Error, message, null);
		public static void LogException(Exception exception) => LogException(exception, null);
		public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception, context);
		/// <summary>
		/// Empty body, so nothing is drawn; Unity draws the line in the Scene view for the given
		/// duration.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() => Environment.StackTrace;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
		IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;
		public static event Action<bool> focusChanged;
		public static event Action lowMemory;
		[ThreadStatic] static bool s_inLog;
		internal static void RaiseLog(string condition, string stack, LogType type)
		{
			if (s_inLog) return;
			s_inLog = true;
			try { logMessageReceived?.Invoke(condition, stack, type); logMessageReceivedThreaded?.Invoke(condition, stack, type); }
			catch (Exception e) { Console.Out.WriteLine("Exception in log handler: " + e); }
			finally { s_inLog = false; }
		}
		internal static void ResetHandlers() { logMessageReceived = null; logMessageReceivedThreaded = null; quitting = null; focusChanged = null; lowMemory = null; targetFrameRate = -1; }

		/// <summary>
		/// Always LinuxPlayer here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => EngineHost.Editor;
		/// <summary>
		/// Always true here, while in the Unity Editor it is false outside Play mode.
		/// </summary>
		public static bool isPlaying => true;
		public static string version => "1.0.0";
		public static string unityVersion => "2017.4.0f1";
		public static string productName => "Game";
		public static int targetFrameRate { get; set; } = -1;

		static string s_persistent;
		public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Data");
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		public static string persistentDataPath
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				string p = !string.IsNullOrEmpty(env) ? env : (s_persistent ?? (s_persistent = DefaultPersistent()));
				try { Directory.CreateDirectory(p); } catch (Exception) { }
				return p;
			}
		}
		static string DefaultPersistent()
		{
			var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			return Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, ".local", "share", "unity-standin", productName);
		}
		public static void Quit() => Quit(0);
		public static void Quit(int exitCode)
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.RequestQuit();
			try { quitting?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
			EngineHost.SendToAll("OnApplicationQuit", null);
		}
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
	}

	public static class Random
	{
		static System.Random s_rng = new System.Random();
		/// <summary>
		/// NextDouble never returns 1, so this stub never gives 1, while Unity's value can return
		/// 1.
		/// </summary>
		public static float value => (float)s_rng.NextDouble();
		/// <summary>
		/// The max is never reached here, while Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)s_rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
		public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
	}
}
