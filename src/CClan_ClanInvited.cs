/*
 * Shows the invitations the player has received to join clans, and sends the player's answer for
 * each one to the server. SetData stores the invitation rows and the count, and Open rebuilds one
 * child unit per row under the tree root. JoinClan and DefusalClan save the target clan id and the
 * kind of answer in fields before the request starts. The response handler reads those fields to
 * find the matching unit and choose the message, so only one answer should be pending at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Pb;

public class CClan_ClanInvited : CClan_BaseFrame
{
	/// <summary>
	/// Template that is cloned once per invitation. A clone without a CClan_InvitedUnit component
	/// is destroyed at once.
	/// </summary>
	[SerializeField] protected GameObject m_ListUnit = null;
	[SerializeField] protected GameObject m_EmptyObject = null;
	[SerializeField] protected Transform m_TreeRoot = null;
	[SerializeField] protected Text m_InvitedNum = null;

    /// <summary>
    /// One Hashtable per invitation, each expected to hold an int "clan_id". An accepted
    /// application writes "apply" = 1 back into its row, so the next rebuild keeps that state.
    /// </summary>
    protected List<Hashtable> m_InvitedList = new List <Hashtable>();

	/// <summary>
	/// Set just before each request and read back in ReceiveReplyClanInvite. A second request
	/// started before the first reply arrives overwrites it.
	/// </summary>
	private int m_TmpClanId = 0;
	private bool m_TmpApply = false;

	/// <summary>
	/// Awake and Open both call Initialize, so this makes sure the count label is reset to "0" only
	/// the first time.
	/// </summary>
	private bool m_Initialize = false;

	#region MonoBehaviour function
	public void Awake()
	{
		Initialize();
	}
	
	protected void Initialize()
	{
		if (m_Initialize) {
			return;
		}
		if (m_InvitedNum) {
			m_InvitedNum.text = "0";
		}
		m_Initialize = true;
	}
	#endregion

	public override void Open()
	{
		Initialize();
		base.Open();
		RefreshInvitedList();
	}
	
	public override void SetData(Hashtable data)
	{
		// When "list" is absent, the previous list is kept. This method only ever turns the empty
		// marker on; hiding it is left to RefreshInvitedList.
		if (data.ContainsKey("list")) {
            m_InvitedList = data["list"] as List<Hashtable>;
		}
		if (m_InvitedList.Count == 0) {
			if (m_EmptyObject) {
				m_EmptyObject.SetActive(true);
			}
		}
		if (m_InvitedNum) {
			m_InvitedNum.text = m_InvitedList.Count.ToString();
		}
	}

	protected void RefreshInvitedList()
	{
		if (m_TreeRoot) {
			// Children are destroyed from last to first. Unity's Destroy takes effect at the end
			// of the frame, so FindUnitFromTree can still see the old units during the same frame.
			for (int i=m_TreeRoot.childCount-1; i>=0; --i) {
				Destroy(m_TreeRoot.GetChild(i).gameObject);
			}
		}
		if (m_InvitedList.Count > 0) {
            for (int i=0; i<m_InvitedList.Count; ++i) {
                CreateInvitedUnit(m_InvitedList[i]);
            }
			if (m_EmptyObject) {
				m_EmptyObject.SetActive(false);
			}
		}
		else {
			if (m_EmptyObject) {
				m_EmptyObject.SetActive(true);
			}
		}
		if (m_InvitedNum) {
			m_InvitedNum.text = m_InvitedList.Count.ToString();
		}
	}

    protected void CreateInvitedUnit(Hashtable unitData)
	{
		GameObject unitObject = (GameObject)Instantiate(m_ListUnit);
		CClan_InvitedUnit unit = unitObject.GetComponent<CClan_InvitedUnit>();
		if (!unit) {
			Destroy(unitObject);
			return;
		}
		// The row object is shared with m_InvitedList, so the "root" entry pointing at this frame
		// also stays in the stored list.
		unitData["root"] = this;
		unitObject.SetActive(true);
		unit.SetUnitData( unitData );
		unit.transform.SetParent(m_TreeRoot);
		// Resets the clone's scale after it is parented under the tree root.
		unit.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Linear search over the current children by ClanID. Returns the first match, or null when
	/// there is no root or no match.
	/// </summary>
	public CClan_InvitedUnit FindUnitFromTree(int clanId)
	{
		if (!m_TreeRoot) {
			return null;
		}
		for (int i=0; i<m_TreeRoot.childCount; ++i) {
			CClan_InvitedUnit unit = m_TreeRoot.GetChild(i).gameObject.GetComponent<CClan_InvitedUnit>();
			if (!unit) {
				continue;
			}
			if (unit.ClanID == clanId) {
				return unit;
			}
		}
		return null;
	}

	public void JoinClan(int clanId)
	{
        Hashtable reply = new Hashtable();
		reply["clan_id"] = clanId;
		// RequestReplyClanInvite only checks whether this key exists; its value is never read.
		reply["join"] = true;
		m_TmpApply = true;
		RequestReplyClanInvite(reply);
	}

	public void DefusalClan(int clanId)
	{
        Hashtable reply = new Hashtable();
		reply["clan_id"] = clanId;
		// RequestReplyClanInvite never reads "defusal". The request becomes REJECT only because
		// the "join" key is missing.
		reply["defusal"] = true;
		m_TmpApply = false;
		RequestReplyClanInvite(reply);
	}
	
	protected void RequestReplyClanInvite(Hashtable data)
	{
		PBReplyClanInvite request = new PBReplyClanInvite();
		// The reply is APPLY whenever a "join" key exists, whatever its value. Any other table
		// counts as REJECT.
		request.ClanId = (!data.ContainsKey("clan_id")) ? 0 : (int)data["clan_id"];
		request.reply = (!data.ContainsKey("join")) ?
			PBReplyClanInvite.Reply.REJECT : PBReplyClanInvite.Reply.APPLY;
		
		m_TmpClanId = request.ClanId;
		StartCoroutine(RequestServerAccess(
			request,
			ReceiveReplyClanInvite,
			FailedReplyClanInvite
		));
	}

	protected void FailedReplyClanInvite()
	{
	}
	
    protected void ReceiveReplyClanInvite(System.Object obj)
	{
		PBReplyClanInviteResp response = obj as PBReplyClanInviteResp;
		// If the unit has already been destroyed, the whole response is ignored. Statuses without
		// a case below also do nothing.
		CClan_InvitedUnit unit = FindUnitFromTree(m_TmpClanId);
		if (unit) {
			switch (response.status) {
			case PBReplyClanInviteResp.Status.SUCCESS:
				if (m_TmpApply) {
					// Marks the first row whose clan_id equals m_TmpClanId as applied. Example:
					// rows with ids 5 and 7 and a pending id of 7 give the second row "apply" = 1.
					for (int i=0; i<m_InvitedList.Count; ++i) {
						if (!m_InvitedList[i].ContainsKey("clan_id")) { continue; }
						if ((int)m_InvitedList[i]["clan_id"] != m_TmpClanId) { continue; }
						m_InvitedList[i]["apply"] = 1;
						break;
					}
					unit.OnApply(true);
					OpenCommonWindowOk( unit.ClanName + "に参加申請を送りました。", ()=>{});
				}
				else {
					// The unit is destroyed only when the message is dismissed. Its row stays in
					// m_InvitedList.
					OpenCommonWindowOk( unit.ClanName + "への参加を拒否しました。", ()=>{ Destroy(unit.gameObject); });
				}
				break;
			case PBReplyClanInviteResp.Status.ERROR_CLAN_NOT_FOUND:
				OpenCommonWindowOk( "申請しようとしたクランが存在しません。", ()=>{ Destroy(unit.gameObject); });
				break;
			case PBReplyClanInviteResp.Status.ERROR_CLAN_MEMBER_OVER:
				OpenCommonWindowOk( "申請しようとしたクランに空きがないため\n参加申請することができませんでした。", ()=>{ Destroy(unit.gameObject); });
				break;
			case PBReplyClanInviteResp.Status.ERROR_HAVE_JOINED:
				// Leaves the unit in place and reloads the clan root screen instead.
				OpenCommonWindowOk( "すでにクランに所属しています。\nクランページに移動します。", ()=>{ CGameInfo_Clan.ReloadClanRoot(); });
				break;
			case PBReplyClanInviteResp.Status.ERROR_DIFFERENT_CLAN:
				OpenCommonWindowOk( "クランに招待してくれたプレイヤーがすでにクランに所属していないため\n参加申請をすることができませんでした。", ()=>{ Destroy(unit.gameObject); });
				break;
			case PBReplyClanInviteResp.Status.ERROR_EXCEED_REPLY_TIME_LIMIT:
				OpenCommonWindowOk( "返答可能期限を過ぎているため\n、参加申請をすることができませんでした。", ()=>{ Destroy(unit.gameObject); });
				break;
			case PBReplyClanInviteResp.Status.ERROR_CLAN_APPLY_ALREADY:
				// The server already has an application from the player, so the row and the unit
				// are marked the same way as after a successful join.
				for (int i=0; i<m_InvitedList.Count; ++i) {
					if (!m_InvitedList[i].ContainsKey("clan_id")) { continue; }
					if ((int)m_InvitedList[i]["clan_id"] != m_TmpClanId) { continue; }
					m_InvitedList[i]["apply"] = 1;
					break;
				}
				unit.OnApply(true);
				OpenCommonWindowOk( unit.ClanName + "にはすでに参加申請をしています。", ()=>{} );
				break;
			case PBReplyClanInviteResp.Status.ERROR_EXCEED_APPLICATIONS_NUMBER:
				// The daily limit leaves both the unit and its row unchanged.
				OpenCommonWindowOk( "今日はこれ以上参加申請をすることはできません。", ()=>{} );
				break;
			}
		}
	}
}
