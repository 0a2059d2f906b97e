/*
 * Runs a player pawn's downed state. The pawn is pulled toward a given pose, the down animation
 * plays, and once the loop animation is reached a downed timer counts down until the outcome is
 * Die or Rise. The start goes out through CallActionStartRPC and RPC_StartAction_Down, which pack
 * the damage info into bytes and rebuild it on receivers. The outcome travels through
 * CallActionNoticeRPC, RPC_NortifyAction_Down and OnReceiveNotice, which sets m_eDownedTo and so
 * releases the wait loop in ActionCoroutine. Only the server picks the outcome and calls ServerDie
 * or ServerRise.
 */
using UnityEngine;
using System.Collections;

public class CPPA_Down : APlayerPawnAction
{
	/// <summary>
	/// RPC_StartAction_Down fills in only the pose and damage info, so on receivers the callbacks
	/// stay null and every callback use is null-checked.
	/// </summary>
	public class CStartParams : APawnAction.IStartParams
	{
		public Vector3 vPos;
		public Quaternion qRot;
		public SDamageInfo damageInfo;
		public System.Action onLoopAnimBegin;
		public System.Action<float> onUpdateRemainTime;
		public System.Action<CPPA_Down.EDownedTo> onDownedToFixed;
	}

	/// <summary>
	/// None keeps ActionCoroutine's wait loop running, and Die or Rise ends it.
	/// </summary>
	public enum EDownedTo
	{
		None = 0,
		Die,
		Rise,
	}

	public const float POS_INTERP_SPEED = 10f;
	public const float ROT_INTERP_SPEED = 1440f;

	private CStartParams m_StartParams = null;
	private SIVectorXZ m_RopedOffLocation;
	/// <summary>
	/// Comes from the game rule's DownDuration, or 10 seconds when no game info exists.
	/// m_DownedTimeRemain counts down from it only while the loop animation plays.
	/// </summary>
	private float m_MaxDownedTime = 0f;
	private float m_DownedTimeRemain = 0f;
	private EDownedTo m_eDownedTo = EDownedTo.None;

	/// <summary>
	/// Lets the outcome callback run once, whether ActionCoroutine or ActionEnded reports it first.
	/// </summary>
	private bool m_bCalledOnDownedToFixed = false;

	private Coroutine m_PosCorrectCoroutine = null;
	private Coroutine m_RotCorrectCoroutine = null;

	//====

	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
	{
		// The local start runs directly, so the RPC below only has to reach remote targets.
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
			// i_Params must be a CStartParams here, or the cast yields null and the member access
			// throws. The damage struct travels as a serialized byte array.
			byte[] aDamageInfo = (new Pb.CPBDamageInfo(ref Params.damageInfo)).Serializer();
			NetworkView.RPC(
				"RPC_StartAction_Down",
				i_eTargets,
				true,		// reliable
				i_bForceStart,
				i_PrevActionId,
				Params.vPos,
				Params.qRot,
				aDamageInfo);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_StartAction_Down(
		bool i_bForceStart,
		int i_PrevActionId,
		Vector3 i_vPos,
		Quaternion i_qRot,
		byte[] i_aDamageInfo)
	{
		CStartParams Params = new CStartParams();
		Params.vPos = i_vPos;
		Params.qRot = i_qRot;
		Pb.CPBDamageInfo pbDamageInfo = new Pb.CPBDamageInfo().Deserializer(i_aDamageInfo) as Pb.CPBDamageInfo;
		// If deserializing fails, damageInfo keeps its default value.
		if (pbDamageInfo != null)
			pbDamageInfo.Get(out Params.damageInfo);

		Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, Params);
	}

	//====

