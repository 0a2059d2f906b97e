/*
 * Fires several instant-hit rays per shot, one per pellet, and applies damage only after every ray
 * has been cast. Fire consumes one round and casts PelletCount rays from the muzzle toward points
 * returned by the target delegate. Each damageable hit is recorded with its computed damage in a
 * dictionary, and impact and tracer effects play along the way. After the loop it plays muzzle and
 * shell effects. It then fills one shared damage record, calls TakeDamage once per recorded hit,
 * and finally notifies the owner pawn.
 */
using UnityEngine;
using System.Collections.Generic;



// 例：ミニガンなど
public class CMultiRaycastInstantHitGun : CInstantHitGun
{
	#region CHitInfo
	/// <summary>
	/// Per-pellet hit record. Instances are dictionary keys compared by reference, so two pellets
	/// striking the same object give two entries and two TakeDamage calls.
	/// </summary>
	class CHitInfo
	{
		public Vector3 vHitPos;
		public Vector3 vHitDir;

		public float damage;
		public EDamageAttr eDamageAttrs;
		public HitShieldEffectType hitShieldEffect;
	}
	#endregion
    [SerializeField]
    private Animator animator;
    #region Fire
    /// <summary>
    /// Returns false without using any ammo when the weapon cannot fire or no target delegate is
    /// given.
    /// </summary>
    public override bool Fire( GetTargetPosDelegate i_GetTargetPos )
	{
		if( !CanFire() || i_GetTargetPos == null )
		{
			return false;
		}

        playReloadAnimation();
		// One round is removed per shot, however many pellets the loop casts.
		PopAmmoFromMagazine( 1 );

		int nRayMask = GameDef.LayerMask_FieldObject | GameDef.LayerMask_Character | GameDef.LayerMask_Default;

		RaycastHit tRaycastHit;
		Vector3 vHitPos;
		bool bWeaponAttenuationDisable = false;

		CRadarUnit.IEffectParam tEffectParam;
		CPlayerPawn tPlayerPawn = OwnerPawn as CPlayerPawn;
		// A player owner with an active radar effect can turn off range attenuation for every
		// pellet of this shot.
		if( tPlayerPawn != null && tPlayerPawn.CheckRadarEffect( out tEffectParam ) )
		{
			bWeaponAttenuationDisable = tEffectParam.PawnWeaponAttenuationDisable;
		}

		// NOTE: 
		// ダメージ適用は 投射後に各オブジェクトに対して行うかんじです。
		Dictionary<CHitInfo, ITakeDamageObject> dicHits = new Dictionary<CHitInfo, ITakeDamageObject>();
		IWeaponStrengthParams tStrParams = CurrentStrengthParams;
		for( int nPeletIndex = 0; nPeletIndex < tStrParams.PelletCount; ++nPeletIndex)
		{
			// The delegate is called once per pellet, so each pellet can aim at a different point.
			Vector3 vShotTarget = i_GetTargetPos();
			Vector3 vRayCastDir = vShotTarget - MuzzlePosition;
			vRayCastDir.Normalize();
			Debug.DrawLine(MuzzlePosition, MuzzlePosition + vRayCastDir * tStrParams.MaxRange, Color.red, 0.2f);
			if( Physics.Raycast( MuzzlePosition, vRayCastDir, out tRaycastHit, tStrParams.MaxRange, nRayMask ) )
			{
				float fDmgRate;
				EDamageAttr eDamageAttrs;
				ITakeDamageObject tDamagedObj = FindTakeDamageObject( tRaycastHit.transform, out fDmgRate, out eDamageAttrs );
				if( !tDamagedObj.IsNull() )
				{
					CHitInfo tHitInfo = new CHitInfo();
					float fDmgRange = ( tRaycastHit.point - MuzzlePosition ).magnitude;
					if( eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head) )
					{
						// A head hit replaces the rate returned by FindTakeDamageObject with the
						// headshot rate rather than multiplying it.
						fDmgRate = m_CurrentStrParams.HeadShotDamageRate;
					}

					Vector3 vWeaponMuzzlePosition = Vector3.zero;
					// The shield check measures from the player's current weapon muzzle when the
					// owner is a player, otherwise from the owner's transform position.
					if( tPlayerPawn != null )
					{
						vWeaponMuzzlePosition = tPlayerPawn.GetCurrentWeaponMuzzlePosition();
					}
					else
					{
						vWeaponMuzzlePosition = m_OwnerPawn.trans.position;
					}

					bool bHitOnShield = AWeapon.IsShielding(tDamagedObj, vWeaponMuzzlePosition);
					tHitInfo.hitShieldEffect = bHitOnShield ? HitShieldEffectType.HitBullet : HitShieldEffectType.None;
					float fOwnerAttackScale = GetOwnerAttackScale();
					APawn tPawn = tDamagedObj as APawn;
					// Defense is read as a percentage: Defense 20 gives a scale of 1 - 0.2 = 0.8.
					// Targets that are not pawns use a scale of 1.
					float fOwnerDefenceScale = (tPawn != null ) ? 1.0f - tPawn.Defense * 0.01f : 1.0f;
					
					tHitInfo.vHitPos = tRaycastHit.point;
					// Stored pointing back toward the muzzle; it later becomes the damage normal
					// and the momentum direction.
					tHitInfo.vHitDir = -vRayCastDir;
					tHitInfo.damage += AWeapon.CalcDamage(CurrentStrengthParams, tDamagedObj, fDmgRange, fOwnerAttackScale, fOwnerDefenceScale, fDmgRate, bWeaponAttenuationDisable, bHitOnShield, AWeapon.IsFriendBot(m_OwnerPawn));
					tHitInfo.eDamageAttrs |= eDamageAttrs;

					dicHits.Add(tHitInfo, tDamagedObj);
				}
				else
				{
					// ヒットしたところにエフェクトだけ適用
					if( EffectController != null ){
						// Objects without a damage receiver only get the ground-hit effect, turned
						// to face along the surface normal.
						EffectController.PlayAtPoint( ENetTargets.All, tRaycastHit.point, Quaternion.LookRotation( tRaycastHit.normal ), FxHash_HitGnd );
					}
				}

                if (OwnerPawn != null && OwnerPawn.PawnController is CPlayerController)
                {
                    CFieldObject tFieldObj = tDamagedObj as CFieldObject;
                    if (tFieldObj)
                    {
                        PlayHitSe(tFieldObj);
                    }
                }

				vHitPos = tRaycastHit.point;
			}
			else
			{
				// On a miss the tracer ends at full range along the ray.
				vHitPos = MuzzlePosition + vRayCastDir * tStrParams.MaxRange;
			}

			// 弾道エフェクト
			if( EffectController != null ){
				PlayBallisticLineEffect( ENetTargets.All, vHitPos );
			}
		}

