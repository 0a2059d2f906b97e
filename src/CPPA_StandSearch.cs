/*
 * Holds the pawn in place at a synced position while the action is active. CallActionStartRPC
 * starts it locally and sends the position to remote peers, who rebuild it in
 * RPC_StartAction_StandSearch. ActionStarted falls back to the current position when no params are
 * given, drops a move animation left over from a path or straight move, and glides the pawn to the
 * sent position if it differs. ActionEnded stops that glide and unregisters the roped-off
 * location. UpdateAction does nothing, so the action runs until something else replaces or stops
 * it.
 */
using UnityEngine;

public class CPPA_StandSearch : APlayerPawnAction
{
    public class CStartParams : APawnAction.IStartParams
    {
        public Vector3 vPos = Vector3.zero;
    }   //-- class CStartParams --//

    private CStartParams    m_StartParams = null;   // 시작 인자
    private SIVectorXZ      m_RopedOffLocation = SIVectorXZ.Invalid;

    /// <summary>
    /// Holds the glide coroutine so ActionEnded can stop it; the glide's completion callback clears
    /// it.
    /// </summary>
    Coroutine m_PosCorrectCoroutine = null;
    const float POS_INTERP_SPEED = 10.0f;

    //----------------------------------------------------------------------------------------------
    // Public Functions : StandSearch-Action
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
                // With no params, remote peers are sent the sender's current position.
                startParams.vPos = PlayerPawn.transform.position;
            }

            NetworkView.RPC("RPC_StartAction_StandSearch", i_eTargets, true, i_bForceStart, i_PrevActionId, startParams.vPos);
        }

        return true;
    }

    [PunRPC]
    [RPC]
    protected void RPC_StartAction_StandSearch(bool i_bForceStart, int i_PrevActionId, Vector3 i_vPos)
    {
        CStartParams startParams = new CStartParams();
        startParams.vPos = i_vPos;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }   //-- RPC_StartAction_StandSearch() --//

    //----------------------------------------------------------------------------------------------

    public override bool CanOverrideActionWith(int i_NewActionId)
    {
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
        }
        

        // After a path or straight move, the animator's action state is set to Idle so the move
        // animation does not carry on while standing.
        if (i_PrevActionId == CPlayerPawn.ActionId_PathMoveTo || i_PrevActionId == CPlayerPawn.ActionId_StraightMoveTo)
        {
            PlayerPawn.PlayerAnimController.ActionState = CPlayerAnimator.EActionState.Idle;
        }

        // Unity's Vector3 inequality ignores tiny float differences, so a peer already at the
        // position does not start a glide.
        if (PlayerPawn.transform.position != m_StartParams.vPos)
        {
            // The correction speed comes from both positions, the base speed and 0.5f.
            float fSpeed = CalcPosCorrectSpeed(PlayerPawn.transform.position, m_StartParams.vPos, POS_INTERP_SPEED, 0.5f);
            m_PosCorrectCoroutine = StartCoroutine(PawnPosCorrectCoroutine(m_StartParams.vPos, fSpeed, () =>
            {
                m_PosCorrectCoroutine = null;
            }));
        }
    }

    public override void ActionEnded(int i_NextActionId)
    {
        if (m_PosCorrectCoroutine != null)
        {
            // Stops the glide so it cannot keep moving the pawn during the next action.
            StopCoroutine(m_PosCorrectCoroutine);
            m_PosCorrectCoroutine = null;
        }

        UnregisterRopedOffLocation(m_RopedOffLocation);
    }

    /// <summary>
    /// Left empty, so this action does no per-frame work of its own.
    /// </summary>
    public override void UpdateAction()
    {
    }
}   //-- class CPPA_StandSearch --//
