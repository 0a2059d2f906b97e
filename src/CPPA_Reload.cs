/*
 * Runs a reload as a networked pawn action. CanDoAction lets it begin only from a settled aim idle
 * or cover idle, and only when no reload is already playing. CallActionStartRPC starts it locally
 * and sends the start position, cover flag and misfire flag to remote peers, which rebuild them in
 * RPC_StartAction_Reload. ActionStarted stores the params, sets the reload animator speed and
 * glides the pawn to the sent position if it is elsewhere. ActionCoroutine plays the cover or
 * standing reload and waits for it to finish, then the net owner stops the action for all peers.
 */
using System.Collections;
using UnityEngine;

public class CPPA_Reload : APlayerPawnAction
{
    public class CStartParams : IStartParams
    {
        public Vector3 vPos = Vector3.zero;
        public bool bCoverReload = false;
        public bool bMissFire = false;
    }

    /// <summary>
    /// Set by ActionStarted before ActionCoroutine reads bCoverReload, and never left null after
    /// that call.
    /// </summary>
    CStartParams m_StartParams = null;   // Action StartParams
    SIVectorXZ m_RopedOffLocation = SIVectorXZ.Invalid;

    Coroutine m_PosCorrectCoroutine = null;
    /// <summary>
    /// Base speed handed to CalcPosCorrectSpeed, together with 0.5f, when the pawn has to be moved
    /// to the synced position.
    /// </summary>
    const float POS_INTERP_SPEED = 10.0f;
    
    public override bool CanDoAction(bool i_bImmediate)
    {
        // Counting transitions into and out of reload means a reload that is still blending in or
        // out also blocks a second one.
        if (PlayerAnimator.CheckAnimState_Reload(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom))
        {
            return false;
        }

        // Both checks exclude transitions, so the pawn must be fully in one of the idles; a pawn
        // still blending from a move into aim idle is refused.
        if (false == PlayerAnimator.CheckAnimState_AimIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude) &&
            false == PlayerAnimator.CheckAnimState_CoverIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude))
        {
            return false;
        }

        return true;
    }

    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params)
    {
        // The local start gets the caller's params as they are, possibly null, and ActionStarted
        // fills in the default.
        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);

        // When no start params are passed, remote peers get a standing reload at the current
        // position, matching the local start, whose null ActionStarted turns into a standing
        // reload.
        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CStartParams startParams = i_Params as CStartParams;
            if (startParams == null)
            {
                startParams = new CStartParams();
                startParams.vPos = PlayerPawn.transform.position;
                startParams.bCoverReload = false;
                startParams.bMissFire = false;
            }

            // NetworkView.RPC finds the method by this name, so the values after the leading flag
            // must keep RPC_StartAction_Reload's parameter order.
            NetworkView.RPC("RPC_StartAction_Reload", i_eTargets, true, i_bForceStart, i_PrevActionId, startParams.vPos, startParams.bCoverReload, startParams.bMissFire);
        }

        return true;
    }

    [PunRPC]
    [RPC]
    protected void RPC_StartAction_Reload(bool i_bForceStart, int i_PrevActionId, Vector3 i_vPos, bool i_bCoverReload, bool i_bMissFire)
    {
        // The receiver always builds a full params object, so ActionStarted on a peer sees the
        // sender's position and flags rather than its own position.
        CStartParams startParams = new CStartParams();
        startParams.vPos = i_vPos;
        startParams.bCoverReload = i_bCoverReload;
        startParams.bMissFire = i_bMissFire;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }

    public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
    {
        m_StartParams = i_Params as CStartParams;
        if (m_StartParams == null)
        {
            m_StartParams = new CStartParams();
            m_StartParams.vPos = PlayerPawn.transform.position;
        }

        PlayerPawn.ValidAction(pw =>
        {
            // The misfire flag selects the reload animator speed; ActionEnded puts it back with
            // false.
            pw.SetReloadAnimatorSpeed(m_StartParams.bMissFire);
        });


        // Unity's Vector3 inequality tolerates tiny float differences, so only a real offset
        // starts the correction.
        if (PlayerPawn.transform.position != m_StartParams.vPos)
        {
            float fSpeed = CalcPosCorrectSpeed(PlayerPawn.transform.position, m_StartParams.vPos, POS_INTERP_SPEED, 0.5f);
            m_PosCorrectCoroutine = StartCoroutine(PawnPosCorrectCoroutine(m_StartParams.vPos, fSpeed, () =>
            {
                // Clearing the handle when the glide completes means ActionEnded only stops a
                // glide that is still running.
                m_PosCorrectCoroutine = null;
            }));
        }
    }
    public override void ActionEnded(int i_NextActionId)
    {
        if (m_PosCorrectCoroutine != null)
        {
            // Stops the glide so it cannot keep moving the pawn after the next action has started.
            StopCoroutine(m_PosCorrectCoroutine);
            m_PosCorrectCoroutine = null;
        }

        PlayerPawn.ValidAction(pw =>
        {
            pw.SetReloadAnimatorSpeed(false);
        });
        
        UnregisterRopedOffLocation(m_RopedOffLocation);
    }

    protected override IEnumerator ActionCoroutine()
    {
        // The cover branch forces the crouching cover idle and waits until that state is reached
        // before firing the reload trigger; the standing branch crossfades straight into the
        // standing reload state.
        if (m_StartParams.bCoverReload)    // 커버제자리
        {
            PlayerAnimator.ActionState = CPlayerAnimator.EActionState.CrouchingCoverIdle;
            PlayerAnimator.AnimatorCrossFade(ENetTargets.Local, CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleR, 0.3f, -1, Mathf.NegativeInfinity);
            
            // Waits one frame so the crossfade has begun before the cover idle check runs.
            yield return null;

            while (!PlayerAnimator.CheckAnimState_CoverIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude))
            {
                yield return null;
            }

            PlayerPawn.PlayerAnimController.AnimatorSetTrigger(ENetTargets.Local, CPlayerAnimator.ParamId_Reload);
        }
        else      // 그냥 제자리
        {
            PlayerAnimator.AnimatorCrossFade(ENetTargets.Local, CPlayerAnimator.StateHash_BaseLayer_StandingAim_Reload, 0.3f, -1, Mathf.NegativeInfinity);
        }

        // One frame lets the reload state become current first; otherwise the loop below could
        // find no reload state yet and end at once.
        yield return null;
        while (PlayerAnimator.CheckAnimState_Reload(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom))
        {
            yield return null;
        }

        // Only the net owner ends the action; other peers keep waiting until its StopAction
        // reaches them.
        if (PlayerPawn.IsNetOwner)
        {
            PlayerPawn.StopAction(ENetTargets.All);
        }
    }   //-- ActionCoroutine() --//
}   //-- class CPPA_Reload --//
