/*
 * Runs the dedicated-server matching room as a chain of coroutines. The chain launches or reuses
 * the server, waits for players to return from a match, and publishes the game rules through
 * GRI_MR. It then waits for humans, fills the free team slots with bots, fixes the base maps and
 * raises m_bGotoInGame, which ends MatchInProgressCoroutine. In several cases Shutdown stops every
 * coroutine, leaves the room, disconnects and quits the application. These are: no humans once the
 * wait ends, a story-mode team leader leaving, players staying at zero after a disconnect, or the
 * room timeout expiring.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CNetworkView))]
public class CGameInfo_MatchingRoomDS : AGameInfo_MatchingRoomBase
{
	[SerializeField] private CUIMatchingRoomDS m_UI;
	/// <summary>
	/// Starts at -1 so the first count taken, even 0, differs from it and is stored.
	/// </summary>
	private int m_prevPlayerCount = -1;
	/// <summary>
	/// Holds the once-per-second player count loop. It is stopped once enough humans are present,
	/// and again in ShutdownCooroutine.
	/// </summary>
	private Coroutine m_coCheckRoom = null;
	/// <summary>
	/// Keeps a single room timeout running. It is started either on return from a match or on the
	/// first accepted player authentication, whichever comes first.
	/// </summary>
	private Coroutine m_coRoomTimeout = null;
	/// <summary>
	/// Polled every frame by MatchInProgressCoroutine. It is set only at the end of
	/// WaitForBeginMatchCoroutine.
	/// </summary>
	private bool m_bGotoInGame = false;

	protected override List<string> SetupNextLoadScene()
	{
		var a_GameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(CSystemManager.Instance.GameConfig.m_GameSettings);
		if (a_GameRuleDef == null)
			return null;
		var a_LoadingSceneNameList = new List<string>();
		// The dedicated server always loads the fixed "GameFieldDS" scene, not the field chosen in
		// the settings, followed by the game mode scene.
		a_LoadingSceneNameList.Add("GameFieldDS");
		a_LoadingSceneNameList.Add(GameDef.GetGameModeSceneName(a_GameRuleDef.GameRuleData.GameMode, true));
		return a_LoadingSceneNameList;
	}

	private void ShowBuildInfo()
	{
		string a_strBuildInfo = string.Empty;
		a_strBuildInfo += "Donuts";
		a_strBuildInfo += "Release";
		a_strBuildInfo += " Ver." + GameDef.AppVer_String + "(build at: " + CBuildInfo.GetBuildDateTime() + " on " + Application.unityVersion + ")";

		m_UI.SetTitleText(" " + a_strBuildInfo);
		Debug.Log("Start MatchingRoomDS: " + a_strBuildInfo);
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		ShowBuildInfo();
		m_bGotoInGame = false;
		StartStateCoroutine(ConnectAndCreateRoomCoroutine());

		// The state chain started above runs on its own, and this loop only waits for its final
		// flag.
		while (m_bGotoInGame == false)
		{
			yield return null;
		}
	}

	protected IEnumerator ConnectAndCreateRoomCoroutine()
	{
		var a_NetMan = CNetworkManager.Instance;
		if (a_NetMan.OfflineMode)
		{
			a_NetMan.OfflineMode = false;
		}


		m_UI.SetIPAddrText(a_NetMan.GetLocalIPAddress());
		m_UI.SetPortText(a_NetMan.ListenPort.ToString());
		m_UI.SetPlayersText(null);

		bool bTransitionedFromInGame = false;
		// An existing room means the server survived a finished match and is being reused, so it
		// is not launched again.
		if (!a_NetMan.IsInRoom)
		{
			a_NetMan.NetMode = ENetMode.DedicatedServer;
			CNetworkSubsystem_UnityLegacy.Instance.LaunchServer(CNetworkManager.Instance.GetMaxPlayerNum(), CNetworkManager.Instance.ListenPort, false);
			m_UI.SetStateText("Server launched");
		}
		else
		{
			bTransitionedFromInGame = true;

			m_UI.SetStateText("Server ready");
		}

		// The room is closed and existing bots are removed before new rules are set up. Bots are
		// created again later from reservations and free slots.
		a_NetMan.IsRoomOpen = false;
		a_NetMan.DestroyBotURI(true);

		if (bTransitionedFromInGame)
		{
			if (m_coRoomTimeout == null)
			{
				m_coRoomTimeout = StartCoroutine(RoomTimeoutCooroutine(true));
			}

			while (true)
			{
				bool bWaitForOtherPlayerTransition = false;
				// The walk stops at the first online user who is neither before nor inside the
				// matching room, meaning that user is still leaving the match. The check repeats
				// every 0.25 s until no such user remains.
				a_NetMan.ForEachURD((urd) =>
				{
					if (urd.IsOnline && urd.UserState != EUserState.PreMatchingRoom && !urd.IsInMatchingRoom)
					{
						bWaitForOtherPlayerTransition = true;
						return false;
					}
					return true;
				}, true, true);

				if (!bWaitForOtherPlayerTransition)
					break;

				m_UI.SetStateText("Wait for players");
				yield return new WaitForSeconds(1f/4f);
			}

			// Team leaders are checked again only for battle games.
			if (AGameInfo.Current.IsValid() && AGameInfo.Current.IsBattleGame)
			{
				SetTeamLeader();
			}
		}

		var a_GameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		var a_GameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(a_GameSettings);
		// If either team's maximum is 0 or less, a fixed rule definition is copied into the custom
		// rule slot, renamed, and used from here on.
		if (a_GameRuleDef.GameRuleData.GetMaxPlayerCount(0) <= 0 || a_GameRuleDef.GameRuleData.GetMaxPlayerCount(1) <= 0)
		{
			Debug.LogWarning("Invalid GameRuleData contents. Use default setting.");

			var a_DummyGameRuleDef = CResourceManager.Instance.DB.GetGameRuleDef(100000001);
			a_GameSettings.customGameRuleDef.CopyFrom(a_DummyGameRuleDef);
			a_GameSettings.customGameRuleDef.name = "DummyGameRule";
			a_GameRuleDef = a_GameSettings.customGameRuleDef;
		}

		var a_StoryDef = CResourceManager.Instance.DB.GetDef<CStoryDef>(a_GameSettings.storyId);
		// With a story, the field and both base maps come from the story definition and the room
		// waits for entries. Without one, it uses the Building field with base map 0 for both
		// teams and waits to open automatically. Both cases start with 120 s remaining.
		if (a_StoryDef != null)
		{
			// シナリオモード
			a_GameSettings.gameFieldId = a_StoryDef.InGameSettings.GameFieldId;
			a_GameSettings.baseMapIdTeam0 = a_StoryDef.InGameSettings.PlayerMapID;
			a_GameSettings.baseMapIdTeam1 = a_StoryDef.InGameSettings.EnemyMapID;
			GRI_MR.SetTimeRemain(ENetTargets.Local, 120f);
			GRI_MR.SetMatchingRoomState(ENetTargets.Local, EMatchingRoomState.WaitEntryPlayer);
		}
		else
		{
			// 対戦モード
			a_GameSettings.gameFieldId = EGameFieldType.Building;
			a_GameSettings.baseMapIdTeam0 = 0;
			a_GameSettings.baseMapIdTeam1 = 0;
			GRI_MR.SetTimeRemain(ENetTargets.Local, 120f);
			GRI_MR.SetMatchingRoomState(ENetTargets.Local, EMatchingRoomState.BeforeAutoOpen);
		}

		// Values are set locally first and then sent once with a buffered broadcast, so clients
		// that connect later also receive them.
		GRI_MR.SetGameRuleValues(ENetTargets.Local, a_GameRuleDef);
		GRI_MR.SetBaseMapId(ENetTargets.Local, 0, a_GameSettings.baseMapIdTeam0);
		GRI_MR.SetBaseMapId(ENetTargets.Local, 1, a_GameSettings.baseMapIdTeam1);
		// Both teams start at the rule's maximum score.
		GRI_MR.SetScore(ENetTargets.Local, 0, a_GameRuleDef.GameRuleData.MaxScore);
		GRI_MR.SetScore(ENetTargets.Local, 1, a_GameRuleDef.GameRuleData.MaxScore);
		GRI_MR.SetGameFieldId(ENetTargets.Local, a_GameSettings.gameFieldId);
		GRI_MR.BroadcastAllValuesToClients(ENetTargets.OthersBuffered);

		EntryReservedBot(a_GameSettings);

		StartStateCoroutine(WaitForPlayersCoroutine());
	}

	protected void SetTeamLeader()
	{
		var a_NetMan = CNetworkManager.Instance;
		if (!a_NetMan.IsServer)
			return;

		var bFoundTeamLeader0 = false;
		var bFoundTeamLeader1 = false;

		// The search loop stops only once an online leader has been found for both teams.
		a_NetMan.ForEachURI((uri) =>
		{
			// Only online, valid players flagged as leader count. Returning false stops the walk
			// once the other team's leader has also been seen.
			if(uri.IsValid() && uri.URD.IsValid() && uri.URD.IsOnline && uri.URD.IsTeamLeader)
			{
				if(uri.URD.TeamId == 0)
				{
					bFoundTeamLeader0 = true;
					return !bFoundTeamLeader1;
				}
				else if (uri.URD.TeamId == 1)
				{
					bFoundTeamLeader1 = true;
					return !bFoundTeamLeader0;
				}
			}
			return true;
		}, true, false);

		// For a team with no leader, the first online member met in the walk is moved to player
		// index 0 of its own team, buffered to all.
		if (!bFoundTeamLeader0)
		{
			a_NetMan.ForEachURI((uri) =>
			{
				if(uri.IsValid() && uri.URD.IsValid() && uri.URD.IsOnline && uri.URD.TeamId == 0)
				{
					uri.SetTeamId(ENetTargets.AllBuffered, 0, 0);
					return false;
				}
				return true;
			}, true, false);
		}

		if (!bFoundTeamLeader1)
		{
			a_NetMan.ForEachURI((uri) =>
			{
				if(uri.IsValid() && uri.URD.IsValid() && uri.URD.IsOnline && uri.URD.TeamId == 1)
				{
					uri.SetTeamId(ENetTargets.AllBuffered, 1, 0);
					return false;
				}
				return true;
			}, true, false);
		}
	}

	/// <summary>
	/// Writes one line per online user, prefixed BOT or HMN, with team and slot index into the
	/// players panel. Returns how many online users were listed, bots included.
	/// </summary>
	private int UpdateUserInfoList()
	{
		var strUsers = string.Empty;
		int userCount = 0;

		CNetworkManager.Instance.ForEachURD((urd) =>
		{
			if (urd.IsOnline)
			{
				userCount++;

				if (urd.IsBot)
				{
					strUsers += "BOT:" + urd.UserId + " (Team:" + urd.TeamId + "/Idx:" + urd.TeamPlayerIndex + ")\n";
				}
				else
				{
					strUsers += "HMN:" + urd.UserId + " (Team:" + urd.TeamId + "/Idx:" + urd.TeamPlayerIndex + ")\n";
				}
			}
			return true;
		}, true, true);

		m_UI.SetPlayersText(strUsers);

		return userCount;
	}

	/// <summary>
	/// Every second, stores the number of humans and bots on team 0 and team 1 in
	/// m_prevPlayerCount. Users with no team are left out. It runs until the handle is stopped.
	/// </summary>
	IEnumerator CheckPlayerCountCoroutine()
	{
		var netMan = CNetworkManager.Instance;
		int humanAndBotCountTeam0 = 0;
		int humanAndBotCountTeam1 = 0;
		int humanAndBotCountTeamNone = 0;
		int playerCount = 0;

		while(true)
		{
			netMan.GetCurrentTeamPlayerCount(isCountingHuman: true, isCountingBot: true, outCountTeamNone: out humanAndBotCountTeamNone,
				outCountTeam0: out humanAndBotCountTeam0, outCountTeam1: out humanAndBotCountTeam1);
			playerCount = humanAndBotCountTeam0 + humanAndBotCountTeam1;

			if (m_prevPlayerCount != playerCount)
			{
				m_prevPlayerCount = playerCount;
			}

			yield return new WaitForSeconds(1f);
		}
	}

	IEnumerator WaitForPlayersCoroutine()
	{
		var netMan = CNetworkManager.Instance;
		m_coCheckRoom = StartCoroutine(CheckPlayerCountCoroutine());

		// On each tick the callback refreshes the countdown and the user list, and reports whether
		// at least one human is counted in any team or in no team.
		yield return TimeRemainCoroutine(() =>
		{
			m_UI.SetStateText("Wait for players [" + Mathf.CeilToInt(GRI_MR.GRD_MR.TimeRemain) + "]");

			int playerCountTeam0;
			int playerCountTeam1;
			int playerCountTotal;
			netMan.GetCurrentTeamPlayerCount(true, false, out playerCountTotal, out playerCountTeam0, out playerCountTeam1);

			UpdateUserInfoList();

			return 0 < (playerCountTeam0 + playerCountTeam1 + playerCountTotal);
		}, null);

		// These human and bot counts are taken once, right after the wait. They are used later to
		// size the bot fill, even though the loop below may wait further frames.
		int humanCountTeamNone;
		int humanCountTeam0;
		int humanCountTeam1;
		netMan.GetCurrentTeamPlayerCount( isCountingHuman: true , isCountingBot: false
				, outCountTeamNone: out humanCountTeamNone
				, outCountTeam0: out humanCountTeam0
				, outCountTeam1: out humanCountTeam1);

		int botCountTeamNone;
		int botCountTeam0;
		int botCountTeam1;
		netMan.GetCurrentTeamPlayerCount( isCountingHuman: false , isCountingBot: true
			, outCountTeamNone: out botCountTeamNone
			, outCountTeam0: out botCountTeam0
			, outCountTeam1: out botCountTeam1);

		var humanCount = humanCountTeamNone + humanCountTeam0 + humanCountTeam1;
		// With no humans at all, the server shuts down instead of starting a match.
		if (humanCount == 0)
		{
			Shutdown();
			yield break;
		}

		StopCoroutine(m_coCheckRoom);

		// Waits until m_iUserBotCheckedCount covers the bots sitting in groups that contain a
		// human. Example: team 0 has 2 humans and 1 bot, and team 1 has 0 humans and 2 bots. Then
		// botPlayerCount is 1, and the loop waits until the count reaches 1.
		while (true)
		{
			int botPlayerCountTeamNone;
			int botPlayerCountTeam0;
			int botPlayerCountTeam1;
			netMan.GetCurrentTeamPlayerCount(isCountingHuman: false, isCountingBot: true, outCountTeamNone: out botPlayerCountTeamNone, outCountTeam0: out botPlayerCountTeam0, outCountTeam1: out botPlayerCountTeam1);

			int humanPlayerCountTeamNone;
			int humanPlayerCountTeam0;
			int humanPlayerCountTeam1;
			netMan.GetCurrentTeamPlayerCount(isCountingHuman: true, isCountingBot: false, outCountTeamNone: out humanPlayerCountTeamNone, outCountTeam0: out humanPlayerCountTeam0, outCountTeam1: out humanPlayerCountTeam1);

			int botPlayerCount = 0;

			if (humanPlayerCountTeamNone > 0)
			{
				botPlayerCount += botPlayerCountTeamNone;
			}

			if (humanPlayerCountTeam0 > 0)
			{
				botPlayerCount += botPlayerCountTeam0;
			}

			if (humanPlayerCountTeam1 > 0)
			{
				botPlayerCount += botPlayerCountTeam1;
			}

			if (m_iUserBotCheckedCount >= botPlayerCount)
				break;

			yield return null;
		}

		var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		var gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);
		var maxPlayerCountTeam0 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(0);
		var maxPlayerCountTeam1 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(1);

		// Free slots are the rule maximum minus current humans and bots, with a floor of 0.
		// Example: a maximum of 4, team 0 with 3 members and team 1 with 1 gives 1 and 3, so 4
		// bots are created.
		var remainCountTeam0 = Mathf.Max(0, maxPlayerCountTeam0 - (humanCountTeam0 + botCountTeam0));
		var remainCountTeam1 = Mathf.Max(0, maxPlayerCountTeam1 - (humanCountTeam1 + botCountTeam1));
		var botCreateCount = remainCountTeam0 + remainCountTeam1;

		for (int i = 0; i < botCreateCount; i++)
		{
			int botTeamId;
			// Each bot goes to the team with more free slots, and ties go to team 0. With 1 and 3
			// free, the order is team 1, team 1, team 0, team 1.
			if (remainCountTeam1 <= remainCountTeam0)
			{
				botTeamId = 0;
				remainCountTeam0--;
			}
			else
			{
				botTeamId = 1;
				remainCountTeam1--;
			}

			var botDef = CResourceManager.Instance.DB.GetBotDefRandom(gameRuleDef, botTeamId);
			SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef, 0);
			var botUri = netMan.FindCachedURI(botUserId, true);
			// If no URI is found for the new bot id, that bot gets no team or state.
			if (botUri != null)
			{
				int iPlayerIdx = AGameInfo_MatchingRoomBase.FindEmptyTeamPlayerIndex(botTeamId);
				botUri.SetTeamId(ENetTargets.AllBuffered, botTeamId, iPlayerIdx);
				botUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
			}

			// One bot is created per frame.
			yield return null;
		}

		// マッチ開始待ち
		StartStateCoroutine(WaitForBeginMatchCoroutine());
	}

	IEnumerator WaitForBeginMatchCoroutine()
	{
		var a_gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		// With no settings the coroutine ends without raising m_bGotoInGame, so
		// MatchInProgressCoroutine keeps waiting.
		if (a_gameSettings.CheckNull())
		{
			yield break;
		}

		var storyDef = CResourceManager.Instance.DB.GetDef<CStoryDef>(a_gameSettings.storyId);
		if (storyDef == null)
		{
			// マッチングした人同士で戦うマップIDを決定する
			SetMapOwner();
			SetTeamBaseMapIDToGameSettings();
		}

		// Base map ids are resent buffered to all, because versus mode may have just chosen them.
		GRI_MR.SetBaseMapId(ENetTargets.AllBuffered, 0, a_gameSettings.baseMapIdTeam0);
		GRI_MR.SetBaseMapId(ENetTargets.AllBuffered, 1, a_gameSettings.baseMapIdTeam1);

		m_bGotoInGame = true;
		yield break;
	}

	protected override void Awake()
	{
		base.Awake();

		// Turns on DS and Network logging for this server run.
		CDebugManager.Instance.ExecDebugCommand("LogON DS");
		CDebugManager.Instance.ExecDebugCommand("LogON Network");
	}

	protected override void RegisterNetworkCallback()
	{
		CNetworkManager.EventPlayerConnected.AddListener(OnTALLERIAPlayerConnected);
		CNetworkManager.EventPlayerDisconnected.AddListener(OnTALLERIAPlayerDisconnected);
	}

	protected override void UnregisterNetworkCallback()
	{
		// NOTE: CNetworkManager.Instance.CheckInit を呼ぶと破棄済みのオブジェクトを使おうとして null 参照エラー起こす
		if (CNetworkManager.IsAppQuitted)
			return;

		CNetworkManager.EventPlayerConnected.RemoveListener(OnTALLERIAPlayerConnected);
		CNetworkManager.EventPlayerDisconnected.RemoveListener(OnTALLERIAPlayerDisconnected);
	}

	protected override void PlayerAuthAccepted(object i_Player, string i_UserID)
	{
		base.PlayerAuthAccepted(i_Player, i_UserID);

		// Only the first accepted player starts the timeout, and the timer is not reset by later
		// players.
		if (m_coRoomTimeout == null)
		{
			m_coRoomTimeout = StartCoroutine(RoomTimeoutCooroutine(false));
		}
	}

	void OnTALLERIAPlayerDisconnected(object i_Player)
	{
		// A story-mode team leader leaving ends the server at once.
		if (CGameInfoOnline.IsTeamLeaderQuitInStoryMode(i_Player))
		{
			// ストーリーモードでチームリーダーが抜けた場合は、ゲーム終了する
			Shutdown();
			return;
		}
		else if (CGameInfoOnline.IsTeamLeaderQuitInBattleMode(i_Player))
		{
			var playerID = CNetworkSubsystem_UnityLegacy.Instance.GetPlayerID((NetworkPlayer)i_Player);
			// An id of -1 means the leaving player could not be resolved, so no bots are removed.
			if (playerID != -1)
			{
				var userRemoteId = CNetworkManager.CreateUserId(playerID);
				var deleteBots = new List<CUserReplicationInfo>();
				// Bots whose owner user id matches the leaver are gathered during the walk and
				// destroyed only after it finishes.
				CNetworkManager.Instance.ForEachURI((bot_uri) =>
				{
					if (bot_uri.CheckNull())
						return true;

					var urd = bot_uri.URD;
					if (urd.CheckNull())
						return true;

					if (urd.BotUserDataUserId == userRemoteId)
					{
						deleteBots.Add(bot_uri);
					}

					return true;
				}, false, true);


				foreach (var botUri in deleteBots)
				{
					CMonoBehaviour.DestroyResource(botUri.gameObject);
				}
			}
		}

		// Every other disconnect path ends with this quit check.
		StartCoroutine(CheckQuitCoroutine());
	}

	/// <summary>
	/// Shuts down only if the player count is zero both after one frame and again one second later.
	/// </summary>
	IEnumerator CheckQuitCoroutine()
	{
		yield return null;

		if (0 < CNetworkManager.Instance.CurrentPlayerNum)
			yield break;

		yield return new WaitForSeconds(1f);

		if (0 < CNetworkManager.Instance.CurrentPlayerNum)
			yield break;

		Shutdown();
	}

	void Shutdown()
	{
		// Stops every coroutine on this component, including the state chain and the timeout,
		// before the shutdown sequence starts.
		StopAllCoroutines();
		StartCoroutine(ShutdownCooroutine());
	}

	IEnumerator ShutdownCooroutine()
	{
		if (m_coCheckRoom != null)
		{
			StopCoroutine(m_coCheckRoom);
			m_coCheckRoom = null;
		}

		// Marks the room as exited and disconnects, then waits 1 s before quitting the
		// application.
		CNetworkManager.SetRoomState(ERoomStatus.EXIT, null, null);
		CNetworkManager.Instance.Disconnect(EServerSelect.Both, false);

		yield return new WaitForSeconds(1f);

		Application.Quit();
	}

	IEnumerator RoomTimeoutCooroutine(bool i_bTransitionedFromInGame)
	{
		var maxRunningTime = 20f; // サーバーが終了するまでの時間
		var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		if (gameSettings.CheckNull())
		{
			yield break;
		}
		// The wait is 20 s plus 123 s with a story, or plus 253 s without one. Returning from a
		// match adds 50 s or 100 s more, so the totals are 143 or 193 s for a story and 273 or 373
		// s without one. Shutdown follows unless the coroutine was stopped first.
		var storyDef = CResourceManager.Instance.DB.GetDef<CStoryDef>(gameSettings.storyId);
		if (storyDef != null)
		{
			maxRunningTime += 123f;
			if (i_bTransitionedFromInGame)
			{
				maxRunningTime += 50f; // Estimated Story Gameend Time
			}
		}
		else
		{
			maxRunningTime += 253f;
			if (i_bTransitionedFromInGame)
			{
				maxRunningTime += 100f; // Estimated Battle Gameend Time
			}
		}

		yield return new WaitForSeconds(maxRunningTime);

		Shutdown();
	}
}
