/*
 * Moves a player pawn along a NavMesh path to an end position and replicates the start by RPC.
 * ActionStarted tunes the agent, starts the dash voice and camera effect, and claims the cover
 * point at the destination unless another pawn keeps it. ActionCoroutine asks the agent for a
 * path, waits until it is computed, then moves the transform corner by corner and finally calls
 * actionEndNotify. ActionEnded fades the camera effect out and stops the dash voice unless another
 * path move follows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

public class CPPA_PathMoveTo : APlayerPawnAction
{
    public class CStartParams : APawnAction.IStartParams
    {
        /// <summary>
        /// Optional. ActionStarted substitutes PlayerPawn.Agent when it is null, and copies started
        /// from the RPC always take that route.
        /// </summary>
        public NavMeshAgent agent;
        public Vector3 vStartPos;
        public Quaternion qStartRot;
        public Vector3 vEndPos;

        /// <summary>
        /// Neither callback is sent over the network, so only the client that started the action
        /// locally can receive them.
        /// </summary>
        public ActionEndNotifyDelegate actionEndNotify;
        public ActionEndNotifyDelegate changeMoveNotify;
    }

    public delegate void ActionEndNotifyDelegate();

    public Vector3 LastEndPos
    {
        // Returns the zero vector before the first start.
        get { return m_StartParams == null ? Vector3.zero : m_StartParams.vEndPos; }
    }


    /// <summary>
    /// The agent speed becomes MoveSpeed × 5. For example, a MoveSpeed of 4 gives 20 units per
    /// second, and the coroutine also uses that speed for its MoveTowards steps.
    /// </summary>
    public const float POS_INTERP_SPEED = 5.0f; //< 경로를 따라잡기 위해 네비게이션 속도에 곱할 배율.
    public const float Acceleration = 1000000.0f; //< lerp 처리로 가속/감속이 없으므로 높게 지정함.
    public const float ROT_INTERP_SPEED = 1000000.0f; //< 순간적으로 옳은 방향을 향해야 하므로 빠른 회전값을 지정함.


    private CStartParams m_StartParams = null;
    private SIVectorXZ m_RopedOffLocation;
    public SIVectorXZ RopedOffLocation { get { return m_RopedOffLocation; } }

    private List<TALLERIAPathNode> cachedNodeList = new List<TALLERIAPathNode>();

    #region [ APawnAction 구현 ]

    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart,
        int i_PrevActionId, APawnAction.IStartParams i_Params)
    {

        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
        {
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
        }

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            var startParams = i_Params as CStartParams;
            // The argument order must match the parameter order of RPC_StartAction_PathMoveTo. The
            // agent and callbacks are not included.
            NetworkView.RPC("RPC_StartAction_PathMoveTo", i_eTargets, true, i_bForceStart, i_PrevActionId, startParams.vStartPos, startParams.qStartRot, startParams.vEndPos);
        }

        return true;
    }
    #region CALL_BACKS
    [PunRPC]
    [RPC]
    protected void RPC_StartAction_PathMoveTo(bool i_bForceStart, int i_PrevActionId, Vector3 i_vStartPos, Quaternion i_qStartRot, Vector3 i_vEndPos)
    {
        var startParams = new CStartParams();
        startParams.vStartPos = i_vStartPos;
        startParams.qStartRot = i_qStartRot;
        startParams.vEndPos = i_vEndPos;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }

    public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        // i_Params must be a CStartParams, because its fields are read without a null check.
        m_StartParams = i_Params as CStartParams;

        if (m_StartParams.agent == null) {
            m_StartParams.agent = PlayerPawn.Agent;
        }

        m_StartParams.agent.angularSpeed = ROT_INTERP_SPEED;
        m_StartParams.agent.speed = PlayerPawn.CurrentPerfParams.MoveSpeed * POS_INTERP_SPEED;
        m_StartParams.agent.acceleration = Acceleration;

        PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.DashLoop);
        
        CPlayerController playerController = PlayerController;
        // Raises the dash camera effect to full strength. ActionEnded sets it back to 0.
        if (playerController != null && playerController.CameraModifier_DashAnim != null)
        {
            playerController.CameraModifier_DashAnim.AnimationRef.Play();
            playerController.CameraModifier_DashAnim.SetApplyRatio(1f, 0.5f);
        }

        //------------------------------------------------ 기존 CoverPoint에서 나온다
        if( PlayerPawn.currentStayingCoverPoint != null )
        {
            // The old cover is released; the current cover reference is replaced when a new cover
            // is claimed below, and cleared after it when none is.
            PlayerPawn.currentStayingCoverPoint.PlayerMoveOut();
        }

        //------------------------------------------------ 새로운 CoverPoint에 들어간다
        CoverPoint newCoverPoint = CGameInfoBase.Current.MapArea.getCoverPoint(m_StartParams.vEndPos);
        // The destination cover is only claimed by this pawn when it is free or when this pawn
        // wins the contest below.
        if( newCoverPoint != null )
        {
            if( newCoverPoint.isUsing() )
            {
                // isUsing can be true while no pawn is recorded. In that case bFoundOhter stays
                // false and this pawn takes the cover.
                CPlayerPawn other = newCoverPoint.playerPawn;
                Vector3 vNewCoverPointLocation;
                {
                    SIVectorXZ stCoverPointLocation = newCoverPoint.gridPoint;
                    vNewCoverPointLocation = stCoverPointLocation.getWorldPosition();
                } 

                bool bFoundOhter = false;
                if( other != null )
                {
                    // An occupant that is not also path-moving has settled there and keeps the
                    // cover.
                    if( other.CurrentActionId != CPlayerPawn.ActionId_PathMoveTo )
                    {
                        bFoundOhter = true;
                    }
                    else
                    {
                        float otherDistance = Vector3.Distance( other.BasePosition, vNewCoverPointLocation );
                        float myDistance = Vector3.Distance( PlayerPawn.BasePosition, vNewCoverPointLocation );

                        // When both pawns are running to the cover, the nearer one keeps it. With
                        // the other 3 units away and this pawn 5, the other wins. Ties go to this
                        // pawn because the comparison is strict.
                        bFoundOhter = otherDistance < myDistance ? true : false;
                    }
                }

                if(bFoundOhter)
                {
                    // Only the owner re-requests a move, so a single client issues the
                    // replacement. This pawn claims no cover in this branch.
                    if (PlayerPawn.IsNetOwner && m_StartParams.changeMoveNotify != null)
                    {
                        m_StartParams.changeMoveNotify(); // 임시방편, RunToCoverPoint 액션 다시 전송해서 이동 위치 새로 계산하도록 조치.
                    }
                }
                else
                {
                    newCoverPoint.PlayerMoveIn(PlayerPawn);
                    PlayerPawn.SetCurrentCoverPoint(newCoverPoint);
                }
            }
            else
            {
                newCoverPoint.PlayerMoveIn(PlayerPawn);
                PlayerPawn.SetCurrentCoverPoint(newCoverPoint);
            }

            
        }

        // The released cover is kept as the previous one, so the pawn no longer holds it.
        if( PlayerPawn.currentStayingCoverPoint != null && PlayerPawn.currentStayingCoverPoint.playerPawn != PlayerPawn )
        {
            // Any cover still referenced that does not record this pawn as its occupant is dropped
            // here. This covers both the yielded destination and a destination with no cover
            // point.
            PlayerPawn.SetCurrentCoverPoint(null);
        }
    }
    #endregion
    public override void ActionEnded(int i_NextActionId)
    {
        CPlayerController playerController = PlayerController;
        if (playerController != null && playerController.CameraModifier_DashAnim != null)
        {
            // Fades the dash camera effect started in ActionStarted.
            playerController.CameraModifier_DashAnim.SetApplyRatio(0f, 0.2f);
        }

        UnregisterRopedOffLocation(m_RopedOffLocation);

        // The dash voice keeps looping across consecutive path moves and stops only when another
        // kind of action follows.
        if (i_NextActionId != CPlayerPawn.ActionId_PathMoveTo)
            PlayerPawn.RequestStopPlayerVoice(CPlayerPawn.EPlayerVoiceType.DashLoop);
    }
    #endregion
    #region [ APawnAction Coroutines ]

    protected override IEnumerator ActionCoroutine()
    {
        PlayerPawn.OnWeaponHandCheckTiming(true);

        PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Move;
        PlayerAnimator.MoveSpeed = 1.0f;
        PlayerAnimator.MoveDirX = 0.0f;
        // Root motion is turned off because the coroutine sets the transform's position directly.
        PlayerAnimator.IsApplyRootPosition = false;
        PlayerAnimator.IsApplyRootRotation = false;
        PlayerAnimator.AnimatorRef.Play(CPlayerAnimator.StateHash_BaseLayer_Move);

        NavMeshAgent agent = m_StartParams.agent; // 타겟 설정
        agent.enabled = true;                     // 활성화
        // Clears any previous path so that pathPending below refers only to the new destination.
        agent.ResetPath();                        // 경로 초기화
        agent.SetDestination(m_StartParams.vEndPos); // 목적지 재설정

        // SetDestination may compute the path over several frames, and reading corners before that
        // would give an empty or stale path.
        while (agent.pathPending) // 경로 생성 완료 대기
            yield return null;

        // The first corner is the agent's own position, so the first inner loop usually ends at
        // once.
        Vector3[] corners = agent.path.corners;
        for (int idx = 0; idx < corners.Length; idx++)
        {
            Vector3 currentPosition = PlayerPawn.trans.position;
            Vector3 nextCorneer = corners[idx];

            // A squared distance is compared with the unsquared stoppingDistance. A
            // stoppingDistance of 0.25 therefore ends a segment within 0.5 units of the corner.
            while ((currentPosition - nextCorneer).sqrMagnitude > agent.stoppingDistance)
            {
                // MoveTowards never overshoots, so each step lands exactly on the corner once it
                // is within agent.speed × deltaTime.
                PlayerPawn.trans.position = Vector3.MoveTowards(currentPosition, nextCorneer, agent.speed * Time.deltaTime);
                currentPosition = PlayerPawn.trans.position;
                yield return null;
            }
        }

        // Called only after the last corner is reached.
        if (m_StartParams.actionEndNotify != null)
        {
            m_StartParams.actionEndNotify();
        }
    }

    #endregion
    #region [ APawnAction 구현 + 보조 함수 ]

    public List<Vector3> getVector3PathList()
    {
        // Returns a copy of the agent's current corners, and it needs m_StartParams set by
        // ActionStarted.
        List<Vector3> pathList = new List<Vector3>(m_StartParams.agent.path.corners);
        return pathList;
    }

    private void OnDrawGizmosSelected()
    {
        if (cachedNodeList == null)
            return;

        Gizmos.color = Color.blue;
        for (int i = 0; i < cachedNodeList.Count; ++i)
        {
            // Each cached node is drawn as a blue cube at its X and Z with height 0.
            Vector3 pos = new Vector3(cachedNodeList[i].X, 0, cachedNodeList[i].Z);
            Gizmos.DrawCube(pos, Vector3.one * 0.3f);
        }
    }

    #endregion
}
