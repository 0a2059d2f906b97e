/*
 * Wraps one protobuf clan member as the data item for member rows.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class ClanRecordMemberNodeBase 
{
    public PBClanRankingRecResp.Clan.Member member;

    public virtual void SetData(PBClanRankingRecResp.Clan.Member inMember)
    {
        member = inMember;
    }
}
