// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes built from the host's table)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	internal sealed class SceneData
	{
		internal static int s_next = 1;
		internal readonly int handle = s_next++;
		internal string name, path;
		internal int buildIndex = -1;
		internal bool isLoaded;
	}

	public struct Scene : IEquatable<Scene>
	{
		readonly SceneData m_data;
		internal Scene(SceneData d) { m_data = d; }
		internal SceneData Data => m_data;
		public int handle => m_data?.handle ?? 0;
		public string name => m_data?.name;
		public int buildIndex => m_data?.buildIndex ?? -1;
		public bool isLoaded => m_data != null && m_data.isLoaded;
		public bool IsValid() => m_data != null;
		public GameObject[] GetRootGameObjects()
		{
			var d = m_data;
			// An invalid scene gives an empty array in this stub, unlike Unity, which throws an
			// ArgumentException.
			return d == null ? new GameObject[0] : Engine.s_gameObjects.Where(g => !g.m_destroyed && g.m_scene == d && g.m_transform.m_parent == null).ToArray();
		}
		public bool Equals(Scene o) => m_data == o.m_data;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		sealed class Load { public string name; public LoadSceneMode mode; public AsyncOperation op; public int stage; public SceneData unload; }
		static readonly List<SceneData> s_loaded = new List<SceneData>();
		static readonly List<Load> s_pending = new List<Load>();
		static SceneData s_active, s_building, s_ddol;
		internal static readonly Dictionary<string, KeyValuePair<int, Action>> s_table = new Dictionary<string, KeyValuePair<int, Action>>(StringComparer.OrdinalIgnoreCase);
		internal static readonly List<string> s_order = new List<string>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void Clear()
		{
			s_loaded.Clear(); s_pending.Clear(); s_active = s_building = s_ddol = null;
			s_table.Clear(); s_order.Clear();
			sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
		}
		internal static SceneData DontDestroyScene => s_ddol ?? (s_ddol = new SceneData { name = "DontDestroyOnLoad", isLoaded = true });
		static SceneData Active
		{
			get
			{
				if (s_active == null) { s_active = new SceneData { name = "", path = "", isLoaded = true }; s_loaded.Add(s_active); }
				return s_active;
			}
		}
		internal static SceneData CreationScene() => s_building ?? Active;

		public static int sceneCount => s_loaded.Count;
		public static Scene GetActiveScene() => new Scene(Active);
		public static bool SetActiveScene(Scene scene)
		{
			if (scene.Data == null || !scene.Data.isLoaded) return false;
			var old = Active; s_active = scene.Data;
			if (old != s_active) activeSceneChanged?.Invoke(new Scene(old), scene);
			return true;
		}
		public static Scene GetSceneAt(int index) => new Scene(s_loaded[index]);
		public static Scene GetSceneByName(string name) => new Scene(s_loaded.FirstOrDefault(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase)));
		static bool Known(string name, string what)
		{
			if (name != null && s_table.ContainsKey(name)) return true;
			Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
			return false;
		}
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) { if (Known(sceneName, sceneName)) s_pending.Add(new Load { name = sceneName, mode = mode, stage = -1 }); }
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!Known(sceneName, sceneName)) return null;
			var l = new Load { name = sceneName, mode = mode, op = new AsyncOperation() };
			s_pending.Add(l); return l.op;
		}
		[Obsolete] public static bool UnloadScene(string sceneName) => UnloadNow(GetSceneByName(sceneName).Data);

		static bool UnloadNow(SceneData d)
		{
			if (d == null || !d.isLoaded) return false;
			foreach (var g in new Scene(d).GetRootGameObjects()) Engine.DestroyNow(g);
			d.isLoaded = false; s_loaded.Remove(d);
			if (s_active == d) s_active = s_loaded.FirstOrDefault();
			sceneUnloaded?.Invoke(new Scene(d));
			return true;
		}

		// called by the frame loop at the start of a frame
		internal static void Process()
		{
			while (s_pending.Count > 0)
			{
				var l = s_pending[0];
				if (l.unload != null) { s_pending.RemoveAt(0); UnloadNow(l.unload); l.op.Complete(); continue; }
				if (l.op == null) { s_pending.RemoveAt(0); DoLoad(l.name, l.mode); continue; }
				// Progress is reported only as fixed steps, 0.5 and then 0.9 on the following
				// frame, where Unity reports the real loading progress, and it stays at 0.9 until
				// allowSceneActivation is true.
				if (l.stage == 0) { l.op.m_progress = 0.5f; l.stage = 1; return; }
				if (l.stage == 1) { l.op.m_progress = 0.9f; l.stage = 2; }
				if (!l.op.allowSceneActivation) return;
				s_pending.RemoveAt(0);
				var d = DoLoad(l.name, l.mode);
				l.op.Complete();
				return;
			}
		}

		static SceneData DoLoad(string name, LoadSceneMode mode)
		{
			var entry = s_table[name];
			string realName = s_order[entry.Key];
			if (mode == LoadSceneMode.Single)
				foreach (var s in s_loaded.ToArray()) UnloadNow(s);
			// The path is always built from the scene name in this stub, unlike Unity, which
			// reports the scene asset's real path.
			var d = new SceneData { name = realName, path = "Assets/Scenes/" + realName + ".unity", buildIndex = entry.Key, isLoaded = true };
			s_loaded.Add(d);
			if (mode == LoadSceneMode.Single || s_active == null) { var old = s_active; s_active = d; if (old != d) activeSceneChanged?.Invoke(new Scene(old), new Scene(d)); }
			var prev = s_building; s_building = d;
			Engine.BeginDefer();
			try { entry.Value?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { s_building = prev; Engine.EndDefer(); }
			Time.OnLevelLoaded();
			try { sceneLoaded?.Invoke(new Scene(d), mode); } catch (Exception e) { Debug.LogException(e); }
			foreach (var mb in Engine.s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.isActiveAndEnabled) Engine.Message(mb, "OnLevelWasLoaded", d.buildIndex);
			return d;
		}
	}
}
