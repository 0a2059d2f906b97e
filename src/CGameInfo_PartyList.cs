/*
 * Runs the party list screen. Before the list is usable, it leaves the game server, reconnects to
 * the master server with lobby joining on and syncs story data. Only then does it initialize the
 * list, after which it waits for a button to name the next scene. Home and back both choose the
 * home scene, and entering a party chooses the matching scene.
 */
using Photon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// パーティーリストのゲーム管理を担当するクラス
/// </summary>
public class CGameInfo_PartyList : AGameInfoOutGame
{
	[SerializeField]
	private CUIFundagePanel m_UIFundagePanel = null;

	[SerializeField]
	private CUIPartyList m_UIPartyList = null;

	private string m_NextScene = null;

	public string NextScene
    {
        set { m_NextScene = value; }
    }

	protected override void Start()
	{
		base.Start();

		m_UIFundagePanel.OnHomeButtonClick = () =>
		{
			m_NextScene = "home";
		};

		m_UIPartyList.OnBackButtonClick = () =>
		{
			m_NextScene = "home";
		};

		m_UIPartyList.OnEntryPartyButtonClick = () =>
		{
			m_NextScene = "MatchingScene";
		};
	}

	/// <summary>
	/// 次のロードを設定
	/// </summary>
	/// <returns></returns>
	protected override List<string> SetupNextLoadScene()
	{
		// A null or empty name yields null instead of a list.
		if (!string.IsNullOrEmpty(m_NextScene))
		{
			return new List<string>() { m_NextScene };
		}
		else
		{
			return null;
		}
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		CNetworkManager net_man = CMonoSingleton<CNetworkManager>.Instance;

		float start_time = Time.time;

		// ゲームサーバーがコネクトしている場合は切断する.
		if (net_man.IsConnected(EServerSelect.GameServer))
		{
			net_man.Disconnect(EServerSelect.GameServer, true);
		}

		// Each wait polls every 0.5 seconds and gives up after 15 seconds, so the flow carries on
		// even if the disconnect or connect has not finished by then.
		while (net_man.IsConnected(EServerSelect.GameServer) && (Time.time - start_time) < 15.0f)
		{
			yield return new WaitForSeconds(0.5f);
		}

		start_time = Time.time;
		net_man.OfflineMode = false;
		net_man.IsJoinLobby = true;
		net_man.ConnectToMasterServer();

		while (!net_man.IsConnected(EServerSelect.MasterServer) && (Time.time - start_time) < 15.0f)
		{
			yield return new WaitForSeconds(0.5f);
		}

		// ストーリーデータの取得
		yield return StartCoroutine(CUDSynchronizer.StoryData.SynchronizeCoroutine(this, () =>
		{
            // ここは同期終わったら呼ばれる
            m_UIPartyList.Initialize();
        }));

		while (m_NextScene == null)
		{
			yield return null;
		}
	}
}
