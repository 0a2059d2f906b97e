/*
 * Performs a finishing kill on a follower pawn from a distance. The player pawn moves toward
 * vLeaderPos while turning to face the follower, until the FinishKill state has played through
 * once. The follower crosses the network as its NetworkID and is looked up again on receivers, so
 * it may arrive as null, which stops the action at once. The damage is dealt by the animation
 * event callback, which ActionStarted registers and ActionEnded clears, and only the net owner
 * deals it.
 */
using UnityEngine;
using System.Collections;

public class CPPA_FinishKill_Far : APlayerPawnAction
{
	public class CStartParams : APawnAction.IStartParams
	{
		public Vector3 vLeaderPos;
		public CBattleFieldPawn followerPawn;
	}

	private CStartParams m_StartParams = null;

	//====

	public override bool CanTakeDamage { get { return true; } }

	/// <summary>
	/// Only the Die action can interrupt this one.
	/// </summary>
	public override bool CanOverrideActionWith(int i_NewActionId)
	{
		if (i_NewActionId == CPlayerPawn.ActionId_Die)
			return true;
		return false;
	}

	public override bool CanOverrideAction(int i_CurrentActionId)
	{
		return true;
	}

	public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
	{
		m_StartParams = i_Params as CStartParams;
		// The animator calls AnimEvent_PPAFinishKillFar when the kill animation reaches its event.
		PlayerAnimator.AnimEventCallback_FinishKillFar = AnimEvent_PPAFinishKillFar;
	}

	public override void ActionEnded(int i_NextActionId)
	{
		PlayerAnimator.AnimEventCallback_FinishKillFar = null;
		// The owner sends the return to idle to all targets.
		if (PlayerPawn.IsNetOwner)
			PlayerAnimator.AnimatorCrossFade(ENetTargets.All, CPlayerAnimator.StateHash_BaseLayer_Idle, 0.2f, -1, float.NegativeInfinity);
	}

	protected override IEnumerator ActionCoroutine()
	{
		if (m_StartParams.followerPawn == null)
		{
			PlayerPawn.StopAction(ENetTargets.Local, 0);
			yield break;
		}

		// This crossfade is local only.
		PlayerAnimator.AnimatorCrossFade(ENetTargets.Local, CPlayerAnimator.StateHash_BaseLayer_FinishKill, 0.3f, -1, float.NegativeInfinity);

		if (PlayerPawn.AudioController != null)
			PlayerPawn.AudioController.Play(CPlayerPawn.AudioClipHash_FinishKillFar, 1f, true);

		// Degrees per second: at 60 fps the pawn turns about 12.7 degrees per frame.
		const float fSpeed = 760f;

		CAnimatorController.ILayerInfo rLeaderLayerInfo = PlayerAnimator.GetLayerInfo(PlayerAnimator.LayerIndex_BaseLayer);
		while (true)
		{
			// 방향되며 이동
			Vector3 vTargetDir = m_StartParams.followerPawn.transform.position - PlayerPawn.transform.position;
			vTargetDir.Normalize();
			Quaternion qTargetRot = Quaternion.LookRotation(vTargetDir);
			// The pawn moves 10 units per second toward vLeaderPos, not toward the follower.
			PlayerPawn.transform.position = Vector3.MoveTowards(PlayerPawn.transform.position, m_StartParams.vLeaderPos, 10f * Time.deltaTime);
			PlayerPawn.transform.rotation = Quaternion.RotateTowards(PlayerPawn.transform.rotation, qTargetRot, fSpeed * Time.deltaTime);
			
			// A normalizedTime of at least 1 means the FinishKill state has played through once.
			if (rLeaderLayerInfo.CurrentStateInfo.fullPathHash == CPlayerAnimator.StateHash_BaseLayer_FinishKill &&
				1f <= rLeaderLayerInfo.CurrentStateInfo.normalizedTime)
			{
				break;
			}

			yield return null;
		}

		if (PlayerPawn.IsNetOwner)
			PlayerPawn.StopAction(ENetTargets.All, 0);
	}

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
			CPPA_FinishKill_Far.CStartParams Params = i_Params as CPPA_FinishKill_Far.CStartParams;
			// Sends -1 when there is no follower.
			int followerNetworkId = Params.followerPawn == null ? -1 : Params.followerPawn.NetworkID;
			NetworkView.RPC(
				"RPC_StartAction_FinishKill_Leader",
				i_eTargets,
				true,		// reliable
				i_bForceStart,
				i_PrevActionId,
				Params.vLeaderPos,
				followerNetworkId);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_StartAction_FinishKill_Leader(
		bool i_bForceStart,
		int i_PrevAction,
		Vector3 i_vLeaderPos,
		int i_FollowerNetworkId)
	{
		GameObject followerGameObj = CNetworkManager.FindGameObject(i_FollowerNetworkId);
		CPPA_FinishKill_Far.CStartParams Params = new CPPA_FinishKill_Far.CStartParams();
		Params.vLeaderPos = i_vLeaderPos;
		// If FindGameObject returns null, followerPawn stays null and the coroutine stops the
		// action.
		Params.followerPawn = followerGameObj == null ? null : followerGameObj.GetComponent<CBattleFieldPawn>();

		Pawn.StartActionOverNetwork(i_bForceStart, i_PrevAction, ActionId, Params);
	}

	//====

	private void AnimEvent_PPAFinishKillFar()
	{
		// Only the owner deals the damage, so a kill is applied once and not by every peer.
		if (PlayerPawn.IsNetOwner && m_StartParams.followerPawn != null)
		{
			SDamageInfo DamageInfo = new SDamageInfo();
			DamageInfo.instigator = PlayerPawn.gameObject;
			DamageInfo.instigatorPawn = PlayerPawn;
			DamageInfo.damageCauser = PlayerPawn.gameObject;
			DamageInfo.weaponId = 0;
			DamageInfo.eDamageAttrs = EDamageAttr.Type_FinishKillFar;
			// Damage equal to the follower's MaxHealth.
			DamageInfo.damage = m_StartParams.followerPawn.MaxHealth;
			DamageInfo.duration = 0f;
			DamageInfo.vPosition = m_StartParams.followerPawn.AimCenterPosition;
			// Momentum points from the leader to the follower, and the normal is its unit
			// direction.
			DamageInfo.vMomentum = m_StartParams.followerPawn.transform.position - PlayerPawn.transform.position;
			DamageInfo.vNormal = DamageInfo.vMomentum.normalized;

			m_StartParams.followerPawn.TakeDamage(ref DamageInfo);
		}
	}
}
