/*
 * Plays a player pawn's death: it slides the pawn into a given final pose while a death animation
 * plays, then runs an optional local callback. The final pose and damage attributes cross the
 * network. The callback does not, so only the peer that built the parameters is notified. The
 * action clears the pawn's cover point when it starts and does not stop itself.
 */
using UnityEngine;
using System.Collections;

public class CPPA_Die : APlayerPawnAction
{
	public delegate void ActionEndNotifyDelegate();
	
	/// <summary>
	/// vPos and qRot give the final pose, and eDamageAttrs chooses between the two death
	/// animations.
	/// </summary>
	public class CStartParams : IStartParams
	{
		public Vector3 vPos;
		public Quaternion qRot;

		public EDamageAttr eDamageAttrs;
		
		public ActionEndNotifyDelegate actionEndNotify = null;
	}

	private CStartParams m_StartParams;
	
	public const float POS_INTERP_SPEED = 10f;
	public const float ROT_INTERP_SPEED = 1440f;
	
	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart,
		int i_PrevActionId, IStartParams i_Params)
	{
		if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
		{
			this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, i_Params);
		}
		if (this.NetworkID != -1 && i_eTargets != ENetTargets.Local)
		{
			CPPA_Die.CStartParams startParams = i_Params as CPPA_Die.CStartParams;
			this.NetworkView.RPC("RPC_StartAction_Die", i_eTargets, true,
				i_bForceStart, i_PrevActionId,
				startParams.vPos, startParams.qRot, (int) startParams.eDamageAttrs);
		}
		return true;
	}
	
	[PunRPC]
	[RPC]
	protected void RPC_StartAction_Die(bool i_bForceStart, int i_PrevActionId,
		Vector3 i_vPos, Quaternion i_qRot, int i_DamageAttrs)
	{
		CPPA_Die.CStartParams startParams = new CPPA_Die.CStartParams();
		startParams.vPos = i_vPos;
		startParams.qRot = i_qRot;
		startParams.eDamageAttrs = (EDamageAttr) i_DamageAttrs;
		this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, startParams);
	}

	/// <summary>
	/// Death can replace any current action.
	/// </summary>
	public override bool CanOverrideAction(int i_CurrentActionId) { return true; }

	public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
	{
		this.PlayerPawn.StopMovement();
		this.m_StartParams = i_Params as CPPA_Die.CStartParams;

		// Updates the HUD status icon for this pawn's replication data as soon as death starts.
		CUIInGameHud.Current.UITop.UpdateCharacterStatusIcon( (CPawnReplicationData)this.Pawn.PRI.PRD , true );

		this.PlayerAnimator.IsApplyRootPosition = false;
		this.PlayerAnimator.IsApplyRootRotation = false;
		
		// Unlike the cover actions, the cover point reference is also cleared here.
		if(this.PlayerPawn.currentStayingCoverPoint != null)
		{
			this.PlayerPawn.currentStayingCoverPoint.PlayerMoveOut();
			this.PlayerPawn.currentStayingCoverPoint = null;
		}
	}

	protected override IEnumerator ActionCoroutine()
	{
		// A far finishing kill plays the finish-kill death, and any other damage plays the regular
		// death.
		int nStateNameHash = (this.m_StartParams.eDamageAttrs.HasFlag(EDamageAttr.Type_FinishKillFar)) ?
			CPlayerAnimator.StateHash_BaseLayer_FinishKillDie : CPlayerAnimator.StateHash_BaseLayer_Die;
		this.PlayerAnimator.AnimatorRef.CrossFade(nStateNameHash, 0.3f);
		this.PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Die;
		CAnimatorController.ILayerInfo baseLayerInfo =
			this.PlayerAnimator.GetLayerInfo(this.PlayerAnimator.LayerIndex_BaseLayer);
		bool bAnimEnd = false;
		bool bTransformInterped = false;
		// The loop ends only when both conditions hold: the pose is reached and the death
		// animation has played to its end. Either one can finish first.
		do
		{
			if (!bTransformInterped)
			{
				this.PlayerPawn.transform.position =
					Vector3.MoveTowards(this.PlayerPawn.transform.position, this.m_StartParams.vPos,
						Time.deltaTime * CPPA_Die.POS_INTERP_SPEED);
				this.PlayerPawn.transform.rotation = Quaternion.RotateTowards(this.PlayerPawn.transform.rotation,
					this.m_StartParams.qRot, Time.deltaTime * CPPA_Die.ROT_INTERP_SPEED);
				// Once the pose matches (Unity's == compares with a tolerance), the transform is
				// no longer touched for the rest of the loop.
				if (this.PlayerPawn.transform.position == this.m_StartParams.vPos &&
					this.PlayerPawn.transform.rotation == this.m_StartParams.qRot)
				{
					bTransformInterped = true;
				}
			}
			
			AnimatorStateInfo stateInfo = baseLayerInfo.CurrentStateInfo;
			// The hash check keeps the loop from ending on the previous state's time while the
			// cross-fade is still leaving it. A normalizedTime of 1 means one full play.
			if (CPlayerAnimator.IsDieNameHash(stateInfo.fullPathHash))
			{
				if (1f <= baseLayerInfo.CurrentStateInfo.normalizedTime)
				{
					bAnimEnd = true;
				}
			}
			
			yield return null;
		} while (!bAnimEnd || !bTransformInterped);

		// Runs only after both the pose and the animation are done. The coroutine then finishes
		// without stopping the action.
		if (this.m_StartParams.actionEndNotify != null) this.m_StartParams.actionEndNotify();
	}
}
