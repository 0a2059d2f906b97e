/*
 * Vaults a player pawn over its current cover to the linked cover point, then ends the action.
 * CheckPawnState, called from CanDoAction, allows the vault only when the pawn's current cover
 * point has a linked point, and it caches both grid cells. Start and end poses and cover sides are
 * all sent by RPC, so every peer runs the same ActionCoroutine. The coroutine settles into the
 * start pose, triggers the climb animation, slides toward the end position at the animation's
 * pace, then settles into the end pose. Only the owning peer stops the action once the coroutine
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class CPPA_CoverClimbOver : APlayerPawnAction
{
	public delegate void ActionEndNotifyDelegate();
	
	/// <summary>
	/// Holds the start and end pose of the vault plus the cover side to face at each end. All six
	/// fields cross the network.
	/// </summary>
	public class CStartParams : IStartParams
	{
		public Vector3 vStartPos;
		public Quaternion qStartRot;
		public CBattleFieldPawn.ECoverDir eStartDir;

        public Vector3 vEndPos;
        public Quaternion qEndRot;
		public CBattleFieldPawn.ECoverDir eEndDir;
	}
	
	private CStartParams m_StartParams;

	private SIVectorXZ m_RopedOffLocation;

	/// <summary>
	/// Filled by CheckPawnState. Both cover vectors are always stored as zero.
	/// </summary>
	public class CPawnState
	{
        public SIVectorXZ currXZ;
        public Vector3 vCurrCoverVec;
        public SIVectorXZ nextXZ;
        public Vector3 vNextCoverVec;
	}

	private float m_PawnStateCheckTime = 0f;
	private CPawnState m_CheckedPawnState = null;
    public CPawnState LastCheckedPawnState { get { return this.m_CheckedPawnState; } }

    /// <summary>
    /// POS_INTERP_SPEED is in world units per second. ROT_INTERP_SPEED is in degrees per second, so
    /// a 180-degree turn takes 0.125 s.
    /// </summary>
    public const float POS_INTERP_SPEED = 10f;
	public const float ROT_INTERP_SPEED = 1440f;
	
    /// <summary>
    /// Cached per frame: a repeat call with the same Time.time returns early unless forced.
    /// </summary>
    private void CheckPawnState(bool i_bForce = false)
	{
		if (!i_bForce && this.m_PawnStateCheckTime == Time.time) return;
		this.m_PawnStateCheckTime = Time.time;
		
        bool bIsVaultable = false;
        if (this.PlayerPawn != null)
		{
			// Calc current cover vector
			Vector3 vCurrCoverVec;
			if (this.PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Cover)
			{
				CPPA_Cover coverAction = this.PlayerPawn.GetAction(CPlayerPawn.ActionId_Cover) as CPPA_Cover;
				vCurrCoverVec = coverAction.CoverVec;
			}
			else vCurrCoverVec = this.PlayerPawn.transform.forward;

			// The vault needs a current cover point that belongs to a cover and has a linked point
			// on that cover. The linked point's grid cell becomes the destination.
			if( this.PlayerPawn.currentStayingCoverPoint != null && this.PlayerPawn.currentStayingCoverPoint.cover != null )
			{
				CoverPoint next_cover = this.PlayerPawn.currentStayingCoverPoint.cover.getLinkedPoint( this.PlayerPawn.currentStayingCoverPoint );
				if( next_cover != null )
				{
					bIsVaultable = true;
					
					this.m_CheckedPawnState.currXZ = this.PlayerPawn.currentStayingCoverPoint.gridPoint;
					this.m_CheckedPawnState.vCurrCoverVec = Vector3.zero;
					
					this.m_CheckedPawnState.nextXZ = next_cover.gridPoint;
					this.m_CheckedPawnState.vNextCoverVec = Vector3.zero;
				}
			}
		}
		
		// If any of these steps fails, both cells are left Invalid, which makes CanDoAction refuse
		// the action.
		if (!bIsVaultable)
		{
            this.m_CheckedPawnState.currXZ = SIVectorXZ.Invalid;
			this.m_CheckedPawnState.vCurrCoverVec = Vector3.zero;
			this.m_CheckedPawnState.nextXZ = SIVectorXZ.Invalid;
			this.m_CheckedPawnState.vNextCoverVec = Vector3.zero;
		}
	}
	
	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart,
		int i_PrevActionId, IStartParams i_Params)
	{
		if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
		{
			this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, i_Params);
		}
		if (this.NetworkID != -1 && i_eTargets != ENetTargets.Local)
		{
			CPPA_CoverClimbOver.CStartParams startParams = i_Params as CPPA_CoverClimbOver.CStartParams;
			this.NetworkView.RPC("RPC_StartAction_CoverClimbOver", i_eTargets, true,
				i_bForceStart, i_PrevActionId,
				startParams.vStartPos, startParams.qStartRot, (int)startParams.eStartDir,
				startParams.vEndPos, startParams.qEndRot, (int)startParams.eEndDir);
		}
		return true;
	}
	
	[PunRPC]
	[RPC]
	protected void RPC_StartAction_CoverClimbOver(bool i_bForceStart, int i_PrevActionId,
		Vector3 i_vStartPos, Quaternion i_qStartRot, int i_StartDir,
		Vector3 i_vEndPos, Quaternion i_qEndRot, int i_EndDir)
	{
		CPPA_CoverClimbOver.CStartParams startParams = new CPPA_CoverClimbOver.CStartParams();
		startParams.vStartPos = i_vStartPos;
		startParams.qStartRot = i_qStartRot;
		startParams.eStartDir = (CBattleFieldPawn.ECoverDir)i_StartDir;
		startParams.vEndPos = i_vEndPos;
		startParams.qEndRot = i_qEndRot;
		startParams.eEndDir = (CBattleFieldPawn.ECoverDir)i_EndDir;
		this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, startParams);
	}

	/// <summary>
	/// Any action may follow the vault, but no action can interrupt it.
	/// </summary>
	public override bool CanChainAction(int i_NextActionId) { return true; }
	public override bool CanOverrideActionWith(int i_NewActionId) { return false; }
	
	public override bool CanDoAction(bool i_bImmediate)
	{
		this.CheckPawnState(false);
		if (this.m_CheckedPawnState.nextXZ.IsInvalid) return false;
		return true;
	}
	
	public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
	{
		this.PlayerPawn.StopMovement();
		this.m_StartParams = i_Params as CPPA_CoverClimbOver.CStartParams;

        if( this.PlayerPawn.currentStayingCoverPoint != null ) this.PlayerPawn.currentStayingCoverPoint.PlayerMoveOut();
        
		// Cover registration moves at once to the point at the end position, before the vault
		// animation runs. If no point is found there, SetCurrentCoverPoint is not called.
		CoverPoint point = CGameInfoBase.Current.MapArea.getCoverPoint( this.m_StartParams.vEndPos );
		if(point != null)
		{
			point.PlayerMoveIn( this.PlayerPawn );
			this.PlayerPawn.SetCurrentCoverPoint( point );
		}
	}
	
	public override void ActionEnded(int i_NextActionId)
	{
		// The coroutine switches root rotation on; it is switched off here however the action
		// ends.
		this.PlayerAnimator.IsApplyRootPosition = false;
		this.PlayerAnimator.IsApplyRootRotation = false;
		this.UnregisterRopedOffLocation(this.m_RopedOffLocation);
	}
	
	protected override IEnumerator ActionCoroutine()
	{
		// Unity's Vector3 != compares with a small tolerance, so this loop stops once the pawn is
		// near the start position and within 0.05 degrees of the start rotation. At 60 fps the
		// pawn moves about 0.17 units per frame, so a 0.5-unit gap closes in three frames.
		while (this.PlayerPawn.transform.position != this.m_StartParams.vStartPos ||
		       0.05f < Quaternion.Angle(this.PlayerPawn.transform.rotation, this.m_StartParams.qStartRot))
		{
			this.PlayerPawn.transform.position =
				Vector3.MoveTowards(this.PlayerPawn.transform.position, this.m_StartParams.vStartPos,
					Time.deltaTime * CPPA_CoverClimbOver.POS_INTERP_SPEED);
			this.PlayerPawn.transform.rotation = Quaternion.RotateTowards(this.PlayerPawn.transform.rotation,
				this.m_StartParams.qStartRot, Time.deltaTime * CPPA_CoverClimbOver.ROT_INTERP_SPEED);
			
			yield return null;
		}
		// When the crouching cover idle check fails, the animator is put straight into that idle
		// state for the start side with Play, with no cross-fade.
		if (!this.PlayerAnimator.CheckAnimState_CrouchingCoverIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude))
		{
			this.PlayerAnimator.ActionState = CPlayerAnimator.EActionState.CrouchingCoverIdle;
			this.PlayerAnimator.MoveDirX = CBattleFieldPawn.CoverDirToMoveDirX(this.m_StartParams.eStartDir);
			this.PlayerAnimator.AnimatorRef.Play(
				this.m_StartParams.eStartDir == CBattleFieldPawn.ECoverDir.Right ?
					CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleR :
					CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleL);
		}
		// During the climb, root rotation is applied but root position is not; the loop below
		// drives the position.
		this.PlayerAnimator.ClimbOver = true;
		this.PlayerAnimator.IsApplyRootPosition = false;
		this.PlayerAnimator.IsApplyRootRotation = true;
		
		// One frame passes after the flag is set before the sound plays and the climb state is
		// polled.
		yield return null;
		
		if (this.PlayerPawn.AudioController != null)
		{
			this.PlayerPawn.AudioController.Play(CPlayerPawn.AudioClipHash_ClimbOver, 1f, true);
		}

		// Waits until the climb-over state, or a transition into or out of it, is active.
		while (!this.PlayerAnimator.CheckAnimState_CrouchingClimbOver(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom))
		{
			yield return null;
		}
		
		this.PlayerAnimator.MoveDirX = CBattleFieldPawn.CoverDirToMoveDirX(this.m_StartParams.eEndDir);
		// Each frame the pawn steps straight toward the end position by the length of the
		// animator's root position delta. The animation sets the pace, while the path stays a
		// straight line.
		while (this.PlayerAnimator.CheckAnimState_CrouchingClimbOver(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom))
		{
			this.PlayerPawn.transform.position =
				Vector3.MoveTowards(this.PlayerPawn.transform.position, this.m_StartParams.vEndPos, this.PlayerAnimator.RootPositionDelta.magnitude);
			yield return null;
		}

		// Closes any gap left after the animation, using the same tolerance and speeds as the
		// approach.
		while (this.PlayerPawn.transform.position != this.m_StartParams.vEndPos ||
			   0.05f < Quaternion.Angle(this.PlayerPawn.transform.rotation, this.m_StartParams.qEndRot))
		{
			this.PlayerPawn.transform.position =
				Vector3.MoveTowards(this.PlayerPawn.transform.position, this.m_StartParams.vEndPos,
					Time.deltaTime * CPPA_CoverClimbOver.POS_INTERP_SPEED);
			this.PlayerPawn.transform.rotation = Quaternion.RotateTowards(this.PlayerPawn.transform.rotation,
				this.m_StartParams.qEndRot, Time.deltaTime * CPPA_CoverClimbOver.ROT_INTERP_SPEED);
			
			yield return null;
		}

		// Only the owning peer stops the action, for all targets; other peers do not stop it
		// themselves.
		if (this.PlayerPawn.IsNetOwner)
		{
			this.PlayerPawn.StopAction(ENetTargets.All, 0);
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// Allocates the cache with both cells Invalid, so CanDoAction refuses the action until a
		// check succeeds.
		this.m_CheckedPawnState = new CPawnState();
        this.m_CheckedPawnState.currXZ = SIVectorXZ.Invalid;
        this.m_CheckedPawnState.vCurrCoverVec = Vector3.zero;
        this.m_CheckedPawnState.nextXZ = SIVectorXZ.Invalid;
		this.m_CheckedPawnState.vNextCoverVec = Vector3.zero;
	}
}
