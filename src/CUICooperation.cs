/*
 * Runs a party-join screen with two tabs: one for entering a five-digit invite code and one
 * listing clan-call rooms to join. Awake wires the back button and the tabs and opens on the code
 * tab. Start sets up the keypad, then polls clan room logs every three seconds and rebuilds the
 * list from a follow-up room-info request. Both paths, and Photon's join callbacks, end in
 * EntryRoom or EntryRoomPhoton. These check the room and the player's story progress, fill the
 * game settings, then hand the next scene to m_OnEntryPartyClick or show an error dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Pb;

public class CUICooperation :
	MonoBehaviour
{
	/// <summary>
	/// A tab button. Clicking it shows its own m_ActiveObject, hides the m_ActiveObject of each
	/// passive toggle, then runs the caller's action. AddListener must run before IsOn, because
	/// IsOn only replays the stored m_ClickAction.
	/// </summary>
	[Serializable]
	private class CToggleButton
	{
		public Button m_Button;
		public GameObject m_ActiveObject;

		private UnityEngine.Events.UnityAction m_ClickAction;

		/// <summary>
		/// passiveToggleButtons is iterated inside the click action. Both callers in Awake pass a
		/// one-element array holding the other tab, so each tab hides the other's highlight.
		/// </summary>
		public void AddListener(Action clickAction, CToggleButton[] passiveToggleButtons = null)
		{
			// The switch is stored as a closure so that the click handler and IsOn run the same
			// steps.
			this.m_ClickAction = () => {
				this.m_ActiveObject.ValidAction(
					(obj) => {
						obj.SetActive(true);
					});

				foreach(var s in passiveToggleButtons)
				{
					s.m_ActiveObject.ValidAction(
						(obj) => {
							obj.SetActive(false);
						});
					};

				clickAction.ValidAction(
					(action) => {
						action.Invoke();
					});
			};

			this.m_Button.ValidAction(
				(btn) => {
					btn.onClick.AddListener(() => {
						// The tab sound plays only on a real click, so IsOn called from code
						// selects a tab silently.
						CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
						this.IsOn();
					});
				});
		}

		public void IsOn()
		{
			this.m_ClickAction.ValidAction(
				(action) => {
					action.Invoke();
				});
		}
	}

	/// <summary>
	/// Keypad parts. Buttons at indices 0 to 9 append that digit, and any button from index 10 up
	/// clears the text. m_EntryButton is enabled only when the text is exactly five characters
	/// long.
	/// </summary>
	[Serializable]
	private class CCodeInputParts
	{
		public GameObject m_Root;
		public Text m_InputCodeText;
		public Button[] m_TenkeyButtons;
		public Button m_EntryButton;
	}

	/// <summary>
	/// m_FirstListItem is the list template. Its parent holds every list item, and those items are
	/// pooled by RenewClanCallList and hidden by ClearClanCall.
	/// </summary>
	[Serializable]
	private class CClanCallParts
	{
		[Serializable]
		public class CBadge
		{
			public GameObject m_Root;
			public Text m_NumText;
		}

		public GameObject m_Root;
		public CBadge m_NumBadge;
		public CUIListItem_PartyList m_FirstListItem;
	}

	[SerializeField]
	private CUICmnMessageWin	m_UICmnMsgWin;
	/// <summary>
	/// 戻るボタン.
	/// </summary>
	[SerializeField]
	private Button				m_BackButton;

	/// <summary>
	/// 招待コード入力トグルボタン.
	/// </summary>
	[SerializeField]
	private CToggleButton		m_CodeInputToggleButton;
	/// <summary>
	/// 一族のよびかけトグルボタン.
	/// </summary>
	[SerializeField]
	private CToggleButton		m_ClanCallToggleButton;

	/// <summary>
	/// 招待コード入力要素.
	/// </summary>
	[SerializeField]
	private CCodeInputParts		m_CodeInput;
	/// <summary>
	/// 一族のよびかけ要素.
	/// </summary>
	[SerializeField]
	private CClanCallParts		m_ClanCall;

	/// <summary>
	/// Assigned by the owning screen through the write-only properties below. m_OnEntryPartyClick
	/// is invoked without a check, so it must be set before any join succeeds.
	/// </summary>
	private System.Action		m_OnBackClick;
	private System.Action<CGameInfo_Cooperation.ENextScene> m_OnEntryPartyClick;

	public System.Action OnBackButtonClick
	{
		set { m_OnBackClick = value; }
	}

	public System.Action<CGameInfo_Cooperation.ENextScene> OnEntryPartyButtonClick
	{
		set { m_OnEntryPartyClick = value; }
	}

	private void Awake()
	{
		// RemoveAllListeners leaves this handler as the only one on the back button.
		this.m_BackButton.ValidAction(
			(btn) =>
			{
				btn.onClick.RemoveAllListeners();
				btn.onClick.AddListener(() =>
				{
					this.m_OnBackClick.ValidAction(
						(action) =>
						{
							action();
						});
				});
			});

		this.m_ClanCallToggleButton.ValidAction(
			(tglBtn) =>
			{
				// The clan tab shows the clan-call root, hides the code-input root and dims the
				// code tab's highlight.
				tglBtn.AddListener(
					() =>
					{
						this.m_ClanCall.ValidAction(
							(clanCall) =>
							{
								clanCall.m_Root.ValidAction(
									(root) =>
									{
										root.SetActive(true);
									});
							});

						this.m_CodeInput.ValidAction(
							(codeInput) =>
							{
								codeInput.m_Root.ValidAction(
									(root) =>
									{
										root.SetActive(false);
									});
							});
					},
					new CToggleButton[] { this.m_CodeInputToggleButton });
			});

		this.m_CodeInputToggleButton.ValidAction(
			(tglBtn) =>
			{
				tglBtn.AddListener(
					() =>
					{
						this.m_CodeInput.ValidAction(
							(codeInput) =>
							{
								codeInput.m_Root.ValidAction(
									(root) =>
									{
										root.SetActive(true);
									});
							});

						this.m_ClanCall.ValidAction(
							(clanCall) =>
							{
								clanCall.m_Root.ValidAction(
									(root) =>
									{
										root.SetActive(false);
									});
							});
					},
					new CToggleButton[] { this.m_ClanCallToggleButton });
				// Runs the code tab's switch once with no sound, so the screen opens on code input
				// with the clan-call root hidden.
				tglBtn.IsOn();
			});

		// The count badge stays hidden until RenewClanCallList finds at least one listable room.
		this.m_ClanCall.ValidAction(
			(clanCall) =>
			{
				clanCall.m_NumBadge.ValidAction(
					(badge) =>
					{
						badge.m_Root.ValidAction(
							(root) =>
							{
								root.SetActive(false);
							});
					});
			});
	}

	// Use this for initialization
	void Start()
	{
		this.m_UICmnMsgWin.IsVisible = false;

		this.SetupCodeInput();

		this.ClearClanCall();

		bool isPhoton = CMonoSingleton<CNetworkManager>.Instance.IsPhoton;

		// Each poll result arrives here. The coroutine passes null when the log list is empty or
		// the previous request failed, which clears the list.
		CUICooperation.CheckClanCall(this, (pbClanResp) =>
		{
			if (pbClanResp.IsValid() && (pbClanResp.RoomLogs.Count > 0))
			{
				var roomIds = new List<long>();
				foreach(var roomLog in pbClanResp.RoomLogs)
				{
					roomIds.Add(roomLog.RoomId);
				}
				// All logged room IDs go into one PBRoomInfo request, and RenewClanCallList
				// matches the returned statuses back to the logs by RoomId.
				RoomInfoSendToResp(roomIds,
					(pbRoomResp) =>
					{
						this.RenewClanCallList(pbClanResp, pbRoomResp);
					});
			}
			else
			{
				this.ClearClanCall();
				this.m_ClanCall.m_NumBadge.m_Root.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Sends one PBClanRoomLog request with monoBehaviour as the coroutine host. Error, timeout, a
	/// missing response or ERROR_NO_CLAN_JOINED stop here, and no polling starts. Otherwise
	/// ClanCallCoroutine reports this first response at once and then polls.
	/// </summary>
	public static void CheckClanCall(MonoBehaviour monoBehaviour,
		System.Action<PBClanRoomLogResp> updateAction)
	{
		var webSockMgr = CMonoSingleton<CWebSocketManager>.Instance;

		webSockMgr.Send(
			new PBClanRoomLog(),
			monoBehaviour,
			(i_Result, i_pbRespObj) =>
			{
				Debug.Log(i_Result);
				if ((i_Result == EWebSockResult.Error) ||
					(i_Result == EWebSockResult.Timeout))
				{
					return;
				}

				var pbClanResp = i_pbRespObj as PBClanRoomLogResp;
				if (pbClanResp.IsNull() ||
				    (pbClanResp.status == PBClanRoomLogResp.Status.ERROR_NO_CLAN_JOINED))
				{
					return;
				}

				monoBehaviour.StartCoroutine(CUICooperation.ClanCallCoroutine(
						monoBehaviour, pbClanResp, updateAction));
			},
			EWebSockSelect.Request);
	}

	/// <summary>
	/// Loop: report the current response, wait 3 s, send a new request and wait for its reply. The
	/// loop ends only when a reply has status ERROR_NO_CLAN_JOINED, and that final reply is never
	/// reported. A failed request leaves pbClanResp null, so polling continues and updateAction
	/// receives null on the next pass.
	/// </summary>
	private static IEnumerator ClanCallCoroutine(
		MonoBehaviour monoBehaviour,
		PBClanRoomLogResp pbClanResp,
		System.Action<PBClanRoomLogResp> updateAction)
	{
		// One request object is reused for every poll.
		var pbClanRoomLog = new PBClanRoomLog();

		do
		{
			if (pbClanResp.IsValid() && (pbClanResp.RoomLogs.Count <= 0))
			{
				pbClanResp = null;
			}

			updateAction.Invoke(pbClanResp);
			yield return new WaitForSeconds(3.0f);

			// Connecting marks the reply as pending. Only the send callback replaces it, and the
			// loop below checks it every 0.1 s.
			var eResult = EWebSockResult.Connecting;
			pbClanResp = null;

			var webSockMgr = CMonoSingleton<CWebSocketManager>.Instance;
			webSockMgr.Send(
				pbClanRoomLog,
				monoBehaviour,
				(i_Result, i_pbRespObj) =>
				{
					eResult = i_Result;
					pbClanResp = i_pbRespObj as PBClanRoomLogResp;
				},
				EWebSockSelect.Request);

			while (eResult == EWebSockResult.Connecting)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
		while (pbClanResp.IsNull() || (pbClanResp.status != PBClanRoomLogResp.Status.ERROR_NO_CLAN_JOINED));
	}

	/// <summary>
	/// Requests status for the given room IDs, with GameRulesId left null. InputCodeEnter passes
	/// null IDs. On error or timeout the action is not called at all. A NOT_FOUND status is turned
	/// into null, so callers treat it the same as a missing reply.
	/// </summary>
	private void RoomInfoSendToResp(
		List<long> roomIds, 
		UnityAction<PBRoomInfoResp> action)
	{
		var pbRoomInfo = new PBRoomInfo();
		pbRoomInfo.RoomId = roomIds;
		pbRoomInfo.GameRulesId = null;
		CMonoSingleton<CWebSocketManager>.Instance.Send(
			pbRoomInfo,
			this,
			(i_Result, i_pbRespObj) =>
			{
				if ((i_Result == EWebSockResult.Error) ||
					(i_Result == EWebSockResult.Timeout))
				{
					return;
				}

				var pbRoomResp = i_pbRespObj as PBRoomInfoResp;
				if (pbRoomResp.IsValid())
				{
					if (pbRoomResp.status == PBRoomInfoResp.Status.NOT_FOUND)
					{
						pbRoomResp = null;
					}
				}

				action.Invoke(pbRoomResp);
			},
			EWebSockSelect.Request);
	}

	/// <summary>
	/// Checks in order: a missing room or INIT/EXIT status means not found, INGAME means already
	/// started, then team capacity. The team chosen is team 1 when InviteTeamID is 1 and team 0
	/// otherwise. For example, InviteTeamID 0 with PlayerCountTeam0 of 4 is rejected as full. A
	/// CLAN_JOIN mission count is sent only when the join did not come from an invite code.
	/// </summary>
	private void EntryRoom(PBRoomInfoResp.RoomStatus roomStatus, bool i_bUseInviteCode)
	{
		if (roomStatus.IsNull()
		 || (roomStatus.InStatus == PBRoomInfoResp.InStatus.INIT)
		 || (roomStatus.InStatus == PBRoomInfoResp.InStatus.EXIT))
		{
			this.EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
			return;
		}
		else if (roomStatus.InStatus == PBRoomInfoResp.InStatus.INGAME)
		{
			this.EntryErrorDialog("参加しようとしたパーティーは\n既に開始されています。");
			return;
		}

		var networkMgr = CMonoSingleton<CNetworkManager>.Instance;

		if (((networkMgr.InviteTeamID != 1) && (roomStatus.PlayerCountTeam0 >= 4))
		 || ((networkMgr.InviteTeamID == 1) && (roomStatus.PlayerCountTeam1 >= 4)))
		{
			this.EntryErrorDialog("参加しようとしたパーティーは満員です。");
			return;
		}

		if (!i_bUseInviteCode)
		{
			CMonoSingleton<CWebSocketManager>.Instance.Send(
				new PBMissionSpecialCount(PBMissionSpecialCount.Category.CLAN_JOIN),
				null,
				null,
				EWebSockSelect.Request);
		}

		var sysMgr = CMonoSingleton<CSystemManager>.Instance;

		// For a coop rule, the join request is only sent once the story check below has passed.
		if (CMonoSingleton<CResourceManager>.Instance.DB.IsCoopGame(roomStatus.GameRulesId))
		{
			var storyData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetStoryData(roomStatus.StoryId);
			if ((storyData == null) || (storyData.ClearTime < 0.0f))
			{
				this.EntryErrorDialog("参加しようとしたパーティーは\n参加権のないストーリーです。\n<color=#FF0000FF><size=28>※パーティーにはクリア済のストーリーのみ参加することができます。</size></color>");
				return;
			}

			// The room is joined by its numeric RoomId as a string. The coop path sets only
			// storyId and leaves gameRuleId and gameFieldId as they were.
			networkMgr.InvitedRoomName = roomStatus.RoomId.ToString();
			networkMgr.JoinRoom(roomStatus.RoomId.ToString());

			sysMgr.GameConfig.m_GameSettings.storyId = roomStatus.StoryId;

			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
			this.m_OnEntryPartyClick.Invoke(CGameInfo_Cooperation.ENextScene.Coop);
		}
		else
		{
			// The matching path clears storyId and takes the rule from the room, with the Building
			// field.
			networkMgr.InvitedRoomName = roomStatus.RoomId.ToString();
			networkMgr.JoinRoom(roomStatus.RoomId.ToString());

			sysMgr.GameConfig.m_GameSettings.storyId = 0;
			sysMgr.GameConfig.m_GameSettings.gameRuleId = roomStatus.GameRulesId;
			sysMgr.GameConfig.m_GameSettings.gameFieldId = EGameFieldType.Building;

			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
			this.m_OnEntryPartyClick.Invoke(CGameInfo_Cooperation.ENextScene.Matching);
		}
	}

	/// <summary>
	/// Runs from OnJoinedRoom once Photon has joined a room, so rule and story come from the joined
	/// room's custom properties. The int casts need both keys to be present as boxed ints. The
	/// story check and scene selection mirror EntryRoom.
	/// </summary>
	private void EntryRoomPhoton(bool i_bUseInviteCode)
	{
		var networkMgr = CMonoSingleton<CNetworkManager>.Instance;
		var roomProperty = PhotonNetwork.room.customProperties;

		var ruleId = (int)roomProperty[CNetworkManager.KEY_RULEID];
		var storyId = (int)roomProperty[CNetworkManager.KEY_STORYID];

		if (!i_bUseInviteCode)
		{
			CMonoSingleton<CWebSocketManager>.Instance.Send(
				new PBMissionSpecialCount(PBMissionSpecialCount.Category.CLAN_JOIN),
				null,
				null,
				EWebSockSelect.Request);
		}

		networkMgr.InvitedRoomName = PhotonNetwork.room.name;

		var sysMgr = CMonoSingleton<CSystemManager>.Instance;

		if (CMonoSingleton<CResourceManager>.Instance.DB.IsCoopGame(ruleId))
		{
			var storyData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetStoryData(storyId);
			if ((storyData == null) || (storyData.ClearTime < 0.0f))
			{
				this.EntryErrorDialog("参加しようとしたパーティーは\n参加権のないストーリーです。\n<color=#FF0000FF><size=28>※パーティーにはクリア済のストーリーのみ参加することができます。</size></color>");
				return;
			}

			sysMgr.GameConfig.m_GameSettings.storyId = storyId;

			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
			this.m_OnEntryPartyClick.Invoke(CGameInfo_Cooperation.ENextScene.Coop);
		}
		else
		{
			sysMgr.GameConfig.m_GameSettings.storyId = 0;
			sysMgr.GameConfig.m_GameSettings.gameRuleId = ruleId;
			sysMgr.GameConfig.m_GameSettings.gameFieldId = EGameFieldType.Building;

			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
			this.m_OnEntryPartyClick.Invoke(CGameInfo_Cooperation.ENextScene.Matching);
		}
	}

	/// <summary>
	/// Shows a one-button dialog. Any button closes it, and it is hidden only after the close
	/// completes.
	/// </summary>
	private void EntryErrorDialog(string messageText)
	{
		this.m_UICmnMsgWin.IsVisible = true;
		this.m_UICmnMsgWin.TitleText = "パーティー参加エラー";
		this.m_UICmnMsgWin.SetMessageText(0, messageText);
		this.m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
		this.m_UICmnMsgWin.OnButtonClickCallback =
			(buttonId) =>
			{
				this.m_UICmnMsgWin.Close(() =>
				{
					this.m_UICmnMsgWin.IsVisible = false;
				});
			};
		this.m_UICmnMsgWin.Open();
	}

	private void SetupCodeInput()
	{
		this.m_CodeInput.ValidAction(
			(ci) =>
			{
				ci.m_EntryButton.ValidAction(
					(btn) =>
					{
						// Entry stays disabled until five digits are typed.
						btn.interactable = false;
						btn.onClick.AddListener(() =>
						{
							this.InputCodeEnter();
						});
					});

				for (var i = 0; i < ci.m_TenkeyButtons.Length; i++)
				{
					if (i < 10)
					{
						// A per-iteration copy of the loop variable, so each digit button appends
						// its own index rather than the loop's final value.
						var index = i;
						ci.m_TenkeyButtons[i].onClick.AddListener(() =>
						{
							// For example, pressing 1, 2, 3, 4, 5 gives "12345" and enables entry.
							// A sixth press does nothing and plays no sound.
							if (ci.m_InputCodeText.text.Length < 5)
							{
								CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Count);

								ci.m_InputCodeText.text += index.ToString();

								ci.m_EntryButton.interactable =
									(ci.m_InputCodeText.text.Length == 5);
							}
						});
					}
					else
					{
						ci.m_TenkeyButtons[i].onClick.AddListener(() =>
						{
							ci.m_InputCodeText.text = string.Empty;

							ci.m_EntryButton.interactable = false;
						});
					}
				}
			});
	}

	/// <summary>
	/// Photon calls these by name as MonoBehaviour messages after the JoinRandomRoom in
	/// InputCodeEnter.
	/// </summary>
	private void OnJoinedRoom()
	{
		this.EntryRoomPhoton(true);
	}

	private void OnPhotonRandomJoinFailed(object[] codeAndMsg)
	{
		this.EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
	}

	private void InputCodeEnter()
	{
		var rooms = PhotonNetwork.GetRoomList();
		foreach (var r in rooms)
		{
			Debug.Log(r.name + " " + r.customProperties);
		}

		var network = CMonoSingleton<CNetworkManager>.Instance;
		// A code rejected by IsValidInviteCode is ignored with no dialog.
		if (!network.IsValidInviteCode(this.m_CodeInput.m_InputCodeText.text))
		{
			return;
		}

		if (network.IsUnityLegacy && CMonoSingleton<CSaveDataManager>.Instance.DbgUseDonutsSrv)
		{
			// Null room IDs request statuses that EntryInviteCodeRoom then searches for the code.
			this.RoomInfoSendToResp(null, (pbResp) =>
			{
				this.EntryInviteCodeRoom(pbResp, this.m_CodeInput.m_InputCodeText.text);
			});
		}
		else if (network.IsPhoton)
		{
			var inviteCode = this.m_CodeInput.m_InputCodeText.text;
			CMonoSingleton<CNetworkManager>.Instance.InviteCode = inviteCode;

			// Doubling single quotes keeps the code a single SQL string literal in the lobby
			// filter. The filter matches rooms whose team-0 or team-1 invite code property equals
			// the code, for example KEY_INVITECODE_T0 = '12345' OR KEY_INVITECODE_T1 = '12345'.
			var escapedCode = inviteCode.Replace("'", "''");
			var props = CNetworkManager.KEY_INVITECODE_T0 + " = '" + escapedCode + "' OR " +
				CNetworkManager.KEY_INVITECODE_T1 + " = '" + escapedCode + "'";

			TypedLobby lobby = new TypedLobby(PhotonNetwork.lobby.Name, LobbyType.SqlLobby);
			PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.SerialMatching, lobby, props);
		}
	}

	/// <summary>
	/// Takes the first status whose team-0 or team-1 room number equals the code, checking team 0
	/// first for each status, and records that team. With no match, roomStatus stays null and
	/// EntryRoom reports not found.
	/// </summary>
	private void EntryInviteCodeRoom(PBRoomInfoResp respPB, string inviteCode)
	{
		if (respPB.IsNull())
		{
			this.EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
			return;
		}

		var network = CMonoSingleton<CNetworkManager>.Instance;
		network.ClearInviteInfo();
		network.InviteCode = inviteCode;

		PBRoomInfoResp.RoomStatus roomStatus = null;
		foreach (var rs in respPB.RoomStatuses)
		{
			if (rs.RoomNumberTeam0 == inviteCode)
			{
				network.InviteTeamID = 0;
				roomStatus = rs;
				break;
			}
			else if (rs.RoomNumberTeam1 == inviteCode)
			{
				network.InviteTeamID = 1;
				roomStatus = rs;
				break;
			}
		}

		this.EntryRoom(roomStatus, true);
	}

	/// <summary>
	/// Rebuilds the list from scratch. Logs with no returned status, and coop rooms whose status
	/// ClearTime is negative, are skipped. The badge shows the number of listed rooms, clamped so
	/// 120 displays as "99".
	/// </summary>
	private void RenewClanCallList(
		PBClanRoomLogResp pbClanResp,
		PBRoomInfoResp pbRoomResp)
	{
		this.ClearClanCall();
		if (pbRoomResp.IsNull())
		{
			return;
		}

		var dataBase = CMonoSingleton<CResourceManager>.Instance.DB;
		var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

		var itemCount = 0;
		CUIListItem_PartyList[] useListItems = this.m_ClanCall.m_FirstListItem.transform.parent.GetComponentsInChildren<CUIListItem_PartyList>(true);
		for (int i = 0; i < pbClanResp.RoomLogs.Count; i++)
		{
			var roomLog = pbClanResp.RoomLogs[i];

			var roomStatus = pbRoomResp.RoomStatuses.Find(s => s.RoomId == roomLog.RoomId);
			if (roomStatus == null)
			{
				continue;
			}

			if (dataBase.IsCoopGame(roomStatus.GameRulesId) &&
				(roomStatus.ClearTime < 0.0f))
			{
				continue;
			}

			CUIListItem_PartyList listItem;
			// The pool is indexed by log position, not by count. If logs 0 and 2 are listed, items
			// 0 and 2 are used and item 1 stays hidden.
			if (i < useListItems.Length)
			{
				listItem = useListItems[i];
			}
			else
			{
				listItem = GameObject.Instantiate(this.m_ClanCall.m_FirstListItem.gameObject).GetComponent<CUIListItem_PartyList>();
				listItem.transform.SetParent(this.m_ClanCall.m_FirstListItem.transform.parent);
				listItem.transform.localScale = Vector3.one;
			}

			listItem.gameObject.SetActive(true);
			listItem.enabled = false;

			// A click re-queries just that room for fresh status, then joins the team recorded in
			// the log.
			listItem.SetupContent(
				roomStatus,
				() =>
				{
					var roomIds = new List<long>();
					roomIds.Add(roomStatus.RoomId);
					this.RoomInfoSendToResp(roomIds, (pbResp) =>
					{
						this.EntryOnlyRoom(pbResp, roomLog.TeamId);
					});
				});

			itemCount++;
		}

		this.m_ClanCall.m_NumBadge.ValidAction(
			(badge) =>
			{
				badge.m_Root.ValidAction(
					(root) =>
					{
						if (itemCount > 0)
						{
							root.SetActive(true);
							badge.m_NumText.text = Mathf.Clamp(itemCount, 0, 99).ToString();
						}
						else
						{
							root.SetActive(false);
						}
					});
			});
	}

	/// <summary>
	/// Photon variant: waits frame by frame until the friend list exists. It then collects rooms
	/// occupied by online friends, matches them by name against the lobby room list, and skips coop
	/// rooms whose story the user has not cleared in local save data.
	/// </summary>
	private IEnumerator IERenewClanCallList_Photon()
	{
		this.ClearClanCall();

		var dataBase = CMonoSingleton<CResourceManager>.Instance.DB;
		var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

		var itemCount = 0;
		CUIListItem_PartyList[] useListItems = this.m_ClanCall.m_FirstListItem.transform.parent.GetComponentsInChildren<CUIListItem_PartyList>(true);

		while (PhotonNetwork.Friends == null)
		{
			yield return null;
		}

		var rooms_to_get = new List<string>();

		foreach (var f in PhotonNetwork.Friends)
		{
			Debug.Log(f.Name + " " + f.Room);
			if (f.IsOnline && f.IsInRoom)
			{
				rooms_to_get.Add(f.Room);
			}
		}

		var room_infos = new List<RoomInfo>();

		foreach (var r in PhotonNetwork.GetRoomList())
		{
			if (rooms_to_get.Contains(r.name))
			{
				room_infos.Add(r);
			}
		}

		for (int i = 0; i < room_infos.Count; i++)
		{
			var r = room_infos[i];

			if (dataBase.IsCoopGame(r.GetRuleId()))
			{
				var storyData = userData.GetStoryData(r.GetStoryId());
				if ((storyData == null) || (storyData.ClearTime < 0.0f))
				{
					continue;
				}
			}

			CUIListItem_PartyList listItem;
			if (i < useListItems.Length)
			{
				listItem = useListItems[i];
			}
			else
			{
				listItem = GameObject.Instantiate(this.m_ClanCall.m_FirstListItem.gameObject).GetComponent<CUIListItem_PartyList>();
				listItem.transform.SetParent(this.m_ClanCall.m_FirstListItem.transform.parent);
				listItem.transform.localScale = Vector3.one;
			}

			listItem.gameObject.SetActive(true);
			listItem.enabled = false;

			itemCount++;
		}

		this.m_ClanCall.m_NumBadge.ValidAction(
			(badge) =>
			{
				badge.m_Root.ValidAction(
					(root) =>
					{
						if (itemCount > 0)
						{
							root.SetActive(true);
							badge.m_NumText.text = Mathf.Clamp(itemCount, 0, 99).ToString();
						}
						else
						{
							root.SetActive(false);
						}
					});
			});
	}

	/// <summary>
	/// Includes inactive children, so every pooled item, the template among them, is hidden.
	/// </summary>
	private void ClearClanCall()
	{
		CUIListItem_PartyList[] useListItems =
			this.m_ClanCall.m_FirstListItem.transform.parent.GetComponentsInChildren<CUIListItem_PartyList>(true);
		foreach(var listItem in useListItems)
		{
			listItem.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Needs exactly one status. It records the team and picks that team's room number as the
	/// invite code (team 1 when inviteTeamId is 1, otherwise team 0). It passes false so EntryRoom
	/// sends the CLAN_JOIN mission count.
	/// </summary>
	private void EntryOnlyRoom(PBRoomInfoResp respPB, int inviteTeamId)
	{
		if (respPB.IsNull() ||
			(respPB.RoomStatuses.Count != 1))
		{
			this.EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
			return;
		}

		var network = CMonoSingleton<CNetworkManager>.Instance;
		network.ClearInviteInfo();
		network.InviteTeamID = inviteTeamId;

		var roomStatus = respPB.RoomStatuses[0];
		network.InviteCode =
			(inviteTeamId == 1) ? roomStatus.RoomNumberTeam1 : roomStatus.RoomNumberTeam0;

		this.EntryRoom(roomStatus, false);
	}
}
