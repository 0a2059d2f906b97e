/*
 * Runs a supply action for a player pawn. CallActionStartRPC starts the action locally and, when
 * networked, sends the start position and weapon slot to the other peers. On each peer,
 * RPC_StartAction_Supply starts the action with those same parameters. ActionStarted stores the
 * parameters and eases the pawn toward the sent position with a coroutine. ActionCoroutine then
 * loops, reloading the current weapon or switching to the stored slot, and ActionEnded stops the
 * easing. ActionCoroutine reads m_StartParams, so ActionStarted must run first.
 */
using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// [Pawn Action] 補給.
/// </summary>
public class CPPA_Supply : APlayerPawnAction
{
	// Class Declaration ---------------------------------------------------
	/// <summary>
	/// 補給用のパラメータ.
	/// </summary>
	public class CStartParams : IStartParams
	{
		public Vector3 vPos;
		public CPlayerPawn.EWeaponSlot eSlot;
	}

	// Member Declaration --------------------------------------------------
	Coroutine m_PosCorrectCoroutine;


	// Property Declaration ------------------------------------------------
	private CStartParams m_StartParams;	//	開始パラメータ

	private SIVectorXZ m_RopedOffLocation;//roped off location of this character

	// Public Methods ------------------------------------------------------
	static Action<CPlayerPawn> bld;

	/// <summary>
	/// ネットワーク対戦開始要求コール
	/// サーバからクライアントへ開始要求をコールバックする.
	///	スレーブ/クライアントはこれを受けてActionStartを実行する.
	/// 要求を出す側の開始処理.
	/// NetworkIDが設定されていないのに要求した場合はローカルで自動的に開始
	/// ターゲット指定はここで済ましておき、Action側ではパケットから指定する.
	/// ActionInit後に使われるからActionIdは使える
	/// </summary>
	/// <returns>Startのコールを行ったらtrue.開始を拒否した場合はfalse.</returns>
	/// <param name="i_eTargets">ターゲットの指定</param>
	/// <param name="i_bForceStart">強制的に開始するならtrue</param>
	/// <param name="i_PrevActionId">現在のアクション終了後に開始するならそれを指定。-1なら問答無用でActionId変更</param>
	public override bool CallActionStartRPC(ENetTargets i_eTargets, Boolean i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params = null)
	{
		//----- ローカルターゲットならローカルの開始処理も行う -----
		if (CNetworkManager.IsLocalTarget(i_eTargets)
		&& !i_bExcludeLocal) {
			// The local start runs before the RPC, and it also runs when the RPC is skipped below.
			Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, i_Params);
		}

		// Every path in this method returns true, so this override never refuses a start.
		if (NetworkID == -1 || i_eTargets == ENetTargets.Local) {
			// ターゲットが無効か NetView 未設定ならRPCは行わない
			return true;
		}

		// The RPC needs concrete values, so without supply parameters it sends the current
		// position and Slot0.
		CStartParams startParams = i_Params as CStartParams;
		if (startParams == null)
		{
			startParams = new CStartParams();
			startParams.vPos = PlayerPawn.transform.position;
			startParams.eSlot = CPlayerPawn.EWeaponSlot.Slot0;
		}

		//リモートコール
		NetworkView.RPC("RPC_StartAction_Supply", i_eTargets, /*bReliable*/ true,
			i_bForceStart,
			i_PrevActionId,
			startParams.vPos,
			startParams.eSlot
		);

