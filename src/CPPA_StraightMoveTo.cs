/*
 * Moves the pawn in a straight line across the XZ plane to an end point, covering each frame the
 * length of the animator's root position delta. CallActionStartRPC starts it locally and sends the
 * start position, start rotation and end position; the receiver rebuilds them in
 * RPC_StartAction_StraightMoveTo. ActionCoroutine snaps the pawn to the start pose, then steps it
 * toward the end while turning it to face the way it goes. On arrival it sets the animator to Idle
 * and calls the optional actionEndNotify. That callback is not in the RPC, so it is always null on
 * remote peers.
 */
using UnityEngine;
using System.Collections;


public class CPPA_StraightMoveTo : APlayerPawnAction
{
    public delegate void ActionEndNotifyDelegate();

    public class CStartParams : IStartParams
    {
        public Vector3 vStartPos = Vector3.zero;
        public Quaternion qStartRot = Quaternion.identity;
        public Vector3 vEndPos = Vector3.zero;

        /// <summary>
        /// Local only; it is not sent over the network.
        /// </summary>
        public ActionEndNotifyDelegate actionEndNotify = null;
    }   //-- class CStartParams --//

    private CStartParams m_StartParams = null; // 시작 인자

    /// <summary>
    /// Returns Vector3.zero until the action has started once, and afterwards the most recent end
    /// position.
    /// </summary>
    public Vector3 LastEndPos
    {
        get
        {
            if (m_StartParams == null)
                return Vector3.zero;

            return m_StartParams.vEndPos;
        }
    }
    //-------------------------------------------------------------------------
    // Public Functions : StraightMoveTo-Action

    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params)
    {
        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            // This path has no default params, so callers that reach remote targets must pass a
            // CStartParams.
            CStartParams startParams = i_Params as CStartParams;

            // 이동시 시작 위치와, 시작 회전값을 보낸다.
            NetworkView.RPC("RPC_StartAction_StraightMoveTo", i_eTargets, true, i_bForceStart, i_PrevActionId, startParams.vStartPos, startParams.qStartRot, startParams.vEndPos);
        }

        return true;
    }

    [PunRPC]
    [RPC]
    protected void RPC_StartAction_StraightMoveTo(bool i_bForceStart, int i_PrevActionId, Vector3 i_vStartPos, Quaternion i_qStartRot, Vector3 i_vEndPos)
    {
        CStartParams startParams = new CStartParams();
        startParams.vStartPos = i_vStartPos;
        startParams.qStartRot = i_qStartRot;
        startParams.vEndPos = i_vEndPos;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }   //-- RPC_StartAction_StraightMoveTo() --//

    //-------------------------------------------------------------------------

    public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
    {
        // Only stores the params; ActionCoroutine reads them without a null fallback.
        m_StartParams = i_Params as CStartParams;
    }   //-- ActionStarted() --//

    protected override IEnumerator ActionCoroutine()
    {
        // 캐릭터 상태를 이동
        PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Move;
        PlayerAnimator.MoveSpeed = 1.0f;
        // Root motion is not applied, so the code below sets position and rotation itself and uses
        // the root delta only as a step length.
        PlayerAnimator.IsApplyRootPosition = false;
        PlayerAnimator.IsApplyRootRotation = false;
        //--------------------------------------------------------------------------------------
        
        //--------------------------------------------------------------------------------------
        PlayerPawn.transform.position = m_StartParams.vStartPos; // 시작 위치
        PlayerPawn.transform.rotation = m_StartParams.qStartRot; // 시작 회전값
        
        while (true)
        {
            bool bMoveEnd = false;

            //-------------------------------------------
            // 이동 시작

            Vector3 vCurrPos = new Vector3(PlayerPawn.transform.position.x, 0.0f, PlayerPawn.transform.position.z);
            // Height is zeroed on both points so a height difference cannot keep the arrival check
            // from passing.
            Vector3 vTargetPos = new Vector3(m_StartParams.vEndPos.x, 0.0f, m_StartParams.vEndPos.z);

            // For example, with a root delta of 0.05 and 2 units left, the pawn moves 0.05; once
            // less remains than the step, MoveTowards lands exactly on the target.
            Vector3 vMovedPos = Vector3.MoveTowards(vCurrPos, vTargetPos, PlayerAnimator.RootPositionDelta.magnitude);
            Vector3 vMoveVec = vMovedPos - vCurrPos;

            // Arrival is checked on the squared XZ distance; when it passes, no move or turn
            // happens on this frame.
            if (Mathf.Approximately((vTargetPos - vCurrPos).sqrMagnitude, 0.0f))    // 목표 위치에 도착했다.
            {
                // 이동 끝
                bMoveEnd = true;
            }
            else
            {
                vMoveVec.y = 0.0f;

                const float RotSpeed = 10.0f;
                Vector3 vForward = (vTargetPos - vCurrPos).normalized;

                // Turns at most 10 × deltaTime radians per frame, about 0.17 rad (≈9.5°) at 60
                // fps.
                Vector3 vNewForward = Vector3.RotateTowards(PlayerPawn.transform.forward, vForward, RotSpeed * Time.deltaTime, 0.0f);
                PlayerPawn.transform.rotation = Quaternion.LookRotation(vNewForward);

                CollisionFlags flags = 0;

                // vMoveVec has no y component, so the pawn keeps its height while moving.
                PlayerPawn.transform.position += vMoveVec;

                switch (flags)
                {
                    case CollisionFlags.CollidedNone:
                    case CollisionFlags.CollidedBelow:
                        break;

                    default:
                        bMoveEnd = true;
                        break;
                }   //-- switch (flags) --//
            }
            if (bMoveEnd)
                break;

            //-------------------------------------------           
            yield return null;
        }

        // 종료
        PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Idle;

        // The callback runs only after the animator has already been set to Idle.
        if (m_StartParams.actionEndNotify != null)
            m_StartParams.actionEndNotify();
    }   //-- ActionCoroutine() --//


}   //-- class CPPA_StraightMoveTo --//
