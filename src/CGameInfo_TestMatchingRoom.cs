/*
 * Drives a debug matching room with on-screen UI for a 4v4 room. The flow runs
 * MatchInProgressCoroutine, then ConnectToRoomCoroutine, WaitForOtherPlayersCoroutine and
 * WaitForBeginMatchCoroutine, and finally GotoInGame. GotoInGame sets m_eNextScene, which ends the
 * wait loop. GotoPrevScene instead disconnects and selects the home scene. The host replicates the
 * rule and a 120 s countdown, adds reserved bots, and fills remaining slots when time runs out. It
 * then assigns the final team indexes and map owners. Every stage updates the UI held in m_UI,
 * which is found in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGameInfo_TestMatchingRoom : AGameInfo_MatchingRoomBase
{
	/// <summary>
	/// Set true in Start and cleared by GotoPrevScene.
	/// </summary>
	public static bool EnableTestMatchingRoom { get; set; }

	private enum ENextScene
	{
		None,
		InGame,
		Home,
	}
	private ENextScene m_eNextScene;
	private CUITestMatchingRoom m_UI;

	/// <summary>
	/// Ignored unless a match is in progress; setting InGame ends MatchInProgressCoroutine's wait
	/// loop.
	/// </summary>
	public void GotoInGame()
	{
		if(IsMatchInProgress == false) { return; }

		CAdxManager.Instance.StopBGM();

		m_eNextScene = ENextScene.InGame;
	}

	public void GotoPrevScene()
	{
		if(IsMatchInProgress == false) { return; }

		CNetworkManager.Instance.Disconnect(EServerSelect.GameServer, false);

		EnableTestMatchingRoom = false;

		m_eNextScene = ENextScene.Home;
	}

	override protected void AddEssentialComponents()
	{
		gameObject.AddComponent<CGRI_MatchingRoom>();
	}

	override protected List<string> SetupNextLoadScene()
	{
		switch(m_eNextScene)
		{
		case ENextScene.InGame:
			CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
			IGameRuleDef gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);
			string subSceneName = GameDef.GetGameModeSceneName(gameRuleDef.GameRuleData.GameMode);
			return new List<string>()
			{
				GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(CSystemManager.Instance.GameConfig.m_GameSettings.gameFieldId),
				subSceneName,
			};
		// The home scene depends on whether the debug menu is enabled.
		case ENextScene.Home:
			// テストホームへ
			if(CSystemManager.EnableDebugMenu)
			{
				return new List<string>() {
					"DebugHome",
				};
			}
			else
			{
				return new List<string>() {
					"home",
				};
			}
		default: break;
		}
		return null;
	}

	override protected IEnumerator MatchInProgressCoroutine()
	{
		m_eNextScene = ENextScene.None;

		StartStateCoroutine(ConnectToRoomCoroutine());

		while(m_eNextScene == ENextScene.None) { yield return null; }
		// Leaving for home disconnects again from the game server.
		if(m_eNextScene == ENextScene.Home) {
			CNetworkManager.Instance.Disconnect(EServerSelect.GameServer, false);
		}
	}

	private IEnumerator ConnectToRoomCoroutine()
	{
		// 実際の値はサーバが持つ

		CNetworkManager netMan = CNetworkManager.Instance;

		netMan.RoomType = CNetworkManager.ERoomType.vs4x4;

		m_UI.SetTitle("Connecting...");
		m_UI.SetTime(-1);
		// All user slots stay hidden until the rule, and with it the player count, is known.
		for(int i = 0; i < m_UI.GetUserInfoCount(false); i++){ m_UI.SetUserInfoVisible(i, false); }

		if(netMan.OfflineMode) {
			// オフラインモードを抜ける
			netMan.OfflineMode = false;
		}
		if(netMan.IsConnected(EServerSelect.MasterServer) == false) {
			// マスターサーバへ接続
			netMan.ConnectToMasterServer();
			while(netMan.IsConnected(EServerSelect.MasterServer) == false) {
				yield return new WaitForSeconds(0.5f);
			}
		}

		// Already being in a room means the player has returned from a finished match rather than
		// joined a fresh one.
		bool bTransitionedFromInGame = false;
		if(netMan.IsInRoom == false)
		{
			netMan.RoomName = "TestMatchingRoom";

			netMan.JoinRoomRandom(CSaveDataManager.Instance.RoomName);

			while(netMan.IsInRoom == false) {
				yield return new WaitForSeconds(0.5f);
			}
		}
		else
		{
			// InGameからの帰還
			bTransitionedFromInGame = true;
		}

		// 自分のURIを作っていなかったら作る
		CUserReplicationInfo myUri = netMan.GetMyUserReplicationInfo();

		myUri.SetUserState(ENetTargets.All, EUserState.PreMatchingRoom);

		if(netMan.IsServer)
		{
			// BotのURIを全て削除する
			netMan.DestroyBotURI();

			if(bTransitionedFromInGame)
			{
				// The host waits while any online user is neither in PreMatchingRoom nor in the
				// matching room; returning false stops ForEachURD early once one such user is
				// found.
				while(true)
				{
					// 他にInGameにいるプレイヤーがいるのでやや待機
					bool bWaitForOtherPlayerTransition = false;
					netMan.ForEachURD(urd =>
					{
						if(urd.IsOnline && urd.UserState != EUserState.PreMatchingRoom && urd.IsInMatchingRoom == false)
						{
							bWaitForOtherPlayerTransition = true;
							return false;
						}
						return true;
					});
					if(bWaitForOtherPlayerTransition == false) { break; }

					m_UI.SetTitle("Waiting For Players...");

					yield return new WaitForSeconds(0.25f);
				}
			}

			CGameConfig.CServerSettings serverSettings = CSystemManager.Instance.GameConfig.m_ServerSettings;
			serverSettings.bDedicatedServer = false;

			CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;

			var gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);

			GRI_MR.SetGameRuleValues(ENetTargets.Local, gameRuleDef);
			GRI_MR.SetTimeRemain(ENetTargets.Local, 120f);
			GRI_MR.SetScore(ENetTargets.Local, 0, gameRuleDef.GameRuleData.MaxScore);
			GRI_MR.SetScore(ENetTargets.Local, 1, gameRuleDef.GameRuleData.MaxScore);

			GRI_MR.BroadcastAllValuesToClients(ENetTargets.OthersBuffered);

			for(int i = 0; i < 2; i++)
			{
				// Reserved bots are capped at the team maximum; for example, a reserve of 6 with a
				// maximum of 4 creates 4 bots.
				int reserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(i), gameRuleDef.GameRuleData.GetMaxPlayerCount(i));

				for(int j = 0; j < reserveCount; j++)
				{
					var botDef = CResourceManager.Instance.DB.GetBotDefRandom(gameRuleDef, i);
					SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef);
					CUserReplicationInfo botUri = netMan.FindCachedURI(botUserId, true);
					if(botUri != null)
					{
						botUri.SetTeamId(ENetTargets.AllBuffered, i, FindEmptyTeamPlayerIndex(i));
						botUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
					}
				}
			}
		}
		else
		{
			NetworkView.RequestServerResponse("ServerResp_GetMatchingInfo");
			while(true)
			{
				// Unlike the host, the client waits on human capacity; a sum of 0 is treated as
				// meaning the rule has not arrived yet.
				int maxTotalPlayerCount = GRI_MR.GRD.GameRuleData.GetMaxHumanPlayerCount(0) + GRI_MR.GRD.GameRuleData.GetMaxHumanPlayerCount(1);
				if(0 < maxTotalPlayerCount) { break; }
				m_UI.SetTitle("Waiting For Server...");
				yield return new WaitForSeconds(0.25f);
			}
		}
		myUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);

		StartStateCoroutine(WaitForOtherPlayersCoroutine());
	}

	/// <summary>
	/// Fills UI slots in iteration order with online users who are in the matching room, and shows
	/// every remaining slot as Bot or WaitingForPlayer. Offline users do not take up a slot.
	/// </summary>
	private void UpdateUserInfoList(bool i_bEmptyIsBot)
	{
		CNetworkManager netMan = CNetworkManager.Instance;

		int urdCount = 0;
		netMan.ForEachURD(urd =>
		{
			if(urd.IsOnline)
			{
				if(urd.IsInMatchingRoom == false) { return true; }

				m_UI.SetUserInfoDisplayMode(urdCount, CUITestMatchingUserInfo.EDisplayMode.UserInfo);
				m_UI.SetURD(urdCount, urd);
				urdCount++;
			}
			return true;
		});

		for(int i = urdCount; i < m_UI.GetUserInfoCount(false); i++)
		{
			if(i_bEmptyIsBot)
			{
				m_UI.SetUserInfoDisplayMode(i, CUITestMatchingUserInfo.EDisplayMode.Bot);
			}
			else
			{
				m_UI.SetUserInfoDisplayMode(i, CUITestMatchingUserInfo.EDisplayMode.WaitingForPlayer);
			}
			m_UI.SetURD(i, null);
		}
	}

	private IEnumerator WaitForOtherPlayersCoroutine()
	{
		CNetworkManager netMan = CNetworkManager.Instance;

		// ユーザーの待機状態
		bool bIsServer = false;
		string roomName = netMan.RoomName;
		// An empty room name is shown as a random match.
		if(0 < roomName.Length)
		{
			m_UI.SetTitle("RoomName:" + roomName);
		}
		else
		{
			m_UI.SetTitle("Random Match");
		}

		int maxPlayerCountTeam0 = GRI_MR.GRD.GameRuleData.GetMaxPlayerCount(0);
		int maxPlayerCountTeam1 = GRI_MR.GRD.GameRuleData.GetMaxPlayerCount(1);
		int maxPlayerCount = maxPlayerCountTeam0 + maxPlayerCountTeam1;
		// Shows only as many slots as the rule allows in total.
		for(int i = 0; i < m_UI.GetUserInfoCount(false); i++){ m_UI.SetUserInfoVisible(i, i < maxPlayerCount); }

		m_UI.IsVisibleBackButton = true;

		if(netMan.IsServer)
		{
			// Reopens the room, which WaitForBeginMatchCoroutine closes before each match.
			if(netMan.IsRoomOpen == false)
			{
				netMan.IsRoomOpen = true;
			}
		}

		while(GRI_MR.GRD_MR.IsReadyToStart == false)
		{
			// bIsServer holds the previous frame's host status, so the start button changes only
			// when hosting is gained or lost.
			if(bIsServer == false && netMan.IsServer) {
				m_UI.IsVisibleStartButton = true;
			}
			else if(bIsServer && netMan.IsServer == false) {
				m_UI.IsVisibleStartButton = false;
			}
			bIsServer = netMan.IsServer;

			int prevIndex = (int)GRI_MR.GRD_MR.TimeRemain;
			float time = GRI_MR.GRD_MR.TimeRemain - Time.deltaTime;
			int currIndex = (int)time;
			if(netMan.IsServer)
			{
				// The time is sent to everyone only when its whole-second part changes. For
				// example, 10.02 minus 0.03 gives 9.99, and indexes 10 and 9 differ. Because the
				// int cast truncates toward zero, 0.5 to -0.1 stays at 0 and is sent locally only.
				GRI_MR.SetTimeRemain(prevIndex == currIndex ? ENetTargets.Local : ENetTargets.All, time);

				// Once time reaches 0, the host marks the room ReadyToStart for everyone, which
				// ends the loop at the next check.
				if(GRI_MR.GRD.TimeRemain <= 0)
				{
					GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.ReadyToStart);
				}
			}
			else
			{
				GRI_MR.SetTimeRemain(ENetTargets.Local, time);
			}

			m_UI.SetTime(time);
			UpdateUserInfoList(false);

			yield return null;
		}

		m_UI.IsVisibleStartButton = false;
		m_UI.IsVisibleBackButton = false;

		if(netMan.IsServer)
		{
			// 現在接続しているプレイヤー数の取得
			int playerCountTeamNone;
			int playerCountTeam0;
			int playerCountTeam1;
			netMan.GetCurrentTeamPlayerCount(true, true, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

			// CPUプレイヤー候補を取得
			CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
			IGameRuleDef gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);

			// CPUプレイヤー生成
			int remainCountTeam0 = Mathf.Max(0, maxPlayerCountTeam0 - playerCountTeam0);
			int remainCountTeam1 = Mathf.Max(0, maxPlayerCountTeam1 - playerCountTeam1);
			// Team-less players are subtracted because WaitForBeginMatchCoroutine gives them
			// slots. For example, maxima of 4 and 4 with team counts 2 and 1 and one team-less
			// player give 2 + 3 - 1 = 4 bots. A negative result creates none.
			int botCreateCount = remainCountTeam0 + remainCountTeam1 - playerCountTeamNone;
			for(int i = 0; i < botCreateCount; i++)
			{
				// TeamNoneがいる場合は0人に偏らないように。
				int botTeamId;
				if(remainCountTeam1 <= remainCountTeam0)
				{
					botTeamId = 0;
					remainCountTeam0--;
				}
				else
				{
					botTeamId = 1;
					remainCountTeam1--;
				}

				// CPUプレイヤー作成
				IBotDef botDef = CResourceManager.Instance.DB.GetBotDefRandom(gameRuleDef, botTeamId);
				SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef);
				CUserReplicationInfo botUri = netMan.FindCachedURI(botUserId, true);

				if(botUri != null)
				{
					botUri.SetTeamId(ENetTargets.All, botTeamId, FindEmptyTeamPlayerIndex(botTeamId));
					// The state is sent only if the bot is not already in MatchingRoom.
					if(botUri.URD.UserState != EUserState.MatchingRoom)
					{
						botUri.SetUserState(ENetTargets.All, EUserState.MatchingRoom);
					}
				}

				yield return null;
			}
		}
		else
		{
			// プレイヤーの数を確認する
			while(true)
			{
				int playerCountTeamNone;
				int playerCountTeam0;
				int playerCountTeam1;
				netMan.GetCurrentTeamPlayerCount(true, true, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

				int playerCount = playerCountTeamNone + playerCountTeam0 + playerCountTeam1;
				if(maxPlayerCount <= playerCount) { break; }

				yield return null;
			}
		}

		StartStateCoroutine(WaitForBeginMatchCoroutine());
	}

	//ビルドロードして準備が完了するまではロード完了の旗を立てて待ってるだけにする
	private IEnumerator WaitForBeginMatchCoroutine()
	{
		m_UI.IsVisibleStartButton = false;
		m_UI.IsVisibleBackButton = false;

		CNetworkManager netMan = CNetworkManager.Instance;
		if(netMan.IsServer)
		{
			// 入室拒否
			netMan.IsRoomOpen = false;

			// 現在接続しているプレイヤー数の取得
			int playerCountTeamNone, playerCountTeam0, playerCountTeam1;
			netMan.GetCurrentTeamPlayerCount(true, true, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

			int maxCountTeam0 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(0);
			int maxCountTeam1 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(1);
			int remainCountTeam0 = Mathf.Max(0, maxCountTeam0 - playerCountTeam0);
			int remainCountTeam1 = Mathf.Max(0, maxCountTeam1 - playerCountTeam1);

			// ２箇所で並び順が同じになるように独自の方法で番号を割り当てる
			int indexTeam0 = 0;
			int indexTeam1 = 0;
			// Indexes follow ForEachURI order. Team-less users join the team with more remaining
			// slots, ties going to team 0. The user at index 0 of each team becomes that team's
			// map owner.
			netMan.ForEachURI(uri =>
			{
				int teamId;
				if(0 <= uri.URD.TeamId)
				{
					teamId = uri.URD.TeamId;
				}
				else
				{
					// ここで振り分ける
					if(remainCountTeam1 <= remainCountTeam0)
					{
						teamId = 0;
						remainCountTeam0--;
					}
					else
					{
						teamId = 1;
						remainCountTeam1--;
					}
				}

				if(teamId == 0)
				{
					uri.SetTeamId(ENetTargets.AllBuffered, teamId, indexTeam0);
					uri.SetMapOwner(ENetTargets.AllBuffered, (indexTeam0 == 0));
					indexTeam0++;
				}
				else if(teamId == 1)
				{
					uri.SetTeamId(ENetTargets.AllBuffered, teamId, indexTeam1);
					uri.SetMapOwner(ENetTargets.AllBuffered, (indexTeam1 == 0));
					indexTeam1++;
				}
				else
				{
					// Any team id other than 0 or 1 is logged and gets no index or map ownership.
					Debug.LogError("Can't join to team. UserID=" + uri.URD.UserId);
				}

				return true;
			});
		}

		yield return null;

		// ゲーム開始処理を実行
		GotoInGame();
	}

	override protected void Awake()
	{
		base.Awake();

		// Found by scene search, so it is null when the scene has no CUITestMatchingRoom.
		m_UI = Object.FindObjectOfType<CUITestMatchingRoom>();
	}

	override protected void Start()
	{
		if(m_UI != null)
		{
			m_UI.SetTitle("Room:" + CNetworkManager.Instance.RoomName);
			m_UI.SetTime(-1);
			for(int i = 0; i < m_UI.GetUserInfoCount(false); i++){ m_UI.SetUserInfoVisible(i, false); }
			m_UI.IsVisibleStartButton = false;
			m_UI.IsVisibleBackButton = false;
		}

		base.Start();

		// Set after base.Start, marking the test room as active until GotoPrevScene clears it.
		EnableTestMatchingRoom = true;
	}

	override protected void OnDestroy()
	{
		base.OnDestroy();
	}
}
