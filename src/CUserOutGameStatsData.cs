/*
 * Holds eight unsigned counters for activity outside matches and converts them to and from a flat
 * text form. An instance gets its values from Clear (all zero), from CopyFrom with any
 * IUserOutGameStatsData, or from ParseSaveDataString reading text that MakeSaveDataString wrote.
 * The text is a run of key:value entries, each ending in '/', and uses the private key constants,
 * so the writer and the reader must share the same key strings. The read-only properties return
 * the public fields, which can also be assigned directly.
 */
using UnityEngine;

public class CUserOutGameStatsData : IUserOutGameStatsData
{
    public uint playFreeGachaCount;
    public uint postClanBoardCount;
    public uint weaponRepairCount;
    public uint weaponUpgradeCount;
    public uint otherPlayerCoopJoinCount;
    public uint clanCallSendCount;
    public uint clanCallJoinCount;
    public uint onlineOpenCount;

    /// <summary>
    /// Each save key pairs with one field. A key must be unique and must not contain ':' or '/',
    /// because those characters split the text. If a key changes, text saved under the old key is
    /// skipped on load and that counter keeps its current value.
    /// </summary>
    private const string Str_PlayFreeGachaCount = "FGachCnt";
    private const string Str_PostClanBoardCount = "ClnBdCnt";
    private const string Str_WeaponRepairCount = "WpnRpCnt";
    private const string Str_WeaponUpgradeCount = "WpnUgCnt";
    private const string Str_OtherPlayerCoopPlayCount = "OtCopCnt";
    private const string Str_ClanCallSendCount = "ClnSdCnt";
    private const string Str_ClanCallJoinCount = "ClnJnCnt";
    private const string Str_OnlineOpenCount = "OnOpnCnt";

    public CUserOutGameStatsData()
    {
        this.Clear();
    }

    /// <summary>
    /// A null source ends up all zero, because CopyFrom falls back to Clear.
    /// </summary>
    public CUserOutGameStatsData(IUserOutGameStatsData i_Data)
    {
        this.CopyFrom(i_Data);
    }

    public uint PlayFreeGachaCount
    {
        get
        {
            return this.playFreeGachaCount;
        }
    }

    public uint PostClanBoardCount
    {
        get
        {
            return this.postClanBoardCount;
        }
    }

    public uint WeaponRepairCount
    {
        get
        {
            return this.weaponRepairCount;
        }
    }

    public uint WeaponUpgradeCount
    {
        get
        {
            return this.weaponUpgradeCount;
        }
    }

    public uint OtherPlayerCoopJoinCount
    {
        get
        {
            return this.otherPlayerCoopJoinCount;
        }
    }

    public uint ClanCallSendCount
    {
        get
        {
            return this.clanCallSendCount;
        }
    }

    public uint ClanCallJoinCount
    {
        get
        {
            return this.clanCallJoinCount;
        }
    }

    public uint OnlineOpenCount
    {
        get
        {
            return this.onlineOpenCount;
        }
    }

    public void Clear()
    {
        this.playFreeGachaCount = 0;
        this.postClanBoardCount = 0;
        this.weaponRepairCount = 0;
        this.weaponUpgradeCount = 0;
        this.otherPlayerCoopJoinCount = 0;
        this.clanCallSendCount = 0;
        this.clanCallJoinCount = 0;
        this.onlineOpenCount = 0;

    }

    /// <summary>
    /// A null source resets every counter to zero, so no stale value survives.
    /// </summary>
    public void CopyFrom(IUserOutGameStatsData i_Data)
    {
        if (i_Data != null)
        {
            this.playFreeGachaCount = i_Data.PlayFreeGachaCount;
            this.postClanBoardCount = i_Data.PostClanBoardCount;
            this.weaponRepairCount = i_Data.WeaponRepairCount;
            this.weaponUpgradeCount = i_Data.WeaponUpgradeCount;
            this.otherPlayerCoopJoinCount = i_Data.OtherPlayerCoopJoinCount;
            this.clanCallSendCount = i_Data.ClanCallSendCount;
            this.clanCallJoinCount = i_Data.ClanCallJoinCount;
            this.onlineOpenCount = i_Data.OnlineOpenCount;
            
        }
        else
        {
            this.Clear();
        }
    }

