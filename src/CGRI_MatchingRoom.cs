/*
 * Holds the replicated state of a matching room and keeps clients in step with the server.
 * CGRD_MatchingRoom stores the room state, the chosen field type and one vote-count array per team
 * on top of the shared replication data. CGRI_MatchingRoom sends either a full snapshot through
 * RPC_SetAllValues, to all targets or to one player, or single values through the Set methods,
 * which write the server's copy when the targets include the local machine and then send an RPC.
 * Every RPC handler does nothing on the server, so the server's copy is changed only by the
 * sending methods.
 */
using System;
using Pb;
using UnityEngine;

/// <summary>
/// Holds four vote counts per team by default; RPCs may replace the arrays with ones of another
/// length.
/// </summary>
public class CGRD_MatchingRoom : CGameReplicationData, IGRD_MatchingRoom, IGameReplicationData
{
    public EMatchingRoomState m_eMatchingRoomState;
    public EGameFieldType m_eGameFieldId;

    public int[] m_VoteMapCountTeam0 = new int[4];
    public int[] m_VoteMapCountTeam1 = new int[4];

    public bool IsReadyToStart
    {
        get { return (m_eMatchingRoomState == EMatchingRoomState.ReadyToStart); }
    }

    public EMatchingRoomState MatchingRoomState
    {
        get
        {
            return m_eMatchingRoomState;
        }
    }

    public EGameFieldType GetGameFieldId
    {
        get
        {
            return m_eGameFieldId;
        }
    }

    public int[] VoteMapCountTeam0
    {
        get
        {
            return m_VoteMapCountTeam0;
        }
    }

    public int[] VoteMapCountTeam1
    {
        get
        {
            return m_VoteMapCountTeam1;
        }
    }

    /// <summary>
    /// Vote counts are zeroed in place, so whatever arrays are held at the time keep their length.
    /// </summary>
    public override void ResetData()
    {
        base.ResetData();

        m_eMatchingRoomState = EMatchingRoomState.Unknown;
        m_eGameFieldId = EGameFieldType.Building;
        Array.Clear(m_VoteMapCountTeam0, 0, m_VoteMapCountTeam0.Length);
        Array.Clear(m_VoteMapCountTeam1, 0, m_VoteMapCountTeam1.Length);
    }
}

public class CGRI_MatchingRoom : CGameReplicationInfo
{
    public IGRD_MatchingRoom GRD_MR
    {
        get
        {
            return m_GRD_MR;
        }
    }

    /// <summary>
    /// The same object as m_GRD seen through its concrete type, set in Awake.
    /// </summary>
    private CGRD_MatchingRoom m_GRD_MR;

    public override void BroadcastAllValuesToClients(ENetTargets i_eNetTargets)
    {
        // Cliend Worldには送れない
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            throw new InvalidOperationException("Can't call on client.");
        }
        // A full snapshot cannot target the local machine, since the server already holds these
        // values.
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
        {
            // ローカルに値共有は無し
            throw new ArgumentException("Can't exec on LocalMachine.");
        }