		// エフェクト
		if( EffectController != null )
		{
			float fCurrentTime = Time.time;

			// The muzzle flash is sent to all clients at most once per FireFxRepInterval, and
			// shots in between play it locally only. With an interval of 0.1 and shots at 0.00,
			// 0.05 and 0.12 seconds, the first and third go to all clients and the second stays
			// local.
			if (FireFxRepInterval <= (fCurrentTime - m_LastFireFxRepTime))
			{
				EffectController.Play( ENetTargets.All, FxHash_MuzzleFlash, 1.0f );
				m_LastFireFxRepTime = fCurrentTime;
			}
			else
			{
				EffectController.Play( ENetTargets.Local, FxHash_MuzzleFlash, 1.0f );
			}
			EffectController.Play( ENetTargets.Local, FxHash_Shell, 1.0f );
		}

		if( dicHits != null )
		{
			CPlayerPawn tOwnerPlayerPawn = m_OwnerPawn as CPlayerPawn;
			// If the owner is cloaking at fire time, a cloaking attribute is added to the damage
			// from this shot.
			bool bCloaking = ( !tOwnerPlayerPawn.IsNull() ) ? tOwnerPlayerPawn.IsCloaking : false ;

			SDamageInfo tDamageInfo = new SDamageInfo();
			tDamageInfo.instigator = m_OwnerGameObject;
			tDamageInfo.instigatorPawn = m_OwnerPawn;
			tDamageInfo.damageCauser = gameObject;
			tDamageInfo.weaponId = m_WeaponDef.Id;
			tDamageInfo.eDamageAttrs = EDamageAttr.Weapon_Bullet | (bCloaking ? EDamageAttr.Skill_Cloaking : 0);
			tDamageInfo.duration = 0.0f;

			foreach( KeyValuePair<CHitInfo, ITakeDamageObject> kvp in dicHits )
			{
				CHitInfo aHit = kvp.Key;
				// dicHits.ValueにはPawn以外の物体も混じっている可能性あり
				ITakeDamageObject tTgtPawnObj = kvp.Value;

				// The same struct is overwritten for each hit before it is passed by reference.
				tDamageInfo.damage = aHit.damage;
				tDamageInfo.eDamageAttrs |= aHit.eDamageAttrs;
				tDamageInfo.vPosition = aHit.vHitPos;
				tDamageInfo.vNormal = aHit.vHitDir;
				// Momentum scales with damage: 40 damage along a unit direction gives a momentum
				// of length 40.
				tDamageInfo.vMomentum = aHit.vHitDir * aHit.damage;
				tDamageInfo.hitShieldEffect = aHit.hitShieldEffect;

				tTgtPawnObj.TakeDamage(ref tDamageInfo);
			}
		}

		if( OwnerPawn != null ){
			OwnerPawn.OnWeaponFired( this );
		}
		
		return true;
	}

    /// <summary>
    /// Restarts the animator's reload state on layer 0 from its beginning on every shot, and does
    /// nothing when no animator is set.
    /// </summary>
    void playReloadAnimation()
    {
        if (animator == null)
        {
            return;
        }

        animator.Play(GameDef.reloadAnimationName, 0, 0.0f);
    }

    public override EWeaponType GetGripWeaponType()
    {
        return weaponGripType;
    }
    #endregion
}
