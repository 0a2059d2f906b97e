/*
 * Runs a local match in which the only human player is always placed on team 0, slot 0. Awake sets
 * the settings id before the base setup runs, and Start asks the network manager for the local
 * replication info. The character coroutine polls each frame until that data exists, then spawns
 * the human pawn at the matching spawn point and keeps its controller. StartMatch starts a
 * coroutine that plays the game-start cut-in once the HUD exists. The remaining helpers act on the
 * two map infos: they shift one map's objects along x, check that both maps are valid, and build
 * the team table from headquarters units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using StaticMap;

public class CGameInfoStatic : CGameInfoBase
{
	public enum DebugMenuUseMapMode
	{
		Default = 0,
		UseBaseMap = 1,
		UseUserMap = 2
	}
	public static DebugMenuUseMapMode s_eDebugMenuUseMapModeTeam0 = DebugMenuUseMapMode.Default;
	public static DebugMenuUseMapMode s_eDebugMenuUseMapModeTeam1 = DebugMenuUseMapMode.Default;

	protected override void Awake()
	{
		// Assigned before base.Awake runs, so any use of it during the base setup sees 1.
		m_GameSettingsId = 1;
		base.Awake();
	}

	protected override void Start()
    {
		base.Start();
		CMonoSingleton<CNetworkManager>.Instance.InstantiateMyUserReplicationInfo();
    }
    
    /// <summary>
    /// Started from StartMatch; it waits one frame at a time until the HUD exists, because the
    /// cut-in cannot play on a null HUD.
    /// </summary>
    System.Collections.IEnumerator PlayStartAnimation()
    {
        while (CUIInGameHud.Current == null) yield return null;
        CUIInGameHud.Current.PlayCutInAnimation(CUIInGameHud.ECutInAnim.GameStart);
    }

    protected override void StartMatch()
    {
        base.StartMatch();

        StartCoroutine(PlayStartAnimation());
    }
    
    protected override IEnumerator SetupCharactersCoroutine()
	{
        if (cso_AIParams == null) cso_AIParams = CMonoSingleton<CResourceManager>.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");

        IUserReplicationData myUrd = null;
        // The do-while always yields at least one frame, even when the data is ready on the first
        // call.
        do
        {
            myUrd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
            yield return null;
        }
        while (myUrd == null);

        // The data must be a CUserReplicationData for the assignments below. Overwriting the team
        // slot makes the spawn point lookup use team 0, index 0.
        CUserReplicationData myData = myUrd as CUserReplicationData;
        myData.m_TeamId = 0;                            // force Team 0
        myData.m_TeamPlayerIndex = 0;

        CSpawnPoint my_spawnpoint = GetSpawnPointByTeamPlayerIndex(myUrd.TeamId, myUrd.TeamPlayerIndex);
        CPlayerPawn myPawn = InstantiateHumanPlayerPawn(my_spawnpoint, myUrd);
        // If no pawn was created, no local controller is set.
        if (myPawn != null)
        {
            m_LocalPlayerController = myPawn.GetComponent<APawnController>();
        }else
        {
            m_LocalPlayerController = null;
        }
        
        yield break;
	}
    
    void SetupTeamInfo()
    {
        m_TeamInfos = new Dictionary<int, CTeamInfo>();

        foreach (CFieldObject fieldObj in m_aFieldObjects)
        {
            if (fieldObj is CHeadquartersUnit)
            {
                CHeadquartersUnit hq_unit = fieldObj as CHeadquartersUnit;
                int teamid = fieldObj.TeamId;
                // Every negative team id is collapsed into one bucket, for example -3 becomes -1,
                // so all neutral headquarters share one team entry.
                if (teamid < 0) teamid = -1;
                CTeamInfo t_info = GetTeamInfoRef(teamid, true);
                t_info.m_HqUnit = hq_unit;
                hq_unit.IsAutoChangeDestroyLevel = false;
            }
        }
    }
    
    protected void shiftMapHorizontalLocation(int targetMapIndex, int shiftScale, int centerX)
    {
        // A zero or negative shift leaves the map unchanged.
        if (shiftScale <= 0) return;

        List<CFieldObject> copylist = new List<CFieldObject>();
        copylist.AddRange(m_MapInfo[targetMapIndex].FieldObjects);

        foreach (var fieldObj in copylist)
        {
            int gridX = fieldObj.GridXZ.x + shiftScale;
            int gridZ = fieldObj.GridXZ.z;
            // Headquarters and spawn points are not shifted; they are moved to centerX. For
            // example, with shift 2 an object at x 3 moves to 5, while a headquarters goes to
            // centerX.
            if (fieldObj.ObjectType == EFieldObjectType.Headquarters || fieldObj.ObjectType == EFieldObjectType.SpawnPoint) gridX = centerX;

            Debug.Log(fieldObj.ObjectType + "berfore " + fieldObj.GridXZ.x + " after " + gridX);

            fieldObj.GridXZ = new SIVectorXZ(gridX, gridZ);
        }
    }
    
    /// <summary>
    /// Returns true only when both team maps pass CheckValid.
    /// </summary>
    protected bool ValidateUseMapInfo()
    {
        if (m_MapInfo[0].CheckValid() && m_MapInfo[1].CheckValid())
        {
            return true;
        }

        return false;
    }
}
