/*
 * Runs a manual aim action on top of the shared aim base class. Starting it stops the pawn,
 * records the starting forward and target, cuts a reload animation short, and moves the pawn from
 * its old cover point into the cover point at the start position. The owning client samples the
 * forward and target three times a second and sends a notice only when one of them changed. Other
 * clients store the received values in OnReceiveNotice and ease a simulated target toward them
 * each frame. GetAimTargetPosition returns that simulated target when no target getter is set.
 */
using UnityEngine;

public class CPPA_ManualAim : APPA_Aim
{
    public class CStartParams : APPA_Aim.AStartParamsBase
    {
        public Vector3 vForward;
    }
    public class CNoticeParams : APawnAction.INoticeParams
    {
        public Vector3 vForward;
        /// <summary>
        /// Set to the invalid-vector sentinel when the owner has no target getter, so receivers can
        /// tell that no target is aimed at.
        /// </summary>
        public Vector3 vTargetPos; // 처음 사용할 때 목표 위치가 있을 경우 넣습니다.
        public bool bStopAim;
    }


    /// <summary>
    /// Null until ActionStarted runs, and GetFaceToTargetVector covers that case with the
    /// transform's forward. OnReceiveNotice overwrites its vForward, so the stored forward follows
    /// the latest synced value.
    /// </summary>
    private CStartParams m_StartParams = null;
    /// <summary>
    /// Smoothed target used only on non-owning clients. UpdateAction moves it toward
    /// m_vLastSyncTargetPos or switches it between valid and invalid.
    /// </summary>
    private Vector3 m_vSimulatedTargetPos = Vector3.zero;

    /// <summary>
    /// The owner compares against this value and the next one to decide whether to notify.
    /// Non-owners fill them from received notices.
    /// </summary>
    private Vector3 m_vLastSyncForward = Vector3.zero;
    private Vector3 m_vLastSyncTargetPos = Vector3.zero;
    private float m_NO_SyncTimer = 0.0f;

    /// <summary>
    /// One third of a second. At 60 fps the timer passes it after 20 frames, so at most about three
    /// notices go out per second.
    /// </summary>
    private const float SYNC_INTERVAL = 1.0f / 3.0f;


    /// <summary>
    /// The base lock-on path sends this name. It must match the RPC_ActionNotice_ManualAim_LockOn
    /// method below.
    /// </summary>
    protected override string ActionNotice_LockOn_RpcName
    {
        get { return "RPC_ActionNotice_ManualAim_LockOn"; }
    }
    protected override Vector3 GetFaceToTargetVector()
    {
        // A live getter wins over the stored vForward, because only the starting client has
        // getters. Remote copies rebuilt from the RPC fall through to the synced forward.
        if (m_StartParams != null)
        {
            if (m_StartParams.getPawnForwardVec != null)
            {
                return m_StartParams.getPawnForwardVec();
            }
            else
            {
                return m_StartParams.vForward;
            }
        }
        else
        {
            return PlayerPawn.transform.forward;
        }
    }
    protected override Vector3 GetAimTargetPosition()
    {
        if (m_StartParams != null && m_StartParams.getAimTargetPos != null)
        {
            return m_StartParams.getAimTargetPos();
        }
        else
        {
            return m_vSimulatedTargetPos;
        }
    }

    #region [ APawnAction 상속 ]
    /// <summary>
    /// i_Params must be a CStartParams, because the cast result is read without a check. The action
    /// runs locally unless the local client is excluded, and the RPC is sent only for a networked
    /// view with targets beyond Local.
    /// </summary>
    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
        {
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
        }

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            var startParams = i_Params as CStartParams;

