/*
 * Puts a player pawn into cover at a given grid cell, facing a given side, and keeps it there
 * until another action replaces it. CallActionStartRPC starts the action locally and sends the
 * cell, cover vector, cover state and side to remote peers, whose RPC handler rebuilds the start
 * parameters without the callbacks. ActionStarted moves the pawn's cover-point registration to the
 * target cell. ActionCoroutine then blends the transform into the covering pose and loops forever.
 * CheckPawnState caches a per-frame cover probe in an object that Awake allocates, so Awake has to
 * run before any check.
 */
using UnityEngine;
using System.Collections;


public class CPPA_Cover : APlayerPawnAction
{
	/// <summary>
	/// Only xz, vCoverVec, eCoverState and eCoverDir cross the network. The three callbacks exist
	/// only on the peer that built the parameters, and remote peers see them as null.
	/// </summary>
	public class CStartParams : IStartParams
	{
		public SIVectorXZ xz;
		public Vector3 vCoverVec;
		public CBattleFieldPawn.ECoverState eCoverState;
		public CBattleFieldPawn.ECoverDir eCoverDir;
		public OnCoverTransitionBeginDelegate onCoverTransitionBegin;
		public OnCoverTransitionEndDelegate onCoverTransitionEnd;
		public UpdateCoverDelegate updateCover;
	}

	public delegate void OnCoverTransitionBeginDelegate();
	public delegate void OnCoverTransitionEndDelegate();
	public delegate void UpdateCoverDelegate();


	private CStartParams m_StartParams;

	private SIVectorXZ m_RopedOffLocation;

	/// <summary>
	/// Holds the result of the latest cover probe, read through LastCheckedPawnState.
	/// </summary>
	public class CPawnState
	{
		public SIVectorXZ xz;
		public CBattleFieldPawn.ECoverState eCoverState;
		public Vector3 vCoverVec;
	}

	/// <summary>
	/// Holds the Time.time of the last probe. A second call in the same frame returns early unless
	/// forced, and the cached state is reused.
	/// </summary>
	private float m_PawnStateCheckTime = 0f;
	private CPawnState m_CheckedPawnState = null;
	public Vector3 CoverVec { get { return this.m_StartParams.vCoverVec; } }
	public CPawnState LastCheckedPawnState { get { return this.m_CheckedPawnState; } }
	
