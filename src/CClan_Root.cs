using System;
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;

/// <summary>
/// クラン画面のルート: fetches the own clan when the scene opens and on reload, then fills the
/// own-clan page from PBMyClan, or the invitation list when the player has no clan
/// </summary>
public class CClan_Root : CClan_ServerAccess
{
	[SerializeField] private GameObject m_BelongRoot = null;		// 所属している時
	[SerializeField] private GameObject m_NotBelongRoot = null;		// 所属していない時
	[SerializeField] private CClan_BaseFrame m_Belong = null;		// 所属クラン (CClan_Belong)
	[SerializeField] private CClan_BaseFrame m_Invited = null;		// 招待一覧 (CClan_ClanInvited)

	public bool BelongClan()
	{
		IUserClanData clanData = CSaveDataManager.Instance.UserData.GetClanData();
		return clanData != null && clanData.IsJoinClan;
	}

	/// <summary>
	/// クラン情報を取り直して表示を切り替える
	/// </summary>
	public void ReloadClanInformation()
	{
		StartCoroutine( CSaveDataManager.Instance.SrvSyncC_Clan( ApplyBelong ) );
	}

	private void Start()
	{
		ReloadClanInformation();
	}

	private void ApplyBelong()
	{
		bool belong = BelongClan();
		if( m_BelongRoot != null ) m_BelongRoot.SetActive( belong );
		if( m_NotBelongRoot != null ) m_NotBelongRoot.SetActive( !belong );

		if( !belong )
		{
			StartCoroutine( RequestServerAccess( new PBClanInviteLog(), ReceiveClanInviteLog, () => {} ) );
		}
		else if( m_Belong != null )
		{
			m_Belong.SetData( CreateMyClanData( CSaveDataManager.Instance.pbMyClanResp ) );
			m_Belong.Open();
		}
	}

	/// <summary>
	/// "info": the clan and the player's own role; "members": one row a member
	/// </summary>
	private Hashtable CreateMyClanData( PBMyClanResp i_Resp )
	{
		Hashtable info = new Hashtable();
		info["name"] = i_Resp.Name;
		info["motto"] = i_Resp.Motto;
		info["requirement_id"] = (int)i_Resp.requirement;
		info["requirement"] = CGameInfo_Clan.GetRequirementString( (int)i_Resp.requirement );
		info["location_id"] = (int)i_Resp.place;
		info["location"] = CGameInfo_Clan.GetLocationString( (int)i_Resp.place );
		info["frequency_id"] = (int)i_Resp.frequency;
		info["frequency"] = CGameInfo_Clan.GetFrequencyString( (int)i_Resp.frequency );
		info["clan_point"] = i_Resp.ClanPoint;
		info["now_members"] = i_Resp.Members.Count;
		info["max_members"] = i_Resp.MaxMemberNum;
		info["main_emblem_path"] = i_Resp.MainEmblemPath;
		info["bg_emblem_path"] = i_Resp.BgEmblemPath;
		if( i_Resp.Emblem != null )
		{
			info["main_emblem_id"] = i_Resp.Emblem.MainEmblemId;
			info["bg_emblem_id"] = i_Resp.Emblem.BgEmblemId;
		}
		EClanPosition position = CSaveDataManager.Instance.UserData.GetClanData().ClanPosition;
		if( position == EClanPosition.Leader ) info["leader"] = true;
		else if( position == EClanPosition.SubLeader ) info["subleader"] = true;

		List<Hashtable> members = new List<Hashtable>();
		foreach( PBMyClanResp.Member member in i_Resp.Members )
		{
			Hashtable unit = new Hashtable();
			unit["pid"] = member.PlayerId;
			unit["name"] = member.Name;
			unit["level"] = member.Level;
			unit["win"] = member.Win;
			unit["lose"] = member.Lose;
			unit["battle_point"] = member.BattlePoint;
			unit["last_character_id"] = member.LastCharacterId;
			// GreetingFlg -1 is the player himself (as CUserClanData reads it), 1 a member already greeted
			if( member.GreetingFlg == -1 ) unit["mine"] = true;
			else unit["greet"] = member.GreetingFlg;
			if( member.position == PBMyClanResp.Member.Position.LEADER ) unit["leader"] = true;
			else if( member.position == PBMyClanResp.Member.Position.SUB_LEADER ) unit["subleader"] = true;
			members.Add( unit );
		}

		Hashtable data = new Hashtable();
		data["info"] = info;
		data["members"] = members;
		return data;
	}

	/// <summary>
	/// Every status sends a list to the invitation page, so it is emptied rather than left stale.
	/// </summary>
	private void ReceiveClanInviteLog( object i_Obj )
	{
		PBClanInviteLogResp resp = i_Obj as PBClanInviteLogResp;
		List<Hashtable> list = new List<Hashtable>();
		if( resp != null && resp.status == PBClanInviteLogResp.Status.SUCCESS )
		{
			foreach( PBClanInviteLogResp.InviteLog log in resp.InviteLogs )
			{
				Hashtable unit = new Hashtable();
				unit["clan_id"] = log.ClanId;
				unit["clan_name"] = log.ClanName;
				unit["clan_now"] = log.MemberNum;
				unit["clan_max"] = log.MaxMemberNum;
				unit["clan_motto"] = log.Motto;
				unit["frequency"] = CGameInfo_Clan.GetFrequencyString( (int)log.Frequency );
				unit["location"] = CGameInfo_Clan.GetLocationString( (int)log.Place );
				unit["apply"] = log.ApplyFlg;

				// LimitDate is UTC ticks, shown in local time
				DateTime limit = new DateTime( log.LimitDate, DateTimeKind.Utc ).ToLocalTime();
				Hashtable datetime = new Hashtable();
				datetime["y"] = limit.Year;
				datetime["m"] = limit.Month;
				datetime["d"] = limit.Day;
				datetime["h"] = limit.Hour;
				datetime["i"] = limit.Minute;
				unit["limit"] = datetime;
				list.Add( unit );
			}
		}

		if( m_Invited == null ) return;
		Hashtable data = new Hashtable();
		data["list"] = list;
		m_Invited.SetData( data );
		m_Invited.Open();
	}
}
