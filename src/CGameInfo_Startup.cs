/*
 * Boots the app by choosing the first real scene. A dedicated-server configuration leads to
 * MatchingRoomDS, and any other configuration leads to Title. In the dedicated case,
 * MatchInProgressCoroutine first leaves a non-Legacy subsystem, then turns off offline mode and
 * sets the net mode to DedicatedServer. Awake records in a static flag that this startup has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGameInfo_Startup : AGameInfoOutGame
{
	public CGameInfo_Startup() : base()
	{
	}

	override protected List<string> SetupNextLoadScene()
	{
		// インスタンス確認済みなので直接見ない
		bool bDedicatedServer = CSystemManager.Instance.GameConfig.m_ServerSettings.bDedicatedServer;
		CNetworkManager netMan = CNetworkManager.Instance;

		if(bDedicatedServer)
		{
			return new List<string>() {
				"MatchingRoomDS",
			};
		}
		else
		{
			return new List<string>()
			{
				"Title"
			};
		}
	}

	override protected IEnumerator MatchInProgressCoroutine()
	{
		var netMan = CNetworkManager.Instance;

		bool bDedicatedServer = CSystemManager.Instance.GameConfig.m_ServerSettings.bDedicatedServer;
		if(bDedicatedServer)
		{
			// テストでDSを起動してからClientとしてつなげたかった
			if(netMan.Subsystem != CNetworkManager.ESubsystem.Legacy)
			{
				// モード切替が可能なタイミングまで待機
				netMan.Disconnect(EServerSelect.GameServer, true);
				while(netMan.IsConnected(EServerSelect.GameServer)) { yield return null; }

				// モードを切り替える
				netMan.Subsystem = CNetworkManager.ESubsystem.Legacy;
			}
			netMan.OfflineMode = false;
			netMan.NetMode = ENetMode.DedicatedServer;
		}
	}

	/// <summary>
	/// Set in Awake before base.Awake runs and never reset here, so it stays true for the rest of
	/// the process.
	/// </summary>
	private static bool s_bLaunched = false;
	public static bool IsLaunched { get { return s_bLaunched; } }
	override protected void Awake()
	{
		Debug.Log(">>> Startup Awake <<<");
		s_bLaunched = true;
		base.Awake();
	}
}
