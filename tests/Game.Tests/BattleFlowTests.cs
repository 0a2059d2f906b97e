using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// Battles as the program starts them: the debug battle menu's offline start, the field and mode scenes from the
	// host's table and the shipped data, pawns and bots spawned by the mode, the match ended by its rule, the result
	public class BattleFlowTests : EngineTest
	{
		// as in a new process: no pawn data cached from an earlier match, no debug menu start left pending by one
		public BattleFlowTests() { LeaveNetwork(); ReplicationDataCache.Instance.ClearReplicationData(); CGameInfoOnline.DEBUG_MENU_TEST = false; }

		public override void Dispose()
		{
			LeaveNetwork();
			base.Dispose();
		}

		// the debug battle menu: the mode, its score and time limit typed in, the character's preset weapons, then start
		internal static void StartFromDebugMenu(EGameMode i_eMode, int i_MaxScore, int i_TimeLimit, int i_RuleId = 0, string i_EnemyMap = null)
		{
			// the host's table and the managers that Startup holds
			Host.SceneTable.Register();
			Host.SceneTable.Managers();
			SceneManager.LoadScene("DebugBattleMenu");
			CGameInfo_DebugBattleMenu menu = null;
			RunUntil(() => (menu = UnityEngine.Object.FindObjectOfType<CGameInfo_DebugBattleMenu>()) != null && menu.IsMatchInProgress);
			var ui = UnityEngine.Object.FindObjectOfType<CUIDebugBattleMenu>();
			object game = Get<object>(ui, "m_GameSettings"), player = Get<object>(ui, "m_PlayerSettings");
			var mode = Get<Dropdown>(game, "dropdownGameMode");
			mode.value = mode.options.FindIndex(o => o.text == i_eMode.ToString());
			Get<InputField>(game, "fieldMaxScore").text = i_MaxScore.ToString();
			Get<InputField>(game, "fieldTimeLimit").text = i_TimeLimit.ToString();
			if (i_EnemyMap != null)
			{
				var map = Get<Dropdown>(game, "dropdownUseMapTeam1");
				map.value = map.options.FindIndex(o => o.text == i_EnemyMap);
			}
			if (i_RuleId != 0)
			{
				var rule = Get<Dropdown>(game, "dropdownGameRuleDefID");
				rule.value = rule.options.FindIndex(o => o.text.EndsWith("id = " + i_RuleId));
			}
			Click(Get<Button>(game, "buttonNext"));
			Click(Get<Button>(player, "buttonWeaponPreset"));
			Click(Get<Button>(player, "buttonNext"));
		}

		static T Mode<T>() where T : AGameInfoInGame
		{
			T g = null;
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<T>()) != null && g.IsMatchInProgress, 1200);
			return g;
		}

		static string[] Scenes() => Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();

		static CPlayerPawn[] Pawns(int i_TeamId) => UnityEngine.Object.FindObjectsOfType<CPlayerPawn>().Where(p => p.TeamId == i_TeamId && p.AliveState == EAliveState.Alive).ToArray();

		static void ResultShows(EBattleResult i_eResult)
		{
			RunUntil(() => SceneManager.GetActiveScene().name == "result", 1200);
			Assert.Equal(i_eResult, CBattleResult.Instance.localResult);
		}

		// the clock runs a second a frame to the match's end; then the result's confirm button is pressed until NAME shows
		static void TimeOutToResult(AGameInfoInGame i_Game, string i_Shows)
		{
			EngineHost.FrameStep = 1f;
			RunUntil(() => i_Game.IsMatchEnd, 1200);
			EngineHost.FrameStep = 1f / 60f;
			RunUntil(() => SceneManager.GetActiveScene().name == "result", 1200);
			ConfirmUntil(i_Shows);
		}

		// the result's confirm button is pressed until NAME shows
		static void ConfirmUntil(string i_Shows)
		{
			int frame = 0;
			RunUntil(() => { if (frame++ % 30 == 0) Host.Presses.Handle("press confirmButton"); return Host.Presses.Handle("").Contains(i_Shows); }, 1200);
		}

		// the result's flow: its confirm button steps past the ranking and the rewards, then the final state's back
		// button leaves for the battle's back scene
		static void GoesBack()
		{
			var flow = UnityEngine.Object.FindObjectOfType<ResultSceneFlowController>();
			var confirm = Get<TemplateButtonController>(flow, "confirmButton");
			var back = Get<System.Collections.Generic.List<GameObject>>(flow, "storyHostFinalState")[0];
			RunUntil(() => { if (confirm.gameObject.activeInHierarchy) Click(confirm); return back.activeInHierarchy; }, 1200);
			Click(back.GetComponent<Button>());
			RunUntil(() => SceneManager.GetActiveScene().name == CBattleResult.Instance.backScene, 1200);
		}

		[Fact]
		public void MapTest_AllOutWar_KillsTakeTheEnemyScoreToZero_AndTheResultIsAWinThatStepsBack()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.AllOutWar, 2, 180);
			var g = Mode<CGameInfo_MapTest>();
			Assert.Equal(new[] { "GameField_Stage01", "Proto_GameSystem_MapTest" }, Scenes().Where(n => n.StartsWith("Proto") || n.StartsWith("GameField")));
			Assert.NotEmpty(Pawns(0));
			// the player's pawn, killed, tells its die's end and stands again after the rule's wait
			var pawn = CPlayerController.instance.PlayerPawn;
			Kill(pawn);
			Assert.NotEqual(EAliveState.Alive, pawn.AliveState);
			RunUntil(() => pawn.AliveState == EAliveState.Alive && g.GRI.GRD.GetScore(0) == 1, 3000);
			var enemy = Pawns(1).First();
			Assert.True(enemy.PRI.PRD.IsBot);
			// a hit lowers the bot's health, then a killing blow scores
			var hit = new SDamageInfo { damage = 30f, eDamageAttrs = EDamageAttr.Bullet };
			enemy.TakeDamage(ref hit);
			Assert.Equal(enemy.MaxHealth - 30f, enemy.Health);
			Kill(enemy);
			Kill(Pawns(1).First());
			RunUntil(() => g.IsMatchEnd);
			Assert.Equal(0, g.GRI.GRD.GetScore(1));
			ResultShows(EBattleResult.Win);
			GoesBack();
		}
	
		// every slot of the rule's teams gets its pawn; a press on the HUD's weapon button is a touch on it that the
		// control device passes on as fire: the player aims; its change button starts the weapon change, and the skill
		// button's touch, released on it, the class action
		[Fact]
		public void Annihilation_TheHudsPressesAimAndUseTheSkill_AndKillingEveryEnemyWins()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.Annihilation, 1, 180);
			var g = Mode<CGameInfoOnline_Annihilation>();
			// the rule's teams of four: the player with three bots against four, each on the field's spawn point
			Assert.Equal(new[] { 4, 4 }, new[] { Pawns(0).Length, Pawns(1).Length });
			Assert.All(Pawns(1), p => Assert.True(p.PRI.PRD.IsBot));
			var pawn = CPlayerController.instance.PlayerPawn;
			Assert.StartsWith("pressed", Host.Presses.Handle("press WeaponButton"));
			RunUntil(() => pawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim, 10);
			Assert.StartsWith("pressed", Host.Presses.Handle("press WeaponButton/WeaponChangeButton"));
			RunUntil(() => pawn.CurrentActionId == CPlayerPawn.ActionId_ChangeWeapon, 10);
			Assert.StartsWith("pressed", Host.Presses.Handle("press SkillButton"));
			RunUntil(() => pawn.IsCloaking, 10);
			foreach (var enemy in Pawns(1)) Kill(enemy);
			RunUntil(() => g.IsMatchEnd);
			ResultShows(EBattleResult.Win);
			GoesBack();
		}
	
		// the debug battle menu played as the editor plays it, through typed lines: a drag on the HUD's move button moves the
		// player's pawn and one on its rotate button turns it and the view, whose camera follows it (the aim's looks at its target), the bots leave their spawn points for the base maps' covers
		// and find the player by sight,
		// the player turned to an enemy hurts it with the weapon button, the bots' shots kill (an enemy's death takes its
		// team's score down; a bot of the player's team, whom the rule lets respawn, stands again after its wait), the match ends at its time-out, and the result's presses step back
		[Fact]
		public void Annihilation_ADragMovesAndTurnsThePawn_BotsTakeCoverAndShootToKill_AndTheTimeOutsResultStepsBack()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true);
			Host.SceneTable.Register();
			Host.SceneTable.Start("DebugBattleMenu");
			Line("set dropdownGameMode Annihilation");
			Line("type fieldTimeLimit 600");
			foreach (string name in new[] { "CUIDebugBattleMenu/GameSettings/buttonNext", "buttonWeaponPreset", "CUIDebugBattleMenu/PlayerSettings/buttonNext" })
				Press(name);
			var g = Mode<CGameInfoOnline_Annihilation>();
			// one HUD: each control listed once
			Assert.DoesNotContain("#2", Host.Presses.Handle(""));
			var pawn = CPlayerController.instance.PlayerPawn;
			Vector3 start = pawn.transform.position;
			Quaternion facing = pawn.transform.rotation;
			Line("drag RotateButton -150 0");
			RunUntil(() => Quaternion.Angle(facing, pawn.transform.rotation) > 49.5f, 60);
			Line("drag MoveButton 0 150");
			RunUntil(() => Vector3.Distance(start, pawn.transform.position) > 0.5f, 60);
			// the main camera follows: behind the pawn at its move mode's distance (3), looking the way the pawn faces (310)
			Transform view = Camera.main.transform;
			Action behind = () =>
			{
				RunUntil(() => Vector3.Distance(view.position, pawn.CameraLookAtPosition - pawn.transform.forward * 3f) < 0.1f && Vector3.Angle(view.forward, pawn.transform.forward) < 3f, 120);
				Assert.True(Vector3.Angle(view.forward, Quaternion.Euler(0f, 310f, 0f) * Vector3.forward) < 3f, view.position + " " + view.forward);
			};
			behind();
			// an enemy finds the player, who has not fired, by sight (50 m: the rifle's range at its visibility coefficient, 100 %), not within its 10 m sensing circle
			RunUntil(() => pawn.IsDiscovery, 3000);
			Assert.True(pawn.IsDiscovery && Pawns(1).Min(e => e.GetDistancePawn(pawn)) > 10f);
			// a move ends the aim, and the camera follows again
			Press("WeaponButton");
			start = pawn.transform.position;
			Line("drag MoveButton 0 150");
			RunUntil(() => Vector3.Distance(start, pawn.transform.position) > 0.5f, 60);
			behind();
			RunUntil(() => Pawns(1).Any(b => b.currentStayingCoverPoint != null && Vector3.Distance(b.transform.position, b.LastSpawnPoint.transform.position) > 1f), 1200);
			// an enemy in the open within the rifle's range: with the world held still a drag turns the player to it (a
			// point turns it 1/3 of a degree) and the weapon button's shot hurts it
			CPlayerPawn enemy = null;
			RunUntil(() => (enemy = Pawns(1).FirstOrDefault(e => Physics.Raycast(pawn.AimCenterPosition, e.transform.position - pawn.AimCenterPosition, out RaycastHit hit, 45f, -1) && hit.collider.gameObject == e.gameObject)) != null, 12000);
			EngineHost.FrameStep = 1e-4f;
			Vector3 to = enemy.transform.position - pawn.transform.position;
			float turn = ((Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - pawn.transform.eulerAngles.y) % 360f + 540f) % 360f - 180f, health = enemy.Health;
			Line("drag RotateButton " + Mathf.RoundToInt(turn * 3f) + " 0");
			EngineHost.Run(30);
			Press("WeaponButton");
			RunUntil(() => enemy.Health < health, 30);
			EngineHost.FrameStep = 1f / 60f;
			// the aim's camera, from behind the pawn's chest, looks at the aim's target (where the shot hit)
			RunUntil(() => Vector3.Distance(view.position, pawn.AimCenterPosition - pawn.transform.forward * 3f) < 0.1f && Vector3.Angle(view.forward, enemy.AimCenterPosition - view.position) < 5f, 60);
			Assert.True(Vector3.Angle(view.forward, enemy.AimCenterPosition - view.position) < 5f, view.position + " " + view.forward);
			int score = g.GRI.GRD.GetScore(1);
			RunUntil(() => g.GRI.GRD.GetScore(1) < score && Pawns(0).Any(b => b.PRI.PRD.DeathCount > 0), 12000);
			TimeOutToResult(g, "BackButton");
			Press("BackButton");
			RunUntil(() => SceneManager.GetActiveScene().name == "home", 1200);
		}

		[Fact]
		public void Defense_SurvivingToTheTimeOutIsAVictory()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.Defense, 1, 2, 100000004);
			var g = Mode<CGameInfoOnline_Defense>();
			Assert.NotEmpty(Pawns(1));
			// the clock runs a second a frame to the time-out
			EngineHost.FrameStep = 1f;
			RunUntil(() => g.IsMatchEnd, 600);
			EngineHost.FrameStep = 1f / 60f;
			ResultShows(EBattleResult.Victory);
			GoesBack();
		}

		[Fact]
		public void Wave_ClearingEveryWaveIsAVictory()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.Wave, 1, 180, 100000006);
			var g = Mode<CGameInfoOnline_Wave>();
			RunUntil(() => { foreach (var enemy in Pawns(1)) Kill(enemy); return g.IsMatchEnd; }, 3000);
			Assert.True(g.waveHistory.Count > 1);
			ResultShows(EBattleResult.Victory);
			GoesBack();
		}
	
		[Fact]
		public void Demolition_DestroyingTheEnemyTargetIsAVictory()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.Demolition, 1, 180, 100000003, "BaseMapD");
			var g = Mode<CGameInfoOnline_Demolition>();
			var target = UnityEngine.Object.FindObjectsOfType<CMortarUnit>().Single(m => m.TeamId == 1);
			Assert.Equal(1, g.GRI.GRD.GetScore(1));
			Kill(target);
			RunUntil(() => g.IsMatchEnd);
			ResultShows(EBattleResult.Victory);
			GoesBack();
		}
	
		// a story picked over home from the top panel's main story, its chapter and its row: its detail's start plays its
		// scenario, a touch a line (the log keeps them), to its end and the story's matching room; there the chat button opens
		// the chat, whose typed line is sent and logged, and a boost slot the boost list, whose row buys the boost and sets it;
		// the leader alone sorties into the co-op mode, which ends at its time-out; then, back home, a character's story
		// that names no script goes to its own room without the first's script
		[Fact]
		public void Story_APickedStoryPlaysItsScenario_ToItsMatchingRoom_WithChatAndBoost_TheLeaderAloneSorties_ThenAStoryWithNoScriptPlaysNone()
		{
			PastTheTutorial(",\"Stamina\":50,\"GiftGold\":100,\"StoryHistories\":[{\"StoryId\":1},{\"StoryId\":101}]");
			using var server = new LocalGameServer(true);
			// story 1 cleared for the list and for the result, so story 2 opens after it
			var cleared = new Pb.PBStoryClearDataResp { StoryHistories = new System.Collections.Generic.List<Pb.PBStoryClearDataResp.StoryHistory> { new Pb.PBStoryClearDataResp.StoryHistory { StoryId = 1, ClearTime = 30 } } };
			server.ReplyTo(new Pb.PBStoryClearData().CmdNo, cleared).ReplyTo(new Pb.PBStoryClearData().CmdNo, cleared);
			TitleToHome();
			CResourceManager.Instance.SetAssetBundleIP(server.Url.TrimEnd('/'));
			foreach (string name in new[] { "Story", "mainStoryButton", "capterListRoot/List/Content/0/Button" })
				Press(name);
			// a row for each open story (1, and 2 after it), each opening its own detail
			foreach (var (row, id) in new[] { (0, 1), (1, 2), (0, 1) })
			{
				Press($"storyListWindow/List/Content/{row}/Button");
				RunUntil(() => UnityEngine.Object.FindObjectOfType<SelectStoryDetailPanel>()?.NowOpenStoryListData?.StoryId == id);
			}
			Press("BattleStartButton");
			CGameInfo_Adventure adventure = null;
			RunUntil(() => (adventure = UnityEngine.Object.FindObjectOfType<CGameInfo_Adventure>()) != null);
			RunUntil(() => !Get<CanvasGroup>(CUIManager.Instance.StaticCanvas, "m_NowLoadingCanvasGroup").gameObject.activeSelf);
			Press("TouchCollider");
			Press("Btn_Log");
			EngineHost.Step();
			Assert.Equal("Training starts now.", adventure.GetComponentsInChildren<Text>(true).First(t => t.name == "txt_Log" && t.transform.parent.name == "Log00").text);
			Press("Btn_Close");
			Press("TouchCollider");
			RunUntil(() => AGameInfo.Current is CGameInfo_MatchingRoomCoop, 1200);
			Assert.Equal(1, User.GetLastPlayStoryId(EStoryType.Main));
			CUserReplicationInfo uri = null;
			RunUntil(() => (uri = CNetworkManager.Instance.GetMyUserReplicationInfo()) != null, 1800);
			var room = UnityEngine.Object.FindObjectOfType<CUIMatchingRoom>();
			Press("ChatButton");
			Line("type InputField Hello all");
			Press("Send");
			RunUntil(() => room.ChatWindow.GetComponentsInChildren<CUIListItem_ChatLog>().Any(i => i.m_LogText.text == "Ann\nHello all"));
			Press("BoostSlot0");
			// none owned: the row's BuyButton opens the detail, whose Gold buy is sent; the items' reply then holds two
			server.ReplyTo(new Pb.PBPlayerItem().CmdNo, new Pb.PBPlayerItemResp { Items = new System.Collections.Generic.List<Pb.PBPlayerItemResp.Item> { new Pb.PBPlayerItemResp.Item { Id = 1, ItemType = 0, Num = 2 } } });
			var buy = room.BoostItemListPanel.GetComponentInChildren<ShopBuyController>();
			var (detail, confirm) = (Get<CUIShopProductDetailWin>(buy, "detailWin"), Get<CUICmnMessageWin>(buy, "m_UICmnMsgWin"));
			Press("BoostItemList/List/Content/0/BuyButton");
			RunUntil(() => detail.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("GoldButotn");
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("Buy/UICmnMsgWin/ButtonSetB/OkButton");
			RunUntil(() => server.Requests.Any(f => LocalGameServer.CommandOf(f) == new Pb.PBShoppingItem().CmdNo && Sent(f, new Pb.PBShoppingItem()).ShopId == 50001)
				&& confirm.ButtonSet == CUICmnMessageWin.EButtonSet.Ok && confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("Buy/UICmnMsgWin/ButtonSetA/OkButton");
			Press("BoostItemList/List/Content/0/Button");
			RunUntil(() => uri.URD.CarriedBoostItems[0] == 1);
			Assert.Equal(1, room.BoostSelectSlots[0].BoostItemID);
			Assert.True(PhotonNetwork.isMasterClient);
			// the sortie takes the story's 10 stamina (it names no bot of the player's team)
			Press("SortieButton");
			var g = Mode<CGameInfoOnline_Annihilation>();
			Assert.True(g.IsCoopGame);
			Assert.Equal(40u, User.Stamina);
			Assert.Equal(new[] { "GameField_Stage01", "Proto_GameSystem_OnlineAnnihilation" }, Scenes().Where(n => n.StartsWith("Proto") || n.StartsWith("GameField")));
			Assert.Single(Pawns(0));
			// the shipped rule names no waves, so no enemy comes: the clock runs a second a frame to the time-out
			EngineHost.FrameStep = 1f;
			RunUntil(() => g.IsMatchEnd, 600);
			EngineHost.FrameStep = 1f / 60f;
			ResultShows(EBattleResult.Lose);
			// the cleared story's result tells of the story it opens: a tap ends it
			ConfirmUntil("StoryUnlockPanel");
			Press("StoryUnlockPanel");
			int homes = Commands(server).Count(c => c == new Pb.PBPlayerInfoHome().CmdNo);
			GoesBack();
			// home again, once its start has synced, and a character's story, which names no script: it plays none of the first's, on to its own room
			RunUntil(() => Commands(server).Count(c => c == new Pb.PBPlayerInfoHome().CmdNo) > homes, 1800);
			foreach (string name in new[] { "Story", "charaStoryButton", "charaListRoot/List/Content/0/Button", "storyListWindow/List/Content/0/Button", "BattleStartButton" })
				Press(name);
			RunUntil(() => AGameInfo.Current is CGameInfo_MatchingRoomCoop, 1200);
			Assert.Equal(101, CSystemManager.Instance.GameConfig.m_GameSettings.storyId);
		}

		// a cleared story's detail shows its best time; the next story's, which has no clear history, then shows the
		// placeholder, not the time that the first left there
		[Fact]
		public void Story_AStoryWithNoClearHistory_OpenedAfterAClearedOne_ShowsNoBestTime_NotTheClearedStorysTime()
		{
			PastTheTutorial(",\"StoryHistories\":[{\"StoryId\":1,\"ClearTime\":30}]");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "Story", "mainStoryButton", "capterListRoot/List/Content/0/Button", "storyListWindow/List/Content/0/Button" })
				Press(name);
			SelectStoryDetailPanel detail = null;
			RunUntil(() => (detail = UnityEngine.Object.FindObjectOfType<SelectStoryDetailPanel>())?.NowOpenStoryListData?.StoryId == 1);
			Assert.Equal("30.00", Get<Text>(detail, "TimeText").text);
			Press("storyListWindow/List/Content/1/Button");
			RunUntil(() => detail.NowOpenStoryListData?.StoryId == 2);
			Assert.Equal("--.--", Get<Text>(detail, "TimeText").text);
		}

		[Fact]
		public void Instant_FromDebugHome_GoesOnlineIntoItsRoom_AndTheEnemyHeadquartersWornDownWins()
		{
			// the first story, listed by the stored player's clear data
			PastTheTutorial(",\"StoryHistories\":[{\"StoryId\":1}]");
			using var server = new LocalGameServer(true);
			Host.SceneTable.Register();
			Host.SceneTable.Start("DebugHome");
			User.SetCharacterData(new CUserCharacterData { characterId = 1 });
			User.PlayCharacterId = 1;
			RunUntil(() => Host.Presses.Handle("").Contains("Button_DebugBattle"), 1800);
			Assert.StartsWith("pressed", Host.Presses.Handle("press Button_DebugBattle"));
			var g = Mode<CGameInfoOnline_Instant>();
			Assert.Equal("BattleDebug", PhotonNetwork.room.name);
			Assert.False(PhotonNetwork.offlineMode);
			var player = Pawns(0).Single();
			// this one client is the room alone, with no enemy pawn: the player's hit on the enemy's headquarters, worn
			// down once a score point (a hundred times its health), takes the enemy score to zero
			var hq = UnityEngine.Object.FindObjectsOfType<CHeadquartersUnit>().Single(h => h.TeamId == 1);
			var hit = new SDamageInfo { damage = hq.MaxHealth * g.GRI.GRD.GameRuleData.MaxScore, eDamageAttrs = EDamageAttr.Bullet, instigatorPawn = player, instigator = player.PawnController.gameObject };
			hq.TakeDamage(ref hit);
			Assert.Equal(0, g.GRI.GRD.GetScore(1));
			RunUntil(() => g.IsMatchEnd);
			ResultShows(EBattleResult.Win);
			GoesBack();
		}

		[Fact]
		public void BattleRoyal_ReadsItsRuleAndMapsFromTheRoom_AndALoneHumanOutsideTheEditorIsANetworkErrorThatGoesHome()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.BattleRoyal, 1, 180, 100000007);
			CGameInfoOnline_BattleRoyal g = null;
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<CGameInfoOnline_BattleRoyal>()) != null && g.GRI.GRD.IsInitDataBattleRoyal, 1200);
			Assert.Equal(EGameMode.BattleRoyal, g.GRI.GRD.GameRuleData.GameMode);
			var settings = CSystemManager.Instance.GameConfig.m_GameSettings;
			Assert.Equal(new[] { settings.baseMapIdTeam0, settings.baseMapIdTeam1 }, new[] { g.GRI.GRD.GetBaseMapId(0), g.GRI.GRD.GetBaseMapId(1) });
			// the code lets a lone human play only in the editor
			PressOk(CUIManager.Instance.StaticCanvas.CmnMessageWinRef);
			RunUntil(() => SceneManager.GetActiveScene().name == "home", 1200);
		}

		// the debug battle menu played as the editor plays it (where a lone human may play battle royal), through typed
		// lines: the match ends at its time-out, and the online result's rematch asks the server for a room
		[Fact]
		public void BattleRoyal_FromTheDebugMenuInTheEditor_EndsAtItsTimeOut_AndTheResultsRematchAsksForARoom()
		{
			// a player past the tutorial (a tutorial's result offers no rematch)
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(new Pb.PBDedicatedServer().CmdNo, new Pb.PBDedicatedServerResp { status = Pb.PBDedicatedServerResp.Status.SUCCESS, RoomId = 42, RoomNumberTeam0 = "12345" });
			Host.SceneTable.Register();
			Host.SceneTable.Start("DebugBattleMenu");
			Line("set dropdownGameMode BattleRoyal");
			foreach (string name in new[] { "CUIDebugBattleMenu/GameSettings/buttonNext", "buttonWeaponPreset", "CUIDebugBattleMenu/PlayerSettings/buttonNext" })
				Press(name);
			TimeOutToResult(Mode<CGameInfoOnline_BattleRoyal>(), "ActionButton");
			// the story host's rematch vote stays hidden in the versus result
			Assert.DoesNotContain("ematch", Host.Presses.Handle(""));
			string room = null;
			SceneManager.sceneLoaded += (scene, mode) => room ??= scene.name + " in " + PhotonNetwork.room?.name;
			Press("ActionButton");
			uint launch = new Pb.PBDedicatedServer().CmdNo;
			RunUntil(() => server.Requests.Any(r => LocalGameServer.CommandOf(r) == launch), 600);
			// the room the server named is made and joined, then the matching scene opens
			RunUntil(() => room != null, 1200);
			Assert.Equal(("MatchingScene in 42", "12345"), (room, CNetworkManager.Instance.InviteCode));
		}

		[Fact]
		public void Tutorial_ANewPlayersPawnHoldsItsWeapon_TheHudsSkillButtonCloaks_ItsShotsKillTheTrainingBot_TheWinKeepsTheStep_AndLeadsHome()
		{
			using var server = new LocalGameServer(true);
			var faults = new System.Collections.Generic.List<string>();
			// the bots' own faults
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception && trace.Contains("CBotController")) faults.Add(msg + trace); };
			// a new player's typed way: Title's start, the name, the prologue's tap once its data (the preset characters) is in
			Screens();
			SceneManager.LoadScene("Startup");
			RunUntil(() => Host.Presses.Handle("").Contains("StartButton"), 1800);
			Press("StartButton");
			Line("type InputField Dave");
			Press("OkButton");
			Press("TapStart");
			var g = Mode<CGameInfoOffline_Tutorial>();
			var me = CPlayerController.instance.PlayerPawn;
			var bot = Pawns(1).Single();
			// the character's preset weapon (Tohka's presetWeaponIdSlot0, the rifle)
			Assert.Equal(16777472, me.CurrentWeapon.WeaponDef.Id);
			// the HUD's skill button, pressed, starts the player's class action
			Assert.StartsWith("pressed", Host.Presses.Handle("press SkillButton"));
			RunUntil(() => me.IsCloaking, 10);
			// the training bot leaves its first cover for the one by the player's spawn (its low cover between them): the player runs past that cover, turns to the bot (3 points a degree) and shoots
			RunUntil(() => bot.transform.position.z < 12f && bot.CurrentActionId != CPlayerPawn.ActionId_PathMoveTo, 9000);
			// the weapon button's aim holds the pawn until a move ends it
			Press("WeaponButton");
			EngineHost.Run(30);
			for (int i = 0; i < 10; i++) { Line("drag MoveButton 0 150"); EngineHost.Run(25); }
			Vector3 d = bot.transform.position - me.transform.position;
			Line("drag RotateButton " + (Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg * 3f).ToString("0") + " 0");
			EngineHost.Run(25);
			for (int i = 0; i < 10 && bot.AliveState == EAliveState.Alive; i++) { Press("WeaponButton"); EngineHost.Run(20); }
			RunUntil(() => g.IsMatchEnd);
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(0));
			RunUntil(() => SceneManager.GetActiveScene().name == "home", 1200);
			Assert.True(User.GetTutorialData().IsFinished(ETutorialStep.InGame));
			var sent = server.Requests.Where(r => LocalGameServer.CommandOf(r) == new Pb.PBUpdateTutorial().CmdNo);
			Assert.Contains((int)ETutorialStep.InGame, sent.Select(r => Pb.PBUpdateTutorial.Deserialize(Convert.FromHexString(r["send2"])).TutorialStatus));
			Assert.Empty(faults);
		}
	}
}
