/*
 * Holds a stunned pawn at a given pose for a set duration. CallActionStartRPC starts the stun
 * locally and sends its type, duration, position and rotation to remote peers, which rebuild them
 * in RPC_StartAction_Stun. ActionStarted records a roped-off grid location taken from the previous
 * action: a path move's end, cover's last checked cell, or the stun position after aiming.
 * ActionCoroutine plays the trapped animation and pulls the pawn to the stun pose each frame. Only
 * the net owner counts the duration and stops the action for all peers, and ActionEnded crossfades
 * to idle and unregisters the location.
 */
using UnityEngine;
using System.Collections;


public class CPPA_Stun : APlayerPawnAction
{
    public enum EStunType
    {
        Trap
    }   //-- enum EStunType --//


    public class CStartParams : APawnAction.IStartParams
    {
        public EStunType eType = EStunType.Trap;
        /// <summary>
        /// In seconds, compared against accumulated Time.deltaTime; 0 ends the stun on the owner's
        /// first frame.
        /// </summary>
        public float duration = 0.0f;
        public Vector3 vPos = Vector3.zero;
        public Quaternion qRot = Quaternion.identity;
    }   //-- class CStartParams --//

    private CStartParams m_StartParams = null; // 시작 인자
    private SIVectorXZ m_RopedOffLocation = SIVectorXZ.Invalid;

    //----------------------------------------------------------------------------------------------
    public override bool CanOverrideAction(int i_CurrentActionId)
    {
        // A stun may replace any current action.
        return true;
    }

    public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
    {
        m_StartParams = i_Params as CStartParams;

        // Reset on each start, so a location from an earlier stun never carries over.
        m_RopedOffLocation = SIVectorXZ.Invalid;

        var gameInfo = CGameInfoBase.Current;
        // Without a current game info there is no grid, and the location stays Invalid.
        if (gameInfo != null)
        {
            if (i_PrevActionId == CPlayerPawn.ActionId_PathMoveTo)
            {
                var prevAction = PlayerPawn.GetAction(CPlayerPawn.ActionId_PathMoveTo) as CPPA_PathMoveTo;
                // For example, a stun that interrupts a path move ropes off the grid cell holding
                // that move's final destination.
                gameInfo.FieldGrid.PositionToGridLocation(prevAction.LastEndPos, CFieldGrid.ECoordSpace.World, out m_RopedOffLocation);
            }
            else if(i_PrevActionId == CPlayerPawn.ActionId_Cover)
            {
                var prevAction = PlayerPawn.GetAction(CPlayerPawn.ActionId_Cover) as CPPA_Cover;
                m_RopedOffLocation = prevAction.LastCheckedPawnState.xz;
            }
            else if(i_PrevActionId == CPlayerPawn.ActionId_AutoAim || i_PrevActionId == CPlayerPawn.ActionId_ManualAim)
            {
                // After aiming, the stun's own position is converted to a grid location.
                gameInfo.FieldGrid.PositionToGridLocation(m_StartParams.vPos, CFieldGrid.ECoordSpace.World, out m_RopedOffLocation);
            }
            else
            {
                m_RopedOffLocation = SIVectorXZ.Invalid;
            }
        }
    }

    public override void ActionEnded(int i_NextActionId)
    {
        if (PlayerPawn.IsNetOwner)
        {
            // Only the owner issues the idle crossfade, and it targets all peers so no one else
            // needs to.
            PlayerAnimator.AnimatorCrossFade(ENetTargets.All, CPlayerAnimator.StateHash_BaseLayer_Idle, 0.2f, -1, Mathf.NegativeInfinity);
        }

        UnregisterRopedOffLocation(m_RopedOffLocation);
    }

    protected override IEnumerator ActionCoroutine()
    {
        int stateHash = CPlayerAnimator.StateHash_BaseLayer_Trapped;
        PlayerAnimator.AnimatorCrossFade(ENetTargets.Local, stateHash, 0.3f, -1, Mathf.NegativeInfinity);

        float time = 0.0f;
        while (true)
        {
            //----------------------------
            PlayerPawn.transform.position = Vector3.MoveTowards(PlayerPawn.transform.position, m_StartParams.vPos, 10.0f * Time.deltaTime);                    
            PlayerPawn.transform.rotation = Quaternion.RotateTowards(PlayerPawn.transform.rotation, m_StartParams.qRot, 760.0f * Time.deltaTime);

            time += Time.deltaTime;

            if (PlayerPawn.IsNetOwner)
            {
                // Only the owner checks the duration; other peers keep looping until the owner's
                // StopAction reaches them.
                if (m_StartParams.duration <= time)
                {
                    break;                    
                }
            }

            yield return null;
        }

        // Snaps to the exact pose so the loop's gradual steps leave no remainder.
        PlayerPawn.transform.position = m_StartParams.vPos;
        PlayerPawn.transform.rotation = m_StartParams.qRot;

        if (PlayerPawn.IsNetOwner)
        {
            PlayerPawn.StopAction(ENetTargets.All);
        }
    }   //-- ActionCoroutine() --//
	
    #region RPC
    //----------------------------------------------------------------------------------------------

    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params)
    {
        if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CStartParams startParams = i_Params as CStartParams;
            // The stun type travels as an int and is cast back to EStunType on the receiver; there
            // is no default here, so params are required.
            NetworkView.RPC("RPC_StartAction_Stun", i_eTargets, true, i_bForceStart, i_PrevActionId, (int)startParams.eType, startParams.duration, startParams.vPos, startParams.qRot);
        }

        return true;
    }

    [PunRPC]
    [RPC]
    protected void RPC_StartAction_Stun(bool i_bForceStart, int i_PrevAction, int i_Type, float i_Duration, Vector3 i_vPos, Quaternion i_qRot)
    {
        CStartParams startParams = new CStartParams();
        startParams.eType = (EStunType) i_Type;
        startParams.duration = i_Duration;
        startParams.vPos = i_vPos;
        startParams.qRot = i_qRot;

        // The rebuilt params carry the sender's pose, so every peer holds the pawn at the same
        // spot.
        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevAction, ActionId, startParams);
    }
    #endregion
}   //-- class CPPA_Stun --//
