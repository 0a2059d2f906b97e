// The table's Startup: the managers whose inspector fields the code reads, on their own roots beside CGameInfo_Startup.
using System;
using UnityEngine;

namespace Host
{
	public static partial class SceneTable
	{
		// the managers that a scene file would hold with their settings; CMonoSingleton.Instance finds these (CWebRequestManager's
		// inspector fields hold their defaults, so Instance makes it as the scene would)
		static readonly Type[] s_managers = { typeof(CResourceManager), typeof(CWebSocketManager), typeof(CAdxManager) };

		[Entries]
		static void StartupEntries() => Scene("Startup", null, roots => Managers());

		// the start: Startup, or (scene named) a scene played as the editor plays it: Startup's managers first, the static
		// canvas's fade as a fade-in leaves it (its black layer chosen, clear and hidden: a scene's own fade-in, with no
		// fade-out before it, would otherwise end without calling back, CUIStaticCanvas.cs:162), Application.isEditor true
		public static void Start(string scene)
		{
			EngineHost.Editor = scene != null;
			if (scene != null)
			{
				Managers();
				var canvas = CUIManager.Instance.StaticCanvas;
				var black = (CanvasGroup)Blanks.Field(typeof(CUIStaticCanvas), "m_blackLayer").GetValue(canvas);
				black.alpha = 0f;
				black.gameObject.SetActive(false);
				Blanks.Set(canvas, "targetCanvasGroup", black);
			}
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene ?? "Startup");
		}

		// the managers in the scene being built (or the active one), their settings set and the rest blank
		public static void Managers()
		{
			var roots = new System.Collections.Generic.List<System.Collections.Generic.List<Type>>();
			foreach (Type t in s_managers) roots.Add(new System.Collections.Generic.List<Type> { t });
			Build(roots, gos =>
			{
				Blanks.Set(gos[1].GetComponent<CWebSocketManager>(), "m_NetworkSettings", NetworkSettings());
				// the map editor's settings: the shipped ones
				Blanks.Set(gos[0].GetComponent<CResourceManager>(), "m_soMapEditorSettings", Resources.Load<CSO_MapEditorSettings>("ScriptableObjects/MapEditorSettings/MapEditorSettings"));
			});
		}

		// the master server is this machine (MASTER_SERVER_IP), on the game server's port
		static CSO_NetworkSettings NetworkSettings()
		{
			var s = ScriptableObject.CreateInstance<CSO_NetworkSettings>();
			s.name = "NetworkSettings";
			s.MasterServerIP = Environment.GetEnvironmentVariable("MASTER_SERVER_IP") ?? "127.0.0.1";
			if (Uri.TryCreate(Environment.GetEnvironmentVariable("GAME_SERVER_URL"), UriKind.Absolute, out Uri url)) s.MasterServerPort = url.Port.ToString();
			return s;
		}
	}
}
