// The host's scene table: the game's objects on each scene's root and on each prefab the code loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class SceneTable
	{
		// scene name -> the game's components on its root objects (its AGameInfo and its screen class)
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
			{ "Shop_gold", new[] { "CGameInfo_ShopGold", "ShopGoldListPanel" } },
			{ "Gacha_Simple", new[] { "CGameInfo_Gacha", "CGacha_Root" } },
			{ "Clan", new[] { "CGameInfo_Clan", "CClan_Root" } },
			{ "StorySelect", new[] { "CGameInfo_StorySelect", "CUIStorySelect" } },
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
			{ "result", new[] { "CUIResult", "ResultSceneManager" } },
			{ "GameField_Stage01", new string[0] },
			{ "GameFieldDS", new string[0] },
			{ "Proto_GameSystem_OnlineAnnihilation", new[] { "CGameInfoOnline_Annihilation", "CUIInGameHud" } },
			{ "Proto_GameSystem_OnlineDemolition", new[] { "CGameInfoOnline_Demolition", "CUIInGameHud" } },
			{ "Proto_GameSystem_OnlineDefense", new[] { "CGameInfoOnline_Defense", "CUIInGameHud" } },
			{ "Proto_GameSystem_OnlineWave", new[] { "CGameInfoOnline_Wave", "CUIInGameHud" } },
			{ "Proto_GameSystem_BattleRoyal", new[] { "CGameInfoOnline_BattleRoyal", "CUIInGameHud" } },
			{ "Proto_GameSystem_OnlineAOW", new[] { "CGameInfoOnline", "CUIInGameHud" } },
			{ "Proto_GameSystem_OfflineTutorial", new[] { "CGameInfoOffline_Tutorial", "CUIInGameHud" } },
			{ "Proto_GameSystem_MapTest", new[] { "CGameInfo_MapTest", "CUIInGameHud" } },
			{ "Proto_GameSystem_OnlineInstant", new[] { "CGameInfoOnline_Instant", "CUIInGameHud" } },
			{ "DebugHome", new[] { "CGameInfo_DebugHome", "CUIDebugHome" } },
			{ "DebugBattleMenu", new[] { "CGameInfo_DebugBattleMenu", "CUIDebugBattleMenu" } },
			{ "Proto_GameField_MapEditor", new string[0] },
			{ "Proto_GameSystem_MapEditor", new[] { "CMapEditorInfo", "CMapEditorController", "CUIMapEditorHud" } },
			{ "CharaAnimCheck", new[] { "CUICharaAnimCheck" } },
			{ "characterView", new[] { "CGameInfo_CharacterView", "CCharacterViewCamera" } },
			{ "SoundTest", new[] { "CGameInfo_SoundTest", "CUISoundTest" } },
			{ "EvcCustomTest", new[] { "CGameInfo_EvcCustomTest", "CUIEvcCustomTest" } },
		};

		// prefab path -> the game's components on its root
		public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Prefabs/Base/StaticCanvas", new[] { "CUIStaticCanvas" } },
		};

		static List<Type> Components(Assembly game, string[] names)
		{
			var types = new List<Type>();
			foreach (string name in names)
			{
				Type t = game.GetType(name);
				if (t == null || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return null;
				types.Add(t);
			}
			return types;
		}

		// fills the engine's scene table with the scenes whose classes build; returns the names left out
		public static List<string> Register()
		{
			var left = new List<string>();
			var game = typeof(CSerializeUtility).Assembly;
			foreach (var prefab in Prefabs)
			{
				var types = Components(game, prefab.Value);
				if (types == null) { left.Add(prefab.Key); continue; }
				EngineHost.RegisterPrefab(prefab.Key, root => types.ForEach(t => root.AddComponent(t)));
			}
			foreach (var scene in Scenes)
			{
				var types = Components(game, scene.Value);
				if (types == null) { left.Add(scene.Key); continue; }
				EngineHost.RegisterScene(scene.Key, () =>
				{
					foreach (Type t in types)
					{
						new GameObject(t.Name).AddComponent(t);
					}
				});
			}
			return left;
		}
	}
}
