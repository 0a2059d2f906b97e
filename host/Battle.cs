// The table's battle: the in-game HUD scene, the fields, a base map scene for each shipped base map, the pawns,
// weapons and field objects that the master data names (character models as blank placeholders), the ballistic
// lines, and the dedicated server's network view.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void BattleEntries()
		{
			// the HUD, and the head-shot effect and kill count that a local player's hit and kill show
			Scene("UIInGameHud", new[] { "CUIInGameHud", "CUIHeadShot", "CUIKillCount" }, roots => HudControls(roots[0].GetComponent<CUIInGameHud>()));
			// the dedicated server's game info speaks through the engine's legacy network view
			Scene("MatchingRoomDS", null, roots => roots[0].AddComponent<NetworkView>());
			// the online modes' game info sends its RPCs through the scene's network view
			foreach (string mode in new[] { "OnlineAnnihilation", "OnlineDemolition", "OnlineDefense", "OnlineWave", "BattleRoyal", "OnlineAOW", "OnlineInstant" })
				Scene("Proto_GameSystem_" + mode, null, roots => NetworkViews(roots[0]));
			// a field holds the world effect, its material as the field's art would set it, a spawn point for each
			// player of each team (the rules' teams hold four) and its main camera, which the mode's camera control joins
			foreach (string field in new[] { "GameField_Stage01", "GameFieldDS" })
				Scene(field, new[] { "WorldEffect" }, roots => { FieldEffect(roots[0]); SpawnPoints(roots[0]); Blanks.Add<Camera>(roots[0], "Main Camera").gameObject.tag = "MainCamera"; });
			// DebugHome's instant battle loads its mode scene alone: the scene holds its field's world effect, and
			// its game info names the base maps of both teams (the code's default one)
			Scene("Proto_GameSystem_OnlineInstant", new[] { "CGameInfoOnline_Instant", "WorldEffect" }, roots =>
			{
				var instant = roots[0].GetComponent<CGameInfoOnline_Instant>();
				instant.Team0MapId = instant.Team1MapId = 100020101;
				FieldEffect(roots[1]);
			});
			Scene("BaseMapEnvironment", new string[0]);
			foreach (var so in Resources.LoadAll<CSO_BaseMapDef>("ScriptableObjects/BaseMapDef"))
			{
				CBaseMapDef def = so.m_Def;
				Scene(CBaseMapDef.BaseMapPrefix + def.Id, new[] { "StaticMap.CStaticMapData" }, roots => BaseMap(roots[0], def));
			}
			Prefab("Prefabs/Effects/BallisticLines", new[] { "CBallisticLineModelsController" });
			// the camera's animation while the player's pawn runs (its clip is art: a blank)
			Prefab("Prefabs/Camera/DashCameraAnimation", new[] { "CCameraAnimation" });
			// pawns, weapons and field objects are instantiated over the network: each has its views; a pawn's body is its
			// collider on the Character layer, round its base point (where its blank model's aim points lie), which shots hit
			foreach (string chara in new[] { "Prefabs/Character/Tohka", "Prefabs/Character/Yuzuki" })
				Prefab(chara, new[] { "CPlayerPawn", "CAdxAudioController" }, root =>
				{
					Blanks.Set(root.GetComponent<CPlayerPawn>(), "m_Projector", Blanks.Add<Projector>(root, "Projector").gameObject);
					root.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
					root.layer = GameDef.LayerIndex_Character;
				});
			foreach (string model in new[] { "Prefabs/Clothes/TohkaTops", "Prefabs/Clothes/TohkaBottoms", "Prefabs/Clothes/YuzukiTops", "Prefabs/Clothes/YuzukiBottoms", "Prefabs/Clothes/TohkaCasualTops", "Prefabs/Clothes/YuzukiCasualTops" })
				Prefab(model, new string[0]);
			foreach (string gun in new[] { "Prefabs/Weapon/Rifle", "Prefabs/Weapon/Handgun", "Prefabs/Weapon/Grenade" })
				Prefab(gun, new[] { "CNetworkView+CInstantHitGun" }, root => root.AddComponent<PhotonView>());
			Prefab("Prefabs/FieldObject/Headquarters", new[] { "CHeadquartersUnit" });
			Prefab("Prefabs/FieldObject/Mortar", new[] { "CMortarUnit" });
			// a low cover of two cells: a cover point on each side of each cell, each linked to the one across it
			Prefab("Prefabs/FieldObject/LowCover", new[] { "CFieldObject", "CoverArea" }, root =>
			{
				var cover = root.GetComponent<CoverArea>();
				Blanks.Set(cover, "fieldObject", root.GetComponent<CFieldObject>());
				Blanks.Set(cover, "coverPointRelativePosition", new List<SIVectorXZ> { new SIVectorXZ(0, -1), new SIVectorXZ(1, -1), new SIVectorXZ(0, 1), new SIVectorXZ(1, 1) });
				Blanks.Set(cover, "coverPointLinkList", new List<CoverPointLink> { new CoverPointLink { indexList = new List<int> { 0, 2 } }, new CoverPointLink { indexList = new List<int> { 1, 3 } } });
			});
			Prefab("Prefabs/FieldObject/SpawnPoint", new[] { "CSpawnPointUnit" }, root => Blanks.Add<CSpawnPoint>(root, "SpawnPoint"));
			Prefab("Prefabs/UI/InGame/PlayerInfo", new[] { "CUIHudPlayerInfo" });
			Prefab("Prefabs/UI/InGame/FieldObjectInfo", new[] { "CUIHudFieldObjectInfo" });
			// what the HUD's parts find among their own components and children
			Blanks.Shape<CUIInGameHud>(hud => Blanks.SetIfNull(hud, "m_SubCanvas", SubCanvas(hud.gameObject)));
			Blanks.Shape<SpriteClock>(clock => Blanks.SetIfNull(clock, "numberSprites", new List<Sprite>(new Sprite[10])));
			Blanks.Shape<CUIHudTop>(top => HudTop(top));
			// the kill count's one combo tier, with its effect object
			Blanks.Shape<CUIKillCount>(count => Blanks.Set(count, "killCountList", new List<KillCount> { new KillCount { effect = Blanks.Child(count.gameObject, "Combo").gameObject } }));
			Blanks.Shape<CUIDebugBattleMenu>(ui => MenuDropdowns(ui));
			Blanks.Shape<CUIHudWeaponSelect>(select => { if (!select.GetComponent<DragSelect>()) select.gameObject.AddComponent<DragSelect>(); });
		}

		// the debug battle menu's slot dropdowns (arrays its initializer leaves empty), each with its caption
		static void MenuDropdowns(CUIDebugBattleMenu ui)
		{
			foreach (string group in new[] { "m_GameSettings", "m_PlayerSettings" })
			{
				object o = Blanks.Field(ui.GetType(), group).GetValue(ui);
				foreach (var f in o.GetType().GetFields())
				{
					if (f.GetValue(o) is Dropdown[] list)
						for (int i = 0; i < list.Length; i++) list[i] = list[i] ?? Caption(ui, group + "/" + f.Name + i);
				}
			}
		}

		static Dropdown Caption(CUIDebugBattleMenu ui, string path)
		{
			var dd = Blanks.Add<Dropdown>(ui.gameObject, path);
			dd.captionText = Blanks.Add<Text>(dd.gameObject, "Label");
			return dd;
		}

		static void FieldEffect(GameObject root) => Blanks.Set(root.GetComponent<WorldEffect>(), "material", new Material(Shader.Find("WorldEffect")));

		static void SpawnPoints(GameObject root)
		{
			for (int team = 0; team < 2; team++)
				for (int i = 0; i < 4; i++)
				{
					var point = Blanks.Child(root, "SpawnPoints/Team" + team + "/" + i, false).gameObject.AddComponent<CSpawnPoint>();
					point.m_TeamId = team;
					point.transform.position = new Vector3(i * 2f, 0f, team * 60f);
				}
		}

		static void NetworkViews(GameObject root)
		{
			root.AddComponent<PhotonView>();
			root.AddComponent<CNetworkView>();
		}

		// the top bar: its clock, an icon a team member, one class icon a class
		static void HudTop(CUIHudTop top)
		{
			Blanks.Fill(Blanks.Add<SpriteClock>(top.gameObject, "Clock").gameObject);
			// each score gauge under its own frame, which HideGauges hides
			foreach (string gauge in new[] { "OwnTeamScoreGauge", "EnemyTeamScoreGauge" })
				Blanks.Set(top, "m_" + gauge + "Image", Blanks.Add<Image>(top.gameObject, gauge + "/Image"));
			foreach (string team in new[] { "OwnerTeamIcon", "EnemyTeamIcon" })
			{
				var icons = new List<Image>();
				for (int i = 0; i < 4; i++) icons.Add(Blanks.Add<Image>(top.gameObject, team + "Root/" + i));
				Blanks.Set(top, team, icons);
			}
			var classes = new List<CUIHudTop.CharacterClassIcon>();
			foreach (EClass c in Enum.GetValues(typeof(EClass))) classes.Add(new CUIHudTop.CharacterClassIcon { CharacerClass = c });
			Blanks.Set(top, "classIconList", classes);
		}

		// the HUD scene's controls on its canvas, each at its own place and with a click target, so that a press on one is a
		// touch on it: the weapon button (fire) with its change and reload buttons, the weapon list's panels, the
		// reload, skill, move and rotate buttons
		static void HudControls(CUIInGameHud hud)
		{
			if (!hud.GetComponent<Canvas>()) hud.gameObject.AddComponent<Canvas>();
			T Control<T>(string path, float x, float y) where T : Component
			{
				Blanks.Add<Button>(hud.gameObject, path).transform.localPosition = new Vector3(x, y, 0f);
				return Blanks.Add<T>(hud.gameObject, path);
			}
			var weapon = Control<CUIHudWeaponButton>("Controls/WeaponButton", 500f, -250f);
			Blanks.Set(weapon, "m_WeaponButtonRT", weapon.transform);
			Blanks.Set(weapon, "m_WeaponChangeButtonRT", Control<RectTransform>("Controls/WeaponButton/WeaponChangeButton", 0f, 150f));
			Blanks.Set(weapon, "m_ReloadButtonRT", Control<RectTransform>("Controls/WeaponButton/ReloadButton", -150f, 0f));
			Blanks.Set(hud, "m_UIWeaponButton", weapon);
			var list = Blanks.Add<CUIHudWeaponList>(hud.gameObject, "Controls/WeaponList");
			string[] panels = { "m_WeaponPanel0", "m_WeaponPanel1", "m_WeaponPanel2", "m_WeaponPanel3", "m_WeaponPanel4", "m_SkillPanel" };
			for (int i = 0; i < panels.Length; i++)
			{
				var panel = Activator.CreateInstance(Blanks.Field(list.GetType(), panels[i]).FieldType, true);
				Blanks.Set(panel, "rootRT", Control<RectTransform>("Controls/WeaponList/" + panels[i].Substring(2), -500f + 120f * i, -300f));
				Blanks.Set(list, panels[i], panel);
			}
			Blanks.Set(hud, "m_UIWeaponList", list);
			var reload = Control<CUIHudReloadButton>("Controls/Reload", 300f, -300f);
			Blanks.Set(reload, "m_ButtonRootRT", reload.transform);
			Blanks.Set(hud, "m_UIReloadButton", reload);
			var skill = Control<CUIHudSkillButton>("Controls/SkillButton", 300f, -100f);
			Blanks.Set(skill, "m_ButtonRT", skill.transform);
			Blanks.Set(skill, "button", skill.GetComponent<Button>());
			Blanks.Set(hud, "m_UISkillButton", skill);
			var move = Control<CUIHudMoveButton>("Controls/MoveButton", -300f, -100f);
			Blanks.Set(move, "m_ButtonRT", move.transform);
			Blanks.Set(hud, "m_UIMoveButton", move);
			var rotate = Control<CUIHudRotateButton>("Controls/RotateButton", -300f, 100f);
			rotate.button = rotate.GetComponent<Button>();
			Blanks.Set(hud, "m_UIRotateButton", rotate);
		}

		// the HUD's sub canvas (a serialized class): its canvas and parts, and the info prefabs it copies per object
		static CInGameHudSubCanvas SubCanvas(GameObject hud)
		{
			var sub = new CInGameHudSubCanvas();
			Blanks.Set(sub, "m_Canvas", Blanks.Add<Canvas>(hud, "SubCanvas"));
			Blanks.Set(sub, "m_UISnipeMarks", Blanks.Add<CUIHudSnipeMarks>(hud, "SubCanvas/SnipeMarks"));
			Blanks.Set(sub, "m_UIHitEffects", Blanks.Add<CUIHudHitEffects>(hud, "SubCanvas/HitEffects"));
			Blanks.Set(sub, "m_UIReticle", Blanks.Add<CUIHudReticle>(hud, "SubCanvas/Reticle"));
			Blanks.Set(sub, "m_PlayerInfoPrefab", Resources.Load<GameObject>("Prefabs/UI/InGame/PlayerInfo"));
			Blanks.Set(sub, "m_FieldObjInfoPrefab", Resources.Load<GameObject>("Prefabs/UI/InGame/FieldObjectInfo"));
			Blanks.Fill(Blanks.Child(hud, "SubCanvas").gameObject);
			return sub;
		}

		// a base map's half of the field as its def describes it: its scene name, size, headquarters or extra spawn
		// points, and the field objects of its map data ("id:x,z" a line) as the map editor leaves them
		static void BaseMap(GameObject root, CBaseMapDef def)
		{
			var data = root.GetComponent<StaticMap.CStaticMapData>();
			Blanks.Set(data, "m_SceneName", CBaseMapDef.BaseMapPrefix + def.Id);
			var info = Blanks.Add<CUserMapInfo>(root, "MapInfo");
			info.mapSize = def.MapSize;
			info.HasHeadQuarter = def.HasHeadquarter;
			info.ExtraSpawnPoint = new List<SIVectorXZ>(def.ExtraSpawnPoint ?? new List<SIVectorXZ>());
			Blanks.Set(data, "m_MapInfo", info);
			var environment = ScriptableObject.CreateInstance<CSO_EnvironmentDef>();
			Blanks.Set(environment, "m_BackgroundScene", "BaseMapEnvironment");
			data.environment = environment;
			var objs = (System.Collections.IList)Blanks.Field(data.GetType(), "m_StaticFieldObjList").GetValue(data);
			Type staticObj = typeof(StaticMap.CStaticMapData).Assembly.GetType("StaticMap.CStaticFieldObject");
			foreach (string line in (def.MapData ?? "").Split('\n', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] idPos = line.Split(':'), xz = idPos[1].Split(',');
				object o = RuntimeHelpers.GetUninitializedObject(staticObj);
				var xzPos = new SIVectorXZ(int.Parse(xz[0]), int.Parse(xz[1]));
				Blanks.Set(o, "m_ObjectData", new CUserMapInfo.SFieldObjectInfo(int.Parse(idPos[0]), xzPos, 0, EFieldRotation.None, null));
				objs.Add(o);
			}
		}
	}
}