	protected class CNoticeParams : APawnAction.INoticeParams
	{
		public EDownedTo eDownedTo;
	}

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
			NetworkView.RPC(
				"RPC_NortifyAction_Down",
				i_eTargets,
				true,		// reliable
				i_ActionId,
				(int)Params.eDownedTo);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_NortifyAction_Down(
		int i_ActionId,
		int i_DownedTo)
	{
		CNoticeParams Params = new CNoticeParams();
		Params.eDownedTo= (EDownedTo)i_DownedTo;

		Pawn.NotifyActionOverNetwork(i_ActionId, Params);
	}

	/// <summary>
	/// A downed state may replace any current action.
	/// </summary>
	public override bool CanOverrideAction(int i_CurrentActionId)
	{
		return true;
	}

	public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
	{
		m_StartParams = i_Params as CStartParams;
		// Resets the outcome and flag so nothing carries over from an earlier run.
		m_eDownedTo = EDownedTo.None;
		m_bCalledOnDownedToFixed = false;

		PlayerAnimator.IsApplyRootPosition = false;
		PlayerAnimator.IsApplyRootRotation = false;

		if (CGameInfoBase.Current != null)
			m_MaxDownedTime = CGameInfoBase.Current.GRI.GRD.GameRuleData.DownDuration;
		else
			m_MaxDownedTime = 10f;
		m_DownedTimeRemain = m_MaxDownedTime;

		float fSpeed;
		// Each correction coroutine clears its own handle when it finishes, so ActionEnded stops
		// only the ones still running.
		fSpeed = CalcPosCorrectSpeed(Pawn.transform.position, m_StartParams.vPos, POS_INTERP_SPEED, 0.5f);
		m_PosCorrectCoroutine = StartCoroutine(PawnPosCorrectCoroutine(m_StartParams.vPos, fSpeed, () =>
			{
				m_PosCorrectCoroutine = null;
			}));
		fSpeed = CalcRotCorrectSpeed(Pawn.transform.rotation, m_StartParams.qRot, ROT_INTERP_SPEED, 0.5f);
		m_RotCorrectCoroutine = StartCoroutine(PawnRotCorrectCoroutine(m_StartParams.qRot, fSpeed, () =>
			{
				m_RotCorrectCoroutine = null;
			}));

		PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.Down);
	}

	public override void ActionEnded(int i_NextActionId)
	{
		// If the action ends before an outcome arrives, the callback gets whatever m_eDownedTo
		// holds, which can be None.
		if (m_StartParams.onDownedToFixed != null &&
			!m_bCalledOnDownedToFixed)
		{
			m_StartParams.onDownedToFixed(m_eDownedTo);
			m_bCalledOnDownedToFixed = true;
		}

		// StopCoroutine
		if (m_PosCorrectCoroutine != null)
		{
			StopCoroutine(m_PosCorrectCoroutine);
			m_PosCorrectCoroutine = null;
		}
		if (m_RotCorrectCoroutine != null)
		{
			StopCoroutine(m_RotCorrectCoroutine);
			m_RotCorrectCoroutine = null;
		}

		UnregisterRopedOffLocation(m_RopedOffLocation);

		PlayerPawn.RequestStopPlayerVoice(CPlayerPawn.EPlayerVoiceType.DownLoop);
	}

	protected override IEnumerator ActionCoroutine()
	{
		// Start Anim
		{
			PlayerAnimator.AnimatorRef.CrossFade(CPlayerAnimator.StateHash_BaseLayer_Down, 0.3f);
			PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Down;
		}

		CAnimatorController.ILayerInfo rBaseLayerInfo = PlayerAnimator.GetLayerInfo(PlayerAnimator.LayerIndex_BaseLayer);
		bool bAnimLooping = false;
		bool bLoopVoiceRequested = false;
		float fLoopVoiceDelay = 2f;
		// Repeats once per frame and exits only after OnReceiveNotice has set an outcome.
		do
		{
			if (!bAnimLooping)
			{
				// Detects the first frame the base layer is in the DownLoop state and fires
				// onLoopAnimBegin once.
				if (rBaseLayerInfo.CurrentStateInfo.fullPathHash == CPlayerAnimator.StateHash_BaseLayer_DownLoop)
				{
					bAnimLooping = true;
					if (m_StartParams.onLoopAnimBegin != null)
						m_StartParams.onLoopAnimBegin();
				}
			}

			if (bAnimLooping)
			{
				float fPrevRemainTime = m_DownedTimeRemain;
				// Clamps the timer at zero. For example, with a max of 10 and 4 seconds left,
				// onUpdateRemainTime receives 0.4.
				m_DownedTimeRemain = Mathf.Max(m_DownedTimeRemain - Time.deltaTime, 0f);
				if (m_StartParams.onUpdateRemainTime != null)
					m_StartParams.onUpdateRemainTime(Mathf.Clamp01(m_DownedTimeRemain / m_MaxDownedTime));

				if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
				{
					// Die is sent only on the frame the timer crosses from positive to zero, so it
					// goes out once.
					if (0f < fPrevRemainTime && m_DownedTimeRemain <= 0f)
					{
						CNoticeParams param = new CNoticeParams();
						param.eDownedTo = EDownedTo.Die;
						PlayerPawn.NotifyAction(ENetTargets.All, ActionId, param);
					}
					else if(0f < PlayerPawn.Health)
					{
						CNoticeParams param = new CNoticeParams();
						param.eDownedTo = EDownedTo.Rise;
						PlayerPawn.NotifyAction(ENetTargets.All, ActionId, param);
					}
				}
			}

			// The loop voice waits 2 seconds from the start of the coroutine. It is then retried
			// every frame until RequestPlayPlayerVoice returns true.
			if (!bLoopVoiceRequested)
			{
				fLoopVoiceDelay -= Time.deltaTime;
				if (fLoopVoiceDelay < 0f)
					bLoopVoiceRequested = PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.DownLoop);
			}

			yield return null;
		} while (m_eDownedTo == EDownedTo.None);

		PlayerPawn.RequestStopPlayerVoice(CPlayerPawn.EPlayerVoiceType.DownLoop);

		// Runs without checking the flag and then sets it, so ActionEnded won't report the outcome
		// a second time.
		if (m_StartParams.onDownedToFixed != null)
		{
			m_StartParams.onDownedToFixed(m_eDownedTo);
			m_bCalledOnDownedToFixed = true;
		}

		if (m_eDownedTo == EDownedTo.Die)
		{
			if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
			{
				Pawn.ServerDie(ref m_StartParams.damageInfo);
			}
		}
		else if (m_eDownedTo == EDownedTo.Rise)
		{
			if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
			{
				// The server revives the pawn at full MaxHealth.
				Pawn.ServerRise(Pawn.MaxHealth);
			}

			PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Idle;

			// Start Anim
			do
			{
				// Waits until the rise animation, or the transition into it, has begun.
				yield return null;
			} while (!PlayerAnimator.CheckAnimState_Rise(CPlayerAnimator.EAnimTransitionCheck.IncludeTo));

			bool bRised = false;
			bool bAnimEnd = false;
			do
			{
				yield return null;
				// Non-owners don't wait on AliveState. The owner waits until the pawn is Alive and
				// the rise animation has left.
				bRised = !PlayerPawn.IsNetOwner || (PlayerPawn.AliveState == EAliveState.Alive);
				bAnimEnd = !PlayerAnimator.CheckAnimState_Rise(CPlayerAnimator.EAnimTransitionCheck.IncludeTo);
			} while(!bRised || !bAnimEnd);
		}

		// Only the owner stops the action, and only locally.
		if (PlayerPawn.IsNetOwner)
			PlayerPawn.StopAction(ENetTargets.Local, 0);
	}

	public override void OnReceiveNotice(APawnAction.INoticeParams i_Params)
	{
		CNoticeParams rParams = i_Params as CNoticeParams;
		// Assumes the notice is a CNoticeParams, or this throws.
		m_eDownedTo = rParams.eDownedTo;
	}
}
