/*
 * Holds battle-royal matchmaking data, loaded once through the resource manager and cached in a
 * static field. GetGameRuleId picks the rule whose UTC open/close window contains the web
 * manager's current time. GetMapId takes a rule ID and a member count and chooses a pair of map
 * IDs by weighted random choice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptableObject/BattleRoyalDef", fileName = "BattleRoyalDef")]
public class CSO_BattleRoyalDef : ScriptableObject
{
    private static CSO_BattleRoyalDef instance;
    public static CSO_BattleRoyalDef Instance
    {
        get{
            if(instance == null)
            {
                // The asset is loaded only on first access; later calls return the cached
                // instance.
                instance = CMonoSingleton<CResourceManager>.Instance.Load<CSO_BattleRoyalDef>("ScriptableObjects/BattleRoyalDef/BattleRoyalDef");
            }
            return instance;
        }
    }

    [System.Serializable]
    public class MapList
    {
        public int GameRuleId;
        public int minMemberCount;
        public int maxMemberCount;
        public int rate;        //roullate

        public int mapId0;
        public int mapId1;
    }

    [System.Serializable]
    public class GameRuleList
    {
        public int GameRuleId;
        public string BannerPath;

        /// <summary>
        /// Stored as DateTime ticks and read back as UTC by OpenDate and CloseDate.
        /// </summary>
        public long openDate;
        public long closeDate;

        public DateTime OpenDate
        {
            get
            {
                return new DateTime(openDate, DateTimeKind.Utc);
            }
        }
        public DateTime CloseDate
        {
            get
            {
                return new DateTime(closeDate, DateTimeKind.Utc);
            }
        }
    }

    public int MatchingWaintTime;       // 매칭 대기 시간
    public int StartMemberCount;        // 이 인원을 채우면 바로 게임 시작.
    public List<MapList> mapList;
    public List<GameRuleList> gameRuleList;

    /// <summary>
    /// Keeps maps whose rule ID matches and whose inclusive member-count range covers MemberCount,
    /// summing their rates as weights. With no match, it logs an error, outputs the first map's IDs
    /// and returns false.
    /// </summary>
    public bool GetMapId(int gameRuleId, int MemberCount, out int mapId0, out int mapId1)
    {
        mapId0 = 0;
        mapId1 = 0;

        List<MapList> targetList = new List<MapList>();
        int totalRate = 0;

        foreach(var map in mapList)
        {
            if(map != null)
            {
                if(map.GameRuleId == gameRuleId && map.minMemberCount <= MemberCount && map.maxMemberCount >= MemberCount)
                {
                    targetList.Add(map);
                    totalRate += map.rate;
                }
            }
        }

        if(targetList.Count <= 0)
        {
            Debug.LogError("Not Found MapData!!!");

            mapId0 = mapList[0].mapId0;
            mapId1 = mapList[0].mapId1;

            return false;
        }

        // Integer Random.Range excludes its upper bound, so target lies in 0..totalRate-1. The
        // first map whose running rate sum reaches target wins. For example, rates 30 and 70 with
        // target 45 give sums 30 then 100, so the second map is chosen.
        int target = UnityEngine.Random.Range(0, totalRate);
        int rateSum = 0;

        foreach(var map in targetList)
        {
            rateSum += map.rate;
            if(target <= rateSum)
            {
                mapId0 = map.mapId0;
                mapId1 = map.mapId1;
                break;
            }
        }

        return true;
    }

    public int GetGameRuleId()
    {
        var now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

        foreach(var gameRule in gameRuleList)
        {
            // Both bounds are exclusive, and the first matching rule in list order wins. A return
            // value of -1 means no rule is open now.
            if(gameRule.OpenDate < now && gameRule.CloseDate > now)
            {
                return gameRule.GameRuleId;
            }
        }

        return -1;
    }
}