    /// <summary>
    /// Requires the exact same runtime type, so a subclass instance never equals a base instance
    /// even when all eight counters match.
    /// </summary>
    public override bool Equals(object i_Obj)
    {
        if (i_Obj == null ||
            this.GetType() != i_Obj.GetType())
        {
            return false;
        }

        CUserOutGameStatsData dataObj = (CUserOutGameStatsData)i_Obj;

        return this.playFreeGachaCount == dataObj.playFreeGachaCount &&
            this.postClanBoardCount == dataObj.postClanBoardCount &&
            this.weaponRepairCount == dataObj.weaponRepairCount &&
            this.weaponUpgradeCount == dataObj.weaponUpgradeCount &&
            this.otherPlayerCoopJoinCount == dataObj.otherPlayerCoopJoinCount &&
            this.clanCallSendCount == dataObj.clanCallSendCount &&
            this.clanCallJoinCount == dataObj.clanCallJoinCount &&
            this.onlineOpenCount == dataObj.onlineOpenCount;
    }

    /// <summary>
    /// With all counters zero the result is
    /// "FGachCnt:0/ClnBdCnt:0/WpnRpCnt:0/WpnUgCnt:0/OtCopCnt:0/ClnSdCnt:0/ClnJnCnt:0/OnOpnCnt:0/".
    /// It holds no '#' or ',', so CUserStatsData can embed it as one value in its own format.
    /// </summary>
    public string MakeSaveDataString()
    {
        string data = string.Empty;

        data += CUserOutGameStatsData.Str_PlayFreeGachaCount + ':' +
            this.playFreeGachaCount.ToString();
        data += '/';
        
        data += CUserOutGameStatsData.Str_PostClanBoardCount + ':' +
            this.postClanBoardCount.ToString();
        data += '/';

        data += CUserOutGameStatsData.Str_WeaponRepairCount + ':' +
            this.weaponRepairCount.ToString();
        data += '/';

        data += CUserOutGameStatsData.Str_WeaponUpgradeCount + ':' +
            this.weaponUpgradeCount.ToString();
        data += '/';

        data += CUserOutGameStatsData.Str_OtherPlayerCoopPlayCount + ':' +
            this.otherPlayerCoopJoinCount.ToString();
        data += '/';

        data += CUserOutGameStatsData.Str_ClanCallSendCount + ':' +
            this.clanCallSendCount.ToString();
        data += '/';

        data += CUserOutGameStatsData.Str_ClanCallJoinCount + ':' +
            this.clanCallJoinCount.ToString();
        data += '/';

        data += CUserOutGameStatsData.Str_OnlineOpenCount + ':' +
            this.onlineOpenCount.ToString();
        // The trailing '/' leaves an empty last piece after Split, and the parser drops that piece
        // through its length check.
        data += '/';

        return data;
    }

    /// <summary>
    /// On non-empty input only recognized keys overwrite fields, and fields with no entry keep
    /// whatever they held before. The method returns true for any non-empty string, even when no
    /// key matched. Only null or empty input clears the object and returns false.
    /// </summary>
    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            string[] strings = i_Str.Split('/');
            foreach (string part in strings)
            {
                // Each piece must split into exactly two parts. "FGachCnt:3" gives
                // ["FGachCnt","3"], while "" or "a:b:c" is skipped.
                string[] valuePair = part.Split(':');
                if (valuePair.Length != 2)
                {
                    continue;
                }

                // Keys are compared exactly, including case. Entries are read left to right, so a
                // repeated key lets the later value win.
                if (valuePair[0] == CUserOutGameStatsData.Str_PlayFreeGachaCount)
                {
                    this.playFreeGachaCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_PostClanBoardCount)
                {
                    this.postClanBoardCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_WeaponRepairCount)
                {
                    this.weaponRepairCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_WeaponUpgradeCount)
                {
                    this.weaponUpgradeCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_OtherPlayerCoopPlayCount)
                {
                    this.otherPlayerCoopJoinCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_ClanCallSendCount)
                {
                    this.clanCallSendCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_ClanCallJoinCount)
                {
                    this.clanCallJoinCount =
                        valuePair[1].ToUInt();
                }
                else if (valuePair[0] == CUserOutGameStatsData.Str_OnlineOpenCount)
                {
                    this.onlineOpenCount =
                        valuePair[1].ToUInt();
                }
            }

            return true;
        }

        this.Clear();

        return false;
    }
}
