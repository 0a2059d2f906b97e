/*
 * Groups three daily mission ids with four nested stat blocks: total and daily, each split into
 * in-match and out-of-match stats. TallyStats adds one match's results to the total and daily
 * in-match blocks in a single pass. MakeSaveDataString writes key#value chunks joined by ',', with
 * each nested block supplying its own string as the value, and ParseSaveDataString sends each
 * chunk back to the matching field or nested parser. Clear and CopyFrom replace the nested blocks
 * with new instances, so a reference taken earlier from a property stops following this object
 * after either call.
 */
using System;

public class CUserStatsData : IUserStatsData
{
    /// <summary>
    /// A mission id of zero counts as unset: ParseSaveDataString fails and clears everything unless
    /// all three ids are nonzero.
    /// </summary>
    public int dailyMissionId0;
    public int dailyMissionId1;
    public int dailyMissionId2;
    public CUserInGameStatsData totalInGameStats;
    public CUserOutGameStatsData totalOutGameStats;
    public CUserInGameStatsData dailyInGameStats;
    public CUserOutGameStatsData dailyOutGameStats;

    /// <summary>
    /// Keys are compared exactly, including case, so each key must be written and read with
    /// identical text. Keys must not contain '#' or ',', which delimit the outer format.
    /// </summary>
    private const string Str_MissionId0 = "MsnId0";
    private const string Str_MissionId1 = "MsnId1";
    private const string Str_MissionId2 = "MsnID2";
    private const string Str_TotalInGameStats = "TInSt";
    private const string Str_TotalOutGameStats = "TOutSt";
    private const string Str_DailyInGameStats = "DInSt";
    private const string Str_DailyOutGameStats = "DOutSt";

    public CUserStatsData()
    {
        this.Clear();
    }

    public CUserStatsData(IUserStatsData i_Data)
    {
        this.CopyFrom(i_Data);
    }

    public int DailyMissionId0
    {
        get
        {
            return this.dailyMissionId0;
        }
    }

    public int DailyMissionId1
    {
        get
        {
            return this.dailyMissionId1;
        }
    }

    public int DailyMissionId2
    {
        get
        {
            return this.dailyMissionId2;
        }
    }

    public IUserInGameStatsData TotalInGameStats
    {
        get
        {
            return this.totalInGameStats;
        }
    }

    public IUserOutGameStatsData TotalOutGameStats
    {
        get
        {
            return this.totalOutGameStats;
        }
    }

    public IUserInGameStatsData DailyInGameStats
    {
        get
        {
            return this.dailyInGameStats;
        }
    }

    public IUserOutGameStatsData DailyOutGameStats
    {
        get
        {
            return this.dailyOutGameStats;
        }
    }

    public void Clear()
    {
        this.dailyMissionId0 = 0;
        this.dailyMissionId1 = 0;
        this.dailyMissionId2 = 0;
        // Clear allocates fresh blocks instead of zeroing the existing ones, so objects handed out
        // earlier keep their old values and are detached from this instance.
        this.totalInGameStats = new CUserInGameStatsData();
        this.totalOutGameStats = new CUserOutGameStatsData();
        this.dailyInGameStats = new CUserInGameStatsData();
        this.dailyOutGameStats = new CUserOutGameStatsData();
    }

    /// <summary>
    /// Makes a deep copy: each nested block is a new instance filled by its own CopyFrom, so the
    /// two objects share no nested state and a later tally on one does not change the other.
    /// </summary>
    public void CopyFrom(IUserStatsData i_Data)
    {
        this.dailyMissionId0 = i_Data.DailyMissionId0;
        this.dailyMissionId1 = i_Data.DailyMissionId1;
        this.dailyMissionId2 = i_Data.DailyMissionId2;

        this.totalInGameStats = new CUserInGameStatsData();
        this.totalInGameStats.CopyFrom(i_Data.TotalInGameStats);
        this.totalOutGameStats = new CUserOutGameStatsData();
        this.totalOutGameStats.CopyFrom(i_Data.TotalOutGameStats);

        this.dailyInGameStats = new CUserInGameStatsData();
        this.dailyInGameStats.CopyFrom(i_Data.DailyInGameStats);
        this.dailyOutGameStats = new CUserOutGameStatsData();
        this.dailyOutGameStats.CopyFrom(i_Data.DailyOutGameStats);
    }

