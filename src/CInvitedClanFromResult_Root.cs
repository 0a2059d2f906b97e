/*
 * Runs the clan-invite panel on a result screen. It renders each player's character into a sprite,
 * fills the player rows, and sends a clan-invite request for the row the user picks.
 * m_ServerAccess turns on when a request starts and turns off when the user closes the window
 * reporting the outcome, or acknowledges a communication error, so callers can poll
 * IsServerAccess. RequestSeaverAccess sends through the WebSocket manager singleton and waits in a
 * coroutine; ServerAccessReceive sends transport errors to a message window and a successful reply
 * to ReceiveClanInvite, which shows one message per status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CInvitedClanFromResult_Root : MonoBehaviour 
{
	[SerializeField]
	private CInvitedClanFromResult_PlayerUnit[] m_PlayerUnits = new CInvitedClanFromResult_PlayerUnit[1];

	[SerializeField]
	private CUICmnMessageWin m_CommonWindow;

	[SerializeField]
	private Camera m_RenderCamera;
	[SerializeField]
	private RenderTexture m_RenderTexture;

	[SerializeField]
    private Vector3 m_RenderCharacterOffset = new Vector3(0, -1, 1);
    [SerializeField]
    private Vector3 m_RenderCharacterEuler = new Vector3(350f, 200f, 0);

	/// <summary>
	/// Set when an invite is sent; cleared from the OK callback of the result or error window.
	/// </summary>
	protected bool m_ServerAccess;

	/// <summary>
	/// The row whose invite is in flight, read again when the success reply arrives to hide its
	/// highlight and look up the player name.
	/// </summary>
	protected CInvitedClanFromResult_OverlapObject m_TmpOverlap;

	public void SetPlayerUnit(Hashtable data)
	{
		// A missing "players" key acts as an empty list, so every row is inactivated.
		List<Hashtable> players = data.ContainsKey("players") ? 
			data["players"] as List<Hashtable> : new List<Hashtable>();

		int count = 0;
		// Fills rows in order while both rows and players remain; with 4 rows and 3 players, rows
		// 0 to 2 are filled.
		for(; count < m_PlayerUnits.Length && count < players.Count; ++count) 
		{
			Sprite sprite = CGameInfo_ResultBase.CreateCharacterRenderTexture(m_RenderCamera, m_RenderTexture, m_RenderCharacterOffset, m_RenderCharacterEuler, players[count]);
			// The sprite goes back into the player's own Hashtable so that Set finds it under
			// "sprite".
			if(sprite != null)
				players[count]["sprite"] = sprite;
			
			m_PlayerUnits[count].Set(players[count]);
		}

		// count carries on from the fill loop, so only the leftover rows are hidden; with 4 rows
		// and 3 players, that is row 3 alone.
		for(; count < m_PlayerUnits.Length; ++count) 
		{
			m_PlayerUnits[count].Inactivate();
		}
	}

	public bool IsServerAccess()
	{
		return m_ServerAccess;
	}

	public void PlayerInvited(CInvitedClanFromResult_OverlapObject overlap)
	{
		// An index past the last row sends nothing.
		if(overlap.m_Index >= m_PlayerUnits.Length)
			return;

		RequestClanInvite(overlap);
	}

	protected void RequestClanInvite(CInvitedClanFromResult_OverlapObject overlap)
	{
		Pb.PBClanInvite pb = new Pb.PBClanInvite();

		// Stored before sending so the reply handler knows which row the invite was for.
		m_TmpOverlap = overlap;
		m_ServerAccess = true;
		pb.PlayerId = m_PlayerUnits[overlap.m_Index].PlayerID;

		StartCoroutine(RequestSeaverAccess(pb, ReceiveClanInvite, FailedClanInvite));
	}

	public void FailedClanInvite()
	{
		m_ServerAccess = false;
	}

	public void ReceiveClanInvite(object obj)
	{
		Pb.PBClanInviteResp resp = obj as Pb.PBClanInviteResp;

		// On SUCCESS the row's highlight is hidden and the player is named. Every other listed
		// status shows a fixed message. Each branch clears m_ServerAccess only in the OK callback.
		switch(resp.status)
		{
		case Pb.PBClanInviteResp.Status.SUCCESS:
			if(m_TmpOverlap != null)
			{
				m_TmpOverlap.OnRelease();
				OpenCommonWindowOk(m_PlayerUnits[m_TmpOverlap.m_Index].PlayerName +"をクランに勧誘しました。", () => { m_ServerAccess = false; });
			}
			break;
		case Pb.PBClanInviteResp.Status.ERROR_PLAYER_NOT_FOUND:
			OpenCommonWindowOk("存在しないプレイヤーをクランに勧誘しようとしました。", () => { m_ServerAccess = false; });
			break;
		case Pb.PBClanInviteResp.Status.ERROR_NOT_CLAN_MEMBER:
			OpenCommonWindowOk("クランに勧誘することができません。", () => { m_ServerAccess = false; });
			break;
		case Pb.PBClanInviteResp.Status.ERROR_HAVE_JOINED:
			OpenCommonWindowOk("クランに勧誘することができません。", () => { m_ServerAccess = false; });
			break;
		case Pb.PBClanInviteResp.Status.ERROR_EXCEED_INVITATION_NUM:
			OpenCommonWindowOk("クランに招待できる上限に達しているための\n勧誘することはできませんでした。", () => { m_ServerAccess = false; });
			break;
		case Pb.PBClanInviteResp.Status.ERROR_CLAN_MEMBER_OVER:
			OpenCommonWindowOk("クランの参加人数の上限に達しているため\n勧誘することはできませんでした。", () => { m_ServerAccess = false; });
			break;
		case Pb.PBClanInviteResp.Status.FAILURE:
			OpenCommonWindowOk("不明なエラーが発生しました。", () => { m_ServerAccess = false; });
			break;
		}
	}

	/// <summary>
	/// Fills slot 0 of the shared message window, clears slot 1, sets the buttons and opens the
	/// window, then yields every frame until its state is Closed. A button press first closes the
	/// window; the callback runs when the close finishes, and only then is the window hidden. With
	/// no window assigned the coroutine ends at once and callback never runs.
	/// </summary>
	protected IEnumerator OpenCommonWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset, Action<int> callback)
	{
		if(!m_CommonWindow)
			yield break;

		m_CommonWindow.IsVisible = true;

		m_CommonWindow.SetMessageText(0, message);
		m_CommonWindow.SetMessageText(1, string.Empty);
		m_CommonWindow.ButtonSet = buttonset;
		// Plain assignment replaces any earlier handler, so only the latest message's callback is
		// kept.
		m_CommonWindow.OnButtonClickCallback = (int buttonId) =>
		{
			m_CommonWindow.Close(() => 
			{
				callback.Invoke(buttonId);

				m_CommonWindow.IsVisible = false;
			});
		};

		m_CommonWindow.Open();

		// Keeps the coroutine alive until the window has closed.
		while(m_CommonWindow.WindowState != CUICmnMessageWin.EWindowState.Closed)
		{
			yield return null;
		}
	}

	public void OpenCommonWindowOk(string message, Action okCallback)
	{
		// The button id is ignored, because the window has only an OK button.
		StartCoroutine(OpenCommonWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok, (int buttonId) => 
		{
			okCallback();
		}));
	}

	public void OpenCommonWindowOkCancel(string message, Action yesCallback, Action noCallback)
	{
		StartCoroutine(OpenCommonWindowInternal(message, CUICmnMessageWin.EButtonSet.OkCancel, (int buttonId) =>
		{
			// Any button other than BUTTONID_OK counts as no.
			if(buttonId == CUICmnMessageWin.BUTTONID_OK)
			{
				yesCallback();
			} else {
				noCallback();
			}
		}));
	}

	/// <summary>
	/// Sends pb through the WebSocket manager and checks every 0.1 seconds until the reply handler
	/// has run. Routing through ServerAccessReceive happens before recv is set, so the coroutine
	/// ends only after the result has been handed on.
	/// </summary>
	public IEnumerator RequestSeaverAccess(Pb.PBBase pb, Action<object> callback, Action failed) 
	{
		bool recv = false;

		CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, (i_Result, i_pbRespObj) => {
			ServerAccessReceive(i_Result, i_pbRespObj, callback, failed);
			recv = true;
		});

		while(!recv) {
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void ServerAccessReceive(EWebSockResult i_Result, object i_pbRespObj, Action<object> callback, Action failed) 
	{
		// Error and Timeout show a message and call failed only when OK is pressed. Success passes
		// the raw response to callback without opening a window. Any other result does nothing.
		switch(i_Result) 
		{
		case EWebSockResult.Error:
			OpenCommonWindowOk("通信中にエラーが発生しました", () => { failed(); });
			break;
		case EWebSockResult.Timeout:
			OpenCommonWindowOk("通信がタイムアウトしました", () => { failed(); });
			break;
		case EWebSockResult.Success:
			callback(i_pbRespObj);
			break;
		}
	}
}
