/*
 * Drives the player registration screen. MatchInProgressCoroutine fades in and then waits until
 * m_eNextstate leaves None. SendPlayerRegister sends the name over the web socket.
 * OnWSReqResp_PlayerRegister either saves the new user and picks Prologue or Home, or shows an
 * error in the HUD. SetupNextLoadScene then maps that choice to a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(CNetworkView))]
public class CGameInfo_Login : AGameInfoOutGame
{
	public enum eNextstate
	{
		None = -1,
		Prologue,	//チュートリアル前のテキスト説明
		Home,
	};
	
	[SerializeField]
	private CUILogin m_HUD;

	private eNextstate m_eNextstate = eNextstate.None;

	protected override void Awake()
	{
		// Assigned before base.Awake is called, so the flag is already set while the base setup
		// runs.
		UseNetwork = true;
		base.Awake();
	}

	protected override List<string> SetupNextLoadScene()
	{
		switch (m_eNextstate)
		{
		case eNextstate.Prologue:
			return new List<string>() { "Prologue" };
		case eNextstate.Home:
			return new List<string>() { "home" };
		}

		return null;
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.25F, false, 0f, null);
		// Reset after the fade, so a state chosen during the fade would be discarded.
		m_eNextstate = eNextstate.None;

		while (m_eNextstate == eNextstate.None) { yield return null; }
		yield break;
	}

	public static readonly string ERR_PLAYERNAME_DUPLICATE = "他のプレイヤーで使用されています。";
	public static readonly string ERR_PLAYERNAME_NGWORD = "禁止ワードが含まれています。";
	public static readonly string ERR_PLAYERNAME_FAILURE = "ユーザー名の登録に失敗しました。\n通信状態の良いところで再度お試しください。";

	public void SendPlayerRegister(string i_UserName)
	{
		CMonoSingleton<CWebSocketManager>.Instance.SendReq_PlayerRegister(i_UserName, this, OnWSReqResp_PlayerRegister);
	}

	private void OnWSReqResp_PlayerRegister(EWebSockResult i_Result, object i_pbRespObj)
	{
		// Both transport failures show the generic failure message and leave the state at None.
		if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
		{
			m_HUD.SetWarningMsg(ERR_PLAYERNAME_FAILURE);
			m_HUD.OpenErrorWindow();
			return;
		}

		var register_resp = i_pbRespObj as Pb.PBPlayerRegisterResp;

		//ネットワーク切断中は無効。
		//ネットワークの切断チェックは呼び出し元で実施する。

		string err = null;
		switch (register_resp.status)
		{
		case Pb.PBPlayerRegisterResp.Status.SUCCESS:
			var saveDataMan = CMonoSingleton<CSaveDataManager>.Instance;
			saveDataMan.UserData.UserId = CNetworkManager.CreateUserId(register_resp.PlayerId);
			// An empty name from the server is saved as a fixed placeholder name.
			saveDataMan.UserData.UserName = string.IsNullOrEmpty(register_resp.Name) ? "(名無しさん)" : register_resp.Name;

			//ユーザー登録LTV送信
			FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.Registor, 0);
            // 登録成功した時点でのサーバー時刻をチュートリアル開始日時として残しておく
            CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayStartDate = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
			saveDataMan.SaveUserData();

            // When the debug flag DbgSkipTutorial is set, a new player goes straight to Home
            // instead of Prologue.
            if (CMonoSingleton<CSaveDataManager>.Instance.DbgSkipTutorial) { m_eNextstate = eNextstate.Home; }
			else { m_eNextstate = eNextstate.Prologue; }
			break;
		case Pb.PBPlayerRegisterResp.Status.ERROR_NAME_DUPLICATE:		err = ERR_PLAYERNAME_DUPLICATE;		break;
		case Pb.PBPlayerRegisterResp.Status.ERROR_NG_WORD:				err = ERR_PLAYERNAME_NGWORD;		break;
		case Pb.PBPlayerRegisterResp.Status.FAILURE:					err = ERR_PLAYERNAME_FAILURE;		break;
		}

		// A status that matches no case leaves err null and the state None, so nothing is shown.
		if (false == string.IsNullOrEmpty(err))
		{
			//再送信は無効にする。
			//エラー内容とともに設定画面のプレイヤー名設定を開く。
			m_HUD.SetWarningMsg(err);
			m_HUD.OpenErrorWindow();
		}
	}
}