    /// <summary>
    /// Needs an exact runtime type match, then compares the ids directly and each nested block
    /// through its own Equals.
    /// </summary>
    public override bool Equals(object i_Obj)
    {
        if (i_Obj == null ||
            this.GetType() != i_Obj.GetType())
        {
            return false;
        }

        CUserStatsData dataObj = (CUserStatsData)i_Obj;

        return this.dailyMissionId0 == dataObj.dailyMissionId0 &&
            this.dailyMissionId1 == dataObj.dailyMissionId1 &&
            this.dailyMissionId2 == dataObj.dailyMissionId2 &&
            this.totalInGameStats.Equals(dataObj.totalInGameStats) &&
            this.totalOutGameStats.Equals(dataObj.totalOutGameStats) &&
            this.dailyInGameStats.Equals(dataObj.dailyInGameStats) &&
            this.dailyOutGameStats.Equals(dataObj.dailyOutGameStats);
    }

    /// <summary>
    /// Combines the member hashes with XOR, so swapping two equal-typed parts gives the same hash.
    /// For example, mission ids 3 and 5 in either order hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return this.dailyMissionId0.GetHashCode() ^
            this.dailyMissionId1.GetHashCode() ^
            this.dailyMissionId2.GetHashCode() ^
            this.totalInGameStats.GetHashCode() ^
            this.totalOutGameStats.GetHashCode() ^
            this.dailyInGameStats.GetHashCode() ^
            this.dailyOutGameStats.GetHashCode();
    }

    /// <summary>
    /// Adds one match's per-player results to both the total and the daily in-match stats, using
    /// the VS sub-block when i_IsVSGame is true and the story sub-block otherwise. Each call adds
    /// again, so tallying the same match twice doubles its counts.
    /// </summary>
    public void TallyStats(ICharacterDef i_Def, bool i_IsVSGame, IPawnReplicationData i_PRD, EBattleResult i_Result, bool i_IsMvp)
    {
        // Uses a two-element array so the loop applies identical updates to both blocks. For
        // example, a story match with DeathCount 2 raises deathCount by 2 in both the total and
        // the daily story stats.
        CUserInGameStatsDataOne[] stats = new CUserInGameStatsDataOne[]
        {
            (!i_IsVSGame)? this.totalInGameStats.inGameStoryStats:this.totalInGameStats.inGameVSStats,
            (!i_IsVSGame)? this.dailyInGameStats.inGameStoryStats:this.dailyInGameStats.inGameVSStats,
        };

        ECharacter charaType = i_Def.CharaType;
        EClass unitClass = i_Def.Class;

        foreach (var stat in stats)
        {
            stat.deathCount += (uint)i_PRD.DeathCount;

            // Every EWeaponType value must already be a key in the dictionary, because += on a
            // missing key throws KeyNotFoundException. The same holds for the field-object and
            // per-character dictionaries below.
            foreach (EWeaponType weapon in Enum.GetValues(typeof(EWeaponType)))
            {
                stat.dicPlayerKillCountWeapon[weapon] +=
                    (uint)i_PRD.GetPlayerKillCountWeaponType(weapon);
            }

            stat.playerKillCountHeadShot +=
                (uint)i_PRD.PlayerKillCountHeadShot;

            // The kill streak keeps the best value ever, not a sum. A stored 5 with a match
            // maximum of 3 stays 5, and a match maximum of 7 raises it to 7.
            stat.playerKillCountContinuous =
                Math.Max(stat.playerKillCountContinuous,
                (uint)i_PRD.PlayerKillCountContinuousMax);

            // Class skill counts land in different counters by class: Attacker records only kills,
            // Medic and Engineer only uses, and Defender both. A class not listed here adds
            // nothing.
            switch (unitClass)
            {
                case EClass.Attacker:
                    stat.playerKillCountStealth +=
                        (uint)i_PRD.ClassSkillKillCount;
                    break;

                case EClass.Defender:
                    stat.playerKillCountMine +=
                        (uint)i_PRD.ClassSkillKillCount;
                    stat.mineUseCount +=
                        (uint)i_PRD.ClassSkillUseCount;
                    break;

                case EClass.Medic:
                    stat.medicKitUseCount +=
                        (uint)i_PRD.ClassSkillUseCount;
                    break;

                case EClass.Engineer:
                    stat.repairSystemUseCount +=
                        (uint)i_PRD.ClassSkillUseCount;
                    break;
            }

            stat.playerDownCount += (uint)i_PRD.DownCount;
            stat.playerRescueCount += (uint)i_PRD.DownRescueCount;

            // Reads the stored value, adds this match's count and writes the total back for both
            // the kill and the repair dictionaries. This gives the same result as +=.
            foreach (EFieldObjectType fieldObjectType in Enum.GetValues(typeof(EFieldObjectType)))
            {
                var addValue = (uint)i_PRD.GetFieldObjectKillCountFObjType(fieldObjectType);
                addValue += stat.dicFieldObjectKillCountType[fieldObjectType];

                stat.dicFieldObjectKillCountType[fieldObjectType] = addValue;

                var addValue2 = (uint)i_PRD.GetFieldObjectRepairCountFObjType(fieldObjectType);                
                addValue2 += stat.dicFieldObjectRepairCountType[fieldObjectType];

                stat.dicFieldObjectRepairCountType[fieldObjectType] = addValue2;
            }

            // Only Win, Draw and Lose increment a per-character tally, and any other result value
            // adds nothing.
            switch (i_Result)
            {
                case EBattleResult.Win:
                    stat.dicMatchWinCountChara[charaType]++;
                    break;

                case EBattleResult.Draw:
                    stat.dicMatchDrawCountChara[charaType]++;
                    break;

                case EBattleResult.Lose:
                    stat.dicMatchLoseCountChara[charaType]++;
                    break;
            }

            // MVP is counted separately from the result, so a losing MVP match raises both the
            // lose count and the MVP count.
            if (i_IsMvp)
            {
                stat.dicMatchMvpCountChara[charaType]++;
            }
        }
    }

    /// <summary>
    /// Produces text shaped like
    /// "MsnId0#12,MsnId1#7,MsnID2#3,TInSt#…,TOutSt#FGachCnt:0/…,DInSt#…,DOutSt#…", with no ','
    /// after the last chunk. A nested value must not contain ',' or '#', or the parser would split
    /// it apart.
    /// </summary>
    public string MakeSaveDataString()
    {
        string data = string.Empty;

        data += CUserStatsData.Str_MissionId0 + '#' + this.dailyMissionId0.ToString() + ',';
        data += CUserStatsData.Str_MissionId1 + '#' + this.dailyMissionId1.ToString() + ',';
        data += CUserStatsData.Str_MissionId2 + '#' + this.dailyMissionId2.ToString() + ',';
        data += CUserStatsData.Str_TotalInGameStats + '#' + this.totalInGameStats.MakeSaveDataString() + ',';
        data += CUserStatsData.Str_TotalOutGameStats + '#' + this.totalOutGameStats.MakeSaveDataString() + ',';
        data += CUserStatsData.Str_DailyInGameStats + '#' + this.dailyInGameStats.MakeSaveDataString() + ',';
        data += CUserStatsData.Str_DailyOutGameStats + '#' + this.dailyOutGameStats.MakeSaveDataString();

        return data;
    }

    /// <summary>
    /// Overwrites only the fields whose chunks appear, and ignores the nested parsers' return
    /// values. Success needs all three mission ids nonzero afterwards; otherwise Clear discards
    /// everything, including nested stats that did parse. For example, "MsnId0#4,MsnId1#9" on a
    /// fresh object leaves id 2 at 0, so the object is cleared and false is returned.
    /// </summary>
    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            string[] chunks = i_Str.Split(',');
            foreach (var chunk in chunks)
            {
                var part = chunk.Split('#');
                // A chunk without exactly one '#', such as an empty one, is skipped.
                if (part.Length != 2)
                {
                    continue;
                }

                if (part[0] == CUserStatsData.Str_MissionId0)
                {
                    this.dailyMissionId0 = part[1].ToInt();
                }
                else if (part[0] == CUserStatsData.Str_MissionId1)
                {
                    this.dailyMissionId1 = part[1].ToInt();
                }
                else if (part[0] == CUserStatsData.Str_MissionId2)
                {
                    this.dailyMissionId2 = part[1].ToInt();
                }
                else if (part[0] == CUserStatsData.Str_TotalInGameStats)
                {
                    this.totalInGameStats.ParseSaveDataString(part[1]);
                }
                else if (part[0] == CUserStatsData.Str_TotalOutGameStats)
                {
                    this.totalOutGameStats.ParseSaveDataString(part[1]);
                }
                else if (part[0] == CUserStatsData.Str_DailyInGameStats)
                {
                    this.dailyInGameStats.ParseSaveDataString(part[1]);
                }
                else if (part[0] == CUserStatsData.Str_DailyOutGameStats)
                {
                    this.dailyOutGameStats.ParseSaveDataString(part[1]);
                }
            }

            if (this.dailyMissionId0 != 0 &&
                this.dailyMissionId1 != 0 &&
                this.dailyMissionId2 != 0)
            {
                return true;
            }
        }

        this.Clear();
        return false;
    }
}
