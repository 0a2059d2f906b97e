/*
 * Runs an online match from login to end. GameProcessCoroutine waits for other players, builds the
 * static scene, field objects and characters, fades in and starts the match. It then drives
 * MatchInProgressCoroutine until the end flag is set. Only the server counts respawn waits per
 * controller, a new master client rebroadcasts game values, and losing the server connection sends
 * the player home. The static helpers map a connected Photon or legacy player object to its cached
 * user data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// オンライン対戦のゲーム情報の基底(オフラインのCGameInfoOfflineと対になる)
public class CGameInfoOnline : CGameInfoDefaultInGame
{
	// マッチング開始時刻(Time.realtimeSinceStartup)
	public static float MatchingStartTime = 0f;

	// デバッグメニューから起動された
	public static bool DEBUG_MENU_TEST = false;

	//----------------------------------------------------------------
	protected virtual void OnTALLERIAPlayerDisconnected(object i_Player)
	{
		Debug.Log("[Online] Player disconnected: " + i_Player);
	}

	// サーバーとの接続が切れたらホームへ戻る
	protected virtual void OnTALLERIADisconnectedFromServer()
	{
		if(CNetworkManager.IsAppQuitted) { return; }
		ForceGotoHome();
	}

	// マスターが抜けた: 新しいマスターがゲーム情報を配り直す(抜けたマスターのバッファは消える)
	public virtual void OnMasterClientSwitched(PhotonPlayer i_NewMasterClient)
	{
		if(CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			// Only the new master (IsServer) rebroadcasts, targeting every other client with
			// OthersBuffered.
			GRI.BroadcastAllValuesToClients(ENetTargets.OthersBuffered);
		}
	}

	// オンライン対戦(結果画面の「もう一度対戦」はこれを見る)
	public override bool IsOnlineGame { get { return true; } }

	//----------------------------------------------------------------
	// ログインの流れ(派生クラスで待ち方を決める)
	//----------------------------------------------------------------
	// ネットワークの状態はマッチングが用意したまま使う。デバッグメニューからは自分だけのオフラインルームに自分とルールのボットを置く
	protected override IEnumerator LoginCoroutine()
	{
		// Normal matches keep the network state prepared by matching and do nothing here; the
		// debug flag is cleared so only one load takes this path.
		if(!DEBUG_MENU_TEST) { yield break; }
		DEBUG_MENU_TEST = false;
		var netMan = CMonoSingleton<CNetworkManager>.Instance;
		netMan.OfflineMode = true;
		netMan.InstantiateMyUserReplicationInfo();
		netMan.GetMyUserReplicationInfo().SetTeamId(ENetTargets.All, 0, 0);
		var db = CMonoSingleton<CResourceManager>.Instance.DB;
		var gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
		var ruleDef = db.GetGameRuleDefByGameSettings(gameSettings);
		// ルームにルールとベースマップを載せる(マッチングのルームと同じ。バトルロイヤルはここから読む)
		PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_RULEID, ruleDef.Id } });
		PhotonNetwork.room.SetMapIdTeam0(gameSettings.baseMapIdTeam0);
		PhotonNetwork.room.SetMapIdTeam1(gameSettings.baseMapIdTeam1);
		// Team 0 starts bot indices at 1 because the local player holds index 0 of team 0. With 3
		// reserved bots and 4 max players, team 0 gets bots 1 to 3 and team 1 gets bots 0 to 2.
		for(int iTeam = 0; iTeam < 2; ++iTeam) {
			int first = (iTeam == 0) ? 1 : 0;
			int count = Mathf.Min(ruleDef.GameRuleData.GetBotPlayerReserveCount(iTeam) + first, ruleDef.GameRuleData.GetMaxPlayerCount(iTeam));
			for(int i = first; i < count; ++i) {
				SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(db.GetBotDefRandom(ruleDef, iTeam), 0);
				netMan.FindCachedURI(botUserId, true).SetTeamId(ENetTargets.All, iTeam, i);
			}
		}
	}

	// ログイン後、他プレイヤーのログイン(サーバーがルール・ベースマップ・時間・スコアを配る)を待ち、全員のポーンが揃ってから試合を始める
	protected override IEnumerator GameProcessCoroutine()
	{
		yield return StartCoroutine(WaitForOtherPlayersLogin());

		// The steps run strictly in order: base map IDs come from the replicated GRI.GRD, and the
		// scene and field objects exist before characters are spawned and waited for.
		yield return StartCoroutine(SetupStaticScene(GRI.GRD.GetBaseMapId(CTeamId.k0), GRI.GRD.GetBaseMapId(CTeamId.k1)));
		yield return StartCoroutine(InstantiateFieldObjects());
		yield return StartCoroutine(SetupSceneCoroutine());
		yield return StartCoroutine(SetupCharactersCoroutine());
		yield return StartCoroutine(WaitForPlayers());

		SingletonBase<ReplicationDataCache>.Instance.SetLocalPawnReplicationData(LocalPlayerController.Pawn.PRI.PRD);
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.5f);
		WorldEffect.instance.ActivateEffect();
		yield return StartCoroutine(WaitForMatchCoroutine());
		CUIInGameHud.Current.UITop.RegisterAllPlayer();
		StartMatch();

		// 試合中の流れは終了フラグ(スコア・時間切れ)が立つまで(インスタントの流れは自分では終わらない)
		IEnumerator match = MatchInProgressCoroutine();
		// Stepping the enumerator by hand lets IsMatchEnd be checked between yields; each yielded
		// value is handed on to Unity unchanged.
		while(!IsMatchEnd && match.MoveNext()) { yield return match.Current; }

		EndMatch();
		yield return StartCoroutine(ReadyToGameEndCoroutine());
		yield return StartCoroutine(WaitForGameEndCoroutine());
		GameDef.IsInGame = false;
	}

	protected virtual IEnumerator WaitForOtherPlayersLogin()
	{
		yield break;
	}

	// 全員のポーンが揃ったらプレイヤーポーンの一覧を作る(バトルロイヤルと同じ)
	protected virtual IEnumerator WaitForPlayers()
	{
		initPlayerPawnList();
		yield break;
	}

	//----------------------------------------------------------------
	// リスポーン(オフラインと同じ流れ。サーバーが倒れた各ポーンの待ちを数え、ルールが許せば復活させる)
	//----------------------------------------------------------------
	// ダウン演出を終えたコントローラーの残り待ち時間と、これまでのリスポーン回数
	private Dictionary<APawnController, float> m_RespawnCountDown = new Dictionary<APawnController, float>();
	private Dictionary<APawnController, int> m_RespawnCount = new Dictionary<APawnController, int>();

	protected override void UpdateRespawn()
	{
		// The keys are copied first because entries are removed inside the loop.
		foreach(var controller in new List<APawnController>(m_RespawnCountDown.Keys)) {
			m_RespawnCountDown[controller] -= Time.deltaTime;
			// If a controller's timer has run out but CanRespawn still refuses, the controller
			// stays in the map and is retried each frame.
			if(m_RespawnCountDown[controller] <= 0f && controller != null && CanRespawn(controller.Pawn)) {
				m_RespawnCountDown.Remove(controller);
				Respawn(controller, controller.Pawn.LastSpawnPoint);
			}
		}
	}

	public override void InformDownAnimationEnd(APawnController i_Controller)
	{
		// Only the server tracks respawns; clients ignore this call.
		if(!CNetworkManager.Instance.IsServer || i_Controller == null) { return; }
		int count;
		m_RespawnCount.TryGetValue(i_Controller, out count);
		m_RespawnCount[i_Controller] = count + 1;
		// The wait uses the count before this down: the first down asks GetRespawnWaitTime(0) and
		// stores 1, the second asks (1) and stores 2.
		m_RespawnCountDown[i_Controller] = GRI.GRD.GameRuleData.GetRespawnWaitTime(count);
		var player = i_Controller as CPlayerController;
		if(player != null) { player.SetRespawnWaitTime(m_RespawnCountDown[i_Controller]); }
	}

	//----------------------------------------------------------------
	// 結果画面・アイテム
	//----------------------------------------------------------------
	// もう一度: 対戦はマッチングへ、協力は部屋へ戻る
	public virtual void OnClickResultToMatching()
	{
		OnSceneLoad();
		CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string>() { IsCoopGame ? "MatchingScene" : "Matching" });
	}

	// 戦闘中に使ったブーストアイテムを自分のユーザー複製データに記録し、同期するなら他の端末にも伝える
	public virtual void UseItem(int i_ItemId, int i_Count, bool i_bSync)
	{
		var urd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
		// The local copy is updated directly and the RPC goes to Others only, so no client records
		// the same use twice.
		RPC_UseItem(urd.UserId.ToString(), i_ItemId, i_Count);
		if(i_bSync) {
			NetworkView.RPC("RPC_UseItem", ENetTargets.Others, false, urd.UserId.ToString(), i_ItemId, i_Count);
		}
	}

	[PunRPC]
	[RPC]
	protected void RPC_UseItem(string i_UserIdStr, int i_ItemId, int i_Count)
	{
		var userId = new SUserId(i_UserIdStr);
		var urd = CMonoSingleton<CNetworkManager>.Instance.FindCachedURD(ref userId, false);
		// The item ID is appended once per count, so a count of 3 adds it three times and 0 or
		// less adds nothing.
		for(int i = 0; i < i_Count; ++i) {
			urd.UsedBoostItems.Add(i_ItemId);
		}
	}

	//----------------------------------------------------------------
	// プレイヤーの検索
	//----------------------------------------------------------------
	// 接続プレイヤー(PhotonPlayer/NetworkPlayer)からユーザー複製データを引く
	public static IUserReplicationData GetURDByPlayerObj(object i_Player)
	{
		SUserId userId;
		var photonPlayer = i_Player as PhotonPlayer;
		if(photonPlayer != null) {
			// A Photon user ID is accepted only with exactly twice SUserId.BYTEARRAYCOUNT
			// characters; an empty or differently sized ID returns null.
			if(string.IsNullOrEmpty(photonPlayer.userId) || photonPlayer.userId.Length != SUserId.BYTEARRAYCOUNT * 2) { return null; }
			userId = new SUserId(photonPlayer.userId);
		} else if(i_Player is NetworkPlayer) {
			// Legacy players are looked up by numeric ID, where a negative value means unknown,
			// and converted with CreateUserId.
			long id = CNetworkSubsystem_UnityLegacy.Instance.GetPlayerID((NetworkPlayer)i_Player);
			if(id < 0) { return null; }
			userId = CNetworkManager.CreateUserId(id);
		} else {
			return null;
		}
		// Only the human cache is searched, so bots never match.
		return CNetworkManager.Instance.FindCachedURD(ref userId, false);
	}

	public static IPawnReplicationData GetPRD(SUserId i_UserId, bool i_bBot = false)
	{
		return ReplicationDataCache.Instance.GetPRD(i_UserId);
	}

	// 抜けたのがチームリーダーか(ストーリー/対戦)
	public static bool IsTeamLeaderQuitInStoryMode(object i_Player)
	{
		return CSystemManager.Instance.GameConfig.m_GameSettings.storyId > 0 && IsTeamLeader(i_Player);
	}

	public static bool IsTeamLeaderQuitInBattleMode(object i_Player)
	{
		return CSystemManager.Instance.GameConfig.m_GameSettings.storyId <= 0 && IsTeamLeader(i_Player);
	}

	private static bool IsTeamLeader(object i_Player)
	{
		var urd = GetURDByPlayerObj(i_Player);
		return urd != null && urd.IsTeamLeader;
	}
}
