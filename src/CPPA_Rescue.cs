/*
 * Runs a networked rescue of a downed pawn. The start params carry both positions plus the
 * target's team id and team player index, which GetTargetPawn matches against the scene objects.
 * ActionStarted turns the pawn toward the target, hooks the animator's put-item event and starts a
 * voice line. On the server, ActionCoroutine sends a DoRescue or Finish notice to all peers.
 * DoRescue raises the animator's Rescue flag. The animation event then heals the target on the
 * server and sets m_bDoneRescue, and once the base layer is back in rescue idle the server sends
 * Finish. Finish lets every peer's coroutine exit, and the net owner then stops the action
 * everywhere.
 */
using UnityEngine;
using System.Collections;


public class CPPA_Rescue : APlayerPawnAction
{
    public class CStartParams : APawnAction.IStartParams
    {
        public Vector3 vPos = Vector3.zero;
        public Vector3 vTargetPos = Vector3.zero;
        public int iTargetTeamId = -1;
        public int iTargetPlayerIndex = -1;
    }   //-- class CStartParams --//

    public class CNoticeParams : APawnAction.INoticeParams
    {
        public enum ENoticeType
        {
            Invalid,

            DoRescue,
            Finish
        }

        public ENoticeType eNoticeType = ENoticeType.Invalid;
    }   //-- class CNoticeParams --//

    private CStartParams    m_StartParams = null;   // 시작 인자
    private SIVectorXZ      m_RopedOffLocation = SIVectorXZ.Invalid;

    /// <summary>
    /// Computed once in ActionStarted as the normalized vector from vPos to vTargetPos; the
    /// rotation coroutine reads it every frame.
    /// </summary>
    private Vector3         m_vTargetDirection = Vector3.zero;
    private Coroutine       m_RotationCoroutine = null;
    /// <summary>
    /// Degrees per second for RotateTowards; at 360 a half turn takes 0.5 s.
    /// </summary>
    const float             ROT_INTERP_SPEED = 360f;

    /// <summary>
    /// Set only by the animation event on the server; the server's finish check needs it to be
    /// true.
    /// </summary>
    private bool            m_bDoneRescue = false;
    /// <summary>
    /// Set when a Finish notice arrives, which ends the wait loop in ActionCoroutine on every peer.
    /// </summary>
    private bool            m_bFinish = false;

    //=====================================================================================
    // Private Functions : Utility-Functions
    //=====================================================================================

    
    private CPlayerPawn GetTargetPawn()
    {
        // Linear scan that returns the first pawn matching both team id and team player index, or
        // null when none matches, for example with the -1 defaults used when no params were given.
        var sceneObjects = AGameInfo.Current.SceneObjects;
        foreach (ISceneObject so in sceneObjects)
        {
            CPlayerPawn targetPawn = so as CPlayerPawn;

            if (targetPawn == null)
                continue;

            if (targetPawn.TeamId != m_StartParams.iTargetTeamId)
                continue;

            // Pawns without a PRI are skipped before PRI.PRD is read.
            if (targetPawn.PRI == null)
                continue;

            if (targetPawn.PRI.PRD.TeamPlayerIndex != m_StartParams.iTargetPlayerIndex)
                continue;

            return targetPawn;
        }

        return null;
    }

    private bool CanRescueTargetPawn()
    {
        // Looks the target up again on every call, so the answer reflects the target's current
        // state.
        return CanRescueTargetPawn(GetTargetPawn());
    }

    public static bool CanRescueTargetPawn(CPlayerPawn targetPawn)
    {
        if (targetPawn == null)
            return false;

        // Only a Downed target can be rescued; a missing target or any other alive state gives
        // false.
        return (targetPawn.AliveState == EAliveState.Downed);
    }

    private void DoRescueTargetPawn()
    {
        CPlayerPawn targetPawn = GetTargetPawn();
        // Checked again here because the target's state can change between the DoRescue notice and
        // the animation event.
        if (CanRescueTargetPawn(targetPawn))
        {
            SHealInfo healInfo = default(SHealInfo);
            healInfo.instigator = PlayerPawn.gameObject;
            healInfo.instigatorPawn = PlayerPawn;
            healInfo.eHealType = EHealType.DownRescue;
            // Heals by the target's full MaxHealth, with this pawn recorded as the instigator.
            healInfo.fAddHealth = targetPawn.MaxHealth;
            targetPawn.Heal(ref healInfo);
        }
    }


    //=====================================================================================
    // Private Functions : Rotation-Functions
    //=====================================================================================

