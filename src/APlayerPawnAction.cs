/*
 * Player pawn actions share one abstract base that caches the player pawn and animator when the
 * action is initialised. The base also works out correction speeds and runs coroutines that step
 * the pawn's transform toward a target each frame, then invoke a callback. Three concrete actions
 * use it: auto-aim, weapon change and climbing over cover. Each pairs CallActionStartRPC, which
 * starts the action locally and packs its parameters into a network RPC, with an RPC handler that
 * rebuilds those parameters on the receiving side and passes them to StartActionOverNetwork.
 * ActionStarted stores the parameters, and the action's getters or ActionCoroutine read them
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

/// <summary>
/// InitAction must run before anything that reads PlayerPawn or PlayerAnimator, because both stay
/// null until then.
/// </summary>
public abstract class APlayerPawnAction : APawnAction
{
	/// <summary>
	/// Invoked once a correction coroutine reaches its target, or at once if the pawn is already
	/// there.
	/// </summary>
	protected delegate void OnPawnCorrectEndDelegate();
    
    private CPlayerPawn m_PlayerPawn = null;
    public CPlayerPawn PlayerPawn { get { return m_PlayerPawn; } }
    
    private CPlayerAnimator m_PlayerAnimator = null;
    public CPlayerAnimator PlayerAnimator { get { return m_PlayerAnimator; } }

    /// <summary>
    /// The 'as' casts give null when the controller is of the other kind, so at most one of these
    /// two properties is non-null.
    /// </summary>
    public CPlayerController PlayerController { get { return PlayerPawn.PlayerPawnController as CPlayerController; } }
    public CBotController BotController { get { return PlayerPawn.PlayerPawnController as CBotController; } }
    
	/// <summary>
	/// Precondition: i_Pawn must be a CPlayerPawn, because the next lines read its animator through
	/// the cast result.
	/// </summary>
	public override void InitAction(int i_ActionId, APawn i_Pawn)
    {
        base.InitAction(i_ActionId, i_Pawn);

        m_PlayerPawn = i_Pawn as CPlayerPawn;
        m_PlayerAnimator = m_PlayerPawn.PlayerAnimController;
	}
    
    /// <summary>
    /// Keeps the minimum speed if that reaches the target within i_MaxDuration; otherwise it
    /// returns the speed that takes exactly i_MaxDuration. For example, 3 units at min 10 takes 0.3
    /// s, which is within 0.5, so 10 is returned; 8 units takes 0.8 s, so 8 / 0.5 = 16 is returned.
    /// With no positive duration it falls back to the minimum speed, or to -1, which the correction
    /// coroutines treat as an instant snap.
    /// </summary>
    protected static float CalcPosCorrectSpeed(Vector3 i_vCurrPos, Vector3 i_vTargetPos, float i_MinSpeed, float i_MaxDuration)
    {
        if(i_MaxDuration <= 0f)
        {
            if(0f < i_MinSpeed) {
                return i_MinSpeed; }

            return -1f;
        }

        Vector3 vDelta = i_vTargetPos - i_vCurrPos;
		float fDistance = vDelta.magnitude;
        
        if(0f < i_MinSpeed)
        {
            float fMinSpeedDuration = fDistance / i_MinSpeed;
            if(fMinSpeedDuration <= i_MaxDuration) {
                return i_MinSpeed; }
        }
        
        return fDistance / i_MaxDuration;
    }
    /// <summary>
    /// Same rule in degrees per second. For example, 90 degrees at min 360 with max 0.1 s takes
    /// 0.25 s, which is too slow, so 90 / 0.1 = 900 is returned.
    /// </summary>
    protected static float CalcRotCorrectSpeed(Quaternion i_qCurrRot, Quaternion i_qTargetRot, float i_MinSpeed, float i_MaxDuration)
    {
        if(i_MaxDuration <= 0f)
        {
            if(0f < i_MinSpeed) {
                return i_MinSpeed; }

            return -1f;
        }

        float fAngle = Quaternion.Angle(i_qCurrRot, i_qTargetRot);
        
        if(0f < i_MinSpeed)
        {
            float fMinSpeedDuration = fAngle / i_MinSpeed;
            if(fMinSpeedDuration <= i_MaxDuration) {
                return i_MinSpeed; }
        }

        return fAngle / i_MaxDuration;
    }
    
    protected IEnumerator PawnPosCorrectCoroutine(Vector3 i_vTargetPos, float i_PosSpeed, OnPawnCorrectEndDelegate i_EndCallback = null)
    {
        // A non-positive speed snaps the pawn to the target, so the equality check below ends the
        // coroutine in the same frame.
        if(i_PosSpeed <= 0f) {
            PlayerPawn.transform.position = i_vTargetPos; }

        Vector3 vCurrPos = PlayerPawn.transform.position;
        // Unity's Vector3 == compares approximately, and MoveTowards never overshoots, so the loop
        // is certain to end once the step covers the gap.
        if(vCurrPos == i_vTargetPos)
        {
            if(i_EndCallback != null) {
                i_EndCallback(); }

            yield break;
        }
        
        while(true)
        {
            // The step is capped at speed times frame time, for example 10 units/s at 60 fps gives
            // about 0.17 units per frame.
            vCurrPos = Vector3.MoveTowards(PlayerPawn.transform.position, i_vTargetPos, i_PosSpeed * Time.deltaTime);
            PlayerPawn.transform.position = vCurrPos;

            if(vCurrPos == i_vTargetPos) {
                break; }

            yield return null;
        }

        if(i_EndCallback != null) {
            i_EndCallback(); }
    }
    /// <summary>
    /// The callback parameter has no default here, but null is still accepted and simply skipped.
    /// </summary>
    protected IEnumerator PawnRotCorrectCoroutine(Quaternion i_qTargetRot, float i_RotSpeed, OnPawnCorrectEndDelegate i_EndCallback)
    {
        // A non-positive speed snaps the rotation, so the zero-angle check below finishes the
        // coroutine at once.
        if(i_RotSpeed <= 0f) {
            PlayerPawn.transform.rotation = i_qTargetRot; }

        Quaternion qCurrRot = PlayerPawn.transform.rotation;
        if (Quaternion.Angle(qCurrRot, i_qTargetRot) == 0f)
        {
            if(i_EndCallback != null) {
                i_EndCallback(); }

            yield break;
        }

        while (true)
        {
            qCurrRot = Quaternion.RotateTowards(PlayerPawn.transform.rotation, i_qTargetRot, i_RotSpeed * Time.deltaTime);
            PlayerPawn.transform.rotation = qCurrRot;

			if (Quaternion.Angle(qCurrRot, i_qTargetRot) == 0f) {
                break; }

            yield return null;
        }

        if(i_EndCallback != null) {
            i_EndCallback(); }
    }
    /// <summary>
    /// Despite its name, this overload moves and rotates together and finishes only when both
    /// position and rotation have arrived. Either part given a non-positive speed is snapped up
    /// front, while the other still interpolates.
    /// </summary>
    protected IEnumerator PawnRotCorrectCoroutine(Vector3 i_vTargetPos, float i_PosSpeed, Quaternion i_qTargetRot, float i_RotSpeed, OnPawnCorrectEndDelegate i_EndCallback)
    {
        if(i_PosSpeed <= 0f) {
            PlayerPawn.transform.position = i_vTargetPos; }
        
        if(i_RotSpeed <= 0f) {
            PlayerPawn.transform.rotation = i_qTargetRot; }

        Vector3 vCurrPos = PlayerPawn.transform.position;
        Quaternion qCurrRot = PlayerPawn.transform.rotation;

        if(vCurrPos == i_vTargetPos && Quaternion.Angle(qCurrRot, i_qTargetRot) == 0f)
        {
            if(i_EndCallback != null) {
                i_EndCallback(); }

            yield break;
        }

        while (true)
        {
            vCurrPos = Vector3.MoveTowards(PlayerPawn.transform.position, i_vTargetPos, i_PosSpeed * Time.deltaTime);
            qCurrRot = Quaternion.RotateTowards(PlayerPawn.transform.rotation, i_qTargetRot, i_RotSpeed * Time.deltaTime);

            PlayerPawn.transform.position = vCurrPos;
            PlayerPawn.transform.rotation = qCurrRot;

			if (vCurrPos == i_vTargetPos && Quaternion.Angle(qCurrRot, i_qTargetRot) == 0f) {
                break; }

            yield return null;
        }

        if(i_EndCallback != null) {
            i_EndCallback(); }
    }


    /// <summary>
    /// Invalid locations and a missing game info are silently ignored; the registration is keyed by
    /// this pawn's network ID.
    /// </summary>
    protected void UnregisterRopedOffLocation(SIVectorXZ i_Location)
    {
        if(i_Location.IsInvalid) {
            return; }

        CGameInfoBase gameInfo = CGameInfoBase.Current;
        if(gameInfo != null) {
            gameInfo.UnregistRopedOffLocation(i_Location, this.Pawn.NetworkID);
        }
    }
}

/// <summary>
/// Aims at a target object carried in the start params. The target crosses the network as a network
/// ID and is resolved back to an ITakeDamageObject on each receiver.
/// </summary>
public class CPPA_AutoAim : APPA_Aim
{
    public class CStartParams : AStartParamsBase
    {
        public ITakeDamageObject targetObj = null;
    }
    public class CNoticeParams : APawnAction.INoticeParams
    {
        public ITakeDamageObject targetObj = null;
    }
    
    
    /// <summary>
    /// The base lock-on path sends its notices through this RPC name.
    /// </summary>
    protected override string ActionNotice_LockOn_RpcName { get { return "RPC_ActionNotice_AutoAim_LockOn"; } }
	
	/// <summary>
	/// Precedence: no params gives the pawn's forward; a supplied forward function wins next; a
	/// null target gives forward; otherwise the result is the normalised direction from the pawn to
	/// the target's aim centre.
	/// </summary>
	protected override Vector3 GetFaceToTargetVector()
    {
        if(m_StartParams == null) {
			return PlayerPawn.transform.forward; }

        if(m_StartParams.getPawnForwardVec != null) {
            return m_StartParams.getPawnForwardVec(); }

        ITakeDamageObject targetObj = m_StartParams.targetObj;
        if(targetObj.IsNull()) {
			return PlayerPawn.transform.forward; }


        AGun gun = PlayerPawn.CurrentWeapon as AGun;
		Vector3 vPawnPos = this.PlayerPawn.transform.position;
		// Only the height is replaced, so the direction starts where shots leave: the gun muzzle
		// if a gun is held, else the pawn's own aim centre.
		vPawnPos.y = (gun != null) ? gun.MuzzlePosition.y : PlayerPawn.AimCenterPosition.y;

		Vector3 vPawnToObj = targetObj.AimCenterPosition - vPawnPos;
		// Normalising a zero vector would give no direction, so forward is used when the pawn and
		// target coincide.
		if(vPawnToObj == Vector3.zero) {
			vPawnToObj = PlayerPawn.transform.forward; }
		else {
			vPawnToObj.Normalize(); }
		
		return vPawnToObj;
	}
    
    protected override Vector3 GetAimTargetPosition()
    {
        if(null != m_StartParams && false == m_StartParams.getAimTargetPos.IsNull()) {
            return m_StartParams.getAimTargetPos();
        }

        // The invalid vector signals that no aim point was supplied.
        return CVectorExtension.InvalidVector3;
    }
	
	
	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        if(CNetworkManager.IsLocalTarget(i_eTargets) && false == i_bExcludeLocal) {
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
        }

        if(NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CPPA_AutoAim.CStartParams pawnStartParams = i_Params as CPPA_AutoAim.CStartParams;
            
	        var targetObj = pawnStartParams.targetObj as CMonoBehaviour;
	        // A null target, or one that is not a CMonoBehaviour, is sent as -1.
	        int objNetworkId = targetObj != null ? targetObj.NetworkID : -1;
            // Only the position and target ID go over the wire. The forward and aim-point
            // callbacks are not included, so receivers derive facing from the target object alone.
            NetworkView.RPC("RPC_StartAction_AutoAim", i_eTargets, true,
                i_bForceStart, i_PrevActionId,
                pawnStartParams.vPos, objNetworkId
            );
        }
        
        return true;
    }
    [PunRPC]
    [RPC]
    protected void RPC_StartAction_AutoAim(bool i_bForceStart, int i_PrevActionId, Vector3 i_vPos, int i_TargetNetworkId)
    {
		// An ID of -1 or an unknown ID finds no object, and the target becomes null.
		GameObject objTarget = CNetworkManager.FindGameObject(i_TargetNetworkId);

        CPPA_AutoAim.CStartParams actionParams = new CPPA_AutoAim.CStartParams();
        actionParams.vPos = i_vPos;
        actionParams.targetObj = (objTarget != null) ? objTarget.GetInterfaceComponent<ITakeDamageObject>() : null;
        
        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, actionParams);
    }
    public override bool CallActionNoticeRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, int i_ActionId, APawnAction.INoticeParams i_Params)
    {
        // Lock-on notices are handled by the base first; anything else follows the same
        // local-then-remote split as the start call.
        if(CallActionNoticeRPC_LockOn(i_eTargets, i_bExcludeLocal, i_ActionId, i_Params)) {
            return true;
        }

        if(CNetworkManager.IsLocalTarget(i_eTargets) && false == i_bExcludeLocal) {
            Pawn.NotifyActionOverNetwork(i_ActionId, i_Params);
        }

        if(NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
			CPPA_AutoAim.CNoticeParams pawnNoticeParams = i_Params as CPPA_AutoAim.CNoticeParams;

	        var targetObj = pawnNoticeParams.targetObj as CMonoBehaviour;
	        int objNetworkId = targetObj != null ? targetObj.NetworkID : -1;
            NetworkView.RPC("RPC_ActionNotice_AutoAim", i_eTargets, true,
                i_ActionId, objNetworkId
            );
        }

        return true;
    }
    [PunRPC]
    [RPC]
    protected void RPC_ActionNotice_AutoAim(int i_ActionId, int i_TargetObjNetworkId)
    {
		GameObject objTarget = CNetworkManager.FindGameObject(i_TargetObjNetworkId);

        CPPA_AutoAim.CNoticeParams noticeParams = new CPPA_AutoAim.CNoticeParams();
        noticeParams.targetObj = (objTarget != null) ? objTarget.GetInterfaceComponent<ITakeDamageObject>() : null;
        
        Pawn.NotifyActionOverNetwork(i_ActionId, noticeParams);
    }
    [PunRPC]
    [RPC]
    protected void RPC_ActionNotice_AutoAim_LockOn(int i_ActionId, int i_LockOnTargetNetworkId)
    {
        ActionNotice_Aim_LockOn(i_ActionId, i_LockOnTargetNetworkId);
    }
    
    public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        // Movement is stopped before the base start logic runs, so the pawn aims from a
        // standstill.
        PlayerPawn.StopMovement();
        base.ActionStarted(i_PrevActionId, i_Params);

        m_StartParams = i_Params as CPPA_AutoAim.CStartParams;
    }
    public override void ActionEnded(int i_NextActionId)
    {
        base.ActionEnded(i_NextActionId);
    }
    public override void OnReceiveNotice(APawnAction.INoticeParams i_Params)
    {
        if(OnReceiveLockOnNotice(i_Params)) {
            return; }

        CPPA_AutoAim.CNoticeParams autoAimParams = i_Params as CPPA_AutoAim.CNoticeParams;

		// Assumes ActionStarted already set m_StartParams. A null target from a notice sets
		// m_bStopAim to end the aim.
		m_StartParams.targetObj = autoAimParams.targetObj;
        if(m_StartParams.targetObj == null) {
            m_bStopAim = true; }
    }

    
    /// <summary>
    /// Set in ActionStarted and read by the facing and aim-point getters; notices overwrite its
    /// target.
    /// </summary>
    private CPPA_AutoAim.CStartParams m_StartParams = null;
    private Coroutine m_PawnCorrectCoroutine = null;
    private Coroutine m_FaceToTargetCoroutine = null;
}

/// <summary>
/// Swaps the weapon slot while sliding the pawn to the sender's position, then the owning client
/// stops the action for everyone.
/// </summary>
public class CPPA_ChangeWeapon : APlayerPawnAction
{
    public class CStartParams : APawnAction.IStartParams
    {
        public Vector3 vPos = Vector3.zero;
        public CPlayerPawn.EWeaponSlot eSlot = (CPlayerPawn.EWeaponSlot)(-1);
    }

    private CPPA_ChangeWeapon.CStartParams m_StartParams = null;
    private SIVectorXZ m_RopedOffLocation;
    private Coroutine m_PosCorrectCoroutine = null;
    /// <summary>
    /// Minimum correction speed in units per second, paired with the 0.5 s cap in ActionStarted.
    /// </summary>
    private const float POS_INTERP_SPEED = 10f;
    

    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        if(CNetworkManager.IsLocalTarget(i_eTargets) && false == i_bExcludeLocal) {
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
        }

        if(NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CPPA_ChangeWeapon.CStartParams changeWeaponParams = i_Params as CPPA_ChangeWeapon.CStartParams;
            // Without params the current position is broadcast and the slot defaults to none (-1), so
            // remote copies still get a valid position to correct toward.
            if(changeWeaponParams == null) {
                changeWeaponParams = new CPPA_ChangeWeapon.CStartParams();
                changeWeaponParams.vPos = PlayerPawn.transform.position;
            }

            NetworkView.RPC("RPC_StartAction_ChangeWeapon", i_eTargets, true, new object[]{
                i_bForceStart, i_PrevActionId,
                changeWeaponParams.vPos,
                changeWeaponParams.eSlot
            });
        }

        return true;
    }
    [PunRPC]
    [RPC]
    protected void RPC_StartAction_ChangeWeapon(bool i_bForceStart, int i_PrevActionId,
        Vector3 i_vPos, CPlayerPawn.EWeaponSlot i_eSlot)
    {
        CPPA_ChangeWeapon.CStartParams actionParams = new CPPA_ChangeWeapon.CStartParams();
        actionParams.vPos = i_vPos;
        actionParams.eSlot = i_eSlot;
        
        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, actionParams);
    }
    
    
    public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        m_StartParams = i_Params as CPPA_ChangeWeapon.CStartParams;
        // Missing params default to the current position, so no correction is started.
        if(m_StartParams == null)
        {
            m_StartParams = new CPPA_ChangeWeapon.CStartParams();
            m_StartParams.vPos = PlayerPawn.transform.position;
        }

        if(PlayerPawn.transform.position != m_StartParams.vPos)
        {
            // For example, a 2-unit gap takes 0.2 s at 10 units/s, so 10 is kept; a 7-unit gap
            // would take 0.7 s, so the speed rises to 7 / 0.5 = 14.
            float posSpeed = CalcPosCorrectSpeed(PlayerPawn.transform.position, m_StartParams.vPos, POS_INTERP_SPEED, 0.5f);
            m_PosCorrectCoroutine = StartCoroutine(PawnPosCorrectCoroutine(m_StartParams.vPos, posSpeed,
                () => { m_PosCorrectCoroutine = null; }
            ));
        }
    }
    public override void ActionEnded(int i_NextActionId)
    {
        // Ending early stops the slide wherever the pawn currently is.
        if(m_PosCorrectCoroutine != null) {
            StopCoroutine(m_PosCorrectCoroutine);
            m_PosCorrectCoroutine = null;
        }

        PlayerPawn.ValidAction(pw => pw.SetReloadAnimatorSpeed(false));


		UnregisterRopedOffLocation(m_RopedOffLocation);
    }
    
    /// <summary>
    /// When the change starts, it waits out any fire animation and then the change-weapon
    /// animation, transitions included. One extra frame is yielded before stopping.
    /// </summary>
    protected override IEnumerator ActionCoroutine()
    {
        if(PlayerPawn.DoChangeWeaponLocal(m_StartParams.eSlot))
        {
            while(PlayerAnimator.CheckAnimState_Fire(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom))
            {
		        yield return null;
            }

            while(PlayerAnimator.CheckAnimState_ChangeWeapon(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom))
            {
		        yield return null;
            }
        }
        
        yield return null;
        
        // Every client runs this coroutine, but only the owner broadcasts the stop, so it is sent
        // once to all targets.
        if(PlayerPawn.IsNetOwner) {
            PlayerPawn.StopAction(ENetTargets.All);
        }
    }
}


/// <summary>
/// Climbs over cover. The pawn slides to the start point, then crosses while the animator's root
/// motion sets the pace, then slides to the end point; cover occupancy moves to the end point as
/// soon as the action starts.
/// </summary>
public class CPPA_ClimbOver : APlayerPawnAction
{
    public class CStartParams : APawnAction.IStartParams
    {
        public Vector3 vStartPos = Vector3.zero;
        public Quaternion qStartRot = Quaternion.identity;
        public CBattleFieldPawn.ECoverDir eStartDir = CBattleFieldPawn.ECoverDir.Neutral;

        public Vector3 vEndPos = Vector3.zero;
        public Quaternion qEndRot = Quaternion.identity;
        public CBattleFieldPawn.ECoverDir eEndDir = CBattleFieldPawn.ECoverDir.Neutral;
    }

    /// <summary>
    /// Cache of the cover grid point the pawn stands on and its linked point on the other side;
    /// both cover vectors are only ever set to zero in this class.
    /// </summary>
    public class CPawnState
    {
        public SIVectorXZ currXZ = SIVectorXZ.Invalid;
        public Vector3 vCurrCoverVec = Vector3.zero;

        public SIVectorXZ nextXZ = SIVectorXZ.Invalid;
        public Vector3 vNextCoverVec = Vector3.zero;
    }
    
    
    
    
    public delegate void ActionEndNotifyDelegate();

    public const float POS_INTERP_SPEED = 10f;
    /// <summary>
    /// Four full turns per second, in degrees.
    /// </summary>
    public const float ROT_INTERP_SPEED = 360f * 4;
    

    public CPPA_ClimbOver.CPawnState LastCheckedPawnState { get { return m_CheckedPawnState; } }

    /// <summary>
    /// Results are cached per frame by comparing Time.time, unless forced. The state is valid only
    /// when the pawn stands on a cover point whose cover has a linked point; otherwise both grid
    /// points are set invalid.
    /// </summary>
    private void CheckPawnState(bool i_bForce = false)
    {
        if(false == i_bForce && m_PawnStateCheckTime == Time.time) {
            return; }

        m_PawnStateCheckTime = Time.time;
        if(PlayerPawn != null
        && PlayerPawn.currentStayingCoverPoint != null
        && PlayerPawn.currentStayingCoverPoint.cover != null)
        {
            CoverPoint linkedCover = PlayerPawn.currentStayingCoverPoint.cover
                .getLinkedPoint(PlayerPawn.currentStayingCoverPoint);
            
            if(linkedCover != null)
            {
                m_CheckedPawnState.currXZ = PlayerPawn.currentStayingCoverPoint.gridPoint;
                m_CheckedPawnState.vCurrCoverVec = Vector3.zero;

                m_CheckedPawnState.nextXZ = linkedCover.gridPoint;
                m_CheckedPawnState.vNextCoverVec = Vector3.zero;
                
                return;
            }
        }

        m_CheckedPawnState.currXZ = SIVectorXZ.Invalid;
        m_CheckedPawnState.vCurrCoverVec = Vector3.zero;

        m_CheckedPawnState.nextXZ = SIVectorXZ.Invalid;
        m_CheckedPawnState.vNextCoverVec = Vector3.zero;
    }




    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        if(CNetworkManager.IsLocalTarget(i_eTargets) && false == i_bExcludeLocal) {
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
        }

        if(NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            CPPA_ClimbOver.CStartParams autoAimParams = i_Params as CPPA_ClimbOver.CStartParams;
            // The enums are sent as ints and cast back in the handler.
            NetworkView.RPC("RPC_StartAction_ClimbOver", i_eTargets, true, new object[]{
				i_bForceStart, i_PrevActionId,
                autoAimParams.vStartPos, autoAimParams.qStartRot, (int)autoAimParams.eStartDir,
                autoAimParams.vEndPos, autoAimParams.qEndRot, (int)autoAimParams.eEndDir
            });
        }
        
        return true;
    }
    [PunRPC]
    [RPC]
    protected void RPC_StartAction_ClimbOver(bool i_bForceStart, int i_PrevActionId,
        Vector3 i_vStartPos, Quaternion i_qStartRot, int i_StartDir,
        Vector3 i_vEndPos, Quaternion i_qEndRot, int i_EndDir)
    {
        CPPA_ClimbOver.CStartParams actionParams = new CPPA_ClimbOver.CStartParams();
        actionParams.vStartPos = i_vStartPos;
        actionParams.qStartRot = i_qStartRot;
        actionParams.eStartDir = (CBattleFieldPawn.ECoverDir)i_StartDir;
        actionParams.vEndPos = i_vEndPos;
        actionParams.qEndRot = i_qEndRot;
        actionParams.eEndDir = (CBattleFieldPawn.ECoverDir)i_EndDir;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, actionParams);
    }
    
    /// <summary>
    /// Any next action may chain after this one, but none may override it while it runs.
    /// </summary>
    public override bool CanChainAction(int i_NextActionId)
    {
        return true;
    }

    public override bool CanOverrideActionWith(int i_NewActionId)
    {
        return false;
    }

    /// <summary>
    /// Available only when the cached state found a linked cover point to climb to.
    /// </summary>
    public override bool CanDoAction(bool i_bImmediate)
    {
        CheckPawnState();
        
        if(m_CheckedPawnState.nextXZ.IsInvalid) {
            return false; }

        return true;
    }

    private CPPA_ClimbOver.CStartParams m_StartParams = null;
    private SIVectorXZ m_RopedOffLocation;

    public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        m_StartParams = i_Params as CPPA_ClimbOver.CStartParams;
        
        
        // Occupancy moves to the destination cover at once, before the pawn has actually crossed.
        if(PlayerPawn.currentStayingCoverPoint != null) {
            PlayerPawn.currentStayingCoverPoint.PlayerMoveOut();
        }

        // The destination cover is looked up by the end position, so it is found only if a cover
        // point exists there.
        CoverPoint endCoverPoint = CGameInfoBase.Current.MapArea.getCoverPoint(m_StartParams.vEndPos);
        if(endCoverPoint != null)
        {
            endCoverPoint.PlayerMoveIn(PlayerPawn);
            PlayerPawn.SetCurrentCoverPoint(endCoverPoint);
        }
    }
    public override void ActionEnded(int i_NextActionId)
    {
        // Turns off the root-motion flags the coroutine set, including when the action ends early.
        PlayerAnimator.IsApplyRootPosition = false;
        PlayerAnimator.IsApplyRootRotation = false;

        UnregisterRopedOffLocation(m_RopedOffLocation);
    }
    
    
	protected override IEnumerator ActionCoroutine()
    {
        // Phase one: slide to the start point at POS_INTERP_SPEED before the animation begins.
        while (PlayerPawn.transform.position != m_StartParams.vStartPos)
        {
            PlayerPawn.transform.position = Vector3.MoveTowards(PlayerPawn.transform.position, m_StartParams.vStartPos,
				Time.deltaTime * POS_INTERP_SPEED
            );
            
            yield return null;
        }

        // Rotation is taken from root motion, while position is driven by the loop below.
        PlayerAnimator.ClimbOver = true;
        PlayerAnimator.IsApplyRootPosition = false;
        PlayerAnimator.IsApplyRootRotation = true;

        yield return null;

        if(PlayerPawn.AudioController != null) {
            PlayerPawn.AudioController.Play(CPlayerPawn.AudioClipHash_ClimbOver, 1f, true);
        }

        bool bHoldingAnim = PlayerAnimator.CheckAnimState_ClimbOver(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom);
        // Waits until the animator has entered or is transitioning into the climb state.
        while(false == bHoldingAnim)
        {
            Debug.Log("Wait Animation");
            yield return null;
            bHoldingAnim = PlayerAnimator.CheckAnimState_ClimbOver(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom);
        }
        
        PlayerAnimator.MoveDirX = CBattleFieldPawn.CoverDirToMoveDirX(m_StartParams.eEndDir);
        
        Vector3 direction = m_StartParams.vEndPos - m_StartParams.vStartPos;

        while (bHoldingAnim)
        {
			// Each frame moves the pawn toward the end point by the magnitude of the root-motion
			// delta. The animation therefore sets the pace while the path stays on the straight
			// line, and facing is held along start-to-end.
			PlayerPawn.transform.position = Vector3.MoveTowards(PlayerPawn.transform.position, m_StartParams.vEndPos,
                PlayerAnimator.RootPositionDelta.magnitude
            );

			PlayerPawn.trans.forward = direction;

            yield return null;

            bHoldingAnim = PlayerAnimator.CheckAnimState_ClimbOver(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom);
        } 

        
        // Final phase: closes any gap left when the animation ends, at 10 units/s.
        while(PlayerPawn.transform.position != m_StartParams.vEndPos)
        {
            PlayerPawn.transform.position = Vector3.MoveTowards(PlayerPawn.transform.position, m_StartParams.vEndPos,
                Time.deltaTime * POS_INTERP_SPEED
            );

            yield return null;
        }

        if(PlayerPawn.IsNetOwner) {
            PlayerPawn.StopAction(ENetTargets.All);
        }
        
        yield break;
    }
    
    
	protected override void Awake()
	{
		base.Awake();

        // Created in Awake so CanDoAction has a state object before the first check.
        m_CheckedPawnState = new CPawnState();
        m_CheckedPawnState.currXZ = SIVectorXZ.Invalid;
        m_CheckedPawnState.vCurrCoverVec = Vector3.zero;
        m_CheckedPawnState.nextXZ = SIVectorXZ.Invalid;
        m_CheckedPawnState.vNextCoverVec = Vector3.zero;
	}
    
    

    /// <summary>
    /// Time.time of the last CheckPawnState run, used to skip repeat checks within one frame.
    /// </summary>
    private float m_PawnStateCheckTime = 0f;
    private CPawnState m_CheckedPawnState = null;
}
