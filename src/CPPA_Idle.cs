/*
 * Keeps a player pawn idle in the standing-aim animation state and can turn it toward a synced
 * facing. On start the pawn is pulled to the given position. When bSyncForward is set, a coroutine
 * turns it every frame toward GetPawnDesiredForwardVec, which prefers the local getPawnForwardVec
 * callback over the last received forward. The net owner samples its forward in UpdateAction every
 * SYNC_INTERVAL and sends it as a notice, which receivers store through OnReceiveNotice. Null
 * start or notice params are replaced by defaults taken from the pawn's transform.
 */
using UnityEngine;
using System.Collections;
using System;

public class CPPA_Idle : APlayerPawnAction
{
	public class CStartParams : APawnAction.IStartParams
	{
		public Vector3 vPos;
		public bool bSyncForward;

		/// <summary>
		/// This callback is not sent over the network, so on receivers it is null and
		/// m_vLastSyncForward is used instead.
		/// </summary>
		public Func<Vector3> getPawnForwardVec;
	}

	public class CNoticeParams : APawnAction.INoticeParams
	{
		public Vector3 vForward;
	}

	private CStartParams m_StartParams = null;
	private SIVectorXZ m_RopedOffLocation;
	private Coroutine m_PosCorrectCoroutine = null;
	private Coroutine m_RotationCoroutine = null;

	private const float POS_INTERP_SPEED = 10.0f;
	private const float ROT_INTERP_SPEED = 3600f;

	// for Update Action
	private float m_NO_SyncTimer = 0f;
	/// <summary>
	/// One third of a second, so at 60 fps the timer passes it after 20 frames.
	/// </summary>
	private const float SYNC_INTERVAL = 1f / 3f;

	/// <summary>
	/// Starts as the pawn's forward and is then updated only by received notices.
	/// </summary>
	private Vector3 m_vLastSyncForward;

	//===============================================

	private Vector3 GetPawnDesiredForwardVec()
	{
		if (m_StartParams.getPawnForwardVec != null)
			return m_StartParams.getPawnForwardVec();
		return m_vLastSyncForward;
	}

	/// <summary>
	/// Runs until ActionEnded stops it. At 3600 degrees per second with a 1/60 s frame, the pawn
	/// turns up to 60 degrees per frame.
	/// </summary>
	private IEnumerator PawnRotationCoroutine()
	{
		while (true)
		{
			Quaternion qCurrent = PlayerPawn.transform.rotation;
			Quaternion qTarget = Quaternion.LookRotation(GetPawnDesiredForwardVec());
			PlayerPawn.transform.rotation = Quaternion.RotateTowards(qCurrent, qTarget, ROT_INTERP_SPEED * Time.deltaTime);
			yield return null;
		}
	}

