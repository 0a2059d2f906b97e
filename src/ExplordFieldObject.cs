// System
using System;
using System.Collections.Generic;

// Unity
using UnityEngine;
    /// <summary>
    /// Field object that ignores damage from bots and field objects. When it dies, it deals
    /// explosion damage, using its configured weapon's strength params, to every unobstructed
    /// damageable object in range.
    /// </summary>
    public class ExplordFieldObject : CFieldObject
    {
        int weaponID;
        /// <summary>
        /// Filled by readWeaponData in Start. It stays null if any lookup there fails.
        /// </summary>
        CWeaponStrengthParams strengthParam;
        protected override void TakeDamage_Impl(ref SDamageInfo i_Info)
        {
            APawn pawn = i_Info.instigatorPawn;

            CPlayerPawn playerPawn = pawn as CPlayerPawn;
            if (playerPawn != null)
            {
                // Damage instigated by bot players is ignored.
                bool bisBot = playerPawn.PRI != null && playerPawn.PRI.PRD != null && playerPawn.PRI.PRD.IsBot;
                if (bisBot == true)
                    return;
            }
            // Damage from other field objects is ignored. Damage with no instigator pawn still
            // passes through to the base.
            CFieldObject fieldObject = pawn as CFieldObject;
            if (fieldObject != null)
            {
                return;
            }
            base.TakeDamage_Impl(ref i_Info);
        }
        protected override void Die_Impl(ref SDamageInfo i_Info)
        {
            base.Die_Impl(ref i_Info);
            // Relies on readWeaponData having set strengthParam.
            IWeaponStrengthParams weaponParam = strengthParam;
            int LayerMask = GameDef.LayerMask_FieldObject | GameDef.LayerMask_Character | GameDef.LayerMask_Default;
            Collider[] areatargetArray = Physics.OverlapSphere(CenterPosition, weaponParam.DamageAreaMaxRange, LayerMask);
            //ITakeDamageObject를 확인하고 처리 하여 중복 처리 문제 방지
            List<ITakeDamageObject> damageObject = null;
            foreach (Collider col in areatargetArray)
            {
                ITakeDamageObject iTakeDamageObject = null;
                // A damage receiver maps the collider to its owning object. Otherwise the
                // interface is looked up on the collider itself.
                CDamageReceiver receiver = col.GetComponent<CDamageReceiver>();
                if (receiver != null)
                {
                    iTakeDamageObject = receiver.DamagedObject;
                }

                if (iTakeDamageObject.IsNull())
                {
                    iTakeDamageObject = col.GetInterfaceComponent<ITakeDamageObject>();
                }

                if (iTakeDamageObject.IsNull())
                {
                    continue;
                }
                // One object can own several colliders, so each object is damaged only once.
                if (damageObject != null && damageObject.Contains(iTakeDamageObject))
                {
                    continue;
                }
                int NoAreaLayer = GameDef.LayerMask_FieldObject | GameDef.LayerMask_FieldObjectCover | GameDef.LayerMask_Default;

                RaycastHit hit;
                // Only field objects, cover and default geometry can block. If the first hit is a
                // different object, this collider is skipped. A clear line also counts as a hit.
                if (Physics.Linecast(CenterPosition, col.bounds.center, out hit, NoAreaLayer, QueryTriggerInteraction.Ignore))
                {
                    if (!ReferenceEquals(hit.collider.gameObject, col.gameObject))
                        continue;
                }

                if (damageObject == null)
                {
                    damageObject = new List<ITakeDamageObject>();
                }
                damageObject.Add(iTakeDamageObject);
            }
            if (damageObject != null)
            {
                foreach (ITakeDamageObject iDamageObject in damageObject)
                {
                    Vector3 targetCenter;

                    CFieldObject attackField = iDamageObject as CFieldObject;
                    CPlayerPawn attackPlayer = iDamageObject as CPlayerPawn;
                   
                    if (attackField != null)
                        targetCenter = attackField.AimCenterPosition;
                    else if (attackPlayer != null)
                        targetCenter = attackPlayer.AimCenterPosition;
                    else
                    {
                        MonoBehaviour behaviour = iDamageObject as MonoBehaviour;
                        if (behaviour != null)
                        {
                            targetCenter = behaviour.transform.position;
                        }
                        else
                        {
                            targetCenter = transform.position;
                        }
                    }

                    Vector3 targetDir = targetCenter - CenterPosition;
                    float targetDist = targetDir.magnitude;
                    // Distance is clamped to the blast radius before the damage calculation.
                    if (weaponParam.DamageAreaMaxRange < targetDist)
                        targetDist = weaponParam.DamageAreaMaxRange;
                    float PenetrationRatio;
                    APawn hitPawn = iDamageObject as APawn;
                    // Defense is treated as a percentage. For example, Defense 30 gives a ratio of
                    // 0.7, while non-pawns take the full 1.0.
                    PenetrationRatio = hitPawn == null ? 1.0f : 1.0f - (hitPawn.Defense * 0.01f);
                    bool bIsShielding = AWeapon.IsShielding(iDamageObject, CenterPosition);
                    SDamageInfo Info = new SDamageInfo();
                    Info.instigator = i_Info.instigator;
                    Info.instigatorPawn = i_Info.instigatorPawn;
                    Info.damageCauser = i_Info.damageCauser;
                    Info.weaponId = weaponID;
                    Info.eDamageAttrs = EDamageAttr.Type_Explosion;
                    Info.damage = AWeapon.CalcDamage(strengthParam, iDamageObject, targetDist, 1.0f, PenetrationRatio, 1.0f, false, bIsShielding, false);
                    Info.duration = 0.0f;					
                    Info.vPosition = targetCenter;
                    Info.vNormal = targetDir.normalized;
                    // The push scales with the damage dealt.
                    Info.vMomentum = targetDir.normalized * Info.damage;
                    Info.hitShieldEffect = bIsShielding ? HitShieldEffectType.HitExplosion : HitShieldEffectType.None;
                    iDamageObject.TakeDamage(ref Info);
                }
            }
        }
        private void Explord()
        {
        }
        protected override void Start()
        {
            base.Start();
            readWeaponData();
            // The object starts out discovered for everyone.
            SetDiscoveryState(ENetTargets.All, true);
        }
        protected void readWeaponData()
        {
            if (AGameInfo.Current == null)
                return;
            // 시뮬레이션 씬 오브젝트인지 확인.
            bool bSimulationSceneObject = NetworkView != null && NetworkView.isSceneView;
            IFieldObjectPerfParams perfParams = CurrentPerfParams;
            int iWeaponId = perfParams == null ? 0 : perfParams.SubObjectId;
            // The weapon comes from SubObjectId, or id 0 without perf params, and its level-0 perf
            // params are used.
            IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(iWeaponId);
            if (weaponDef == null)
                return;
            weaponID = weaponDef.Id;
            IWeaponPerfParams weaponPefParam = weaponDef.GetPerfParams(0);
            if (weaponPefParam == null)
                return;
            IWeaponStrengthParams weaponParam = weaponPefParam.StrengthParams;
            if (weaponParam == null)
                return;
            // Stored as the concrete type that the damage calculation in Die_Impl receives.
            strengthParam = (CWeaponStrengthParams)weaponParam;
        }
    }
