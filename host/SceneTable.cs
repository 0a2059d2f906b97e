// The host's scene table: the game's objects on each scene's root and on each prefab the code loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class SceneTable
	{
		// scene name -> the game's components on its root objects (its AGameInfo and its screen class), one string a root
		public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Startup", new[] { "CGameInfo_Startup" } },
			{ "Title", new[] { "CGameInfo_Title", "CUILoadingGauge" } },
			{ "Login", new[] { "CGameInfo_Login", "CUILogin" } },
			{ "Prologue", new[] { "CGameInfo_Prologue" } },
			{ "DataConvert_Input", new[] { "CGameInfo_DataConvert_Input", "CUIDataConvert_Input" } },
			{ "DataConvert", new[] { "CGameInfo_DataConvert" } },
			{ "home", new[] { "CGameInfo_Home", "CUIHome", "HomeSceneManager" } },
			{ "CharacterCustom", new[] { "CUI_NewCharacterCustom_Menu" } },
			{ "ItemBox", new[] { "CGameInfo_NewItemBox" } },
			{ "ShopDev", new[] { "CGameInfo_Shop", "CUIShop", "CUIShopManager" } },
			{ "Clan", new[] { "CGameInfo_Clan", "CClan_Root" } },
			{ "StorySelect", new[] { "CGameInfo_StorySelect", "StoryTopPanel+HomeSubScene" } },
			{ "scenario", new[] { "CGameInfo_Adventure", "CUIAdventure" } },
			{ "PartyList", new[] { "CGameInfo_PartyList", "CUIPartyList" } },
			{ "Cooperation", new[] { "CGameInfo_Cooperation", "CUICooperation" } },
			{ "Matching", new[] { "CGameInfo_MatchingRoom", "CUIMatchingRoom" } },
			{ "MatchingScene", new[] { "CGameInfo_MatchingRoomCoop", "CUIMatchingRoom" } },
			{ "Matching_CreateParty", new[] { "CGameInfo_MatchingRoomCreateParty", "CUIMatchingRoom" } },
			{ "MatchingRoomDS", new[] { "CGameInfo_MatchingRoomDS", "CUIMatchingRoomDS" } },
			{ "mypage", new[] { "CGameInfo_Mypage", "CUI_MyPage" } },
			{ "Mission_d", new[] { "CUIMissions" } },
			{ "ReceivingBox", new[] { "CGameInfo_ReceivingBox", "CUIReceivingBox" } },
			{ "Purchase_history", new[] { "CGameInfo_PurchaseHistory", "CUIPurchaseHistory" } },
			{ "Option", new[] { "CGameInfo_Option", "OptionManager" } },
			{ "TreasureBox", new[] { "CGameInfo_TreasureBox", "TreasureBoxList" } },
			{ "UpgradeRoom", new[] { "CGameInfo_UpgradeRoom", "CUIUpgradeRoom" } },
			{ "WeaponUpgrade", new[] { "CGameInfo_WeaponUpgrade", "CUIWeaponUpgrade" } },
			{ "WeaponDecompose", new[] { "CGameInfo_WeaponDecompose", "CUIWeaponDecompose" } },
			{ "CharacterUpgrade", new[] { "CGameInfo_CharacterUpgrade", "CUICharacterUpgradeManager" } },
			{ "GameField_Stage01", new string[0] },
			{ "GameFieldDS", new string[0] },
			{ "Proto_GameSystem_OnlineAnnihilation", new[] { "CGameInfoOnline_Annihilation" } },
			{ "Proto_GameSystem_OnlineDemolition", new[] { "CGameInfoOnline_Demolition" } },
			{ "Proto_GameSystem_OnlineDefense", new[] { "CGameInfoOnline_Defense" } },
			{ "Proto_GameSystem_OnlineWave", new[] { "CGameInfoOnline_Wave" } },
			{ "Proto_GameSystem_BattleRoyal", new[] { "CGameInfoOnline_BattleRoyal" } },
			{ "Proto_GameSystem_OnlineAOW", new[] { "CGameInfoOnline" } },
			{ "Proto_GameSystem_OfflineTutorial", new[] { "CGameInfoOffline_Tutorial" } },
			{ "Proto_GameSystem_MapTest", new[] { "CGameInfo_MapTest" } },
			{ "Proto_GameSystem_OnlineInstant", new[] { "CGameInfoOnline_Instant" } },
			{ "DebugHome", new[] { "CGameInfo_DebugHome", "CUIDebugHome" } },
			{ "DebugBattleMenu", new[] { "CGameInfo_DebugBattleMenu", "CUIDebugBattleMenu" } },
			{ "Proto_GameField_MapEditor", new string[0] },
			{ "Proto_GameSystem_MapEditor", new[] { "CMapEditorInfo" } },
			{ "CharaAnimCheck", new[] { "CUICharaAnimCheck" } },
			{ "characterView", new[] { "CGameInfo_CharacterView", "CCharacterViewCamera" } },
			{ "SoundTest", new[] { "CGameInfo_SoundTest", "CUISoundTest" } },
			{ "EvcCustomTest", new[] { "CGameInfo_EvcCustomTest", "CUIEvcCustomTest" } },
		};

		// prefab path -> the game's components on its root
		public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

		// Extension point: a host file adds its screens' entries without editing this one. In `partial class
		// SceneTable` (or any host class) it declares a static method marked [SceneTable.Entries]; Register() runs
		// each such method once, before it fills the engine's table. The method calls
		//   Scene(name, roots, build)   a scene: each root string names the components on one root object ("A+B" puts
		//                               two on one), build (optional) adds what the code finds by name or needs set
		//   Prefab(path, components, build)   likewise a prefab that the code loads by path
		// Entries of the same name add their builds to what is there. Each build runs before the blank rule
		// (Blanks.Fill), which then fills every serialized reference left null, and before Awake.
		[AttributeUsage(AttributeTargets.Method)]
		public sealed class EntriesAttribute : Attribute { }

		static readonly Dictionary<string, Action<GameObject[]>> s_sceneBuilds = new Dictionary<string, Action<GameObject[]>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Action<GameObject>> s_prefabBuilds = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static bool s_extended;

		public static void Scene(string name, string[] roots, Action<GameObject[]> build = null)
		{
			if (roots != null) Scenes[name] = roots;
			if (build != null) s_sceneBuilds[name] = s_sceneBuilds.TryGetValue(name, out var b) ? b + build : build;
		}

		public static void Prefab(string path, string[] components, Action<GameObject> build = null)
		{
			if (components != null) Prefabs[path] = components;
			if (build != null) s_prefabBuilds[path] = s_prefabBuilds.TryGetValue(path, out var b) ? b + build : build;
		}

		internal static void Extend()
		{
			if (s_extended) return;
			s_extended = true;
			foreach (var t in typeof(SceneTable).Assembly.GetTypes())
				foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.IsDefined(typeof(EntriesAttribute), false)) m.Invoke(null, null);
		}

		static List<Type> Components(Assembly game, string names)
		{
			var types = new List<Type>();
			foreach (string name in names.Split('+', StringSplitOptions.RemoveEmptyEntries))
			{
				Type t = game.GetType(name);
				if (t == null || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return null;
				types.Add(t);
			}
			return types;
		}

		// builds a tree inactive, as a scene file is read before Awake: its components, the explicit build, the
		// blanks; then activates it
		static GameObject[] Build(List<List<Type>> roots, Action<GameObject[]> build)
		{
			var gos = new GameObject[roots.Count];
			for (int i = 0; i < roots.Count; i++)
			{
				gos[i] = new GameObject(roots[i].Count > 0 ? roots[i][0].Name : "Root");
				gos[i].SetActive(false);
				if (roots[i].Any(Blanks.IsUi)) gos[i].AddComponent<RectTransform>();
				roots[i].ForEach(t => gos[i].AddComponent(t));
			}
			build?.Invoke(gos);
			Blanks.Fill(gos);
			foreach (var go in gos) go.SetActive(true);
			return gos;
		}

		// fills the engine's scene table with the scenes whose classes build; returns the names left out
		public static List<string> Register()
		{
			Extend();
			var left = new List<string>();
			var game = typeof(CSerializeUtility).Assembly;
			foreach (var prefab in Prefabs)
			{
				var types = Components(game, string.Join("+", prefab.Value));
				if (types == null) { left.Add(prefab.Key); continue; }
				s_prefabBuilds.TryGetValue(prefab.Key, out var build);
				EngineHost.RegisterPrefab(prefab.Key, root =>
				{
					if (types.Any(Blanks.IsUi)) root.AddComponent<RectTransform>();
					types.ForEach(t => root.AddComponent(t));
					build?.Invoke(root);
					Blanks.Fill(root);
				});
			}
			foreach (var scene in Scenes)
			{
				var roots = scene.Value.Select(r => Components(game, r)).ToList();
				if (roots.Contains(null)) { left.Add(scene.Key); continue; }
				s_sceneBuilds.TryGetValue(scene.Key, out var build);
				EngineHost.RegisterScene(scene.Key, () => Build(roots, build));
			}
			return left;
		}
	}
}
