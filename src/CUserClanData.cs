/*
 * Holds the player's clan membership state: whether they belong to a clan, the clan's name, their
 * rank in it and the clan's join rule. It is filled from another clan record, from the server's
 * own-clan response, or from a comma-separated 'key#value' save string. MakeSaveDataString writes
 * rank and rule in that string as enum names. ParseSaveDataString reads the string back and
 * discards everything through Clear if a rank or rule name is not recognised. Equals and
 * GetHashCode compare all four fields.
 */
using Pb;
using UnityEngine;

public class CUserClanData : IUserClanData
{
    public bool joinClan;

    public string clanName;

    public EClanPosition clanPosition;

    public EClanRequirement clanRequirement;


    private const string Str_IsJoinClan = "Join";

    private const string Str_ClanName = "ClNam";

    private const string Str_ClanPosition = "ClPos";

    private const string Str_ClanRequirement = "ClReq";


    public CUserClanData()
    {
        Clear();
    }

    public CUserClanData(IUserClanData i_Data)
    {
        CopyFrom(i_Data);
    }

    public CUserClanData(PBMyClanResp i_pbData)
    {
        CopyFrom(i_pbData);
    }


    public bool IsJoinClan { get { return this.joinClan; } }

    public string ClanName { get { return this.clanName; } }

    public EClanPosition ClanPosition { get { return this.clanPosition; } }

    public EClanRequirement ClanRequirement { get { return this.clanRequirement; } }


    /// <summary>
    /// The name is reset to an empty string rather than null, since GetHashCode calls
    /// clanName.GetHashCode.
    /// </summary>
    public void Clear()
    {
        this.joinClan = false;
        this.clanName = string.Empty;
        this.clanPosition = EClanPosition.Member;
        this.clanRequirement = EClanRequirement.FREE;
    }

    public void CopyFrom(IUserClanData i_Data)
    {
        if (i_Data != null)
        {
            this.joinClan = i_Data.IsJoinClan;
            this.clanName = i_Data.ClanName;
            this.clanPosition = i_Data.ClanPosition;
            this.clanRequirement = i_Data.ClanRequirement;
        }
        else
        {
            Clear();
        }
    }

    public void CopyFrom(PBMyClanResp i_Data)
    {
        if (i_Data != null)
        {
            // Membership is true only for a SUCCESS status, and a null or empty name is stored as
            // an empty string.
            joinClan = i_Data.status == PBMyClanResp.Status.SUCCESS;
            clanName = (string.IsNullOrEmpty(i_Data.Name) == true ? string.Empty : i_Data.Name);
            // Rank starts as Member and is overwritten only by the first member whose GreetingFlg
            // is -1. The loop stops at that member, so later entries are ignored, and if no member
            // matches the rank stays Member.
            clanPosition = EClanPosition.Member;
            foreach (PBMyClanResp.Member memberData in i_Data.Members)
            {
                if (memberData.GreetingFlg != -1)
                {
                    continue;
                }

                switch (memberData.position)
                {
                    case PBMyClanResp.Member.Position.LEADER:
                        clanPosition = EClanPosition.Leader;
                        break;
                    case PBMyClanResp.Member.Position.SUB_LEADER:
                        clanPosition = EClanPosition.SubLeader;
                        break;
                    case PBMyClanResp.Member.Position.NORMAL:
                        clanPosition = EClanPosition.Member;
                        break;
                }
                break;
            }

            // A requirement outside these three cases leaves clanRequirement unchanged. After the
            // PBMyClanResp constructor that is the enum's zero value, because Clear is not run
            // first.
            switch (i_Data.requirement)
            {
                case PBMyClanResp.Requirement.FREE:
                    this.clanRequirement = EClanRequirement.FREE;
                    break;
                case PBMyClanResp.Requirement.INVITE_ONLY:
                    this.clanRequirement = EClanRequirement.INVITE_ONLY;
                    break;
                case PBMyClanResp.Requirement.NO_JOIN:
                    this.clanRequirement = EClanRequirement.NO_JOIN;
                    break;
            }
        }
        else
        {
            Clear();
        }
    }


    public override bool Equals(System.Object i_Obj)
    {
        if (i_Obj == null || !this.GetType().Equals(i_Obj.GetType()))
        {
            return false;
        }
        CUserClanData cp = (CUserClanData)i_Obj;
        // The two joinClan tests together mean the flags are equal; string.Compare returns 0 for
        // equal names and also when both are null.
        return ((this.joinClan && cp.joinClan ||
                !this.joinClan && !cp.joinClan) &&
                (string.Compare(this.clanName, cp.clanName) == 0) &&
                this.clanPosition == cp.clanPosition &&
                this.clanRequirement == cp.clanRequirement);
    }

    public override int GetHashCode()
    {
        return
            this.joinClan.GetHashCode() ^
            this.clanName.GetHashCode() ^
            this.clanPosition.GetHashCode() ^
            this.clanRequirement.GetHashCode();
    }


    public string MakeSaveDataString()
    {
        string s = string.Empty;

        s += CUserClanData.Str_IsJoinClan + '#' + joinClan.ToString();
        s += ',';
        s += CUserClanData.Str_ClanName + '#' + clanName.ToString();
        s += ',';
        s += CUserClanData.Str_ClanPosition + '#' + clanPosition.ToString();
        s += ',';
        s += CUserClanData.Str_ClanRequirement + '#' + clanRequirement.ToString();

        return s;
    }

    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            // These flags record an unrecognised rank or rule name. No other key can fail, so a
            // string with none of the keys still returns true and keeps the earlier values.
            bool isErrorClanPosition = false;
            bool isErrorClanRequirement = false;

            // # カンマ区切りのデータ.
            string[] data = i_Str.Split(',');
            foreach (string str in data)
            {
                string[] param = str.Split('#');
                if (param.Length != 2)
                {
                    continue;
                }

                if (param[0] == CUserClanData.Str_IsJoinClan)
                {
                    this.joinClan = param[1].ToBool();
                }
                else if (param[0] == CUserClanData.Str_ClanName)
                {
                    this.clanName = param[1].ToString();
                }
                else if (param[0] == CUserClanData.Str_ClanPosition)
                {
                    // IsDefined with a string checks for an exact, case-sensitive member name, the
                    // same form ToString wrote. 'Leader' is accepted, while 'leader' or a number
                    // string such as '1' fails.
                    if (System.Enum.IsDefined(typeof(EClanPosition), param[1]) == true)
                    {
                        this.clanPosition = (EClanPosition)System.Enum.Parse(typeof(EClanPosition), (param[1]));
                    }
                    else
                    {
                        isErrorClanPosition = true;
                    }
                }
                else if (param[0] == CUserClanData.Str_ClanRequirement)
                {
                    if (System.Enum.IsDefined(typeof(EClanRequirement), param[1]) == true)
                    {
                        this.clanRequirement = (EClanRequirement)System.Enum.Parse(typeof(EClanRequirement), (param[1]));
                    }
                    else
                    {
                        isErrorClanRequirement = true;
                    }
                }
            }

            // # 不正(保存されていない場合もここにくる).
            if (!isErrorClanPosition &&
                !isErrorClanRequirement)
            {
                // Reaching this line needs both flags clear. Otherwise the fall-through Clear
                // resets all four fields, including any that were parsed before the bad value.
                return true;
            }
        }

        // # 不正値の場合は初期化.
        Clear();
        return false;
    }
}
