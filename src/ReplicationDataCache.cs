/*
 * Keeps one replication-data object per user id, created on first lookup, plus a local entry
 * stored separately and not held in the dictionary. PawnReplicationDataList builds a new list on
 * every read, so changes to that list do not reach the cache.
 */
using System.Collections.Generic;
using System.Linq;

public class ReplicationDataCache : SingletonBase<ReplicationDataCache>
{
    public List<CPawnReplicationData> PawnReplicationDataList
    {
        get
        {
            return pawnReplicationDataList.Values.ToList();
        }
    }

    public CPawnReplicationData LocalReplicationData { get; private set; }

    Dictionary<SUserId, CPawnReplicationData> pawnReplicationDataList = new Dictionary<SUserId, CPawnReplicationData>();

    public void ClearReplicationData()
    {
        pawnReplicationDataList.Clear();
    }

    public void SetLocalPawnReplicationData(IPawnReplicationData data)
    {
        // The cast throws if data is a different IPawnReplicationData implementation.
        LocalReplicationData = (CPawnReplicationData)data;
    }

    public IPawnReplicationData GetPRD(SUserId userId)
    {
        if (!pawnReplicationDataList.ContainsKey(userId))
        {
            Reserve(userId);
        }
        return pawnReplicationDataList[userId];
    }

    public CPawnReplicationData Reserve(SUserId userId, string name = "")
    {
        var data = new CPawnReplicationData();
        data.ResetData();
        data.m_UserId = userId;
        data.m_PlayerName = name;
        // Dictionary.Add throws for an id that is already present, so callers must check first, as
        // GetPRD does.
        pawnReplicationDataList.Add(userId, data);
        return data;
    }
}
