/*
 * Serializable player-level table: each record has an ID and a list of per-level data, and each
 * entry gives the experience needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CPlayerLevelData : IPlayerLevelData
{
    public uint necessaryExp;

    public uint NecessaryExp { get { return necessaryExp; } }
}

[Serializable]
public class CPlayerLevelDef : IPlayerLevelDef
{
    public const int InvalidId = 0;

    public int id;
    public List<CPlayerLevelData> levelDataList;

    public int Id { get { return id; } }
    public int MaxLevel { get { return (levelDataList == null ? 0 : levelDataList.Count); } }

    public IPlayerLevelData GetLevelData(int i_CurrentLevel)
    {
        // The level is used directly as a zero-based index; a null or empty list, or a level at or
        // past the count, gives null.
        if (levelDataList == null || levelDataList.Count == 0 || levelDataList.Count <= i_CurrentLevel) { return null; }
        return levelDataList[i_CurrentLevel];
    }
}
