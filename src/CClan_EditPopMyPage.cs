/*
 * Drives the member-management panel inside a profile window. RefreshData picks one of three
 * frames (leader, sub-leader or plain) from the keys the member Hashtable holds, and the leader
 * frame also swaps between appoint and dismiss buttons. Kick, appoint and dismiss each ask for
 * confirmation, then send a clan edit request whose order is kept in m_TmpOrders so the reply
 * handler can word its message. Replies that change or invalidate membership set m_isDirty, and
 * Close reloads the clan root only when that flag is set.
 */
using System.Collections;
using UnityEngine;

public class CClan_EditPopMyPage : CClan_BaseFrame
{
	[SerializeField]
	private CUI_MyPage m_MypageWindow;

	[SerializeField]
	private GameObject m_LeaderFrame;

	[SerializeField]
	private GameObject m_SubFrame;

	[SerializeField]
	private GameObject m_NormalFrame;

	[SerializeField]
	private GameObject m_SubAppointment;

	[SerializeField]
	private GameObject m_SubFiring;

	/// <summary>
	/// Holds the order of the last request sent, since the reply handler receives only the response
	/// object.
	/// </summary>
	private Pb.PBClanEditMode.Orders m_TmpOrders;

	/// <summary>
	/// Set from reply dialogs; consumed and cleared by Close.
	/// </summary>
	private bool m_isDirty;

	private Hashtable m_MemberData = new Hashtable();

	public void Start()
	{
	}

	public override void Open()
	{
		base.Open();

		RefreshData();
	}

	public override void Close()
	{
		// Clearing the flag before the reload keeps a repeated Close from reloading twice.
		if (m_isDirty)
		{
			m_isDirty = false;
			CGameInfo_Clan.ReloadClanRoot();
		}
	}

	public override void SetData(Hashtable data)
	{
		m_MemberData = data;
		// Refreshing here as well as in Open lets the frames match new data even while the panel
		// is already open.
		RefreshData();
	}

	protected void RefreshData()
	{
		// Order matters: "mine" is checked first, so one's own profile gets the plain frame even
		// when owner keys are present. Example: "owner_subleader" with a target holding
		// "subleader" shows the plain frame, while the same owner with a target holding neither
		// key gets the sub-leader frame.
		if (m_MemberData.ContainsKey("mine"))
		{
			ActiveNormalFrame();
		}
		else if (m_MemberData.ContainsKey("owner_leader"))
		{
			ActiveLeaderFrame();
		}
		else if (m_MemberData.ContainsKey("owner_subleader"))
		{
			if (m_MemberData.ContainsKey("leader") || m_MemberData.ContainsKey("subleader"))
			{
				ActiveNormalFrame();
			}
			else
			{
				ActiveSubFrame();
			}
		}
		else
		{
			ActiveNormalFrame();
		}
	}

	public void ActiveLeaderFrame()
	{
		if (m_LeaderFrame)
			m_LeaderFrame.SetActive(true);

		if (m_SubFrame)
			m_SubFrame.SetActive(false);

		if (m_NormalFrame)
			m_NormalFrame.SetActive(false);

		// A target who is already a sub-leader gets the dismiss button and anyone else gets the
		// appoint button, so only one of the two is shown.
		if (m_MemberData.ContainsKey("subleader"))
		{
			if (m_SubAppointment != null)
			{
				m_SubAppointment.gameObject.SetActive(false);
			}

			if (m_SubFiring != null)
			{
				m_SubFiring.gameObject.SetActive(true);
			}
		}
		else
		{
			if (m_SubAppointment != null)
			{
				m_SubAppointment.gameObject.SetActive(true);
			}

			if (m_SubFiring != null)
			{
				m_SubFiring.gameObject.SetActive(false);
			}
		}
	}

	public void ActiveSubFrame()
	{
		if (m_LeaderFrame)
			m_LeaderFrame.SetActive(false);

		if (m_SubFrame)
			m_SubFrame.SetActive(true);

		if (m_NormalFrame)
			m_NormalFrame.SetActive(false);
	}

	public void ActiveNormalFrame()
	{
		if (m_LeaderFrame)
			m_LeaderFrame.SetActive(false);

		if (m_SubFrame)
			m_SubFrame.SetActive(false);

		if (m_NormalFrame)
			m_NormalFrame.SetActive(true);
	}

	public void OnClose()
	{
		Close();
	}

