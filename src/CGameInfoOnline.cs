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

	public virtual void OnMasterClientSwitched(PhotonPlayer i_NewMasterClient)
	{
	}

	//----------------------------------------------------------------
	// ログインの流れ(派生クラスで待ち方を決める)
	//----------------------------------------------------------------
	protected virtual IEnumerator WaitForOtherPlayersLogin()
	{
		yield break;
	}

	protected virtual IEnumerator WaitForPlayers()
	{
		yield break;
	}

	//----------------------------------------------------------------
	// 結果画面・アイテム
	//----------------------------------------------------------------
	public virtual void OnClickResultToMatching()
	{
	}

	public virtual void UseItem(int i_ItemId, int i_Count, bool i_bSync)
	{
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
			if(string.IsNullOrEmpty(photonPlayer.userId) || photonPlayer.userId.Length != SUserId.BYTEARRAYCOUNT * 2) { return null; }
			userId = new SUserId(photonPlayer.userId);
		} else if(i_Player is NetworkPlayer) {
			long id = CNetworkSubsystem_UnityLegacy.Instance.GetPlayerID((NetworkPlayer)i_Player);
			if(id < 0) { return null; }
			userId = CNetworkManager.CreateUserId(id);
		} else {
			return null;
		}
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
