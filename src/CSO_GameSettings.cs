/*
 * Groups per-game settings into serializable sections, each exposed through a read-only property.
 * The sections cover default character IDs and controller class names, class-action intervals and
 * resource paths, finish-kill and aim ranges, and camera parameters. The properties return the
 * nested section objects themselves, so changes made through them alter this asset's data.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/GameSettings", fileName = "GameSettings")]
public class CSO_GameSettings : ScriptableObject
{
    [Serializable]
    public class CGeneralSettings
    {
        public int defaultTeam0PlayerCharaId;
        public int defaultTeam0BotCharaId;
        public int defaultTeam1PlayerCharaId;
        public int defaultTeam1BotCharaId;
        /// <summary>
        /// Controllers are named by class-name strings, one for players and one for bots.
        /// </summary>
        public string defaultPlayerControllerClassName;
        public string defaultBotControllerClassName;
    }

    [Serializable]
    public class CClassActionSettings
    {
        public float intervalAttacker;
        public float intervalDefender;
        public float intervalMedic;
        public float intervalEngineer;
        public float cloakingDuration;
        public int mineWeaponId;
        public string medicKitResourcePath;
        public string repairSystemResourcePath;
    }

    [Serializable]
    public class CPlayerActionSettings
    {
        public float finishKillRange_Cover;
        public float finishKillRange_Aim;
        public float finishKillRange_Move;
        public float finishKillAngle;
        public float aimTargetPreferentialDistance;
        public float aimTargetCancelShieldingTime;
    }

    [Serializable]
    public class CCameraSettings
    {
        /// <summary>
        /// Separate activation parameters for the look-at camera mode: one set for dashing, and one
        /// each for automatic and manual aiming while in cover.
        /// </summary>
        public CCameraMode_PawnLookAt.CActivateParams dashCameraParams;
        public CCameraMode_PawnLookAt.CActivateParams autoAimCoverCameraParams;
        public CCameraMode_PawnLookAt.CActivateParams manualAimCoverCameraParams;
    }

    public int id;

    [SerializeField]
    private CGeneralSettings m_GeneralSettings;
    [SerializeField]
    private CGameRuleDef m_GameRuleDef;
    [SerializeField]
    private CClassActionSettings m_ClassActionSettings;
    [SerializeField]
    private CPlayerActionSettings m_PlayerActionSettings;
    [SerializeField]
    private CCameraSettings m_CameraSettings;

    public CGeneralSettings GeneralSettings
    {
        get { return m_GeneralSettings; }
    }

    /// <summary>
    /// Exposes the rule data only through the IGameRuleDef interface, not as the CGameRuleDef
    /// stored in the field.
    /// </summary>
    public IGameRuleDef GameRuleDef
    {
        get { return m_GameRuleDef; }
    }

    public CClassActionSettings ClassActionSettings
    {
        get { return m_ClassActionSettings; }
    }

    public CPlayerActionSettings PlayerActionSettings
    {
        get { return m_PlayerActionSettings; }
    }

    public CCameraSettings CameraSettings
    {
        get { return m_CameraSettings; }
    }
}