		return true;
	}

	/// <summary>
	/// アクション開始要求リモートコール
	/// サーバからクライアントへ開始要求をコールバックする.
	///	スレーブ/クライアントはこれを受けてActionStartを実行する
	/// 受け取る側の開始処理.
	/// 要求を出すときにNetworkIDが設定されていないとRPCは行われない
	/// </summary>
	[PunRPC]
	[RPC]
	protected void RPC_StartAction_Supply(
		Boolean i_bForceStart,
		int i_PrevActionId,
		Vector3 i_vPos,
		CPlayerPawn.EWeaponSlot i_eSlot
	)
	{
		// Rebuilds the parameters from the RPC arguments, so the receiver starts with the sender's
		// position and slot.
		CStartParams startParams = new CStartParams();
		startParams.vPos = i_vPos;
		startParams.eSlot = i_eSlot;
		Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, startParams);
	}

	//----- NetworkView.RPC()呼び出し関連ここまで -----

	// Protected Methods ---------------------------------------------------
	/// <summary>
	///	Action開始時の処理
	///	ローカルプレイヤー、サーバー、ネット対戦クライアント いずれの場合でも通る.
	/// </summary>
	public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
	{
		m_StartParams = i_Params as CStartParams;
		// Without parameters, the start position falls back to the current position, which skips
		// the correction below, and eSlot keeps its enum default.
		if (m_StartParams == null) {
			m_StartParams = new CStartParams();
			m_StartParams.vPos = PlayerPawn.transform.position;
		}

		// Only an exact mismatch starts the correction; identical positions skip it.
		if (PlayerPawn.transform.position != m_StartParams.vPos) {
			float fSpeed = CalcPosCorrectSpeed(PlayerPawn.transform.position, m_StartParams.vPos, POS_INTERP_SPEED, 0.5f);
			m_PosCorrectCoroutine = StartCoroutine(PawnPosCorrectCoroutine(m_StartParams.vPos, fSpeed,
				() =>
				{
					// Clearing the handle on completion keeps ActionEnded from stopping a
					// coroutine that has already finished.
					m_PosCorrectCoroutine = null;
				}));
		}
	}

	/// <summary>
	///	Action終了時の処理.
	/// </summary>
	public override void ActionEnded(int i_NextActionId)
	{
		if (m_PosCorrectCoroutine != null)
		{
			StopCoroutine(m_PosCorrectCoroutine);
			m_PosCorrectCoroutine = null;
		}
		PlayerPawn.ValidAction((pw) => pw.SetReloadAnimatorSpeed(false));

		UnregisterRopedOffLocation(m_RopedOffLocation);
	}

	const float POS_INTERP_SPEED = 10.0f;

	/// <summary>
	/// アクション実行
	/// </summary>
	protected override IEnumerator ActionCoroutine()
	{
		PlayerAnimator.ActionState = CPlayerAnimator.EActionState.CrouchingCoverIdle;
		PlayerAnimator.AnimatorCrossFade(ENetTargets.Local, CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleR, 0.3f);
		// Polls once per frame and does not touch the weapon while CheckAnimState_CoverIdle with
		// IncludeFrom reports true.
		while (PlayerAnimator.CheckAnimState_CoverIdle(CPlayerAnimator.EAnimTransitionCheck.IncludeFrom)) {
			yield return null;
		}
		var ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;
		// This loop has no exit of its own; it repeats until the coroutine is stopped from
		// outside.
		while (true)
		{

			// Switches weapon when the magazine is full or the spare ammo cannot cover the gap,
			// and reloads otherwise. Example: a 30-round magazine holding 10 is missing 20, so 50
			// spare gives a reload and 15 spare gives a switch to the stored slot.
			if( ammoWeapon.MaxMagazineAmmoCount - ammoWeapon.MagazineAmmoCount == 0
			||	ammoWeapon.MaxMagazineAmmoCount - ammoWeapon.MagazineAmmoCount >= ammoWeapon.SpareAmmoCount){
				//----- 武器交換 -----
				if (PlayerPawn.DoChangeWeaponLocal(m_StartParams.eSlot)) {
					// Waits out the weapon-change animation only when the change was actually
					// started.
					while (PlayerAnimator.CheckAnimState_ChangeWeapon(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom)) {
						yield return null;
					}
				}
			}
			else{
				//----- リロード-----
				PlayerPawn.PlayerAnimController.AnimatorSetTrigger(ENetTargets.Local, CPlayerAnimator.ParamId_Reload);

				// The extra frame gives the animator an update to act on the trigger, so the check
				// below sees the reload state rather than the one before it.
				yield return null;
				while (PlayerAnimator.CheckAnimState_Reload(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom)) {
					yield return null;
				}
			}
			// Guarantees at least one frame per iteration even when the weapon change is refused
			// and nothing above yields, so the loop cannot spin within a single frame.
			yield return null;
		}
	}
}
