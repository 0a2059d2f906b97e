/*
 * Holds AI tuning values: a warning-shot chance, search timings, per-weapon fire rates and a list
 * of per-level parameter sets. Levels are counted from 1. Lookups clamp or fall back to a default
 * when a level or weapon type isn't found.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptableObject/AIParams", fileName = "AIParams")]
public class CSO_AIParams : ScriptableObject
{
    [Range(0, 100)]
    public float WarningShotRate;       // 맞추지 않고 위험사격할 확률

    public float StandSearchTime;       // 적을 찾기 위해 둘러보는 시간
    public float SearchEnemyInterval;   // 적을 찾는 간격
    public float AimTargetDistance;     // 목표로 인지하는 거리

    public List<FireCountRate> FireCountRateList;
    public List<CAIParams> m_aiParams;

    public int FriendAIMinLevel = 3;
    public int FriendAIMaxLevel = 7;

    [System.Serializable]
    public class FireCountRate
    {
        public EWeaponType type;
        [Range(0, 100)]
        public float rate;
    }

    public int LevelDataCount
    {
        get
        {
            return m_aiParams == null ? 0 : m_aiParams.Count;
        }
    }

    public CAIParams GetAIParam(int i_Level)
    {
        // Levels are 1-based, so level 1 reads index 0. Levels below 1 clamp to index 0, and
        // levels past the end of the list log an error and return the first entry.
        int n_Level = i_Level - 1;

        if (n_Level < 0)
            n_Level = 0;

        if (n_Level >= m_aiParams.Count)
        {
            Debug.LogError("Error Not Found AIParam Level == " + n_Level);
            return m_aiParams[0];
        }

        return m_aiParams[n_Level];
    }

    public float GetFireCountRate(EWeaponType type)
    {
        for(int i=0; i<FireCountRateList.Count; ++i)
        {
            if(FireCountRateList[i].type == type)
                return FireCountRateList[i].rate / 100f;
        }
        
        return 1f;
    }

    /// <summary>
    /// 캐릭터 레벨로  AI레벨을 구한다.     \t
    /// </summary>
    public int GetFriendAILevel(int i_CharaLevel)
    {
        // Example: character level 45 gives ceil(4.5) + 2 = 7. That value is held within
        // FriendAIMinLevel..FriendAIMaxLevel (3..7 by default), then within the valid indices of
        // m_aiParams.
        int AILevel = Mathf.Min(Mathf.Max(FriendAIMinLevel, Mathf.CeilToInt(i_CharaLevel / 10.0f) + 2), FriendAIMaxLevel);

        if (AILevel < 0)
            AILevel = 0;
        else if (AILevel >= m_aiParams.Count)
            AILevel = m_aiParams.Count - 1;

        return AILevel;
    }
}
