/*
 * Shows a player-profile popup for a clan member. Open fetches either the local player's info or
 * the info of the member given by SetData, builds a CUI_MyPage window from the reply, and opens
 * the CClan_EditPopMyPage inside that window with the same member data. SetData must run before
 * Open, since both the request choice and the nested popup read m_MemberData. Request failures,
 * failure replies and the window's close callback all route back to Close, which shuts the nested
 * popup and hides the window before the base close runs.
 */
using System.Collections;
using UnityEngine;

public class CClan_EditPop : CClan_BaseFrame
{
	private CUI_MyPage m_MypageWindow;

	/// <summary>
	/// Starts empty, so Open without SetData takes the other-player path and requests player ID 0.
	/// </summary>
	private Hashtable m_MemberData = new Hashtable();

	public override void Open()
	{
		base.Open();

		// Hides a window left from an earlier opening until a new reply activates one.
		if (m_MypageWindow != null)
			m_MypageWindow.gameObject.SetActive(false);

		if (m_MemberData.ContainsKey("mine"))
		{
			RequestMyPlayerInfo();
		}
		else
		{
			RequestPlayerInfo();
		}
	}

	public override void Close()
	{
		if (m_MypageWindow != null)
		{
			// The true argument searches inactive children too, so the nested popup is found even
			// when its object is disabled.
			CClan_EditPopMyPage popupBehaviour = m_MypageWindow.gameObject.GetComponentInChildren<CClan_EditPopMyPage>(true);
			if (popupBehaviour != null)
			{
				popupBehaviour.Close();
			}

			m_MypageWindow.gameObject.SetActive(false);
		}

		base.Close();
	}

	public override void SetData(Hashtable data)
	{
		m_MemberData = data;
	}

	/// <summary>
	/// マイページパラメータのリクエストする.
	/// </summary>
	protected void RequestMyPlayerInfo()
	{
		// The own-profile request uses the socket manager's player ID, not anything in the member
		// data.
		Pb.PBPlayerInfo info = new Pb.PBPlayerInfo(CMonoSingleton<CWebSocketManager>.Instance.PlayerID);
		StartCoroutine(
			RequestServerAccess(
				info,
				ReceiveMyPlayerInfo,
				delegate () 
				{
					FailedPlayerInfo();
				}));
	}

	/// <summary>
	/// マイページパラメータのリクエストする.
	/// </summary>
	protected void RequestPlayerInfo()
	{
		Pb.PBPlayerInfo info = new Pb.PBPlayerInfo();
		// A missing "player_id" sends 0; a present value must be boxed as a long or the unboxing
		// throws.
		info.PlayerId = (!m_MemberData.ContainsKey("player_id")) ? 0L : (long)m_MemberData["player_id"];
		StartCoroutine(
			RequestServerAccess(
				info,
				ReceivePlayerInfo,
				delegate ()
				{
					FailedPlayerInfo();
				}));
	}

	/// <summary>
	/// マイページパラメータのリクエスト失敗.
	/// </summary>
	protected void FailedPlayerInfo()
	{
		Close();
	}

	/// <summary>
	/// マイページパラメータのレスポンス受信(マイページのみ).
	/// </summary>
	protected void ReceiveMyPlayerInfo(object obj)
	{
		Pb.PBPlayerInfoResp resp = obj as Pb.PBPlayerInfoResp;
		if (resp.CheckNull() || resp.status != Pb.PBPlayerInfoResp.Status.SUCCESS)
		{
			OpenCommonWindowOk("プレイヤーデータの取得に失敗しました", delegate ()
			{
				Close();
			});

			return;
		}

		m_MypageWindow = CUI_MyPage.GetInstanceClanPop(resp, null, delegate ()
		{
			Close();
		});

		m_MypageWindow.gameObject.SetActive(true);

		// The same member data is handed on, so the nested popup chooses its frame and buttons
		// from the same keys.
		CClan_EditPopMyPage popupBehaviour = m_MypageWindow.gameObject.GetComponentInChildren<CClan_EditPopMyPage>(true);
		if (popupBehaviour != null)
		{
			popupBehaviour.SetData(m_MemberData);
			popupBehaviour.Open();
		}
	}

	/// <summary>
	/// マイページパラメータのレスポンス受信.
	/// </summary>
	protected void ReceivePlayerInfo(object obj)
	{
		Pb.PBPlayerInfoResp resp = obj as Pb.PBPlayerInfoResp;
		// Only SUCCESS and FAILURE are handled; any other status takes no action here.
		switch (resp.status)
		{
			case Pb.PBPlayerInfoResp.Status.SUCCESS:
				{
					CMyPageData data = new CMyPageData();
					CUserClanData userClanData = new CUserClanData();
					// The player ID comes from the member data rather than the response, falling
					// back to 0 when absent.
					data.m_PlayerId = (!m_MemberData.ContainsKey("player_id")) ? 0L : (long)m_MemberData["player_id"];
					data.m_UserName = resp.PlayerName;
					data.m_Exp = (ulong)resp.Exp;

					// クランポジション判定
					if (m_MemberData.ContainsKey("leader"))
					{
						// Leader wins when both "leader" and "subleader" are present; only the
						// keys' presence is checked, not their values.
						data.m_ClanPosition = EClanPosition.Leader;
					}
					else if (m_MemberData.ContainsKey("subleader"))
					{
						data.m_ClanPosition = EClanPosition.SubLeader;
					}
					else
					{
						data.m_ClanPosition = EClanPosition.Member;
					}
					data.m_ClanName = resp.ClanName;

					data.m_PlayerComment = resp.Introduction;
					data.m_PlayCharacter = (ECharacter)resp.LastCharacterId;
					data.m_FavoriteCharacter = (ECharacter)resp.LastCharacterId;

					data.m_StoryBattleHistory.m_TotalMatchMvpCount = (uint)resp.StoryBattle.TotalMatchMvpCount;
					data.m_StoryBattleHistory.m_TotalPlayerKillCount = (uint)resp.StoryBattle.TotalPlayerKillCount;
					data.m_StoryBattleHistory.m_TotalPlayerHeadShotKillCount = (uint)resp.StoryBattle.TotalPlayerHeadShotKillCount;
					data.m_StoryBattleHistory.m_BestPlayerContinuousKillCount = (uint)resp.StoryBattle.BestPlayerContinousKillCount;
					data.m_StoryBattleHistory.m_TotalFieldObjectKillCount = (uint)resp.StoryBattle.TotalFieldObjectKillCount;

					// The clan data shown is built locally: membership is set to true, and name
					// and position are copied from the data just filled in.
					userClanData.joinClan = true;
					userClanData.clanName = data.m_ClanName;
					userClanData.clanPosition = data.m_ClanPosition;

					m_MypageWindow = CUI_MyPage.GetInstanceClanPop(data, userClanData, null, delegate ()
					{
						Close();
					});

					m_MypageWindow.gameObject.SetActive(true);

					CClan_EditPopMyPage popupBehaviour = m_MypageWindow.gameObject.GetComponentInChildren<CClan_EditPopMyPage>(true);
					if (popupBehaviour != null)
					{
						popupBehaviour.SetData(m_MemberData);
						popupBehaviour.Open();
					}
				}
				break;

			case Pb.PBPlayerInfoResp.Status.FAILURE:
				{
					OpenCommonWindowOk("プレイヤーデータの取得に失敗しました", delegate ()
					{
						Close();
					});
				}
				break;
		}
	}
}