            // Only vPos and vForward travel. The getter delegates cannot be sent, so receivers
            // start with null getters.
            NetworkView.RPC("RPC_StartAction_ManualAim", i_eTargets, true, i_bForceStart, i_PrevActionId, startParams.vPos, startParams.vForward);
        }
        return true;
    }
    [PunRPC]
    [RPC]
    protected void RPC_StartAction_ManualAim(bool i_bForceStart, int i_PrevActionId, Vector3 i_vPos, Vector3 i_vForward)
    {
        var startParams = new CStartParams();
        startParams.vPos = i_vPos;
        startParams.vForward = i_vForward;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }

    public override bool CallActionNoticeRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, int i_ActionId, APawnAction.INoticeParams i_Params)
    {
        // Lock-on notices go through the base class first. When it handles one, no manual-aim RPC
        // is sent.
        if (CallActionNoticeRPC_LockOn(i_eTargets, i_bExcludeLocal, i_ActionId, i_Params))
        {
            return true;
        }
        else
        {
            if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
            {
                Pawn.NotifyActionOverNetwork(i_ActionId, i_Params);
            }

            if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
            {
                var noticeParams = i_Params as CNoticeParams;
                // The argument order must match the parameter order of RPC_ActionNotice_ManualAim.
                NetworkView.RPC("RPC_ActionNotice_ManualAim", i_eTargets, true, i_ActionId, noticeParams.vForward, noticeParams.vTargetPos, noticeParams.bStopAim);
            }
        }
        return true;
    }
    [PunRPC]
    [RPC]
    protected void RPC_ActionNotice_ManualAim(int i_ActionId, Vector3 i_vForward, Vector3 i_vTargetPos, bool i_bStopAim)
    {
        var noticeParams = new CNoticeParams();
        noticeParams.vForward = i_vForward;
        noticeParams.vTargetPos = i_vTargetPos;
        noticeParams.bStopAim = i_bStopAim;

        Pawn.NotifyActionOverNetwork(i_ActionId, noticeParams);
    }
    [PunRPC]
    [RPC]
    protected void RPC_ActionNotice_ManualAim_LockOn(int i_ActionId, int i_LockOnTargetNetworkId)
    {
        ActionNotice_Aim_LockOn(i_ActionId, i_LockOnTargetNetworkId);
    }

    public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
		// 메뉴에서 조준사격할 때 서버에서 이자리에 Stop 을 한 번 하지 않고 있어서 여기서 한 번 처리해 줌.
		PlayerPawn.StopMovement();

        base.ActionStarted(i_PrevActionId, i_Params);
        m_StartParams = i_Params as CStartParams;

        // Seeds the last-synced values with what the owner would sample first, so the first sync
        // tick sends nothing unless the aim actually changed.
        m_vLastSyncForward = m_StartParams.vForward;
        m_vLastSyncTargetPos = (m_StartParams.getAimTargetPos != null) ? m_StartParams.getAimTargetPos() : CVectorExtension.InvalidVector3;


        // 임시로 장전하다가 조준사격으로 전환할 때 조준사격모션으로 바로 전환합니다.
        if (PlayerAnimator.IsReloading)
        {
            // Jumps straight into the cover idle state instead of waiting for the reload animation
            // to finish.
            PlayerAnimator.AnimatorRef.Play("Base Layer.CrouchingCover.IdleL");
        }
		
        //------------------------------------------------ 기존 CoverPoint에서 나온다
        if( PlayerPawn.currentStayingCoverPoint != null )
        {
            // Leaves the old cover before any new cover is claimed, so the pawn is never
            // registered in two cover points.
            PlayerPawn.currentStayingCoverPoint.PlayerMoveOut();
		    PlayerPawn.currentStayingCoverPoint = null;
        }

        //------------------------------------------------ 새로운 CoverPoint에 들어간다
		CoverPoint coverPoint = CGameInfoBase.Current.MapArea.getCoverPoint(m_StartParams.vPos);
        // The cover point is looked up at the start position. With none there, the pawn stays
        // without a current cover.
        if( coverPoint != null )
        {
			coverPoint.PlayerMoveIn(PlayerPawn);
            PlayerPawn.SetCurrentCoverPoint(coverPoint);
        }
    }
    public override void ActionEnded(int i_NextActionId)
    {
        base.ActionEnded(i_NextActionId);
    }
    public override void UpdateAction()
    {
		base.UpdateAction();

        if (PlayerPawn.IsNetOwner)
        {
            // Only the network owner produces sync data, and every other client only consumes it.
            m_NO_SyncTimer += Time.deltaTime;
            if (SYNC_INTERVAL <= m_NO_SyncTimer)
            {
                m_NO_SyncTimer = 0.0f;

                // Falls back to the transform's forward rather than the stored vForward, so the
                // owner reports where the pawn really faces.
                Vector3 vForward = (m_StartParams.getPawnForwardVec != null) ? m_StartParams.getPawnForwardVec() : PlayerPawn.transform.forward;
                Vector3 vTargetPos = (m_StartParams.getAimTargetPos != null) ? m_StartParams.getAimTargetPos() : CVectorExtension.InvalidVector3;

                // Unity's Vector3 inequality ignores differences below about 1e-5, so tiny jitter
                // does not trigger a notice.
                if (vForward != m_vLastSyncForward || vTargetPos != m_vLastSyncTargetPos)
                {
                    CNoticeParams noticeParams = new CNoticeParams();
                    noticeParams.vForward = vForward;
                    noticeParams.vTargetPos = vTargetPos;

                    // bStopAim keeps its default false, so periodic syncs never stop the aim.
                    PlayerPawn.NotifyAction(ENetTargets.All, ActionId, noticeParams);
                }
            }
        }
        else
        {
            // Drops the simulated target when the synced target becomes invalid, and snaps to the
            // synced target when one first appears.
            if (!m_vSimulatedTargetPos.IsInvalid() && m_vLastSyncTargetPos.IsInvalid())
            {
                m_vSimulatedTargetPos = CVectorExtension.InvalidVector3;
            }
            else if (m_vSimulatedTargetPos.IsInvalid() && !m_vLastSyncTargetPos.IsInvalid())
            {
                m_vSimulatedTargetPos = m_vLastSyncTargetPos;
            }
            else if (!m_vSimulatedTargetPos.IsInvalid() && !m_vLastSyncTargetPos.IsInvalid())
            {
                // With t = 10 × deltaTime, a 60 fps frame uses about 0.167 and covers a sixth of
                // the remaining gap. When deltaTime is 0.1 or more, Lerp clamps t to 1 and the
                // target snaps.
                m_vSimulatedTargetPos = Vector3.Lerp(m_vSimulatedTargetPos, m_vLastSyncTargetPos, 10.0f * Time.deltaTime);
            }
        }
    }
    public override void OnReceiveNotice(APawnAction.INoticeParams i_Params)
    {
        // Lock-on notices are consumed by the base handler, and the rest must be CNoticeParams.
        if (OnReceiveLockOnNotice(i_Params))
        {
            return;
        }

        CNoticeParams noticeParams = i_Params as CNoticeParams;
        m_StartParams.vForward = noticeParams.vForward;

        m_vLastSyncForward = noticeParams.vForward;
        m_vLastSyncTargetPos = noticeParams.vTargetPos;

        // The notice can only set the stop flag. A false value never clears an earlier stop.
        if( noticeParams.bStopAim )
            m_bStopAim = true;
    }
    #endregion
}