	//=====================================

	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
	{
		if (CNetworkManager.IsLocalTarget(i_eTargets) &&
			!i_bExcludeLocal)
		{
			Pawn.StartActionOverNetwork(
				i_bForceStart,
				i_PrevActionId,
				ActionId,
				i_Params);
		}

		if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
		{
			CStartParams Params = i_Params as CStartParams;
			// Null params are replaced by the pawn's current position, with no forward sync.
			if (Params == null)
			{
				Params = new CStartParams();
				Params.vPos = PlayerPawn.transform.position;
				Params.bSyncForward = false;
			}

			NetworkView.RPC(
				"RPC_StartAction_Idle",
				i_eTargets,
				true,		// reliable
				i_bForceStart,
				i_PrevActionId,
				Params.vPos,
				Params.bSyncForward);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_StartAction_Idle(
		bool i_bForceStart,
		int i_PrevActionId,
		Vector3 i_vPos,
		bool i_bSyncForward)
	{
		CStartParams Params = new CStartParams();
		Params.vPos = i_vPos;
        Params.bSyncForward = i_bSyncForward;

		Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, Params);
	}

	//=============================================

	public override bool CallActionNoticeRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, int i_ActionId, APawnAction.INoticeParams i_Params)
	{
		if (CNetworkManager.IsLocalTarget(i_eTargets) &&
			!i_bExcludeLocal)
		{
			Pawn.NotifyActionOverNetwork(i_ActionId, i_Params);
		}

		if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
		{
			CNoticeParams Params = i_Params as CNoticeParams;
			// Null params fall back to the pawn's current forward.
			if (Params == null)
			{
				Params = new CNoticeParams();
				Params.vForward = PlayerPawn.transform.forward;
			}
			
			NetworkView.RPC(
				"RPC_NortifyAction_Idle",
				i_eTargets,
				true,		// reliable
				i_ActionId,
				Params.vForward);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_NortifyAction_Idle(
		int i_ActionId,
		Vector3 i_vForward)
	{
		CNoticeParams Params = new CNoticeParams();
		Params.vForward = i_vForward;

		Pawn.NotifyActionOverNetwork(i_ActionId, Params);
	}

	public override bool CanOverrideActionWith(int i_NewActionId)
	{
		return true;
	}

	public override bool CanOverrideAction(int i_CurrentActionId)
	{
		return true;
	}

	public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
	{
		m_StartParams = i_Params as CStartParams;
		if (m_StartParams == null)
		{
			m_StartParams = new CStartParams();
			m_StartParams.vPos = PlayerPawn.transform.position;
			m_StartParams.bSyncForward = false;
		}

		// Reset Animator State
		if (i_PrevActionId == CPlayerPawn.ActionId_PathMoveTo ||
			i_PrevActionId == CPlayerPawn.ActionId_StraightMoveTo)
		{
			PlayerPawn.PlayerAnimController.ActionState = CPlayerAnimator.EActionState.Idle;
		}

		m_NO_SyncTimer = 0f;
		m_vLastSyncForward = Pawn.transform.forward;

		// Unity's Vector3 equality is approximate, so tiny offsets skip the correction.
		if (PlayerPawn.transform.position != m_StartParams.vPos)
		{
			float fSpeed = CalcPosCorrectSpeed(PlayerPawn.transform.position, m_StartParams.vPos, POS_INTERP_SPEED, 0.5f);
			m_PosCorrectCoroutine = StartCoroutine(PawnPosCorrectCoroutine(m_StartParams.vPos, fSpeed, () =>
			{
				m_PosCorrectCoroutine = null;
			}));
		}

		if (m_StartParams.bSyncForward)
		{
			m_RotationCoroutine = StartCoroutine(PawnRotationCoroutine());
		}
	}

	public override void ActionEnded(int i_NextActionId)
	{
		// StopCoroutine
		if (m_PosCorrectCoroutine != null)
		{
			StopCoroutine(m_PosCorrectCoroutine);
			m_PosCorrectCoroutine = null;
		}

		if (m_RotationCoroutine != null)
		{
			StopCoroutine(m_RotationCoroutine);
			m_RotationCoroutine = null;
		}

		UnregisterRopedOffLocation(m_RopedOffLocation);
	}

	protected override IEnumerator ActionCoroutine()
	{
		if (PlayerAnimator.ActionState != CPlayerAnimator.EActionState.StandingAim)
		{
			PlayerAnimator.ActionState = CPlayerAnimator.EActionState.StandingAim;
		}
		// Not an iterator itself, so the state change runs at call time and the base coroutine
		// does the rest.
		return base.ActionCoroutine();
	}

	public override void UpdateAction()
	{
		if (PlayerPawn.IsNetOwner)
		{
			m_NO_SyncTimer += Time.deltaTime;
			// The timer resets to zero rather than dropping by the interval, so leftover time is
			// discarded.
			if (SYNC_INTERVAL <= m_NO_SyncTimer)
			{
				m_NO_SyncTimer = 0f;

				Vector3 vForward = m_StartParams.getPawnForwardVec == null ? PlayerPawn.transform.forward : m_StartParams.getPawnForwardVec();
				// A notice is sent only when the forward differs from m_vLastSyncForward.
				if (vForward != m_vLastSyncForward)
				{
					CNoticeParams Params = new CNoticeParams();
					Params.vForward = vForward;
					PlayerPawn.NotifyAction(ENetTargets.All, ActionId, Params);
				}
			}
		}
	}

	public override void OnReceiveNotice(APawnAction.INoticeParams i_Params)
	{
		// Leader of Remote
		CNoticeParams Params = i_Params as CNoticeParams;
		// Assumes a CNoticeParams, or this throws. PawnRotationCoroutine reads the stored value
		// when no callback is set.
		m_vLastSyncForward = Params.vForward;
	}
}