	/// <summary>
	/// The result is written into the shared m_CheckedPawnState object rather than returned, so
	/// anyone holding LastCheckedPawnState sees it change in place.
	/// </summary>
	public void CheckPawnState(bool i_bForce = false)
	{
		if (!i_bForce && this.m_PawnStateCheckTime == Time.time) return;
		this.m_PawnStateCheckTime = Time.time;
		
		// Without a pawn or a grid, the cache is reset to the same invalid defaults that Awake
		// sets.
		if (this.PlayerPawn == null || this.PlayerPawn.BattleFieldGrid == null)
		{
			this.m_CheckedPawnState.xz = SIVectorXZ.Invalid;
			this.m_CheckedPawnState.eCoverState = CBattleFieldPawn.ECoverState.None;
			this.m_CheckedPawnState.vCoverVec = Vector3.zero;
		}
		else
		{
			// Probes from the pawn's current position and forward direction. The cell and cover
			// vector come back through out parameters straight into the cache.
			this.m_CheckedPawnState.eCoverState = this.PlayerPawn.CheckCoverState(this.PlayerPawn.transform.position,
				this.PlayerPawn.transform.forward, out this.m_CheckedPawnState.xz,
				out this.m_CheckedPawnState.vCoverVec);
		}
	}

	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart,
		int i_PrevActionId, IStartParams i_Params)
	{
		// Refreshes the probe cache before starting; the result is not checked here.
		this.CheckPawnState(false);
		if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
		{
			this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, i_Params);
		}
		// A target of Local alone, or a pawn with no network ID (-1), sends nothing. For the RPC,
		// the cell is split into two ints and the enums are cast to int.
		if (this.NetworkID != -1 && i_eTargets != ENetTargets.Local)
		{
			CPPA_Cover.CStartParams startParams = i_Params as CPPA_Cover.CStartParams;
			this.NetworkView.RPC("RPC_StartAction_Cover", i_eTargets, true,
				i_bForceStart, i_PrevActionId, startParams.xz.x, startParams.xz.z, startParams.vCoverVec,
				(int)startParams.eCoverState, (int)startParams.eCoverDir);
		}
		return true;
	}
	
	[PunRPC]
	[RPC]
	protected void RPC_StartAction_Cover(bool i_bForceStart, int i_PrevActionId,
		int i_X, int i_Z, Vector3 i_vCoverVec, int i_CoverState, int i_CoverDir)
	{
		// The callbacks stay null here, so on receiving peers the coroutine skips the begin, end
		// and update notifications.
		CPPA_Cover.CStartParams startParams = new CPPA_Cover.CStartParams();
		startParams.xz.x = i_X;
		startParams.xz.z = i_Z;
		startParams.vCoverVec = i_vCoverVec;
		startParams.eCoverState = (CBattleFieldPawn.ECoverState)i_CoverState;
		startParams.eCoverDir = (CBattleFieldPawn.ECoverDir)i_CoverDir;
		this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, startParams);
	}

	public override bool CanOverrideActionWith(int i_NewActionId) { return true; }

	public override bool CanOverrideAction(int i_CurrentActionId) 
	{
		// Cover can only replace idling or either move action, while any action can in turn
		// replace cover.
		if (i_CurrentActionId == CPlayerPawn.ActionId_Idle ||
		    i_CurrentActionId == CPlayerPawn.ActionId_PathMoveTo ||
		    i_CurrentActionId == CPlayerPawn.ActionId_StraightMoveTo)
		{
			return true;
		}
		else return false;
	}
	
	public override bool CanDoAction(bool i_bImmediate)
	{
		// Refreshes the probe cache and always allows the action.
		this.CheckPawnState(false);
		return true;
	}
	
	public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
	{
		this.PlayerPawn.StopMovement();
		this.m_StartParams = i_Params as CStartParams;
		
		// Root motion is turned off so that only the coroutine moves the transform.
		this.PlayerAnimator.IsApplyRootPosition = false;
		this.PlayerAnimator.IsApplyRootRotation = false;
		
		// The pawn leaves its previous cover point before entering the one at the target cell. If
		// no point is found there, SetCurrentCoverPoint is not called.
		if( this.PlayerPawn.currentStayingCoverPoint != null ) this.PlayerPawn.currentStayingCoverPoint.PlayerMoveOut();
		
		CoverPoint point = CGameInfoBase.Current.MapArea.getCoverPoint( this.m_StartParams.xz.getWorldPosition() );
		if(point != null)
		{
			point.PlayerMoveIn( this.PlayerPawn );
			this.PlayerPawn.SetCurrentCoverPoint( point );
		}
	}
	
	public override void ActionEnded(int i_NextActionId)
	{
		this.UnregisterRopedOffLocation(this.m_RopedOffLocation);
		// Restores the normal animator speed, which stays scaled if the action ends in the middle
		// of the entry blend.
		this.PlayerAnimator.SetBaseSpeed(1f);
	}
	
	protected override IEnumerator ActionCoroutine()
	{
		Vector3 vTargetPos; Quaternion qTargetRot;
		this.PlayerPawn.CalcCoveringTransform(this.m_StartParams.xz, this.m_StartParams.vCoverVec,
			this.m_StartParams.eCoverDir, out vTargetPos, out qTargetRot);
		
		float fMoveDirX = CBattleFieldPawn.CoverDirToMoveDirX(this.m_StartParams.eCoverDir);
		// A zero side value is nudged to 0.001 so the animator never receives exactly zero.
		if (fMoveDirX == 0) fMoveDirX = 0.001f;
		CPlayerAnimator.EActionState eActionState;
		int idleStateHash;
		if (this.m_StartParams.eCoverState == CBattleFieldPawn.ECoverState.StandingCover)
		{
			eActionState = CPlayerAnimator.EActionState.StandingCoverIdle;
			if (this.m_StartParams.eCoverDir == CBattleFieldPawn.ECoverDir.Right)
				idleStateHash = CPlayerAnimator.StateHash_BaseLayer_StandingCover_IdleR;
			else
				idleStateHash = CPlayerAnimator.StateHash_BaseLayer_StandingCover_IdleL;
		}
		else
		{
			eActionState = CPlayerAnimator.EActionState.CrouchingCoverIdle;
			if (this.m_StartParams.eCoverDir == CBattleFieldPawn.ECoverDir.Right)
				idleStateHash = CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleR;
			else
				idleStateHash = CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleL;
		}
		
		bool bCoverStart = false;
		CAnimatorController.ILayerInfo layerInfo =
			this.PlayerAnimator.GetLayerInfo(this.PlayerAnimator.LayerIndex_BaseLayer);
		// If the base layer already plays the matching idle state, the entry blend is skipped and
		// the pawn is not moved.
		if (layerInfo.CurrentStateInfo.fullPathHash != idleStateHash) bCoverStart = true;
		
		this.PlayerAnimator.ActionState = eActionState;
		this.PlayerAnimator.MoveDirX = fMoveDirX;
		
		if (bCoverStart)
		{
			if (this.m_StartParams.onCoverTransitionBegin != null)
				this.m_StartParams.onCoverTransitionBegin();
			
			this.PlayerAnimator.SetBaseSpeed(this.PlayerPawn.StandSquatSpeedFactor);
			float time = 0f;
			// The blend lasts 0.3 s divided by the stand/squat speed factor, and the animator is
			// sped up by the same factor. For a factor of 1.5, the blend takes 0.2 s.
			float timeMax = 0.3f / this.PlayerPawn.StandSquatSpeedFactor;
			Vector3 vPosBegin = this.PlayerPawn.transform.position;
			Quaternion qRotBegin = this.PlayerPawn.transform.rotation;
			// Non-owning peers cross-fade to the idle state locally over the same duration.
			if (this.PlayerPawn.IsNetOwner == false) // Sync for others
			{
				this.PlayerAnimator.AnimatorCrossFade(ENetTargets.Local, idleStateHash, timeMax);
			}
			while (true)
			{
				// Calculate interpolate value
				time += Time.deltaTime;
				float interpRatio = Mathf.Clamp01(time / timeMax);
				this.PlayerPawn.transform.position = Vector3.Lerp(vPosBegin, vTargetPos, interpRatio);
				this.PlayerPawn.transform.rotation = Quaternion.Lerp(qRotBegin, qTargetRot, interpRatio);
				
				// The loop exits on the frame the ratio reaches 1, before updateCover runs, so the
				// last frame of the blend does not call it.
				if (1f <= interpRatio) break;
				if (this.m_StartParams.updateCover != null) this.m_StartParams.updateCover();
				yield return null;
			}
		}
		
		this.PlayerAnimator.SetBaseSpeed(1f);
		if (this.m_StartParams.onCoverTransitionEnd != null) this.m_StartParams.onCoverTransitionEnd();
		
		// Runs until another action replaces this one, calling updateCover once per frame.
		while (true)
		{
			if (this.m_StartParams.updateCover != null) this.m_StartParams.updateCover();
			yield return null;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// Allocates the probe cache with invalid defaults, which CheckPawnState then writes into.
		this.m_CheckedPawnState = new CPawnState();
		this.m_CheckedPawnState.xz = SIVectorXZ.Invalid;
		this.m_CheckedPawnState.eCoverState = CBattleFieldPawn.ECoverState.None;
		this.m_CheckedPawnState.vCoverVec = Vector3.zero;
	}
}