	public void OnKick()
	{
		// A missing "name" key leaves the message starting with the fixed text alone.
		string name = (!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString();
		string message = name + " をクランから脱退させます。\nよろしいですか？";
		OpenCommonWindowOkCancel(message, delegate()
		{
			RequestClanEditMode(Pb.PBClanEditMode.Orders.KICK);
		}, delegate()
		{
			// Release
		});
	}

	public void OnAppointment()
	{
		string name = (!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString();
		string message = name + " をサブリーダーに任命します。\nよろしいですか？";
		OpenCommonWindowOkCancel(message, delegate ()
		{
			RequestClanEditMode(Pb.PBClanEditMode.Orders.ELECT_SUB_LEADER);
		}, delegate ()
		{
			// Release
		});
	}

	public void OnFiring()
	{
		string name = (!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString();
		string message = name + " をサブリーダーから解任します。\nよろしいですか？";
		OpenCommonWindowOkCancel(message, delegate ()
		{
			RequestClanEditMode(Pb.PBClanEditMode.Orders.REMOVE_SUB_LEADER);
		}, delegate ()
		{
			// Release
		});
	}

	/// <summary>
	/// クラン編集モードのリクエストする.
	/// </summary>
	protected void RequestClanEditMode(Pb.PBClanEditMode.Orders orders)
	{
		Pb.PBClanEditMode edit = new Pb.PBClanEditMode();
		// Sends player ID 0 when "player_id" is absent, and a present value must be boxed as a
		// long; the emblem is a fresh empty object.
		edit.PlayerId = (!m_MemberData.ContainsKey("player_id")) ? 0L : (long)m_MemberData["player_id"];
		edit.Emblem = new Pb.PBClanEditMode.ClanEmblem();
		edit.orders = orders;
		// Saved for ReceiveClanEditMode, which picks the success message from it.
		m_TmpOrders = edit.orders;
		StartCoroutine(
			RequestServerAccess(
				edit,
				ReceiveClanEditMode,
				delegate () 
				{
					FailedClanEditMode();
				}));
	}

	/// <summary>
	/// クラン編集モードのリクエスト失敗.
	/// </summary>
	protected void FailedClanEditMode()
	{
	}

	/// <summary>
	/// クラン編集モードのレスポンス受信.
	/// </summary>
	protected void ReceiveClanEditMode(object obj)
	{
		Pb.PBClanEditModeResp resp = obj as Pb.PBClanEditModeResp;
		switch (resp.status)
		{
			case Pb.PBClanEditModeResp.Status.SUCCESS:
				{
					string message = string.Empty;
					// An order outside these three cases leaves the message empty.
					switch (m_TmpOrders)
					{
						case Pb.PBClanEditMode.Orders.ELECT_SUB_LEADER:
							message = ((!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString()) + " をサブリーダーに任命しました。";
							break;

						case Pb.PBClanEditMode.Orders.REMOVE_SUB_LEADER:
							message = ((!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString()) + " をサブリーダーから解任しました。";
							break;

						case Pb.PBClanEditMode.Orders.KICK:
							message = ((!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString()) + " をクランから脱退させました。";
							break;
					}
					OpenCommonWindowOk(message, delegate ()
					{
						// Success marks the data dirty so the clan root reloads when the panel
						// closes.
						m_isDirty = true;

						// Closes through the window when one is assigned, otherwise closes this
						// panel directly; the same pattern repeats in the other closing branches.
						if (m_MypageWindow != null)
						{
							m_MypageWindow.OnClick_Close();
						}
						else
						{
							Close();
						}
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_UNAUTHORIZED_PLAYER:
				{
					OpenCommonWindowOk("編集する権限がありません", delegate ()
					{
						m_isDirty = true;

						if (m_MypageWindow != null)
						{
							m_MypageWindow.OnClick_Close();
						}
						else
						{
							Close();
						}
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_CLAN_MEMBER_NOT_FOUND:
				{
					OpenCommonWindowOk("クランメンバーが存在しません", delegate ()
					{
						m_isDirty = true;

						if (m_MypageWindow != null)
						{
							m_MypageWindow.OnClick_Close();
						}
						else
						{
							Close();
						}
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_SUB_LEADER_MAX_SIZE:
				{
					// Unlike the other closing branches, this one and FAILURE close without
					// setting the dirty flag, so no clan reload follows.
					OpenCommonWindowOk("これ以上サブリーダーを任命することはできません。", delegate ()
					{
						if (m_MypageWindow != null)
						{
							m_MypageWindow.OnClick_Close();
						}
						else
						{
							Close();
						}
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_NOT_HAVE_JOINED:
				{
					OpenCommonWindowOk("クランに所属していません", delegate ()
					{
						m_isDirty = true;

						if (m_MypageWindow != null)
						{
							m_MypageWindow.OnClick_Close();
						}
						else
						{
							Close();
						}
					});
				}
				break;

			// From here through the motto errors, replies only show a dialog; the panel stays open
			// and nothing is marked dirty.
			case Pb.PBClanEditModeResp.Status.ERROR_ELECTED_SUB_LEADER_ALREADY:
				{
					OpenCommonWindowOk((((!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString()) + "はすでにサブリーダーです。"), delegate ()
					{
						// Released.
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_IS_NOT_SUB_LEADER:
				{
					OpenCommonWindowOk((((!m_MemberData.ContainsKey("name")) ? string.Empty : m_MemberData["name"].ToString()) + "はサブリーダーではありません。"), delegate ()
					{
						// Released.
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.UPDATE_STATUS_NOT_FOUND:
				{
					OpenCommonWindowOk("更新対象が設定されていません", delegate ()
					{
						// Released.
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_MAX_SIZE_FOR_MOTTO:
				{
					OpenCommonWindowOk("入力されたモットーが長すぎます。\nモットーを変更してください。", delegate ()
					{
						// Released.
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.ERROR_NG_WORD_MATCH_FOR_MOTTO:
				{
					OpenCommonWindowOk("入力されたモットーに不適切な文が含まれています。\nモットーを変更してください。", delegate ()
					{
						// Released.
					});
				}
				break;

			case Pb.PBClanEditModeResp.Status.FAILURE:
				{
					OpenCommonWindowOk("不明なエラー", delegate ()
					{
						if (m_MypageWindow != null)
						{
							m_MypageWindow.OnClick_Close();
						}
						else
						{
							Close();
						}
					});
				}
				break;
		}
	}
}
