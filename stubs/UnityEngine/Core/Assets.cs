// Stand-in for the Unity engine: ScriptableObject, TextAsset, Resources, PlayerPrefs, JsonUtility
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Message(so, "Awake"); Engine.Message(so, "OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_bytes = bytes; this.name = name; }
		public string text => Encoding.UTF8.GetString(m_bytes);
		public byte[] bytes => m_bytes;
		public override string ToString() => text;
	}

	public static class Resources
	{
		// folder named by UNITY_RESOURCES_PATH, else the shipped "Resources" beside the program
		public static string RootPath
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
				return !string.IsNullOrEmpty(env) ? env : Path.Combine(AppContext.BaseDirectory, "Resources");
			}
		}
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Action<GameObject>> s_prefabs = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static void Clear() { s_cache.Clear(); s_prefabs.Clear(); }
		// the prefab's asset: an inactive root kept across loads, whose copies are active
		static Object LoadPrefab(string path, Type type)
		{
			if (path == null || !s_prefabs.TryGetValue(path, out var build)) return null;
			if (!s_cache.TryGetValue("prefab|" + path, out var o) || !o)
			{
				var go = new GameObject(Path.GetFileName(path)); go.SetActive(false); go.m_isAsset = true;
				Object.DontDestroyOnLoad(go); build(go); s_cache["prefab|" + path] = o = go;
			}
			var asset = (GameObject)o;
			return type.IsAssignableFrom(typeof(GameObject)) ? asset : typeof(Component).IsAssignableFrom(type) ? asset.GetComponent(type) : null;
		}
		static string FindFile(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			var full = Path.Combine(RootPath, path.Replace('\\', '/'));
			var dir = Path.GetDirectoryName(full); var stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"))
				.OrderBy(f => f).FirstOrDefault();
		}
		static Object LoadFile(string file, Type type)
		{
			if (file == null) return null;
			if (s_cache.TryGetValue(file + "|" + type.Name, out var o) && o) return o;
			string n = Path.GetFileNameWithoutExtension(file);
			if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllBytes(file), n);
			else if (typeof(Texture2D).IsAssignableFrom(type)) { var t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(file)); t.name = n; o = t; }
			else if (typeof(Sprite).IsAssignableFrom(type)) { var t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(file)); o = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f)); o.name = n; }
			else if (typeof(AudioClip).IsAssignableFrom(type)) { o = AudioClip.Create(n, 0, 1, 44100, false); }
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
			{
				// as a saved asset: of the class its "m_Script" names (else the one asked for), every serialized field present, then the file's values
				string json = File.ReadAllText(file);
				var script = (JsonNode.Parse(json) as JsonObject)?["m_Script"]?.GetValue<string>();
				var t = script == null ? type : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script, false)).FirstOrDefault(x => x != null);
				if (t == null || !type.IsAssignableFrom(t)) return null;
				var so = ScriptableObject.CreateInstance(t); JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(so), so);
				JsonUtility.FromJsonOverwrite(json, so); so.name = n; o = so;
			}
			else return null;
			s_cache[file + "|" + type.Name] = o;
			return o;
		}
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		/// <summary>
		/// Asking for Object loads the file as a TextAsset here, whereas Unity returns whatever
		/// asset lies at that path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => LoadPrefab(path, systemTypeInstance) ?? LoadFile(FindFile(path), systemTypeInstance == typeof(Object) ? typeof(TextAsset) : systemTypeInstance);
		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static Object[] LoadAll(string path, Type type)
		{
			var dir = Path.Combine(RootPath, (path ?? "").Replace('\\', '/'));
			if (!Directory.Exists(dir)) return new Object[0];
			var t = type == typeof(Object) ? typeof(TextAsset) : type;
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f)
				.Select(f => LoadFile(f, t)).Where(o => o != null).ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
		/// <summary>
		/// Nothing is freed: the operation is already done, and UnloadAsset below does nothing,
		/// unlike Unity.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
