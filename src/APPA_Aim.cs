/*
 * Runs an abstract standing-aim action for a player pawn. ActionStarted stores the start
 * parameters and begins a position-correction coroutine. ActionCoroutine plays the transition into
 * the aim animation, then starts FaceToTargetCoroutine, which turns the pawn each frame. For bots
 * it first waits out a delay. It then polls the start-parameter delegates for fire, reload and
 * weapon change until m_bStopAim is set, and the net owner stops the action. UpdateAction picks a
 * lock-on target on the net owner, sends it as a notice and RPC, and OnReceiveLockOnNotice applies
 * it. ActionEnded undoes the coroutines, weapon event handlers, lock-on and laser.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Subclasses supply the facing direction, the aim target position and the RPC name used to forward
/// lock-on notices.
/// </summary>
public abstract class APPA_Aim : APlayerPawnAction
{
	/// <summary>
	/// While true, FaceToTargetCoroutine holds the pawn at lastTargetRotation and stops refreshing
	/// vTargetPos. ActionCoroutine sets it only during the bot aim delay.
	/// </summary>
	private bool botAimLock = false;
	/// <summary>
	/// Set in ActionStarted and read by nearly every step, most of them without a null check, so
	/// the start params passed in must be an AStartParamsBase.
	/// </summary>
	private AStartParamsBase m_StartParamsBase;
	protected SIVectorXZ m_RopedOffLocation;
	/// <summary>
	/// Ends the aim loop in ActionCoroutine once set. In this class it is set only when a bot's
	/// target moves during its aim delay.
	/// </summary>
	protected bool m_bStopAim;
	private Coroutine m_PawnCorrectCoroutine;
	private Coroutine m_FaceToTargetCoroutine;
	private GameObject m_SniperLaserModel;
	protected CPlayerPawn m_LockOnPlayerPawn;
	/// <summary>
	/// Latest aim target position, cached each frame by FaceToTargetCoroutine. The sniper laser,
	/// the rocket alert and the bot drift check read it.
	/// </summary>
	private Vector3 vTargetPos;
	/// <summary>
	/// Net-owner-only lock-on tracking: the pawn currently under the aim, how long it has stayed
	/// there, and how long the aim has been off it.
	/// </summary>
	private CPlayerPawn m_NO_CandidateForLockOn;
	private float m_NO_PlayerPawnLockOnTime;
	private float m_NO_PlayerPawnLockOnCancelTime;
	private Quaternion lastTargetRotation = Quaternion.identity;
	protected abstract string ActionNotice_LockOn_RpcName { get; }
	protected APPA_Aim()
	{
	}
	public CPlayerPawn LockOnPlayerPawn
	{
		get { return m_LockOnPlayerPawn; }
	}
	public bool IsSniperLaserModelVisible
	{
		// True only after UpdateSniperLaser has created the laser and while it remains active.
		get { return m_SniperLaserModel != null && m_SniperLaserModel.activeSelf; }
	}
	/// <summary>
	/// Runs every frame for the rest of the action. It turns the pawn toward the target on the XZ
	/// plane, caches the target position and drives the vertical aim blend.
	/// </summary>
	private IEnumerator FaceToTargetCoroutine()
	{
		while( true )
		{
			if( botAimLock )
			{
				// HACK
				PlayerPawn.transform.rotation = lastTargetRotation;
				yield return null;
			}
			else
			{
				Vector3 vForward = GetFaceToTargetVector();
				Vector3 vXZForward = new Vector3( vForward.x, 0f, vForward.z ).normalized;
				// A target straight above or below projects to a zero XZ vector, so the pawn's own
				// flattened forward is kept instead.
				if( vXZForward == Vector3.zero )
				{
					vXZForward = Pawn.transform.forward;
					vXZForward.y = 0f;
					vXZForward.Normalize();
				}
				Quaternion qPawnRot = Quaternion.LookRotation( vXZForward );
				// Turns at most 720 degrees per second, which is about 12 degrees per frame at 60
				// fps, so large turns take several frames.
				PlayerPawn.transform.rotation = Quaternion.RotateTowards( PlayerPawn.transform.rotation, qPawnRot, 720f * Time.deltaTime );
				lastTargetRotation = qPawnRot;

				vTargetPos = GetAimTargetPosition();

				// The angle between the flat and the full direction is the elevation, from 0 to 90
				// degrees. A target 45 degrees below gives aimY = -0.5, and one 90 degrees above
				// gives 1.
				float angleX = Vector3.Angle( vXZForward, vForward );
				float aimY = 0f;
				if( 0f <= vForward.y )
				{
					aimY = Mathf.Clamp01( angleX / 90f );
				}
				else
				{
					aimY = -Mathf.Clamp01( angleX / 90f );
				}

				// Lerp factor 10 * deltaTime closes about 17% of the gap per frame at 60 fps,
				// which smooths sudden changes in elevation.
				PlayerAnimator.AimY = Mathf.Lerp( PlayerAnimator.AimY, aimY, 10f * Time.deltaTime );
				yield return null;
			}
		}
	}

	/// <summary>
	/// Subscribed only while ActionCoroutine's firing loop runs. On the alive net owner it calls
	/// the caller's hook, reveals the pawn to all peers if hidden, fires and plays the fire
	/// animation everywhere.
	/// </summary>
	private void OnWeaponFireStart( int i_BurstCount )
	{
		if( !PlayerPawn.IsNetOwner )
		{
			return;
		}
		if( PlayerPawn.AliveState != EAliveState.Alive )
		{
			return;
		}

		if( m_StartParamsBase.onFireStart != null )
		{
			m_StartParamsBase.onFireStart( i_BurstCount );
		}

		CAnimatorController.ILayerInfo layerInfo = PlayerAnimator.GetLayerInfo( PlayerAnimator.LayerIndex_BaseLayer );
		if( PlayerPawn.IsNetOwner && !PlayerPawn.IsDiscovery )
		{
			PlayerPawn.SetDiscoveryState( ENetTargets.All, true );
		}
		PlayerPawn.FireWeapon();
		PlayerAnimator.AnimatorPlay( ENetTargets.All, CPlayerAnimator.StateHash_BaseLayer_StandingAim_FireA, -1, 0f );
	}
	
	/// <summary>
	/// Returns early while a burst continues. After the last shot, a full-auto weapon restarts fire
	/// if checkFire(false) still agrees, which keeps weapon.IsFiring true so the firing loop in
	/// ActionCoroutine keeps going.
	/// </summary>
	private void OnWeaponFireEnd( int i_BurstCount, bool i_bFireNext )
	{
		if( !PlayerPawn.IsNetOwner )
		{
			return;
		}
		if( PlayerPawn.AliveState != EAliveState.Alive )
		{
			return;
		}

		if( m_StartParamsBase.onFireEnd != null )
		{
			m_StartParamsBase.onFireEnd( i_BurstCount, i_bFireNext );
		}

		if( i_bFireNext )
		{
			return;
		}

		AWeapon weapon = PlayerPawn.CurrentWeapon;
		IWeaponStrengthParams strengthParams = ( weapon != null ) ? weapon.CurrentStrengthParams : null;
		// With no weapon or strength params the fire type counts as Once, so no refire happens.
		EWeaponFireType fireType = ( strengthParams != null ) ? strengthParams.FireType : EWeaponFireType.Once;

		bool bFirePure = false;
		if( !m_bStopAim && fireType == EWeaponFireType.FullAuto )
		{
			if( m_StartParamsBase != null && m_StartParamsBase.checkFire != null && m_StartParamsBase.checkFire( false ) )
			{
				bFirePure = true;
			}
		}
		if( bFirePure )
		{
			weapon.StartFire( -1f );
		}
	}

	/// <summary>
	/// Any new action may replace aiming.
	/// </summary>
	public override bool CanOverrideActionWith( int i_NewActionId )
	{
		return true;
	}
	/// <summary>
	/// Aiming may replace only idle, path move, straight move and cover.
	/// </summary>
	public override bool CanOverrideAction( int i_CurrentActionId )
	{
		if( i_CurrentActionId == CPlayerPawn.ActionId_Idle ||
			i_CurrentActionId == CPlayerPawn.ActionId_PathMoveTo ||
			i_CurrentActionId == CPlayerPawn.ActionId_StraightMoveTo ||
			i_CurrentActionId == CPlayerPawn.ActionId_Cover )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false for params that are not lock-on notices. Otherwise it applies the notice
	/// locally unless excluded, then sends the target's network id (-1 for none) by RPC. The RPC is
	/// skipped when this object has no network id or the targets are local only.
	/// </summary>
	protected bool CallActionNoticeRPC_LockOn( ENetTargets i_eTargets, bool i_bExcludeLocal, int i_ActionId, INoticeParams i_Params )
	{
		CNoticeParams_LockOn noticeParams = i_Params as CNoticeParams_LockOn;
		if( noticeParams.IsNull() )
		{
			return false;
		}
		if( CNetworkManager.IsLocalTarget( i_eTargets ) && !i_bExcludeLocal )
		{
			Pawn.NotifyActionOverNetwork( i_ActionId, i_Params );
		}
		if( NetworkID != -1 && i_eTargets != ENetTargets.Local )
		{
			CMonoBehaviour lockOnTarget = noticeParams.lockOnTarget;
			int nLockOnTargetNetworkId = ( lockOnTarget != null ) ? lockOnTarget.NetworkID : -1;
			NetworkView.RPC( ActionNotice_LockOn_RpcName, i_eTargets, true, i_ActionId, nLockOnTargetNetworkId );
		}
		return true;
	}
	/// <summary>
	/// Receiving end of the RPC. An id that resolves to no object, such as -1, gives a null target,
	/// which clears the lock.
	/// </summary>
	protected void ActionNotice_Aim_LockOn( int i_ActionId, int i_LockOnTargetNetworkId )
	{
		GameObject lockOnTargetObject = CNetworkManager.FindGameObject( i_LockOnTargetNetworkId );
		CNoticeParams_LockOn noticeParams = new CNoticeParams_LockOn();
		noticeParams.lockOnTarget = ( lockOnTargetObject != null ) ? lockOnTargetObject.GetComponent<CPlayerPawn>() : null;
		Pawn.NotifyActionOverNetwork( i_ActionId, noticeParams );
	}
	/// <summary>
	/// The previous target's controller hears the cancel before the new target's controller hears
	/// the lock. Re-sending the same pawn therefore yields a cancel followed by a lock.
	/// </summary>
	protected bool OnReceiveLockOnNotice( INoticeParams i_Params )
	{
		CNoticeParams_LockOn noticeParams = i_Params as CNoticeParams_LockOn;
		if( noticeParams.IsNull() )
		{
			return false;
		}
		CPlayerPawn prevLockOnPlayerPawn = m_LockOnPlayerPawn;
		m_LockOnPlayerPawn = noticeParams.lockOnTarget;
		if( !prevLockOnPlayerPawn.IsNull() && !prevLockOnPlayerPawn.PlayerPawnController.IsNull() )
		{
			prevLockOnPlayerPawn.PlayerPawnController.OnCancelLockedOn( PlayerPawn );
		}
		if( !m_LockOnPlayerPawn.IsNull() && !m_LockOnPlayerPawn.PlayerPawnController.IsNull() )
		{
			m_LockOnPlayerPawn.PlayerPawnController.OnLockedOn( PlayerPawn );
		}
		return true;
	}

	/// <summary>
	/// Root motion is switched off so that the coroutines, not the animator, move and rotate the
	/// transform for the rest of the action.
	/// </summary>
	public override void ActionStarted( int i_PrevActionId, IStartParams i_Params )
	{
		m_StartParamsBase = i_Params as AStartParamsBase;
		m_bStopAim = false;

		PlayerAnimator.IsApplyRootPosition = false;
		PlayerAnimator.IsApplyRootRotation = false;

		float fPosSpeed = CalcPosCorrectSpeed( PlayerPawn.transform.position, m_StartParamsBase.vPos, 10f, 0.5f );
		m_PawnCorrectCoroutine = StartCoroutine( PawnPosCorrectCoroutine( m_StartParamsBase.vPos, fPosSpeed ) );
	}
	/// <summary>
	/// Stops both coroutines first so nothing rotates the pawn after the action ends. Removing
	/// handlers that were never added does nothing.
	/// </summary>
	public override void ActionEnded( int i_NextActionId )
	{
		if( m_PawnCorrectCoroutine != null )
		{
			StopCoroutine( m_PawnCorrectCoroutine );
			m_PawnCorrectCoroutine = null;
		}
		if( m_FaceToTargetCoroutine != null )
		{
			StopCoroutine( m_FaceToTargetCoroutine );
			m_FaceToTargetCoroutine = null;
		}
		AWeapon weapon = PlayerPawn.CurrentWeapon;
		if( weapon != null )
		{
			weapon.OnFireStart -= OnWeaponFireStart;
			weapon.OnFireEnd -= OnWeaponFireEnd;
		}

		// Tells the locked-on pawn's controller before the reference is dropped, matching the
		// cancel sent in OnReceiveLockOnNotice.
		if( !m_LockOnPlayerPawn.IsNull() && !m_LockOnPlayerPawn.PlayerPawnController.IsNull() )
		{
			m_LockOnPlayerPawn.PlayerPawnController.OnCancelLockedOn( PlayerPawn );
		}
		m_LockOnPlayerPawn = null;
		m_NO_CandidateForLockOn = null;
		m_NO_PlayerPawnLockOnTime = 0f;
		m_NO_PlayerPawnLockOnCancelTime = 0f;

		UpdateSniperLaser( false );
		AGun gun = weapon as AGun;
		CGameInfoBase gameInfo = CGameInfoBase.Current;
		APawnController localController = ( gameInfo != null ) ? gameInfo.LocalPlayerController : null;
		bool bLocalPlayer = ( localController != null ) && object.ReferenceEquals( PlayerPawn, localController.Pawn );

		UnregisterRopedOffLocation( m_RopedOffLocation );

		// Restores normal speed in case the action ended mid-transition, while the stand/squat
		// factor was still applied.
		PlayerAnimator.SetBaseSpeed( 1f );
	}

	/// <summary>
	/// Runs in sequence: an optional transition into the aim pose, then facing, then the bot delay,
	/// then the aim loop, which ends with the net owner stopping the action.
	/// </summary>
	protected override IEnumerator ActionCoroutine()
	{
		CGameInfoBase gameInfo = CGameInfoBase.Current;
		APawnController localController = ( gameInfo != null ) ? gameInfo.LocalPlayerController : null;
		bool bLocalPlayer = ( localController != null ) && object.ReferenceEquals( PlayerPawn, localController.Pawn );

		if( PlayerPawn.AudioController != null )
		{
			// The aim-start sound plays only when this pawn is the local player's own.
			if( bLocalPlayer )
			{
				PlayerPawn.AudioController.Play( CPlayerPawn.AudioClipHash_AimStart );
			}
		}

		// An action that starts already in StandingAim skips the transition and its callbacks'
		// speed change.
		if( PlayerAnimator.ActionState != CPlayerAnimator.EActionState.StandingAim )
		{
			if( m_StartParamsBase.onAimTransitionBegin != null )
			{
				m_StartParamsBase.onAimTransitionBegin();
			}

			PlayerAnimator.SetBaseSpeed( PlayerPawn.StandSquatSpeedFactor );

			CAnimatorController.ILayerInfo layerInfo = PlayerAnimator.GetLayerInfo( PlayerAnimator.LayerIndex_BaseLayer );

			PlayerAnimator.ActionState = CPlayerAnimator.EActionState.StandingAim;
			while( true )
			{
				Vector3 vForward = GetFaceToTargetVector();
				Vector3 vXZForward = new Vector3( vForward.x, 0f, vForward.z );

				Quaternion qRot = Quaternion.LookRotation( vXZForward.normalized );
				// While blending into aim idle, the rotation is slerped by transition progress so
				// the turn finishes with the blend. Once the state is aim idle, it snaps and
				// leaves the loop. Until then the loop waits indefinitely.
				if( layerInfo.IsInTransition )
				{
					AnimatorStateInfo nextStateInfo = layerInfo.NextStateInfo;
					if( CPlayerAnimator.IsAimIdleNameHash( nextStateInfo.fullPathHash ) )
					{
						PlayerPawn.transform.rotation = Quaternion.Slerp( PlayerPawn.transform.rotation, qRot, layerInfo.TransitionInfo.normalizedTime );
					}
				}
				else
				{
					if( CPlayerAnimator.IsAimIdleNameHash( layerInfo.CurrentStateInfo.fullPathHash ) )
					{
						PlayerPawn.transform.rotation = qRot;
						break;
					}
				}
				yield return null;
			}
		}

		PlayerAnimator.SetBaseSpeed( 1f );

		if( m_StartParamsBase.onAimTransitionEnd != null )
		{
			m_StartParamsBase.onAimTransitionEnd();
		}

		// Started only now, so during the transition the loop above is the only thing rotating the
		// pawn.
		m_FaceToTargetCoroutine = StartCoroutine( FaceToTargetCoroutine() );
		AGun gun = PlayerPawn.CurrentWeapon as AGun;
		IWeaponDef weaponDef = ( gun != null ) ? gun.WeaponDef : null;

		bool isBot = PlayerPawn.PRI != null && PlayerPawn.PRI.PRD != null && PlayerPawn.PRI.PRD.IsBot;

		UpdateRocketLauncherAlert();
		if (weaponDef != null)
		{
			if (isBot)
			{
				float aimTime;
				// Bots without AIParams get 0, and the delay loop is skipped.
				aimTime = PlayerPawn.AIParams == null ? 0f : PlayerPawn.AIParams.AimTime(weaponDef.WeaponType);

				botAimLock = true;
				while (aimTime > 0f)
				{
					aimTime -= Time.deltaTime;
					yield return null;

					UpdateSniperLaser(true);
					UpdateRocketLauncherAlert();

					if (m_bStopAim)
					{
						break;
					}
				}

				botAimLock = false;

				// vTargetPos was frozen during the delay. If the target has since moved 1 unit or
				// more (for example 1.5), aiming stops without firing and the action ends.
				if (IsNetOwner)
				{
					Vector3 aimTargetPos = GetAimTargetPosition();
					float aimTargetDistance = Vector3.Distance(vTargetPos, aimTargetPos);
					if (1f <= aimTargetDistance)
					{
						m_bStopAim = true;
					}
				}
			}
		}

		UpdateSniperLaser( true );
		while( !m_bStopAim )
		{
			UpdateSniperLaser( true );
			UpdateRocketLauncherAlert();

			bool bFire = false;
			// checkFire(true) asks about starting to fire, while OnWeaponFireEnd passes false for
			// a full-auto refire.
			if( m_StartParamsBase != null &&
				m_StartParamsBase.checkFire != null &&
				!m_bStopAim &&
				m_StartParamsBase.checkFire( true ) )
			{
				bFire = true;
			}

			AWeapon weapon = PlayerPawn.CurrentWeapon;
			IUseAmmoWeapon ammoWeapon = weapon as IUseAmmoWeapon;
			bool bReload = false;
			bool bMissFire = false;

			// Reloading is requested only if the weapon can reload and the caller agrees. An empty
			// magazine that cannot reload cancels any fire.
			if( ammoWeapon != null )
			{
				if( ammoWeapon.CanReloadAmmo() )
				{
					if( m_StartParamsBase.checkReload != null )
					{
						bReload = m_StartParamsBase.checkReload();
					}
				}
				else if( ammoWeapon.MagazineAmmoCount == 0 )
				{
					if( bFire )
					{
						bFire = false;
					}
				}
			}

			bool bChangeWeapon = false;
			CPlayerPawn.EWeaponSlot eChangeWeaponSlot = CPlayerPawn.EWeaponSlot.Slot0;
			if( m_StartParamsBase.checkChangeWeapon != null )
			{
				bChangeWeapon = m_StartParamsBase.checkChangeWeapon( out eChangeWeaponSlot );
			}

			// The coroutine does nothing more for a reload or weapon change; it just waits until
			// m_bStopAim is set.
			if( bReload || bChangeWeapon )
			{
				do
				{
					yield return null;
				}
				while( !m_bStopAim );
			}
			else
			{
				if( bFire && weapon != null )
				{
					if( PlayerPawn.IsCloaking )
					{
						PlayerPawn.StopCloaking();
					}

					// Removing before adding keeps the handlers subscribed exactly once, even if a
					// previous pass left them attached.
					weapon.OnFireStart -= OnWeaponFireStart;
					weapon.OnFireEnd -= OnWeaponFireEnd;
					weapon.OnFireStart += OnWeaponFireStart;
					weapon.OnFireEnd += OnWeaponFireEnd;
					weapon.StartFire( -1f );

					// Reload and weapon-change requests made during firing are only recorded here.
					// The reload flag is acted on after the loop ends.
					do
					{
						if( m_StartParamsBase.updateAim != null )
						{
							// VoCとかアニメーション設定タイミングとかのため、ウェポンの処理前に Aim 状態更新
							m_StartParamsBase.updateAim();
						}

						if( ammoWeapon != null && ammoWeapon.CanReloadAmmo() )
						{
							if( m_StartParamsBase.checkReload != null )
							{
								bReload = m_StartParamsBase.checkReload();
							}
						}

						if( m_StartParamsBase.checkChangeWeapon != null )
						{
							bChangeWeapon = m_StartParamsBase.checkChangeWeapon( out eChangeWeaponSlot );
						}

						yield return null;
					}
					while( weapon.IsFiring && !m_bStopAim );

					weapon.OnFireStart -= OnWeaponFireStart;
					weapon.OnFireEnd -= OnWeaponFireEnd;

					// Returns the base layer to aim idle once the weapon stops firing or aiming
					// stops.
					PlayerAnimator.AnimatorCrossFade( ENetTargets.All, CPlayerAnimator.StateHash_BaseLayer_StandingAim_Idle, 0f, -1, float.NegativeInfinity );
				}
				else
				{
					if( m_StartParamsBase.updateAim != null )
					{
						m_StartParamsBase.updateAim();
					}
				}
			}

			// A reload requested mid-fire also parks the coroutine until aiming stops.
			if( bReload )
			{
				do
				{
					yield return null;
				}
				while( !m_bStopAim );
			}
			yield return null;
			if( m_bStopAim )
			{
				break;
			}
		}
		
		// Only the net owner ends the action, and it does so for all peers.
		if( PlayerPawn.IsNetOwner )
		{
			PlayerPawn.StopAction( ENetTargets.All, 0 );
		}
	}

	/// <summary>
	/// The laser is shown to others: not on a dedicated server, not for the local player's own
	/// pawn, only with a sniper rifle and a valid target. The model is loaded once and then reused
	/// and toggled.
	/// </summary>
	private void UpdateSniperLaser(bool i_bShow)
    {
		APawnController localController = (AGameInfo.Current != null) ? AGameInfo.Current.LocalPlayerController : null;
		AGun gun = PlayerPawn.CurrentWeapon as AGun;
		IWeaponDef weaponDef = ( gun != null ) ? gun.WeaponDef : null;
		if (CMonoSingleton<CNetworkManager>.Instance.NetMode != ENetMode.DedicatedServer && i_bShow && !object.ReferenceEquals(localController, PlayerPawn.PawnController) && !weaponDef.IsNull() && weaponDef.WeaponType == EWeaponType.SniperRifle && !vTargetPos.IsInvalid())
		{
			if (m_SniperLaserModel == null)
			{
				GameObject laserObj = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>("Prefabs/Weapons/Option/wpnopt_laser");		//ロード
				m_SniperLaserModel = Instantiate(laserObj) as GameObject;
			}
			if (!m_SniperLaserModel.activeSelf)
			{
				m_SniperLaserModel.SetActive(true);
			}

			// Aim線
			Vector3 vLaserTargetPos = vTargetPos;

			// レーザー始点
            Vector3 vRayMuzzlePosition = gun.MuzzlePosition;

            // 壁チェック用のレーザー
            Vector3 vWallTargetDir = vLaserTargetPos - vRayMuzzlePosition;
            // muzzle移動ブレ
            float fBlur = base.PlayerPawn.CurrentWeapon.CurrentMuzzleBlur * GameDef.PixelToMuzzleUnit;
            // Tilts the laser about the pawn's right axis by the muzzle blur, scaled into degrees
            // by GameDef.PixelToMuzzleUnit.
            Quaternion blurRot = Quaternion.AngleAxis(-fBlur, PlayerPawn.trans.right);
            Vector3 blurDir = vWallTargetDir.normalized;
            Vector3 vLaserDir = blurRot * blurDir;

            Ray ray = new Ray( vRayMuzzlePosition, vLaserDir );
			RaycastHit raycastHit;
			// The ray has no length limit. A hit shortens the laser to the hit point, and a miss
			// leaves it ending at the target.
			if( Physics.Raycast( ray, out raycastHit ) )
			{
                vLaserTargetPos = raycastHit.point;
                vWallTargetDir = vLaserTargetPos - vRayMuzzlePosition;
            }
            // 直線で伸ばしているため、最終的な前方ベクトルは銃口からターゲットへの角度ではない。視覚的整合性を取るため、スケール算出に使用する前方ベクトルを補正
            float zScale = Vector3.Dot(blurDir, vWallTargetDir);


            // zScale projects the muzzle-to-end vector onto the unblurred direction. A hit 20
            // units straight ahead with no blur gives a z scale of 20 along the model's forward
            // axis.
            m_SniperLaserModel.transform.position = vRayMuzzlePosition + gun.MuzzleTransform.up * 0.02f;
            m_SniperLaserModel.transform.rotation = Quaternion.FromToRotation(Vector3.forward, vLaserDir);
            m_SniperLaserModel.transform.localScale = new Vector3( 1f, 1f, zScale );
        }
		else if(m_SniperLaserModel != null && m_SniperLaserModel.activeSelf)
		{
			m_SniperLaserModel.SetActive( false );
		}
	}

    /// <summary>
    /// Sets the local player's rocket alert flag when an enemy rocket launcher with ammo aims close
    /// enough to the local pawn. The target must also be within range and in clear line of sight.
    /// This method never clears the flag.
    /// </summary>
    private void UpdateRocketLauncherAlert()
	{
		APawnController localController = AGameInfo.Current != null ? AGameInfo.Current.LocalPlayerController : null;
		AGun gun = PlayerPawn.CurrentWeapon as AGun;
		IWeaponDef weaponDef = gun != null ? gun.WeaponDef : null;
		if (weaponDef == null || weaponDef.WeaponType != EWeaponType.RocketLauncher)
		{
			return;
		}

		if (localController == null || object.ReferenceEquals(localController, PlayerPawn.PawnController))
		{
			return;
		}

		if (localController.TeamId == PlayerPawn.TeamId)
		{
			return;
		}

		var ammoWeapon = gun as IUseAmmoWeapon;
		if (ammoWeapon == null || ammoWeapon.MagazineAmmoCount == 0)
		{
			return;
		}

		var worldDir = vTargetPos - gun.MuzzlePosition;

		//視錐の方向と射線ベクトルの角度を求める
		var rad = Vector3.Angle(worldDir, localController.Pawn.AimCenterPosition - gun.MuzzlePosition) * Mathf.Deg2Rad;
		//射線ベクトルと垂直なベクトルを作る
		var verticalVector = (localController.Pawn.AimCenterPosition - gun.MuzzlePosition) * Mathf.Sin(rad);
		//センサーの変更可能領域に入ってるかどうか
		var damageArea = verticalVector.magnitude;
		if (damageArea > gun.CurrentStrengthParams.DamageAreaMaxRange)
		{
			return;
		}

		//そもそも射程範囲外だったらそもそも表示しない
		var dist = (localController.Pawn.AimCenterPosition - gun.MuzzlePosition).magnitude;
		if (dist > gun.CurrentStrengthParams.MaxRange)
		{
			return;
		}

		//プレイヤーと照準が遮蔽物があるかどうか
		int layerMask = GameDef.LayerMask_FieldObject | GameDef.LayerMask_FieldObjectCover | GameDef.LayerMask_Default;
		// Any hit on field objects, cover or the default layer between the muzzle and the local
		// pawn's head suppresses the alert.
		if (Physics.Linecast(gun.MuzzlePosition, localController.Pawn.BaseStandHeadPosition, layerMask))
		{
			return;
		}

		var pawnController = localController as CPlayerController;
		if (pawnController != null)
		{
			pawnController.IsNeedShowRocketAlert = true;
		}
	}

	/// <summary>
	/// Draws the projectile gun's line only for the local player.
	/// </summary>
	private void UpdateRocketLauncherLaser(bool isLocalPlayer, AGun gun, bool status)
	{
		if (!isLocalPlayer) { return; }
		var prGun = gun as CProjectileGun;
		if (prGun == null) { return; }
		prGun.renderLine(status);
	}


	/// <summary>
	/// The aim must stay on the same pawn for 0.5 s before it locks on. Aim held elsewhere, or on
	/// nothing, for 0.7 s releases any lock and takes the new target (possibly null) as the
	/// candidate. Coming back within 0.7 s resets the cancel timer.
	/// </summary>
	public override void UpdateAction()
	{
		base.UpdateAction();

		if( IsNetOwner )
		{
			CPlayerPawn aimTarget = ( m_StartParamsBase.getAimTarget != null ) ? m_StartParamsBase.getAimTarget() as CPlayerPawn : null;
			if( !m_NO_CandidateForLockOn.IsNull() )
			{
				if( object.ReferenceEquals( m_NO_CandidateForLockOn, aimTarget ) )
				{
					m_NO_PlayerPawnLockOnCancelTime = 0f;

					// Once the dwell passes 0.5 s, the change is requested every frame until
					// m_LockOnPlayerPawn matches the candidate.
					if( !object.ReferenceEquals( m_NO_CandidateForLockOn, m_LockOnPlayerPawn ) )
					{
						m_NO_PlayerPawnLockOnTime += Time.deltaTime;
						if( 0.5f <= m_NO_PlayerPawnLockOnTime )
						{
							OnNetOwnerLockOnPlayerPawnChanged( m_NO_CandidateForLockOn );
						}
					}
				}
				else
				{
					m_NO_PlayerPawnLockOnCancelTime += Time.deltaTime;
					if( 0.7f <= m_NO_PlayerPawnLockOnCancelTime )
					{
						if( object.ReferenceEquals( m_NO_CandidateForLockOn, m_LockOnPlayerPawn ) )
						{
							OnNetOwnerLockOnPlayerPawnChanged( null );
						}
						m_NO_CandidateForLockOn = aimTarget;
						m_NO_PlayerPawnLockOnTime = 0f;
						m_NO_PlayerPawnLockOnCancelTime = 0f;
					}
				}
			}
			else if( !aimTarget.IsNull() )
			{
				m_NO_CandidateForLockOn = aimTarget;
				m_NO_PlayerPawnLockOnTime = 0f;
				m_NO_PlayerPawnLockOnCancelTime = 0f;
			}
		}
	}

	/// <summary>
	/// Destroys the laser instance created by UpdateSniperLaser, which is not parented to this
	/// object.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if (m_SniperLaserModel != null)
		{
			Destroy(m_SniperLaserModel);
		}
	}

	protected abstract Vector3 GetFaceToTargetVector();
	protected abstract Vector3 GetAimTargetPosition();
	/// <summary>
	/// Broadcasts the lock-on change to all peers. A null pawn clears the lock.
	/// </summary>
	protected virtual void OnNetOwnerLockOnPlayerPawnChanged( CPlayerPawn i_PlayerPawn )
	{
		CNoticeParams_LockOn noticeParams = new CNoticeParams_LockOn();
		noticeParams.lockOnTarget = i_PlayerPawn;
		PlayerPawn.NotifyAction( ENetTargets.All, ActionId, noticeParams );
	}
	
	/// <summary>
	/// Callbacks and data that the starter of the action provides; each callback is checked for
	/// null before use.
	/// </summary>
	public abstract class AStartParamsBase : IStartParams
	{
		public Vector3 vPos;
		public System.Action onAimTransitionBegin;
		public System.Action onAimTransitionEnd;
		public System.Func<Vector3> getPawnForwardVec;
		public System.Func<Vector3> getAimTargetPos;
		public System.Func<ITakeDamageObject> getAimTarget;
		public System.Action updateAim;
		public AWeapon.OnFireStartDelegate onFireStart;
		public AWeapon.OnFireEndDelegate onFireEnd;
		/// <summary>
		/// The argument is true for the first shot and false for a full-auto refire check.
		/// </summary>
		public System.Func<bool, bool> checkFire;
		public System.Func<bool> checkReload;
		/// <summary>
		/// Returns whether to change weapons and writes the slot to switch to.
		/// </summary>
		public delegate bool CheckChangeWeaponDelegate( out CPlayerPawn.EWeaponSlot o_eSlot );
		public CheckChangeWeaponDelegate checkChangeWeapon;
		public System.Action<CPlayerPawn.EWeaponSlot> onChangeWeaponStart;
		public System.Func<bool> onRequestCoverReload;
	}

	protected class CNoticeParams_LockOn : INoticeParams
	{
		public CPlayerPawn lockOnTarget;
	}
}
