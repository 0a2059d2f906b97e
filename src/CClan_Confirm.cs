/*
 * Lists pending applications to join the clan together with the member count, and sends an
 * approval or rejection for each one to the server. SetData reads the counts from "info" and
 * rebuilds the rows from "list". OnPermit and OnRefusal ask for confirmation first.
 * RequestReplyClanApply then saves the player id and reply kind, which ReceiveReplyClanApply uses
 * to find the row and decide whether a member was added. A successful approval sets a dirty flag
 * so that Close reloads the clan root once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Pb;

public class CClan_Confirm : CClan_BaseFrame
{
	[SerializeField] protected GameObject m_ListUnit = null;
	[SerializeField] protected Transform m_TreeRoot = null;
	[SerializeField] protected Text m_Members = null;
	[SerializeField] protected Text m_PopNumber = null;
	[SerializeField] protected GameObject m_NumberField = null;
	
	int m_NowMember = 0;
	int m_MaxMember = 0;

	long m_TmpPlayerId = 0;
	/// <summary>
	/// 0 means approval and 1 means rejection. ReceiveReplyClanApply reads it to decide whether to
	/// add a member.
	/// </summary>
	int m_TmpType = 0;
	/// <summary>
	/// Set only by a successful approval, and cleared before the reload so that Close reloads only
	/// once.
	/// </summary>
	bool m_IsDirty = false;

	private bool m_Initialize = false;

	public void Awake()
	{
		Initialize();
	}

	public override void Open()
	{
		Initialize();
		base.Open();
	}

	public override void Close()
	{
		if (m_IsDirty) {
			m_IsDirty = false;
			CGameInfo_Clan.ReloadClanRoot();
		}
		base.Close();
	}

	protected void Initialize()
	{
		if (m_Initialize) {
			return;
		}
		if (m_PopNumber) {
			// The badge starts hidden. RefreshApplyLog shows it again only when there are rows.
			m_NumberField.gameObject.SetActive(false);
		}
		// Clears any children already in the scene before real data arrives.
		PurgeApplyLog();
		m_Initialize = true;
	}
	
	public override void SetData(Hashtable data)
	{
		Initialize();
		if (data.ContainsKey("info")) {
            Hashtable response = data["info"] as Hashtable;
			// Missing keys become 0. When "info" is absent, the previous counts are kept but the
			// label is still refreshed.
			m_NowMember = (!response.ContainsKey("now_members")) ? 0 : (int)response["now_members"];
			m_MaxMember = (!response.ContainsKey("max_members")) ? 0 : (int)response["max_members"];
		}
		RefreshClanMembers();

		if (data.ContainsKey("list")) {
			RefreshApplyLog(data["list"] as List<Hashtable>);
		}
	}

	protected void RefreshClanMembers()
	{
		if (m_Members) {
			m_Members.text = "クランメンバー（"+m_NowMember+"／"+m_MaxMember+"）";
		}
	}

	protected void PurgeApplyLog()
	{
		if (!m_TreeRoot) {
			return;
		}
		for (int i=m_TreeRoot.childCount-1; i>=0; --i) {
			Destroy(m_TreeRoot.GetChild(i).gameObject);
		}
	}

    protected void RefreshApplyLog(List<Hashtable> loglist)
	{
		PurgeApplyLog();
        for (int i = 0; i < loglist.Count; ++i) {
            CreateLogUnit(loglist[i]);
		}
		// Example: 3 rows show the badge with "3", and 0 rows hide it.
		if (m_PopNumber && loglist.Count != 0) {
			m_NumberField.gameObject.SetActive(true);
			m_PopNumber.text = loglist.Count.ToString();
		}else{
			m_NumberField.gameObject.SetActive(false);
		}
	}
	
	protected void CreateLogUnit(Hashtable unitData)
	{
		GameObject unitObject = (GameObject)Instantiate(m_ListUnit);
		CClan_ConfirmUnit unit = unitObject.GetComponent<CClan_ConfirmUnit>();
		if (!unit) {
			Destroy(unitObject);
			return;
		}
		unitData["root"] = this;
		unitObject.SetActive(true);
		unit.SetUnitData( unitData );
		unit.transform.SetParent(m_TreeRoot);
		unit.transform.localScale = Vector3.one;
	}
	
	public CClan_ConfirmUnit FindUnitFromTree(long playerId)
	{
		if (!m_TreeRoot) {
			return null;
		}
		for (int i=0; i<m_TreeRoot.childCount; ++i) {
			CClan_ConfirmUnit unit = m_TreeRoot.GetChild(i).gameObject.GetComponent<CClan_ConfirmUnit>();
			if (!unit) {
				continue;
			}
			if (unit.PlayerID == playerId) {
				return unit;
			}
		}
		return null;
	}

	public void OnClose()
	{
		Close();
	}

	public void OnPermit(long playerId)
	{
		CClan_ConfirmUnit unit = FindUnitFromTree(playerId);
		if (unit) {
            OpenCommonWindowOkCancel( unit.PlayerName + "のクランへの参加を許可します。\nよろしいですか？", ()=>{
                Hashtable data = new Hashtable();
                data["permit"] = true;
                data["playerid"] = playerId;
                RequestReplyClanApply(data);
            }, ()=>{} );
		}
	}

	public void OnRefusal(long playerId)
	{
		CClan_ConfirmUnit unit = FindUnitFromTree(playerId);
		if (unit) {
            OpenCommonWindowOkCancel( unit.PlayerName + "の参加申請を拒否します。\nよろしいですか？", ()=>{
                Hashtable data = new Hashtable();
                data["refusal"] = true;
                data["playerid"] = playerId;
                RequestReplyClanApply(data);
            }, ()=>{} );
		}
	}
	
	protected void RequestReplyClanApply(Hashtable data)
	{
		PBReplyClanApply request = new PBReplyClanApply();
		// If neither key is present, apply_status keeps its default and m_TmpType keeps its
		// previous value.
		if (data.ContainsKey("permit")) {
			request.apply_status = PBReplyClanApply.ApplyStatus.APPROVAL;
			m_TmpType = 0;
		}
		else if (data.ContainsKey("refusal")) {
			request.apply_status = PBReplyClanApply.ApplyStatus.REJECT;
			m_TmpType = 1;
		}
		// The value must be a boxed long for this cast to work. OnPermit and OnRefusal store the
		// long playerId directly.
		request.JoinPlayerId = (!data.ContainsKey("playerid")) ?
			0L : (long)data["playerid"];
		
		m_TmpPlayerId = request.JoinPlayerId;
		StartCoroutine(RequestServerAccess(
			request,
			ReceiveReplyClanApply,
			FailedReplyClanApply
		));
	}
	
	public void FailedReplyClanApply()
	{
	}
	
	protected void ReceiveReplyClanApply(System.Object obj)
	{
		PBReplyClanApplyResp response = obj as PBReplyClanApplyResp;
		CClan_ConfirmUnit unit = FindUnitFromTree(m_TmpPlayerId);
		if (unit) 
		{
			switch (response.status) 
			{
			case PBReplyClanApplyResp.Status.SUCCESS:
				// An approval raises the shown count, for example 9/20 becomes 10/20. Both
				// approval and rejection remove the row at once without a message.
				if (m_TmpType == 0) 
				{
					m_NowMember++;
					RefreshClanMembers();
					m_IsDirty = true;
				}
				Destroy(unit.gameObject);
				break;
			case PBReplyClanApplyResp.Status.ERROR_CLAN_BELONG_ALREADY:
				// These errors remove the row when the message is dismissed. FAILURE leaves the
				// row in place.
				OpenCommonWindowOk( unit.PlayerName + "はすでに別のクランに所属しています", ()=>{ Destroy(unit.gameObject); });
				break;
			case PBReplyClanApplyResp.Status.ERROR_CLAN_MEMBER_OVER:
				OpenCommonWindowOk( "クランの参加人数の上限に達したため\n参加依頼は削除されました", ()=>{ Destroy(unit.gameObject); });
				break;
			case PBReplyClanApplyResp.Status.FAILURE:
				OpenCommonWindowOk( "不明なエラー", ()=>{} );
				break;
			}
		}
	}
}