        if (
            (NetworkID != -1) &&
            (i_eNetTargets != ENetTargets.Local)
           )
        {
            // Rule data and vote counts travel as serialized byte arrays; the other values go as
            // plain ints and floats, with enums cast to int.
            CPBGameRuleData l_pbGameRuleData = new CPBGameRuleData(m_GRD.m_GameRuleData);
            byte[] l_aRuleData = l_pbGameRuleData.Serializer();
            CPBVoteMap l_pbVoteMapCountTeam0 = new CPBVoteMap(m_GRD_MR.VoteMapCountTeam0);
            byte[] l_aVoteMapCountTeam0 = l_pbVoteMapCountTeam0.Serializer();
            CPBVoteMap l_pbVoteMapCountTeam1 = new CPBVoteMap(m_GRD_MR.VoteMapCountTeam1);
            byte[] l_aVoteMapCountTeam1 = l_pbVoteMapCountTeam1.Serializer();
            // The argument order must match the parameter order of RPC_SetAllValues exactly.
            NetworkView.RPC(
                "RPC_SetAllValues",
                i_eNetTargets,
                true,
                new object[] {
                    l_aRuleData,
                    m_GRD.m_BaseMapIdTeam0,
                    m_GRD.m_BaseMapIdTeam1,
                    m_GRD.m_TimeRemain,
                    m_GRD.m_ScoreTeam0,
                    m_GRD.m_ScoreTeam1,
                    (int)m_GRD_MR.m_eMatchingRoomState,
                    (int)m_GRD_MR.m_eGameFieldId,
                    l_aVoteMapCountTeam0,
                    l_aVoteMapCountTeam1
                }
                );
        }
    }

    /// <summary>
    /// Sends the same snapshot to a single player; unlike the broadcast there is no local-target
    /// check.
    /// </summary>
    public override void UnicastAllValuesToClients(object i_Player)
    {
        // Cliend Worldには送れない
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            throw new InvalidOperationException("Can't call on client.");
        }


        if (NetworkID != -1)
        {
            CPBGameRuleData l_pbGameRuleData = new CPBGameRuleData(m_GRD.m_GameRuleData);
            byte[] l_aRuleData = l_pbGameRuleData.Serializer();

            CPBVoteMap l_pbVoteMapCountTeam0 = new CPBVoteMap(m_GRD_MR.VoteMapCountTeam0);
            byte[] l_aVoteMapCountTeam0 = l_pbVoteMapCountTeam0.Serializer();
            CPBVoteMap l_pbVoteMapCountTeam1 = new CPBVoteMap(m_GRD_MR.VoteMapCountTeam1);
            byte[] l_aVoteMapCountTeam1 = l_pbVoteMapCountTeam1.Serializer();

            NetworkView.RPCTo(
                 "RPC_SetAllValues",
                 i_Player,
                 new object[] {
                    l_aRuleData,
                    m_GRD.m_BaseMapIdTeam0,
                    m_GRD.m_BaseMapIdTeam1,
                    m_GRD.m_TimeRemain,
                    m_GRD.m_ScoreTeam0,
                    m_GRD.m_ScoreTeam1,
                    (int)m_GRD_MR.m_eMatchingRoomState,
                    (int)m_GRD_MR.m_eGameFieldId,
                    l_aVoteMapCountTeam0,
                    l_aVoteMapCountTeam1
                 }
             );
        }
    }

    [PunRPC][UnityEngine.RPC]
    protected void RPC_SetAllValues(
        byte[] i_aGameRuleData,
        int i_BaseMapIdTeam0,
        int i_BaseMapIdTeam1,
        float i_TimeRemain,
        int i_ScoreTeam0,
        int i_ScoreTeam1,
        int i_MatchingRoomState,
        int i_GameFieldType,
        byte[] i_aVoteMapTeam0,
        byte[] i_aVoteMapTeam1
        )
    {
        // If the rule data cannot be read, the existing rule object is cleared instead of being
        // left stale; it is created first when missing.
        CPBGameRuleData l_pbGameRuleData = new CPBGameRuleData().Deserializer(i_aGameRuleData) as CPBGameRuleData;
        if (m_GRD.m_GameRuleData == null)
        {
            m_GRD.m_GameRuleData = new CGameRuleData();
        }
        if (l_pbGameRuleData != null)
        {
            l_pbGameRuleData.Get(m_GRD.m_GameRuleData);
        }
        else
        {
            m_GRD.m_GameRuleData.Clear();
        }
        m_GRD.m_BaseMapIdTeam0 = i_BaseMapIdTeam0;
        m_GRD.m_BaseMapIdTeam1 = i_BaseMapIdTeam1;

        m_GRD.m_TimeRemain = i_TimeRemain;
        m_GRD.m_ScoreTeam0 = i_ScoreTeam0;
        m_GRD.m_ScoreTeam1 = i_ScoreTeam1;

        m_GRD_MR.m_eMatchingRoomState = (EMatchingRoomState)i_MatchingRoomState;
        m_GRD_MR.m_eGameFieldId = (EGameFieldType)i_GameFieldType;

        // The received vote arrays replace the held arrays rather than being copied into them.
        m_GRD_MR.m_VoteMapCountTeam0 = (new CPBVoteMap().Deserializer(i_aVoteMapTeam0) as CPBVoteMap).VoteMap.ToArray();
        m_GRD_MR.m_VoteMapCountTeam1 = (new CPBVoteMap().Deserializer(i_aVoteMapTeam1) as CPBVoteMap).VoteMap.ToArray();
    }


    /// <summary>
    /// Unlike SetVoteMap, a call from a client returns quietly instead of throwing.
    /// </summary>
    public void SetMatchingRoomState(ENetTargets i_eNetTargets, EMatchingRoomState i_eState)
    {
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            return;
        }

        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
        {
            m_GRD_MR.m_eMatchingRoomState = i_eState;
        }

        if (
            (NetworkID != -1) &&
            (CMonoSingleton<CNetworkManager>.Instance.IsServer) &&
            (i_eNetTargets != ENetTargets.Local)
           )
        {
            NetworkView.RPC(
                "RPC_SetMatchingRoomState",
                i_eNetTargets,
                true,
                new object[] {
                    (int)i_eState
                }
                );
        }
    }

    [PunRPC][UnityEngine.RPC]
    protected void RPC_SetMatchingRoomState(int i_eState)
    {
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            return;
        }

        m_GRD_MR.m_eMatchingRoomState = (EMatchingRoomState)i_eState;
    }

    /// <summary>
    /// No server check guards the local write, so a client can change its own copy; only the server
    /// sends the RPC.
    /// </summary>
    public void SetGameFieldId(ENetTargets i_eNetTargets, EGameFieldType i_GameFieldId)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
        {
            m_GRD_MR.m_eGameFieldId = i_GameFieldId;
        }

        if (
            (NetworkID != -1) &&
            (CMonoSingleton<CNetworkManager>.Instance.IsServer) &&
            (i_eNetTargets != ENetTargets.Local)
           )
        {
            // The enum is passed as itself here, and RPC_SetGameFieldId receives it typed as the
            // enum.
            NetworkView.RPC(
                "RPC_SetGameFieldId",
                i_eNetTargets,
                true,
                new object[] {
                    i_GameFieldId
                }
                );
        }
    }

    [PunRPC][UnityEngine.RPC]
    protected void RPC_SetGameFieldId(EGameFieldType i_GameFieldId)
    {
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            return;
        }

        m_GRD_MR.m_eGameFieldId = i_GameFieldId;
    }

    /// <summary>
    /// Team ids other than 0 and 1 are ignored.
    /// </summary>
    public void SetVoteMap(ENetTargets i_eNetTargets, int i_TeamId, int[] i_aVoteMap)
    {
        // Cliend Worldには送れない
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            throw new InvalidOperationException("Can't call on client.");
        }

        if ((i_TeamId < 0) || (1 < i_TeamId))
        {
            return;
        }

        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
        {
            if (i_TeamId == 0)
            {
                // Stores the caller's array reference, so later changes the caller makes to it
                // show in the room data.
                m_GRD_MR.m_VoteMapCountTeam0 = i_aVoteMap;
            }
            else if (i_TeamId == 1)
            {
                m_GRD_MR.m_VoteMapCountTeam1 = i_aVoteMap;
            }
        }

        if (
            (NetworkID != -1) &&
            (CMonoSingleton<CNetworkManager>.Instance.IsServer) &&
            (i_eNetTargets != ENetTargets.Local)
           )
        {
            // Uses CSerializeUtility rather than CPBVoteMap, so the receiver must read it with
            // CSerializeUtility.Deserialize.
            var l_aVoteMap = CSerializeUtility.Serialize(i_aVoteMap);
            NetworkView.RPC(
                "RPC_SetVoteMap",
                i_eNetTargets,
                true,
                new object[] {
                    i_TeamId,
                    l_aVoteMap
                }
                );
        }
    }

    /// <summary>
    /// Team ids other than 0 and 1 are read but leave both arrays unchanged.
    /// </summary>
    [PunRPC][UnityEngine.RPC]
    protected void RPC_SetVoteMap(int i_TeamId, byte[] i_aVoteMap)
    {
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            return;
        }

        int[] l_aVoteMap = CSerializeUtility.Deserialize<int[]>(i_aVoteMap);

        if (i_TeamId == 0)
        {
            m_GRD_MR.m_VoteMapCountTeam0 = l_aVoteMap;
        }
        else if (i_TeamId == 1)
        {
            m_GRD_MR.m_VoteMapCountTeam1 = l_aVoteMap;
        }
    }

    /// <summary>
    /// Supplies the concrete data type so that m_GRD holds a CGRD_MatchingRoom.
    /// </summary>
    protected override CGameReplicationData CreateGRD()
    {
        return new CGRD_MatchingRoom();
    }

    protected override void Awake()
    {
        base.Awake();
        // The as-cast gives null if m_GRD is of another type, which would break every access
        // through m_GRD_MR.
        m_GRD_MR = m_GRD as CGRD_MatchingRoom;
    }
}