    IEnumerator PawnRotationCoroutine()
    {
        // Never ends by itself; it keeps the pawn facing the target until ActionEnded stops it.
        while (true)
        {
            Quaternion qCurrent = PlayerPawn.transform.rotation;
            Quaternion qTarget = Quaternion.LookRotation(m_vTargetDirection);



            // Each frame turns at most ROT_INTERP_SPEED × deltaTime degrees, about 6° at 60 fps,
            // and lands exactly on the target rotation once within that step.
            PlayerPawn.transform.rotation = Quaternion.RotateTowards(qCurrent, qTarget, ROT_INTERP_SPEED * Time.deltaTime);
            yield return null;

        }   //-- while (true) --//
    }
    
    //=====================================================================================
    // Public Functions : Rescue-Action
    // 캐릭 : 캐릭터끼리 서로의 위치를 알고 있으므로 캐릭터쪽에서는 위치 보정이 필요 없다.(ReloadAction 의 경우는 필요하다)
    //=====================================================================================
    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params)
    {
        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CStartParams startParams = i_Params as CStartParams;
            if (startParams == null)
            {
                startParams = new CStartParams();
                startParams.vPos = PlayerPawn.transform.position;
                // A default target one unit along world forward keeps the facing direction
                // non-zero when no params are given.
                startParams.vTargetPos = startParams.vPos + Vector3.forward;
                startParams.iTargetTeamId = -1;
                startParams.iTargetPlayerIndex = -1;
            }

            // The values after the leading flag must keep RPC_StartAction_Rescue's parameter
            // order, because the method is found by this name.
            NetworkView.RPC("RPC_StartAction_Rescue", i_eTargets, true, i_bForceStart, i_PrevActionId, startParams.vPos, startParams.vTargetPos, startParams.iTargetTeamId, startParams.iTargetPlayerIndex);
        }

        return true;
    }

    [PunRPC]
    [RPC]
    protected void RPC_StartAction_Rescue(bool i_bForceStart, int i_PrevActionId, Vector3 i_vPos, Vector3 i_vTargetPos, int i_iTargetTeamId, int i_iTargetPlayerIndex)
    {
        CStartParams startParams = new CStartParams();
        startParams.vPos = i_vPos;
        startParams.vTargetPos = i_vTargetPos;
        startParams.iTargetTeamId = i_iTargetTeamId;
        startParams.iTargetPlayerIndex = i_iTargetPlayerIndex;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }   //-- RPC_StartAction_Rescue() --//

    //----------------------------------------------------------------------------------------------
    
    public override bool CallActionNoticeRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, int i_ActionId, INoticeParams i_Params)
    {
        // Notices follow the same pattern as starts: local delivery first unless excluded, then an
        // RPC to remote targets.
        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
            Pawn.NotifyActionOverNetwork(i_ActionId, i_Params);

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CNoticeParams noticeParams = i_Params as CNoticeParams;
            if(noticeParams == null)
            {
                noticeParams = new CNoticeParams();
                noticeParams.eNoticeType = CNoticeParams.ENoticeType.Invalid;
            }
            // The notice type travels as an int and is cast back on the receiver; the name string
            // must match the receiving method's name exactly.
            NetworkView.RPC("RPC_NortifyAction_Rescue", i_eTargets, true, i_ActionId, (int)noticeParams.eNoticeType);
        }

        return true;
    }   //-- CallActionNoticeRPC() --//

    [PunRPC]
    [RPC]
    protected void RPC_NortifyAction_Rescue(int i_ActionId, int i_eNoticeType)
    {
        CNoticeParams noticeParams = new CNoticeParams();
        noticeParams.eNoticeType = (CNoticeParams.ENoticeType)i_eNoticeType;

        Pawn.NotifyActionOverNetwork(i_ActionId, noticeParams);
    }   //-- RPC_NortifyAction_Rescue() --//

    //----------------------------------------------------------------------------------------------

    public override bool CanOverrideActionWith(int i_NewActionId)
    {
        // Any action may replace a rescue, and a rescue may replace any current action.
        return true;
    }

    public override bool CanOverrideAction(int i_CurrentActionId)
    {
        return true;
    }


    //----------------------------------------------------------------------------------------------

    public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
    {
        m_StartParams = i_Params as CStartParams;
        if (m_StartParams == null)
        {
            m_StartParams = new CStartParams();
            m_StartParams.vPos = PlayerPawn.transform.position;
            m_StartParams.vTargetPos = m_StartParams.vPos + Vector3.forward;
            m_StartParams.iTargetTeamId = -1;
            m_StartParams.iTargetPlayerIndex = -1;
        }

        // 애니메이터 이벤트 수신 설정
        PlayerAnimator.AnimEventCallback_PutItem = AnimEvent_PPARescue;

        // 캐릭터 동작 Set
        PlayerPawn.PlayerAnimController.ActionState = CPlayerAnimator.EActionState.Rescue;

        // 초기화
        m_bFinish = false;
        // Both flags are reset on each start, so a previous rescue's finish cannot end this one
        // early.
        m_bDoneRescue = false;

        // 타겟 방향으로 회전
        m_vTargetDirection = (m_StartParams.vTargetPos - m_StartParams.vPos).normalized;
        // For example, target (3,0,4) from start (0,0,0) gives the direction (0.6,0,0.8).
        m_RotationCoroutine = StartCoroutine(PawnRotationCoroutine());

        // 말 시작
        PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.Resque);
    }   //-- ActionStarted() --//

    public override void ActionEnded(int i_NextActionId)
    {
        if (m_RotationCoroutine != null)
        {
            StopCoroutine(m_RotationCoroutine);
            m_RotationCoroutine = null;
        }

        UnregisterRopedOffLocation(m_RopedOffLocation);

        // 애니메이터 이벤트 수신 설정
        PlayerAnimator.AnimEventCallback_PutItem = null;
    }   //-- ActionEnded() --//

    protected override IEnumerator ActionCoroutine()
    {
        // Waits one frame after the start before the server decides whether the target can be
        // rescued.
        yield return null;

        // 구조 시작!
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            // If the target is not downed, the server sends Finish at once, so the action ends
            // without a heal.
            if (CanRescueTargetPawn())
            {
                CNoticeParams noticeParams = new CNoticeParams();
                noticeParams.eNoticeType = CNoticeParams.ENoticeType.DoRescue;
                PlayerPawn.NotifyAction(ENetTargets.All, ActionId, noticeParams);
            }
            else
            {
                CNoticeParams noticeParams = new CNoticeParams();
                noticeParams.eNoticeType = CNoticeParams.ENoticeType.Finish;
                PlayerPawn.NotifyAction(ENetTargets.All, ActionId, noticeParams);
            }
        }

        // Gives the notice one frame to be handled before the wait loop starts.
        yield return null;

        // 종료 대기...
        while (m_bFinish == false)
        {
            if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
            {
                // 구조 끝났는지 체크...
                CAnimatorController.ILayerInfo layerInfo = PlayerAnimator.GetLayerInfo(PlayerAnimator.LayerIndex_BaseLayer);
                // Rescue idle alone is not enough; the heal event must also have fired, so the
                // check only passes after the rescue animation has played through.
                if (layerInfo.CurrentStateInfo.fullPathHash == CPlayerAnimator.StateHash_BaseLayer_Rescue_IdleRescue && m_bDoneRescue)
                {
                    CNoticeParams noticeParams = new CNoticeParams();
                    noticeParams.eNoticeType = CNoticeParams.ENoticeType.Finish;
                    // This may be sent on more than one frame, until m_bFinish becomes true on the
                    // server.
                    PlayerPawn.NotifyAction(ENetTargets.All, ActionId, noticeParams);
                }
            }
            yield return null;
        }

        // 종료...
        if (PlayerPawn.IsNetOwner)
        {
            PlayerPawn.StopAction(ENetTargets.All);
        }
    }   //-- ActionCoroutine() --//

    public override void OnReceiveNotice(INoticeParams i_Params)
    {
        CNoticeParams noticeParams = i_Params as CNoticeParams;

        switch (noticeParams.eNoticeType)
        {
            case CNoticeParams.ENoticeType.DoRescue:
                // Rescue 트리거!                
                PlayerPawn.PlayerAnimController.Rescue = true;
                break;
            case CNoticeParams.ENoticeType.Finish:
                // Invalid and any unlisted notice types fall through without effect.
                m_bFinish = true;
                break;
        }
    }   //-- OnReceiveNotice() --//

    private void AnimEvent_PPARescue()
    {
        // Clients also receive this event, but only the server applies the heal and marks the
        // rescue done.
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return;

        // 구조
        if (CanRescueTargetPawn())
        {
            DoRescueTargetPawn();
        }

        // Set even when the target could no longer be rescued, so the server's finish check can
        // still pass and the action ends.
        m_bDoneRescue = true;
    }   //-- AnimEvent_PPARescue() --//
}   //-- class CPPA_Rescue --//
