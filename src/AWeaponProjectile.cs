/*
 * Weapon-fired projectile that starts attached to a gun muzzle, carries the firing weapon's level,
 * deterioration and reinforcement values in its instantiation data, and deals area damage on
 * impact. InstantiateWeaponProjectile serializes that data as the single instantiation element.
 * The base Awake reads it back through SetupByInstantiationData, which resolves the weapon
 * definition, strength parameters, owner and muzzle. Fire later detaches the projectile, turns on
 * its collider and firing effect, and records the launch vectors for subclasses. SphereHitDamage
 * collects damageable objects in a sphere, skips those blocked from the hit point, and deals
 * explosion damage scaled by distance, owner skills and target defense.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AWeaponProjectile : AProjectile, ICategorizedObject
{
    [SerializeField]
    private Transform   m_FiringEffectNode = null;

    protected IWeaponDef            m_WeaponDef = null;
    protected int                   m_Level = 0;
    protected float                 m_Deterioration = 0f;
    protected EWeaponState          m_eState = EWeaponState.Normal;
    protected CWeaponReinforceValues m_ReinforceValues = null;
    /// <summary>
    /// A per-instance copy of the level's strength parameters with reinforcement and deterioration
    /// applied; it stays null when no weapon definition is found.
    /// </summary>
    protected CWeaponStrengthParams m_CurrentStrParams = null;

    /// <summary>
    /// The launch vectors are filled only by Fire_Impl for subclasses to use; m_bFired then stays
    /// true.
    /// </summary>
    protected Vector3               m_vFirePos = Vector3.zero;
    protected Vector3               m_vTargetPos = Vector3.zero;
    protected Vector3               m_vAccVec = Vector3.zero;
    protected bool                  m_bFired = false;

    //----------------------------------------------------------------
    public override string DisplayName { get { return (this.WeaponDef == null) ? string.Empty : this.WeaponDef.Name; } }

    public IWeaponDef WeaponDef
    {
        get { return m_WeaponDef; }
        set { m_WeaponDef = value; }
    }

    public int Level { get { return m_Level; } }
    public float Deterioration { get { return m_Deterioration; } }

    public EWeaponState State { get { return m_eState; } }

    public IWeaponStrengthParams CurrentStrengthParams { get { return m_CurrentStrParams; } }
    public bool IsFired { get { return m_bFired; } }

    //----------------------------------------------------------------
    public virtual EObjectAttr      ObjectAttr          { get { return (this.WeaponDef == null) ? EObjectAttr.None : this.WeaponDef.ObjAttr; } }
    public virtual EObjectCategory  ObjectCategory      { get { return EObjectCategory.None; } }

    //----------------------------------------------------------------
    public static AWeaponProjectile InstantiateWeaponProjectile(bool i_bSceneObject, string i_ResourcePath, Pb.CPBWeaponProjectileInstData i_InstData, Vector3 i_vPos, Quaternion i_qRot)
    {
        // The serialized instance data is the only element, which is the shape
        // SetupByInstantiationData requires.
        AProjectile projectile = AProjectile.InstantiateProjectile(i_bSceneObject, i_ResourcePath, i_vPos, i_qRot, new object[] { i_InstData.Serializer() });
        AWeaponProjectile weaponProjectile = projectile as AWeaponProjectile;
        // An object that is a projectile but not a weapon projectile is destroyed, so callers get
        // either a weapon projectile or null.
        if (weaponProjectile == null)
        {
            if (projectile != null)
                AProjectile.DestroyResource(projectile.gameObject);
            return null;
        }
        return weaponProjectile;
    }

    protected override void SetupByInstantiationData(object[] i_aData)
    {
        // Anything other than exactly one element skips setup, leaving the defaults from Awake,
        // and Awake then logs a missing WeaponDef.
        if (i_aData == null || i_aData.Length != 1)
            return;

        Pb.CPBWeaponProjectileInstData InstData = new Pb.CPBWeaponProjectileInstData().Deserializer((byte[])i_aData[0]) as Pb.CPBWeaponProjectileInstData;
        if (InstData == null)
            return;

        m_Level = InstData.weaponLevel;
        m_Deterioration = InstData.deterioration;
        m_eState = EWeaponState.Normal;

        m_ReinforceValues = new CWeaponReinforceValues();
        m_ReinforceValues.reinforceFireInterval = InstData.reinforceFireInterval;
        m_ReinforceValues.reinforceMuzzleBlur = InstData.reinforceMuzzleBlur;
        m_ReinforceValues.reinforceDamageToHuman = InstData.reinforceDamageToHuman;
        m_ReinforceValues.reinforceDamageToMaterial = InstData.reinforceDamageToMaterial;
        m_ReinforceValues.reinforceDamageAreaMaxRange = InstData.reinforceDamageAreaMaxRange;
        m_ReinforceValues.reinforceMaxMagazineAmmoCount = InstData.reinforceMaxMagazineAmmoCount;
        m_ReinforceValues.reinforceMaxSpareAmmoCount = InstData.reinforceMaxSpareAmmoCount;
        m_ReinforceValues.reinforceMaxBalisticAngle = InstData.reinforceMaxBalisticAngle;

        // The definition is looked up by weapon id; strength parameters are built only if it
        // exists.
        m_WeaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(InstData.weaponId);
        if (m_WeaponDef != null)
        {
            // The level's strength parameters are cloned and then adjusted by the reinforcement
            // values and deterioration.
            m_CurrentStrParams = m_WeaponDef.GetPerfParams(m_Level).StrengthParams.Clone();
            m_CurrentStrParams.ApplyParams(m_ReinforceValues, m_Deterioration);
        }

        // The owner is applied on this peer only, straight through the RPC handler, from the
        // network id carried in the data.
        RPC_SetOwnerGameObject(InstData.ownerNetworkId);

        GameObject kWeaponObj = CNetworkManager.FindGameObject(InstData.weaponNetworkId);
        AGun kWeapon = (kWeaponObj == null) ? null : kWeaponObj.GetComponent<AGun>();
        if (kWeapon != null)
        {
            // The projectile is parented to the muzzle and snapped to its pose, and it stays
            // attached until Fire_Impl detaches it.
            this.transform.parent = kWeapon.MuzzleTransform;
            if(this.transform.parent != null)
            {
                this.transform.position = this.transform.parent.position;
                this.transform.rotation = this.transform.parent.rotation;
            }
        }
    }

    protected override void Awake()
    {
        // These are reset before base.Awake because base.Awake calls SetupByInstantiationData,
        // which fills them; resetting afterwards would erase the setup.
        m_WeaponDef = null;
        m_Level = 0;
        m_Deterioration = 0f;
        m_eState = EWeaponState.Normal;
        m_ReinforceValues = null;
        m_CurrentStrParams = null;

        base.Awake();

        // A null definition at this point means the instantiation data did not resolve to a
        // weapon.
        if (m_WeaponDef == null)
        {
            Debug.LogError("WeaponDef is null. :" + this.name);
        }

        if (this.ColliderRef != null)
        {
            // The collider stays off while the projectile sits on the muzzle; Fire_Impl turns it
            // on.
            this.ColliderRef.enabled = false;
        }
    }

    protected override void Start()
    {
        base.Start();

        SetFiringEffectEnable(false);
    }

    protected virtual void SetFiringEffectEnable(bool i_bEnable)
    {
        if (m_FiringEffectNode == null)
            return;
        m_FiringEffectNode.gameObject.SetActive(i_bEnable);
    }

    public void Fire(ENetTargets i_eNetTargets, Vector3 i_vFirePos, Vector3 i_vTargetPos, Vector3 i_vAccVec, Vector3 i_vSubTarget)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            Fire_Impl(i_vFirePos, i_vTargetPos, i_vAccVec, i_vSubTarget);

        if (this.NetworkID != -1)
        {
            if (i_eNetTargets != ENetTargets.Local)
                this.NetworkView.RPC("RPC_Fire", i_eNetTargets, true, i_vFirePos, i_vTargetPos, i_vAccVec, i_vSubTarget);
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_Fire(Vector3 i_vFirePos, Vector3 i_vTargetPos, Vector3 i_vAccVec, Vector3 i_vSubTarget)
    {
        this.Fire_Impl(i_vFirePos, i_vTargetPos, i_vAccVec, i_vSubTarget);
    }

    protected virtual void Fire_Impl(Vector3 i_vFirePos, Vector3 i_vTargetPos, Vector3 i_vAccVec, Vector3 i_vSubTarget)
    {
        m_vFirePos = i_vFirePos;
        m_vTargetPos = i_vTargetPos;
        m_vAccVec = i_vAccVec;
        m_bFired = true;

        // Setting the parent to null keeps the current world pose, so the projectile leaves from
        // where the muzzle was.
        this.transform.parent = null;

        if (this.ColliderRef != null)
        {
            this.ColliderRef.enabled = true;
        }

        this.SetFiringEffectEnable(true);
    }

    protected void SphereHitDamage(Vector3 hitPoint)
    {
        IWeaponStrengthParams iParam = this.CurrentStrengthParams;

        int layerMask = GameDef.LayerMask_FieldObject | GameDef.LayerMask_Character | GameDef.LayerMask_Default;
        // Every collider within the strength parameters' damage range on these layers is a
        // candidate.
        Collider[] cols = Physics.OverlapSphere(hitPoint, iParam.DamageAreaMaxRange, layerMask);
        List<ITakeDamageObject> listDamaged = null;
        for (int ii = 0; ii < cols.Length; ++ii)
        {
            Collider col = cols[ii];

            ITakeDamageObject damagedObject = null;
            // A CDamageReceiver passes the hit on to its DamagedObject; otherwise the collider's
            // own ITakeDamageObject component is used.
            CDamageReceiver damageReceiver = col.GetComponent<CDamageReceiver>();
            if (damageReceiver != null)
                damagedObject = damageReceiver.DamagedObject;

            if (damagedObject.IsNull())
                damagedObject = col.GetInterfaceComponent<ITakeDamageObject>();

            if (damagedObject.IsNull())
                continue;

            // An object with several colliders in the sphere is damaged only once.
            if (listDamaged != null && listDamaged.Contains(damagedObject))
                continue;

            int layerMask2 = GameDef.LayerMask_FieldObject | GameDef.LayerMask_FieldObjectCover | GameDef.LayerMask_Default;
            RaycastHit hitInfo;
            // Line of sight: if the line from the hit point to the collider's bounds centre first
            // meets a different object on these layers, the target is shielded and skipped; if it
            // meets nothing, the target counts.
            if (Physics.Linecast(hitPoint, col.bounds.center, out hitInfo, layerMask2, QueryTriggerInteraction.Ignore))
            {
                if (!object.ReferenceEquals(hitInfo.collider.gameObject, col.gameObject))
                    continue;
            }

            if (listDamaged == null)
                listDamaged = new List<ITakeDamageObject>();

            listDamaged.Add(damagedObject);
        }

        if (listDamaged != null)
        {
            // The owner's attack scale is computed once and used for every target.
            float fOwnerAttackScale = this.GetOwnerAttackScale();

            foreach (ITakeDamageObject damagedObject in listDamaged)
            {
                // 대상 좌표
                Vector3 vTargetPos;
                CFieldObject fieldObject = damagedObject as CFieldObject;
                CPlayerPawn player = damagedObject as CPlayerPawn;
                MonoBehaviour monoBehaviour = damagedObject as MonoBehaviour;
                // Field objects and players are measured at their aim centre, other behaviours at
                // their transform, and anything else at the projectile itself.
                if (fieldObject != null)
                    vTargetPos = fieldObject.AimCenterPosition;
                else if (player != null)
                    vTargetPos = player.AimCenterPosition;
                else if (monoBehaviour != null)
                    vTargetPos = monoBehaviour.transform.position;
                else
                    vTargetPos = this.transform.position;

                Vector3 vDist = (vTargetPos - hitPoint);
                float fDist = vDist.magnitude;
                // Distance is capped at the damage range. Example: with a range of 5, a target 7
                // away is treated as 5 away.
                if (iParam.DamageAreaMaxRange < fDist)
                    fDist = iParam.DamageAreaMaxRange;

                APawn kPawn = damagedObject as APawn;
                // Pawn defense is a percentage. Example: Defense 25 gives a scale of 1 - 0.25 =
                // 0.75, while non-pawns use 1.
                float fOwnerDefenseScale = (kPawn == null) ? 1f : (1f - kPawn.Defense * 0.01f);

                bool bShielding = AWeapon.IsShielding(damagedObject, hitPoint);

                SDamageInfo DamageInfo = new SDamageInfo();
                DamageInfo.instigator = this.OwnerGameObject;
                DamageInfo.instigatorPawn = this.OwnerPawn;
                DamageInfo.damageCauser = this.gameObject;
                DamageInfo.weaponId = m_WeaponDef.Id;
                DamageInfo.eDamageAttrs = EDamageAttr.Type_Explosion;
                DamageInfo.damage = AWeapon.CalcDamage(this.CurrentStrengthParams, damagedObject, fDist, fOwnerAttackScale, fOwnerDefenseScale, 1f, false, bShielding, AWeapon.IsFriendBot(this.OwnerPawn));
                DamageInfo.duration = 0f;
                DamageInfo.vPosition = vTargetPos;
                DamageInfo.vNormal = vDist.normalized;
                // The momentum points from the hit point toward the target, and its length equals
                // the damage dealt.
                DamageInfo.vMomentum = vDist.normalized * DamageInfo.damage;
                DamageInfo.hitShieldEffect = bShielding ? HitShieldEffectType.HitExplosion : HitShieldEffectType.None;

                // Each target runs its own TakeDamage, so its alive state, CanTakeDamage and the
                // game rules still decide the result.
                damagedObject.TakeDamage(ref DamageInfo);
            }
        }
    }

    protected float GetOwnerAttackScale()
    {
        // Only player owners get a bonus: the skill factor matching the weapon type, minus 1.
        // Example: a factor of 1.2 gives 1 + 0.2 = 1.2, and weapon types not listed give 1.
        if (this.OwnerPawn is CPlayerPawn)
        {
            CPlayerPawn kPlayer = this.OwnerPawn as CPlayerPawn;

            float fRate = 0f;
            switch (this.WeaponDef.WeaponType)
            {
                case EWeaponType.Handgun: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.HandgunAttackUp) - 1f; break;
                case EWeaponType.AssaultRifle: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.AssaultRifleAttackUp) - 1f; break;
                case EWeaponType.SubmachineGun: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.SubmachineGunAttackUp) - 1f; break;
                case EWeaponType.Shotgun: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.ShotgunAttackUp) - 1f; break;
                case EWeaponType.SniperRifle: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.SniperRifleAttackUp) - 1f; break;
                case EWeaponType.RocketLauncher: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.RocketLauncherAttackUp) - 1f; break;
                case EWeaponType.GrenadeLauncher: fRate += kPlayer.GetCharacterSkillEffectFactor(ECharacterSkillEffect.GrenadeLauncherAttackUp) - 1f; break;
            }

            return 1f + fRate;
        }

        // Field-object owners, other owners and a null owner all get a scale of 1.
        if (this.OwnerPawn is CFieldObject)
        {
            return 1f;
        }

        return 1f;
    }
}
