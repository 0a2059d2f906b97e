// Stand-in for the Unity engine: the frame loop, Time, and the host's API (EngineHost, no engine equivalent)
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		static bool s_quit;
		static float s_fixedAcc;
		public static float FrameStep { get; set; } = 1f / 60f;
		public static bool QuitRequested => s_quit;
		internal static void RequestQuit() => s_quit = true;
		// Application.isEditor: the host plays a scene as the editor does
		public static bool Editor { get; set; }

		public static void RegisterScene(string name, Action build)
		{
			if (SceneManager.s_table.TryGetValue(name, out var e)) { SceneManager.s_table[name] = new System.Collections.Generic.KeyValuePair<int, Action>(e.Key, build); return; }
			SceneManager.s_table[name] = new System.Collections.Generic.KeyValuePair<int, Action>(SceneManager.s_order.Count, build);
			SceneManager.s_order.Add(name);
		}
		// a prefab that Resources.Load(path) hands out: build() adds the game's components to its root
		public static void RegisterPrefab(string path, Action<GameObject> build) => Resources.s_prefabs[path] = build;

		// the other stand-ins (networking) forget their state here
		public static event Action Resetting;

		public static void Reset()
		{
			Resetting?.Invoke();
			// an OnDestroy may make a new object (a singleton looked up again): destroy until none is left
			for (int pass = 0; pass < 4; pass++)
				foreach (var g in Engine.s_gameObjects.ToArray()) if (!g.m_destroyed && g.transform.parent == null) Engine.DestroyNow(g);
			Engine.Clear(); Coroutines.Clear(); Invokes.Clear(); SceneManager.Clear();
			Time.Reset(); s_quit = false; s_fixedAcc = 0f; FrameStep = 1f / 60f; Editor = false;
			Application.ResetHandlers(); PlayerPrefs.Forget(); Screen.Reset(); Resources.Clear();
		}

		public static void Step()
		{
			Time.BeginFrame(FrameStep);
			SceneManager.Process();
			Engine.ProcessTimedDestroy();
			RunStarts();
			s_fixedAcc += Time.deltaTime;
			while (s_fixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				s_fixedAcc -= Time.fixedDeltaTime;
				Time.s_inFixed = true;
				Broadcast("FixedUpdate");
				Coroutines.Run(Coroutines.Phase.Fixed);
				Time.s_inFixed = false;
			}
			Broadcast("Update");
			Invokes.Run();
			Coroutines.Run(Coroutines.Phase.Update);
			RunStarts();
			AnimatorMoves();
			Broadcast("LateUpdate");
			Coroutines.Run(Coroutines.Phase.EndOfFrame);
			Engine.Sweep();
		}

		public static int Run(int maxFrames)
		{
			int n = 0;
			while (n < maxFrames && !s_quit) { Step(); n++; }
			return n;
		}

		static void RunStarts()
		{
			while (Engine.s_startQueue.Count > 0)
			{
				var l = Engine.s_startQueue.ToArray(); Engine.s_startQueue.Clear();
				foreach (var mb in l)
				{
					if (mb.m_destroyed || mb.m_started) continue;
					if (!mb.isActiveAndEnabled) continue;
					mb.m_started = true;
					Engine.Message(mb, "Start");
				}
			}
		}

		static void Broadcast(string msg)
		{
			foreach (var mb in Engine.s_behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_started || !mb.m_enableCalled) continue;
				if (!Engine.HasMessage(mb.GetType(), msg)) continue;
				Engine.Message(mb, msg);
			}
		}

		// the animators' update, after the scripts' Update: OnAnimatorMove to the behaviours on each active animator's object
		static void AnimatorMoves()
		{
			foreach (var mb in Engine.s_behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_started || !mb.m_enableCalled || !Engine.HasMessage(mb.GetType(), "OnAnimatorMove")) continue;
				var animator = mb.GetComponent<Animator>();
				if (animator != null && animator.isActiveAndEnabled) Engine.Message(mb, "OnAnimatorMove");
			}
		}

		internal static void SendToAll(string msg, object arg)
		{
			foreach (var mb in Engine.s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_awoken) Engine.Message(mb, msg, arg);
		}
	}

	public static class Time
	{
		static float s_time, s_unscaled, s_levelLoad, s_delta, s_unscaledDelta;
		static int s_frame;
		internal static bool s_inFixed;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Inside FixedUpdate this still reads the frame's time, whereas Unity returns
		/// Time.fixedTime there.
		/// </summary>
		public static float time => s_time;
		/// <summary>
		/// Inside FixedUpdate this gives fixedDeltaTime scaled by timeScale, so with timeScale 0.5
		/// and the default step it reads 0.01, whereas Unity returns fixedDeltaTime itself there.
		/// </summary>
		public static float deltaTime => s_inFixed ? fixedDeltaTime * timeScale : s_delta;
		/// <summary>
		/// This advances by the host's fixed frame step rather than by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => s_unscaled;
		public static float timeSinceLevelLoad => s_time - s_levelLoad;
		public static int frameCount => s_frame;
		internal static void BeginFrame(float step)
		{
			s_frame++;
			s_unscaledDelta = step; s_unscaled += step;
			s_delta = step * timeScale; s_time += s_delta;
		}
		internal static void OnLevelLoaded() => s_levelLoad = s_time;
		internal static void Reset()
		{
			s_time = s_unscaled = s_levelLoad = s_delta = s_unscaledDelta = 0f; s_frame = 0; s_inFixed = false;
			timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}
}
