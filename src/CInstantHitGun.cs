/*
 * Fires a gun whose hit lands instantly. Each Fire call takes one round, casts a ray from the
 * muzzle toward the target position, resolves the hit collider into a damage target, and builds an
 * SDamageInfo from the shared AWeapon damage helpers. It then plays muzzle, shell and
 * ballistic-line effects. Muzzle flash and ballistic line are sent to all clients at most once per
 * FireFxRepInterval and are otherwise played locally only. The ballistic line reaches other
 * clients through RPC_PlayBallisticLineEffect.
 */
using UnityEngine;

public class CInstantHitGun : AGun
{
    /// <summary>
    /// Passed as the model size when the ballistic line is drawn.
    /// </summary>
    [SerializeField]
    private Vector3 bulletSize = new Vector3(2.0f, 1.0f, 1);

    /// <summary>
    /// FireFx同期処理頻度
    /// </summary>
    protected const float FireFxRepInterval = 0.16666667f;

    /// <summary>
    /// 発射弾痕等同期処理最終時刻
    /// </summary>
    protected float m_LastFireFxRepTime;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }
	
    /// <summary>
    /// 発射関数
    /// </summary>
    /// <param name="i_GetTargetPos">標的取得デリゲート</param>
    /// <returns>成功したかどうか</returns>
    public override bool Fire(GetTargetPosDelegate i_GetTargetPos)
    {
        // Fails without consuming ammo when the weapon cannot fire or no target source is given.
        if (!(CanFire() && null != i_GetTargetPos))
        {
            return false;
        }

        // ローカルで操作中のプレイヤーかどうか
        bool bMultiLocalPlayer = false;
        if (null != OwnerPawn && null != OwnerPawn.PRI && null != OwnerPawn.PRI.PRD)
        {
            // True only for a human-controlled pawn owned on this client; bots and remote copies
            // use the model's muzzle.
            bMultiLocalPlayer = (OwnerPawn.IsNetOwner && !OwnerPawn.PRI.PRD.IsBot);
        }

        // マズルの位置を設定
        Vector3 targetPos = i_GetTargetPos();
        Vector3 muzzlePos = MuzzlePosition;

        // マズルの位置の微調整
        if (bMultiLocalPlayer)
        {
            CPlayerPawn playerPawn = OwnerPawn as CPlayerPawn;
            CPlayerController playerCon = playerPawn.PlayerPawnController as CPlayerController;
            // The casts are dereferenced directly, so a local human owner must be a CPlayerPawn
            // driven by a CPlayerController. The start point is the pawn position plus the aiming
            // offset rotated by the camera's horizontal rotation.
            muzzlePos = playerCon.GetCameraXZRotation() * playerPawn.AimingMuzzleApproxOffset + playerPawn.transform.position;
        }
        
        Vector3 vRayDir = targetPos - muzzlePos;
        vRayDir.Normalize();

        // Ammo is taken before the raycast, so a miss still consumes a round.
        PopAmmoFromMagazine(1);

        IWeaponStrengthParams StrParams = this.CurrentStrengthParams;

        // 弾道ラインのデバッグ表示
        Debug.DrawLine(muzzlePos, targetPos, Color.red, 0.2F);

        // レイ判定実行
        RaycastHit hitInfo;
        int LayerMask = GameDef.LayerMask_FieldObject | GameDef.LayerMask_Character | GameDef.LayerMask_Default;
        Vector3 vHitPos;
        // The ray stops at MaxRange, and only field objects, characters and the default layer can
        // be hit.
        if (Physics.Raycast(muzzlePos, vRayDir, out hitInfo, StrParams.MaxRange, LayerMask))
        {
            // 当たり判定を探索する
            float DamageScale = 0;
            EDamageAttr eDamageAttrs;
            ITakeDamageObject DamageObj = AWeapon.FindTakeDamageObject(hitInfo.transform, out DamageScale, out eDamageAttrs);
            if(!DamageObj.IsNull())
            {
                // Distance for range falloff is measured from the model's muzzle, not from the
                // adjusted start point.
                float targetDist = (hitInfo.point - MuzzlePosition).magnitude;

				float weaponScale = GetOwnerAttackScale();

				// 防御スケール
				APawn pawn = DamageObj as APawn;
				// Defense is a percentage. Example: a Defense of 20 gives a scale of 0.8; a target
				// that is not a pawn takes unscaled damage.
				float defPower = (pawn == null) ? 1f : (1.0f - pawn.Defense *0.01f);

                // ステルス攻撃チェック
				CPlayerPawn iam = m_OwnerPawn as CPlayerPawn;
                bool stealthAttack = (iam != null && iam.IsCloaking == true);

                // 盾が展開中であるかどうか
                Vector3 originPos = Vector3.zero;

                // Shield direction is judged from the player's current weapon muzzle; for other
                // owners it uses the owner's position, which requires m_OwnerPawn to be set.
                if(iam != null)
                {
                    // 武器のマズル位置
                    originPos = iam.GetCurrentWeaponMuzzlePosition();
                }else{
                    // 通常位置
                    originPos = m_OwnerPawn.trans.position;
                }

                bool targetShieldState = IsShielding(DamageObj, originPos);

                SDamageInfo damageInfo = new SDamageInfo();
                bool bOptionAttenuationDisable = false;
                CRadarUnit.IEffectParam playerPawnEffectParam;
                CPlayerPawn ownerPlayerPawn = OwnerPawn as CPlayerPawn;

                if (ownerPlayerPawn != null && ownerPlayerPawn.CheckRadarEffect(out playerPawnEffectParam))
                {
                    // An active radar effect on the owning player can turn off range attenuation
                    // for this shot.
                    bOptionAttenuationDisable = playerPawnEffectParam.PawnWeaponAttenuationDisable;
                }

                // A head hit replaces the receiver's scale rather than multiplying it. Example: a
                // receiver scale of 1.5 and a HeadShotDamageRate of 2 give 2.
                if (eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head))
                {
                    DamageScale = m_CurrentStrParams.HeadShotDamageRate;
                }

                damageInfo.instigator = m_OwnerGameObject;
                damageInfo.instigatorPawn = m_OwnerPawn;
                damageInfo.damageCauser = gameObject;
                damageInfo.weaponId = m_WeaponDef.Id;
                // The hit collider's attributes are kept, the Bullet attribute is always added,
                // and Stealth is added while the shooter is cloaked.
                damageInfo.eDamageAttrs = eDamageAttrs | EDamageAttr.Bullet | ((!stealthAttack) ? EDamageAttr.None : EDamageAttr.Stealth);
                damageInfo.damage = AWeapon.CalcDamage(CurrentStrengthParams, DamageObj, targetDist, weaponScale, defPower, DamageScale, bOptionAttenuationDisable, targetShieldState, AWeapon.IsFriendBot(m_OwnerPawn));
                damageInfo.duration = 0.0f;
                damageInfo.vPosition = hitInfo.point;
                damageInfo.vNormal = -vRayDir;
                // The push along the ray grows with the damage dealt.
                damageInfo.vMomentum = vRayDir * damageInfo.damage;
                damageInfo.hitShieldEffect = (targetShieldState) ? HitShieldEffectType.HitBullet : HitShieldEffectType.None;
                
                DamageObj.TakeDamage(ref damageInfo);
                // ダメージを与えた場合
                if (OwnerPawn != null && OwnerPawn.PawnController is CPlayerController)
                {
                    // ヒットSEはプレイヤーが使うインスタンスのみ再生
                    CFieldObject MachineGunner = DamageObj as CFieldObject;
                    // The hit sound is limited to field-object targets of player-controlled
                    // shooters.
                    if (MachineGunner != null)
                    {
                        PlayHitSe(MachineGunner);
                    }
                }
            }
            else
            {
                // ダメージ対象でない場合は着弾エフェクト
                if (EffectController != null)
                {
                    // Non-damageable surfaces get an impact effect for all clients, oriented to
                    // the surface normal.
                    EffectController.PlayAtPoint(ENetTargets.All, hitInfo.point, Quaternion.LookRotation(hitInfo.normal), FxHash_HitGnd);
                }
            }
            vHitPos = hitInfo.point;
        }
        else
        {
            // On a miss, the ballistic line ends at full range along the ray, measured from the
            // model's muzzle.
            vHitPos = MuzzlePosition + vRayDir * StrParams.MaxRange;
        }


        // 射撃エフェクト
        if (EffectController != null)
        {
            int FireCueId = m_WeaponDef.FireCueId;

            float CurTime = Time.time;
            // Example with the interval at about 0.167 seconds: shots at 0.0, 0.1 and 0.2 seconds
            // after a replicated one send the second local-only and the third to all. The time of
            // the last replicated shot is updated only on that branch.
            if (FireFxRepInterval <= (CurTime - m_LastFireFxRepTime))
            {
                EffectController.Play(ENetTargets.All, FxHash_MuzzleFlash, 0.3f, FireCueId);
                PlayBallisticLineEffect(ENetTargets.All, vHitPos);
                m_LastFireFxRepTime = CurTime;
            }
            else
            {
                EffectController.Play(ENetTargets.Local, FxHash_MuzzleFlash, 0.3f, FireCueId);
            }

            // Shell ejection is always local only and is never replicated.
            EffectController.Play(ENetTargets.Local, FxHash_Shell, 1.0f, 0);
            
        }

        if (OwnerPawn != null)
        {
            // The owner is notified after every successful shot, hit or miss.
            OwnerPawn.OnWeaponFired(this);
        }

        return true;

    }

    /// <summary>
    /// 弾道ライン再生処理
    /// </summary>
    /// <param name="i_vTargetPos">目標位置</param>
    private void PlayBallisticLineEffect(Vector3 i_vTargetPos)
    {
        // Nothing is drawn when no in-game info or ballistic line controller exists.
        if (null == AGameInfoInGame.Current || null == AGameInfoInGame.Current.BallisticLineModelsController)
        {
            return;
        }

        IWeaponStrengthParams StrParams = this.CurrentStrengthParams;
        AGameInfoInGame.Current.BallisticLineModelsController.Fire(MuzzlePosition, i_vTargetPos, StrParams.MaxRange, bulletSize);
    }

    /// <summary>
    /// 弾道ライン再生処理
    /// </summary>
    /// <param name="i_eNetTargets">送信対象者</param>
    /// <param name="i_vTargetPos">目標位置</param>
    protected void PlayBallisticLineEffect(ENetTargets i_eNetTargets, Vector3 i_vTargetPos)
    {
        // Plays here when the target set includes this client, then sends the RPC to the others
        // unless the target is Local only.
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
        {
            PlayBallisticLineEffect(i_vTargetPos);
        }

        if (null != NetworkView && ENetTargets.Local != i_eNetTargets)
        {
            NetworkView.RPC("RPC_PlayBallisticLineEffect", i_eNetTargets, true, new object[] { i_vTargetPos });
        }
    }

    /// <summary>
    /// 弾道ライン再生処理（RPC）
    /// </summary>
    /// <param name="i_vTargetPos">目標位置</param>
    [PunRPC]
    [RPC]
    protected void RPC_PlayBallisticLineEffect(Vector3 i_vTargetPos)
    {
        // The RPC entry only plays locally and never rebroadcasts, which prevents echo loops.
        PlayBallisticLineEffect(i_vTargetPos);
    }

    /// デバッグ用
    private void OnDrawGizmos()
    {
            Gizmos.color = Color.yellow;
            // Draws a 100-unit line from the muzzle along the object's negative up axis.
            Gizmos.DrawLine(m_MuzzleTransform.position, -transform.up*100 + transform.position);
    }
}
