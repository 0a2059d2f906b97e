// Stand-in for the Unity engine: Debug, Application, Random, Screen and other static services
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild => true;
		public static bool developerConsoleVisible { get; set; }
		public static ILogger unityLogger { get; } = new Logger();
		public static ILogger logger => unityLogger;

		internal static void Write(LogType type, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : type == LogType.Assert ? "Assert: " : "Error: ";
			lock (Console.Out) Console.Out.WriteLine(prefix + text);
			Application.RaiseLog(text, type == LogType.Log || type == LogType.Warning ? "" : Environment.StackTrace, type);
		}
		public static void Log(object message) => Write(LogType.Log, message, null);
		public static void Log(object message, Object context) => Write(LogType.Log, message, context);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), null);
		public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args), context);
		public static void LogWarning(object message) => Write(LogType.Warning, message, null);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), null);
		public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), context);
		public static void LogError(object message) => Write(LogType.Error, message, null);
		public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), null);
		public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args), context);
		public static void LogException(Exception exception) => LogException(exception, null);
		public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception, context);
		public static void LogAssertion(object message) => Write(LogType.Assert, message, null);
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }
		public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, message, context); }
		public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, string.Format(format, args), null); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
		void Log(object message);
		void Log(LogType logType, object message);
	}
	public class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
		public void Log(object message) { if (logEnabled) Debug.Log(message); }
		public void Log(LogType logType, object message) { if (logEnabled) Debug.Write(logType, message, null); }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() => Environment.StackTrace;
		public static string ExtractStringFromException(object exception) => exception?.ToString() ?? "";
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
		IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;
		public static event Action<bool> focusChanged;
		public static event Action lowMemory;
		[Obsolete] public static void RegisterLogCallback(LogCallback handler) { logMessageReceived = handler; }
		[Obsolete] public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceivedThreaded = handler; }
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

		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => false;
		public static bool isConsolePlatform => false;
		public static bool isFocused => true;
		public static bool isShowingSplashScreen => false;
		[Obsolete] public static bool isLoadingLevel => false;
		public static string version => "1.0.0";
		public static string unityVersion => "2017.4.0f1";
		public static string productName => "Game";
		public static string companyName => "Company";
		public static string identifier => "com.company.game";
		public static string bundleIdentifier => identifier;
		public static string cloudProjectId => "";
		public static string buildGUID => "";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; } = true;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage => SystemLanguage.Japanese;
		public static bool genuine => true;
		public static bool genuineCheckAvailable => true;
		[Obsolete] public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
		[Obsolete] public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
		[Obsolete] public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		[Obsolete] public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		[Obsolete] public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
		[Obsolete] public static AsyncOperation LoadLevelAdditiveAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name, SceneManagement.LoadSceneMode.Additive);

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
		public static string temporaryCachePath { get { var p = Path.Combine(Path.GetTempPath(), "unity-standin-cache"); Directory.CreateDirectory(p); return p; } }
		public static void Quit() => Quit(0);
		public static void Quit(int exitCode)
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.RequestQuit();
			try { quitting?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
			EngineHost.SendToAll("OnApplicationQuit", null);
		}
		public static void CancelQuit() { }
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
		public static bool CanStreamedLevelBeLoaded(string levelName) => EngineHost.HasScene(levelName);
		public static bool CanStreamedLevelBeLoaded(int levelIndex) => levelIndex >= 0 && levelIndex < SceneManagement.SceneManager.sceneCountInBuildSettings;
		public static bool HasUserAuthorization(UserAuthorization mode) => false;
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { var op = new AsyncOperation(); op.Complete(); return op; }
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback cb) => false;
		public static void ExternalCall(string functionName, params object[] args) { }
	}
	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Random
	{
		static System.Random s_rng = new System.Random();
		static int s_seed;
		public static int seed { get => s_seed; set => InitState(value); }
		public static void InitState(int seed) { s_seed = seed; s_rng = new System.Random(seed); }
		public static float value => (float)s_rng.NextDouble();
		public static float Range(float min, float max) => min + (float)s_rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
		public static Vector3 onUnitSphere { get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1e-6f); return v.normalized; } }
		public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
		public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
		public static Quaternion rotationUniform => rotation;
		public static Color ColorHSV() => Color.HSVToRGB(value, value, value);
	}
}
