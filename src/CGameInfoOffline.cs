/*
 * Offline game-info that adds per-user respawn timing to the default in-game flow.
 * InformDownAnimationEnd starts a countdown for the downed user, with a wait time chosen by how
 * many countdowns that user has already had. UpdateRespawn, called each frame from Update, ticks
 * every enabled countdown and sends the remaining time to the player's controller whenever the
 * whole-second part changes. When the time runs out and CanRespawn allows it, the pawn respawns at
 * its last spawn point. Killed also forwards kill details to the downed-notice HUD.
 */
using System.Collections.Generic;
using UnityEngine;

public class CGameInfoOffline : CGameInfoDefaultInGame
{
    #region private members
    protected enum TEAM_ID { PLAYER, ENEMY }   // team index of the single-game rules
    protected struct SSetupCharacterTeamWork
    {
        public int maxPlayerCount;
        public int botReserveCount;

        public CUserReplicationData[] aURDs;
        public IBotDef[] aBotDefs;
    }

    /// <summary>
    /// Respawn state for one user. m_RespawnCount counts started countdowns and picks the wait time
    /// for the next one.
    /// </summary>
    private class CRespawnWork
    {
        public bool m_Enable;
        public SUserId m_UserId;
        public float m_RespawnCountDown;
        public int m_RespawnCount;
    };
    /// <summary>
    /// Keyed by user id; entries are reused on each later down, and nothing here removes them.
    /// </summary>
    private Dictionary<SUserId, CRespawnWork> m_dicRespawnWork = new Dictionary<SUserId, CRespawnWork>();
    #endregion

    #region 개량용
    public CGameInfoOffline()
    {
    }

    public static new CGameInfoOffline Current
    {
        // The current game info as this type, or null when it is some other type.
        get { return AGameInfo.s_CurrentGameInfo as CGameInfoOffline; }
    }
    #endregion

    #region Common
    protected override void Awake()
    {
        base.Awake();
    }

    protected bool ValidateUseMapInfo()
    {
        // True only when both team map infos pass CheckValid.
        if (m_MapInfo[0].CheckValid() && m_MapInfo[1].CheckValid())
        {
            return true;
        }

        return false;
    }
    #endregion



    #region respawn
    protected override void UpdateRespawn()
    {
        foreach (var v in m_dicRespawnWork.Values)
        {
            if (!v.m_Enable)
                continue;

            var beforeTime = v.m_RespawnCountDown;
            var currentTime = beforeTime - Time.deltaTime;

            v.m_RespawnCountDown = currentTime;

            // The int casts truncate, so the controller is updated only when a whole second is
            // crossed, for example from 3.02 to 2.98. Going from 0.4 to -0.1 sends no update,
            // because both truncate to 0.
            if ((int)beforeTime != (int)currentTime)
            {
                var pawn = FindPawn(v.m_UserId);

                // If the first lookup fails, the second lookup passes true.
                if (pawn == null)
                    pawn = FindPawn(v.m_UserId, true);

                if (pawn != null)
                    SetPawnRespawnCountDown(pawn, currentTime);
            }

            // At or below zero the time is clamped to 0. If no pawn is found or CanRespawn
            // refuses, m_Enable stays true and the check repeats next frame.
            if (currentTime <= 0.0f)
            {
                v.m_RespawnCountDown = 0.0f;
                var pawn = FindPawn(v.m_UserId);
                if (pawn == null)
                    pawn = FindPawn(v.m_UserId, true);

                if (pawn != null && CanRespawn(pawn))
                {
                    InformPawnRespawn(pawn);
                    v.m_Enable = false;
                }
            }
        }
    }

    public override void InformDownAnimationEnd(APawnController i_Controller)
    {
        if (i_Controller == null)
            return;

        if (i_Controller.PRI == null)
            return;

        var userId = i_Controller.PRI.PRD.UserId;
        CRespawnWork v = null;
        if(m_dicRespawnWork.TryGetValue(userId, out v))
        {
            // The wait time is indexed by the number of earlier countdowns, so a user's third down
            // uses GetRespawnWaitTime(2) before the count rises to 3.
            var time = GRI.GRD.GameRuleData.GetRespawnWaitTime(v.m_RespawnCount);
            v.m_Enable = true;
            v.m_UserId = userId;
            v.m_RespawnCountDown = time;
            v.m_RespawnCount += 1;

            m_dicRespawnWork[userId] = v;
        }
        else
        {
            // A first down uses wait index 0 and records one countdown.
            var time = GRI.GRD.GameRuleData.GetRespawnWaitTime(0);
            v = new CRespawnWork();
            v.m_Enable = true;
            v.m_UserId = userId; 
            v.m_RespawnCountDown = time;
            v.m_RespawnCount = 1;

            m_dicRespawnWork.Add(userId, v);
        }
    }

    public virtual void SetPawnRespawnCountDown(APawn i_Pawn, float i_Time)
    {
        // Only CPlayerController controllers receive the time; other controllers are ignored.
        var controller = i_Pawn.PawnController as CPlayerController;
        if (CObjectExtension.IsNull(controller))
            return;

        controller.SetRespawnWaitTime(i_Time);
    }

    public virtual void InformPawnRespawn(APawn i_Pawn)
    {
        if (i_Pawn == null)
        {
            return;
        }
        if (CObjectExtension.IsNull(i_Pawn.PawnController))
        {
            return;
        }

        // Respawns through the current game info at the spawn point the pawn last used.
        AGameInfo.Current.Respawn(i_Pawn.PawnController, i_Pawn.LastSpawnPoint);
    }
    #endregion

    #region Killed 정보 처리
    public override void Killed(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
    {
        base.Killed(i_Killed, ref i_Info);

        var hudMain = CUIInGameHud.Current;
        // After base handling, the kill details go to the downed-notice HUD.
        CMonoSingleton<HudDownedNotice>.Instance.RequestKilledInformation(i_Killed, ref i_Info);
    }
    #endregion

    public virtual void OnClickResultToHome()
    {
    }

    protected override string GetBackSceneName()
    {
        return "home";
    }

    protected override void SetupDebugCommand()
    {
        base.SetupDebugCommand();
    }

    private void DebugCommand_SetRemainTime(List<string> i_Args)
    {
    }

    private void DebugCommand_AIDefault(List<string> i_Args)
    {
    }

    private void DebugCommand_AICoverOnly(List<string> i_Args)
    {
    }

    private void DebugCommand_SGKZ(List<string> i_Args)
    {
    }

    private void DebugCommand_PlayerForceKillDamage(List<string> i_Args)
    {
    }
}
