/*
 * Each frame, copies replication state from components on the same GameObject into public fields
 * for viewing in the inspector. These are the team base map ids and the matching-room state with
 * remaining time.
 */
using UnityEngine;

public class Debug_GRI : MonoBehaviour
{
    public int Team0MapId;
    public int Team1MapId;
    public EUserState UserState;
    public string MatchingRoomState;
    public string TimeRemain;
    void Update()
    {
        CGameReplicationInfo gri = GetComponent<CGameReplicationInfo>();
        CGRI_MatchingRoom gri_mr = GetComponent<CGRI_MatchingRoom>();
        if (gri != null)
        {
            Team0MapId = gri.GRD.GetBaseMapId((int)ETeamId.Team0);
            Team1MapId = gri.GRD.GetBaseMapId((int)ETeamId.Team1);
        }
        if (gri_mr != null)
        {
            MatchingRoomState = gri_mr.GRD_MR.MatchingRoomState.ToString();
            TimeRemain = gri_mr.GRD_MR.TimeRemain.ToString();
        }
        else
        {
            // Without a matching-room component the two strings are cleared. The map ids keep
            // their last values when CGameReplicationInfo is missing.
            MatchingRoomState = string.Empty;
            TimeRemain = string.Empty;
        }
    }
}
