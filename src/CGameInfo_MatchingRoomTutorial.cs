/*
 * Runs a tutorial matching room that creates a fixed-name 1v1 room, then moves into the field and
 * game-mode scenes. MatchInProgressCoroutine starts ConnectToRoomCoroutine, and that coroutine
 * chains into WaitForOtherPlayersCoroutine. The last of these sets m_eNextstate to InGame, which
 * ends the wait loop. SetupNextLoadScene then reads the game settings to choose the scenes. The
 * host builds and broadcasts the rule, map and timer values and fills empty team slots with bots.
 * Clients request the matching info and wait until the replicated rule reports a nonzero capacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CNetworkView))]
public class CGameInfo_MatchingRoomTutorial : AGameInfo_MatchingRoomBase
{
#region Private variables
	/// <summary>
	/// None keeps MatchInProgressCoroutine waiting; InGame ends that wait and makes
	/// SetupNextLoadScene return the in-game scenes.
	/// </summary>
	public enum eNextstate
	{
		None = -1,
		InGame, // 操作説明へ
	}

	protected eNextstate m_eNextstate = eNextstate.None;
	private static readonly string ROOMNAME = "Donuts";
#endregion

	public CGameInfo_MatchingRoomTutorial() : base() { }

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Returns the field scene first and the game-mode scene second, or null while no next state is
	/// set or when no rule def matches the current settings.
	/// </summary>
	protected override List<string> SetupNextLoadScene()
	{
		switch (m_eNextstate) {
		case eNextstate.InGame:
			IGameRuleDef gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(CSystemManager.Instance.GameConfig.m_GameSettings);
			if(gameRuleDef == null) return null;
			return new List<string>() {
				GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(CSystemManager.Instance.GameConfig.m_GameSettings.gameFieldId),
				GameDef.GetGameModeSceneName(gameRuleDef.GameRuleData.GameMode),
			};
		default: break;
		}
		return null;
	}

	protected virtual CGameConfig.CGameSettings GetGameSettings()
	{
		var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		return gameSettings;
	}
	/// <summary>
	/// Always creates the room under ROOMNAME rather than searching for one to join.
	/// </summary>
	protected virtual void ProcessJoinRoom()
	{
		CNetworkManager netMan = CNetworkManager.Instance;

		netMan.RoomName = ROOMNAME;
		netMan.RoomType = CNetworkManager.ERoomType.vs1x1;

		netMan.CreateRoom();
	}

	protected override void RegisterNetworkCallback()
	{
		CNetworkManager.EventPlayerConnected.AddListener(OnTALLERIAPlayerConnected);
		CNetworkManager.EventDisconnectedFromServer.AddListener(OnTALLERIADisconnectedFromServer);
	}

	protected override void UnregisterNetworkCallback()
	{
		// Once the network manager reports the app has quit, the listeners are left in place
		// instead of being removed.
		if(CNetworkManager.IsAppQuitted) return;
		CNetworkManager.EventPlayerConnected.RemoveListener(OnTALLERIAPlayerConnected);
		CNetworkManager.EventDisconnectedFromServer.RemoveListener(OnTALLERIADisconnectedFromServer);
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		// Reset first so a value left from an earlier run cannot end the wait loop at once.
		m_eNextstate = eNextstate.None;

		StartStateCoroutine(ConnectToRoomCoroutine());

		while(m_eNextstate == eNextstate.None) {
			yield return null;
		}
	}

	private IEnumerator ConnectToRoomCoroutine()
	{
		// 実際の値はサーバが持つ

		CNetworkManager netMan = CNetworkManager.Instance;

		if(netMan.OfflineMode) {
			// オフラインモードを抜ける
			netMan.OfflineMode = false;
		}
		if(netMan.IsConnected(EServerSelect.MasterServer) == false) {
			// マスターサーバへ接続
			netMan.ConnectToMasterServer();
			// Each connection step polls every 0.5 s with no timeout, so the coroutine waits
			// indefinitely until the condition holds.
			while(netMan.IsConnected(EServerSelect.MasterServer) == false) {
				yield return new WaitForSeconds(0.5f);
			}
		}
		if(netMan.IsInRoom == false) {
			ProcessJoinRoom();
			while(netMan.IsInRoom == false) {
				yield return new WaitForSeconds(0.5f);
			}
		}

		// 自分のURIを作る
		CUserReplicationInfo myUri = netMan.GetMyUserReplicationInfo();

		// Every peer publishes PreMatchingRoom, buffered so late joiners see it; every peer
		// then waits for that state to reach its own replicated data.
		{
			myUri.SetUserState(ENetTargets.AllBuffered, EUserState.PreMatchingRoom);
		}
		// URD may not exist yet right after the state is sent, so it is null-checked before its
		// state is read.
		while(CObjectExtension.IsNull(myUri.URD) || myUri.URD.UserState != EUserState.PreMatchingRoom) {
			yield return new WaitForSeconds(0.5f);
		}
		if(netMan.IsServer) {
			netMan.DestroyBotURI();

			var gameSettings = GetGameSettings();

			IGameRuleDef gameRuleDef = null;

			// NOTE : カスタムルールを使う場合は、自分で書き換えた値を使うように修正する必要が有ります
			if(gameSettings.gameRuleId == 0) {
				gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDef(100000001);
				gameSettings.customGameRuleDef.CopyFrom(gameRuleDef);
				gameSettings.customGameRuleDef.name = "DummyGameRule";
				gameSettings.customGameRuleDef.gameRuleData.maxPlayerCountTeam0 = 4;
				gameSettings.customGameRuleDef.gameRuleData.maxPlayerCountTeam1 = 4;
				gameSettings.customGameRuleDef.gameRuleData.botPlayerReserveCountTeam0 = 0;
				gameSettings.customGameRuleDef.gameRuleData.botPlayerReserveCountTeam1 = 0;
			}

			// The rule is looked up again from the settings so that, in the gameRuleId 0 case, the
			// customised copy is the one used below.
			gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);

			// For the tutorial mode, the field and both teams' base maps are forced to fixed
			// values, and the room state is set to WaitEntryPlayer.
			if(gameRuleDef.GameRuleData.GameMode == EGameMode.Tutorial)
			{
				gameSettings.gameFieldId = EGameFieldType.Building;
				gameSettings.baseMapIdTeam0 = 0x10000001;
				gameSettings.baseMapIdTeam1 = 0x10000001;

				GRI_MR.SetTimeRemain(ENetTargets.Local, 1f);
				GRI_MR.SetMatchingRoomState(ENetTargets.Local, EMatchingRoomState.WaitEntryPlayer);
			}

			// TimeRemainを0にすると即MatchInGameへ移行してしまうので、1以上にしておく
			GRI_MR.SetTimeRemain(ENetTargets.Local, 1f);
			// Values are first set locally only; the broadcast below sends them buffered so that
			// peers joining later receive them as well.
			GRI_MR.SetGameRuleValues(ENetTargets.Local, gameRuleDef);
			GRI_MR.SetBaseMapId(ENetTargets.Local, 0, gameSettings.baseMapIdTeam0);
			GRI_MR.SetBaseMapId(ENetTargets.Local, 1, gameSettings.baseMapIdTeam1);
			GRI_MR.SetScore(ENetTargets.Local, 0, gameRuleDef.GameRuleData.MaxScore);
			GRI_MR.SetScore(ENetTargets.Local, 1, gameRuleDef.GameRuleData.MaxScore);
			GRI_MR.SetGameFieldId(ENetTargets.Local, gameSettings.gameFieldId);

			GRI_MR.BroadcastAllValuesToClients(ENetTargets.OthersBuffered);

			EntryReservedBot(gameSettings);
		} else {
			// マスター情報（売上など）の初期化
			myUri.SetReward(null);
			myUri.AddTreasureDrop(null);

			// The client treats a total capacity of 0 as meaning the server's rule values have not
			// arrived, and it polls every 0.25 s until the sum is positive.
			NetworkView.RequestServerResponse("ServerResp_GetMatchingInfo");

			while(true)
			{
				int maxTotalPlayerCount = GRI_MR.GRD.GameRuleData.GetMaxPlayerCount(0) + GRI_MR.GRD.GameRuleData.GetMaxPlayerCount(1);
				if(0 < maxTotalPlayerCount) { break; }
				yield return new WaitForSeconds(0.25f);
			}
		}
		// Only after setup finishes does the user move to MatchingRoom; the waiting stage starts
		// next.
		myUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);

		StartStateCoroutine(WaitForOtherPlayersCoroutine());
	}

	// やることの順番
	//	ユーザー数チェック
	//	後から入ってくるプレイヤーも死なないように、Botを生成
	//	Mapを選ぶ
	private IEnumerator WaitForOtherPlayersCoroutine()
	{
		CNetworkManager netMan = CNetworkManager.Instance;

		// ユーザーの待機状態
		System.Action uiUpdateAction = () =>
		{
		};

		if(netMan.IsServer)
		{
			// The host runs the countdown with a condition that is always true, while a client
			// only mirrors the remaining time.
			yield return TimeRemainCoroutine(() => { return true; }, uiUpdateAction);
		}
		else
		{
			yield return TimeRemainClientCoroutine(uiUpdateAction);
		}

		{
			// サーバー選択したものに変える
			CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
			// Copies the field id chosen by the server into the local settings, so
			// SetupNextLoadScene loads that field.
			gameSettings.gameFieldId = GRI_MR.GRD_MR.GetGameFieldId;
		}

		int maxPlayerCountTeam0 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(0);
		int maxPlayerCountTeam1 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(1);
		int maxPlayerCount = maxPlayerCountTeam0 + maxPlayerCountTeam1;

		// 水増し
		if(netMan.IsServer)
		{
			// 入室拒否
			netMan.IsRoomOpen = false;

			// 現在接続しているプレイヤー数の取得
			int playerCountTeamNone;
			int playerCountTeam0;
			int playerCountTeam1;
			netMan.GetCurrentTeamPlayerCount(true, true, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

			// CPUプレイヤー候補を取得
			var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
			var gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);

			// Players without a team are not subtracted here, so every open slot on both teams
			// gets a bot.
			int remainCountTeam0 = Mathf.Max(0, maxPlayerCountTeam0 - playerCountTeam0);
			int remainCountTeam1 = Mathf.Max(0, maxPlayerCountTeam1 - playerCountTeam1);
			int botCreateCount = remainCountTeam0 + remainCountTeam1;
			for(int i = 0; i < botCreateCount; i++)
			{
				// TeamNoneがいる場合は0人に偏らないように。
				int botTeamId;
				// Ties go to team 0. For example, with remaining counts of 3 and 4, the first bot
				// goes to team 1 (4 <= 3 is false), after which the teams alternate from 3 and 3.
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

				// If the bot's URI is not found, that slot gets no team or state.
				if(botUri != null)
				{
					int indexInTeam = FindEmptyTeamPlayerIndex(botTeamId);
					botUri.SetTeamId(ENetTargets.AllBuffered, botTeamId, indexInTeam);
					botUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
				}

				// Creates one bot per frame.
				yield return null;
			}

			SetMapOwner();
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
				// Clients count players with no team as well, and set InGame once the total
				// reaches the rule maximum.
				if(maxPlayerCount <= playerCount) { break; }

				yield return null;
			}
		}

		m_eNextstate = eNextstate.InGame;
	}

	/// <summary>
	/// Each frame, the client stores the value from GetTimeRemain locally and runs the UI callback,
	/// until the replicated room state reports that it is ready to start.
	/// </summary>
	private IEnumerator TimeRemainClientCoroutine(System.Action uiUpdateAction)
	{
		while(GRI_MR.GRD_MR.IsReadyToStart == false)
		{
			{
				float timeRemain;
				GetTimeRemain(out timeRemain);
				GRI_MR.SetTimeRemain(ENetTargets.Local, timeRemain);
			}

			uiUpdateAction();

			yield return null;
		}
	}

	protected virtual void OnTALLERIADisconnectedFromServer()
	{
	}
}
