/*
 * Holds one ranking entry read from the Hashtable that ClanRankingRecordFrame.ReceiveClanRanking
 * fills, turning values into strings and finding the leader's name among the members.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class ClanRankingRecordNodeBase 
{
	public List<PBClanRankingRecResp.Clan.Member> ClanMemberList = new List<PBClanRankingRecResp.Clan.Member>();

    public int Rank { get; private set; }
    public string Name { get; private set; }
    public int ClanId { get; private set; }
    public string ClanPoint { get; private set; }
    public string BgEmblemPath { get; private set; }
    public string MainEmblemPath { get; private set; }
    public string CranLeaderName { get; private set; }
    public string Motto { get; private set; }
    public string Place { get; private set; }
    public string Frequency { get; private set; }
    public string Requirement { get; private set; }
    
    public virtual void SetData(Hashtable inData)
    {
        // Unboxing needs the stored value to be exactly an int; the frame stores its int counter
        // here.
        Rank = (int)inData["rank"];
        Name = inData["name"].ToString();
        ClanPoint = inData["clan_point"].ToString();
        MainEmblemPath = inData["main_emblem_path"].ToString();
        BgEmblemPath = inData["bg_emblem_path"].ToString();
        Motto = inData["motto"].ToString();
        Place = inData["place"].ToString();
        Frequency = inData["frequency"].ToString();
        Requirement = inData["requirement"].ToString();
        ClanMemberList = (List<PBClanRankingRecResp.Clan.Member>)inData["members"];

        // Every member is checked: if several are LEADER the last one wins, and if none is,
        // CranLeaderName keeps its earlier value.
        ClanMemberList.ForEach(member =>
        {
            if(member.position == PBClanRankingRecResp.Clan.Member.Position.LEADER)
            {
                CranLeaderName = member.Name;
            }

        });
    }
}
