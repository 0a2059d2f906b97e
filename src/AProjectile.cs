/*
 * Networked projectile base that is a scene object with a team, health and a damage and death
 * flow. Most state changes share one pattern: a public method taking ENetTargets applies the
 * change through an _Impl method when the local peer is among the targets, then sends a same-named
 * RPC whose handler runs that _Impl on the other peers. Damage enters through TakeDamage and is
 * filtered by the current AGameInfo. On the server it becomes a negative AddHealth, and reaching
 * zero health leads to Down or Die, which change the alive state and notify the game. Start
 * registers the object with the current scene and OnDestroy unregisters it.
 */
using UnityEngine;

public abstract class AProjectile : CMonoBehaviour, ISceneObject, ITeamObject, ITakeDamageObject
{
    private GameObject m_OwnerGameObject = null;
    private APawn m_OwnerPawn = null;

    [SerializeField]
    private float m_MaxHealth = 0.0f;

    [SerializeField]
    private int m_TeamId = 0;

    [SerializeField]
    private Vector3 m_vAimCenterOffset = Vector3.zero;

    private CAdxAudioController m_AudioController;
    private CEffectController m_EffectController;
    private Collider m_Collider = null;

    /// <summary>
    /// Current health, kept within 0 to MaxHealth by SetHealth_Impl.
    /// </summary>
    private float m_Health = 0.0f;

    /// <summary>
    /// Only Alive accepts damage and, unless a flag says otherwise, health changes; Down_Impl and
    /// Die_Impl move it to Downed and Dead.
    /// </summary>
    protected EAliveState m_eAliveState = EAliveState.Alive;

    //----------------------------------------------------------------
    public Vector3 CenterPosition
    {
        get { return this.AimCenterPosition; }
    }

    public GameObject OwnerGameObject { get { return m_OwnerGameObject; } }

    public APawn OwnerPawn { get { return m_OwnerPawn; } }

    public virtual int TeamId
    {
        get
        {
            // An owner pawn's team wins over the projectile's own m_TeamId, so SetTeamId has no
            // visible effect on TeamId while an owner pawn is set, though OnSetTeamId still fires.
            if (this.OwnerPawn != null)
                return this.OwnerPawn.TeamId;

            return m_TeamId;
        }
    }

    public virtual float MaxHealth { get { return m_MaxHealth; } }
    public float Health { get { return m_Health; } }
    public EAliveState AliveState { get { return m_eAliveState; } }
    public virtual Vector3 AimCenterOffset { get { return m_vAimCenterOffset; } }

    public virtual Vector3 AimCenterPosition
    {
        // The offset is added in world axes and is not rotated with the transform.
        get { return this.transform.position + this.AimCenterOffset; }
    }
    public virtual Vector3 AimHeadShotPosition
    {
        get { return this.AimCenterPosition; }
    }

    /// <summary>
    /// False here, so TakeDamage and TakeDamage_Impl return at once unless a subclass overrides
    /// this.
    /// </summary>
    public virtual bool CanTakeDamage { get { return false; } }
    /// <summary>
    /// False here, so reaching zero health always leads to Die unless a subclass overrides this.
    /// </summary>
    public virtual bool CanDowned { get { return false; } }

    public virtual string DisplayName { get { return string.Empty; } }

    public CAdxAudioController AudioController { get { return m_AudioController; } }
    public CEffectController EffectController { get { return m_EffectController; } }
    public Collider ColliderRef { get { return m_Collider; } }

    //----------------------------------------------------------------
    public static AProjectile InstantiateProjectile(bool i_bSceneObject, string i_ResourcePathName, Vector3 i_vPos, Quaternion i_qRot, object[] i_aData = null)
    {
        GameObject objProjetile = CResourceManager.InstantiateResource(i_bSceneObject, i_ResourcePathName, i_vPos, i_qRot, i_aData, true);
        AProjectile projectile = (objProjetile == null) ? null : objProjetile.GetComponent<AProjectile>();
        // A missing instance or one with no AProjectile component is passed to DestroyResource, so
        // callers receive either a projectile or null.
        if (projectile == null)
        {
            AProjectile.DestroyResource(objProjetile);
            return null;
        }

        return projectile;
    }

    //----------------------------------------------------------------
    // 이벤트
    //----------------------------------------------------------------
    public virtual void OnRegisteredOnScene(AGameInfo i_Scene) { }		// 씬에 의해서 등록되었을 때 발생된다.
    public virtual void OnUnregisteredFromScene() { }	// 씬에 의해서 등록이 해제되었을 때 발생된다.

    protected virtual void SetupByInstantiationData(object[] i_aData) { }

    //----------------------------------------------------------------
    // Mono
    //----------------------------------------------------------------
    protected override void Awake()
    {
        // Set before base.Awake so it is already in effect while the base class initializes.
        this.UseNetwork = true;

        base.Awake();

        m_OwnerGameObject = null;
        m_OwnerPawn = null;

        m_AudioController = this.GetComponent<CAdxAudioController>();
        m_EffectController = this.GetComponent<CEffectController>();
        m_Collider = this.GetComponent<Collider>();

        // Health always starts full at the serialized maximum.
        m_Health = m_MaxHealth;

        m_eAliveState = EAliveState.Alive;

        // Setup runs last in Awake, after components and health are in place; with no NetworkView
        // the override receives null and must cope with it.
        object[] aData = (this.NetworkView == null) ? null : this.NetworkView.instantiationData;
        this.SetupByInstantiationData(aData);
    }

    protected virtual void Start()
    {
        // Registration waits for Start, after every Awake has run; OnDestroy undoes it.
        AGameInfo.RegisterSceneObjectOnCurrentScene(this);
    }

    protected virtual void OnDestroy()
    {
        AGameInfo.UnregisterSceneObjectFromCurrentScene(this);
    }

    //----------------------------------------------------------------
    // 소유자
    //----------------------------------------------------------------
    public void SetOwnerGameObject(ENetTargets i_eNetTargets, GameObject i_Owner)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            SetOwnerGameObject_Impl(i_Owner);

        // The RPC is sent only when the object is networked, the targets go beyond Local, and this
        // peer owns it on the network.
        if (this.NetworkID != -1)
        {
            if (i_eNetTargets != ENetTargets.Local)
            {
                if (this.IsNetOwner)
                {
                    // The owner travels as a network id, -1 for none, and RPC_SetOwnerGameObject
                    // turns it back into a GameObject with FindGameObject.
                    int nNetworkId = (i_Owner == null) ? -1 : i_Owner.GetNetworkID();
                    this.NetworkView.RPC("RPC_SetOwnerGameObject", i_eNetTargets, true, nNetworkId);
                }
            }
        }
    }

    protected virtual void SetOwnerGameObject_Impl(GameObject i_Owner)
    {
        // Setting the same owner again does nothing, so the cached pawn is not looked up again.
        if (m_OwnerGameObject == i_Owner)
            return;

        m_OwnerGameObject = i_Owner;
        if (i_Owner != null)
        {
            // An owner without an APawn leaves m_OwnerPawn null, and TeamId then falls back to
            // m_TeamId.
            m_OwnerPawn = i_Owner.GetComponent<APawn>();
        }
        else
        {
            m_OwnerPawn = null;
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_SetOwnerGameObject(int i_OwnerNetworkId)
    {
        GameObject Owner = CNetworkManager.FindGameObject(i_OwnerNetworkId);
        SetOwnerGameObject_Impl(Owner);
    }

    //----------------------------------------------------------------
    // 팀 아이디
    //----------------------------------------------------------------
    public void SetTeamId(ENetTargets i_eNetTargets, int i_NewTeamId)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            SetTeamId_Impl(i_NewTeamId);

        // Unlike SetOwnerGameObject, there is no IsNetOwner check here; any peer holding a
        // networked instance sends the RPC.
        if (this.NetworkID != -1)
        {
            if (i_eNetTargets != ENetTargets.Local)
                this.NetworkView.RPC("RPC_SetTeamId", i_eNetTargets, true, i_NewTeamId);
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_SetTeamId(int i_NewTeamId)
    {
        SetTeamId_Impl(i_NewTeamId);
    }

    protected virtual void OnSetTeamId(int i_OldTeamId) { }

    public void SetTeamId_Impl(int i_NewTeamId)
    {
        // The field is updated before the hook runs, so OnSetTeamId sees the new id in m_TeamId
        // and the old one as its argument.
        int nOldTeamId = m_TeamId;
        m_TeamId = i_NewTeamId;
        OnSetTeamId(nOldTeamId);
    }

    //----------------------------------------------------------------
    // 체력
    //----------------------------------------------------------------
    public void SetMaxHealth(ENetTargets i_eNetTargets, float i_MaxHealth, bool i_bResetHealth)
    {
        // The RPC handler itself does the local work, so local and remote peers run the same code.
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            RPC_SetMaxHealth(i_MaxHealth, i_bResetHealth);

        if (this.NetworkView != null)
        {
            if (i_eNetTargets != ENetTargets.Local)
                this.NetworkView.RPC("RPC_SetMaxHealth", i_eNetTargets, true, i_MaxHealth, i_bResetHealth);
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_SetMaxHealth(float i_MaxHealth, bool i_bResetHealth)
    {
        m_MaxHealth = i_MaxHealth;

        // Resetting goes through SetHealth_Impl, so the new health is still clamped against the
        // virtual MaxHealth.
        if (i_bResetHealth)
            SetHealth_Impl(i_MaxHealth);
    }

    public void SetHealth(ENetTargets i_eNetTargets, float i_Health)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            SetHealth_Impl(i_Health);

        if (this.NetworkView != null)
        {
            if (i_eNetTargets != ENetTargets.Local)
                this.NetworkView.RPC("RPC_SetHealth", i_eNetTargets, true, i_Health);
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_SetHealth(float i_Health)
    {
        SetHealth_Impl(i_Health);
    }

    protected virtual void SetHealth_Impl(float i_Health)
    {
        m_Health = i_Health;
        // Example with MaxHealth 100: a value of 120 is stored as 100 and a value of -5 as 0.
        if (m_Health < 0f)
            m_Health = 0f;
        else if (this.MaxHealth < m_Health)
            m_Health = this.MaxHealth;
    }

    public void AddHealth(ENetTargets i_eNetTargets, ref SAddHealthInfo i_Info)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            this.AddHealth_Impl(ref i_Info);

        if (this.NetworkID != -1)
        {
            if (i_eNetTargets != ENetTargets.Local)
            {
                // The info struct is sent as bytes produced by Pb.CPBAddHealthInfo, and
                // RPC_AddHealth reverses this.
                byte[] aInfoData = new Pb.CPBAddHealthInfo(ref i_Info).Serializer();
                this.NetworkView.RPC("RPC_AddHealth", i_eNetTargets, true, aInfoData);
            }
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_AddHealth(byte[] i_aInfoData)
    {
        SAddHealthInfo Info;
        Pb.CPBAddHealthInfo cInfo = (new Pb.CPBAddHealthInfo()).Deserializer(i_aInfoData) as Pb.CPBAddHealthInfo;
        // If deserialization fails, a default-constructed info is applied instead.
        if (cInfo != null)
            cInfo.Get(out Info);
        else
            Info = new SAddHealthInfo();

        AddHealth_Impl(ref Info);
    }

    protected virtual void AddHealth_Impl(ref SAddHealthInfo i_Info)
    {
        // Downed or dead objects ignore health changes unless the attributes carry
        // Flag_IgnoreAliveState. Example: health 30 with addHealth -45 gives -15, which
        // SetHealth_Impl clamps to 0.
        if (m_eAliveState != EAliveState.Alive && !i_Info.eAddHealthAttr.HasFlag(EAddHealthAttr.Flag_IgnoreAliveState))
            return;

        SetHealth_Impl(m_Health + i_Info.addHealth);
    }

    //----------------------------------------------------------------
    public void TakeDamage(ref SDamageInfo i_Info)
    {
        // Applies the damage locally, then forwards it to every other peer; each peer runs
        // TakeDamage_Impl, which does different work on the server and on clients.
        if (m_eAliveState != EAliveState.Alive || !this.CanTakeDamage)
            return;

        this.TakeDamage_Impl(ref i_Info);
        if (this.NetworkID != -1)
        {
            byte[] aInfoData = new Pb.CPBDamageInfo(ref i_Info).Serializer();
            this.NetworkView.RPC("RPC_TakeDamage", ENetTargets.Others, false, aInfoData);
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_TakeDamage(byte[] i_aInfoData)
    {
        SDamageInfo Info;
        Pb.CPBDamageInfo cInfo = (new Pb.CPBDamageInfo()).Deserializer(i_aInfoData) as Pb.CPBDamageInfo;
        if (cInfo != null)
            cInfo.Get(out Info);
        else
            Info = new SDamageInfo();

        TakeDamage_Impl(ref Info);
    }

    protected virtual void TakeDamage_Impl(ref SDamageInfo i_Info)
    {
        if (m_eAliveState != EAliveState.Alive || !this.CanTakeDamage)
            return;

        AGameInfo CurrentGame = AGameInfo.Current;

        // With no current game, damage is always allowed; otherwise the game may disable it or
        // allow it without a health change (EnableButNoDamage).
        ETakeDamageLevel eLevel = (CurrentGame == null) ? ETakeDamageLevel.Enable : CurrentGame.CheckTakeDamageLevel(this, ref i_Info);
        if (eLevel == ETakeDamageLevel.Disable)
            return;

        // 데미지 처리
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            // Server path: only the server changes health, and it pushes the change to all peers
            // through AddHealth.
            if (eLevel != ETakeDamageLevel.EnableButNoDamage)
            {
                SAddHealthInfo AddHealthInfo = new SAddHealthInfo();
                AddHealthInfo.instigator = i_Info.instigator;
                AddHealthInfo.instigatorPawn = i_Info.instigatorPawn;
                AddHealthInfo.eAddHealthAttr = EAddHealthAttr.Type_Damage;
                AddHealthInfo.addHealth = -i_Info.damage;
                // The m_Health check below reads the local value, so it relies on this call having
                // already applied the change on this peer.
                this.AddHealth(ENetTargets.All, ref AddHealthInfo);

                // Damaged is reported only while the object survives; a lethal hit is reported
                // through Down or Die instead.
                if (CurrentGame != null && 0f < m_Health)
                    CurrentGame.Damaged(this, ref i_Info);
            }

            // 사망 처리
            if (m_Health <= 0f)
            {
                // Being downed needs both CanDowned and, when a game exists, the game's consent;
                // otherwise the object dies.
                bool bDowned = this.CanDowned;
                if (bDowned && CurrentGame != null && !CurrentGame.CanDowned(this, ref i_Info))
                    bDowned = false;
                
                if (bDowned)    Down(ENetTargets.All, ref i_Info);
                else            Die(ENetTargets.All, ref i_Info);

                // A lethal hit returns here, so OnTakeDamage and its hit effect do not run on the
                // server for it.
                return;
            }
        }
        else
        {
            // Client path: health is left alone here, because the server's AddHealth RPC delivers
            // the change.
            if (eLevel != ETakeDamageLevel.EnableButNoDamage)
            {
                if (CurrentGame != null)
                    CurrentGame.Damaged(this, ref i_Info);
            }
        }

        OnTakeDamage(ref i_Info);
    }

    protected virtual void OnTakeDamage(ref SDamageInfo i_Info)
    {
        // A hit effect plays only when the damage causer carries an AGun; the head flag is passed
        // through from the damage attributes.
        AGun kWeapon = (i_Info.damageCauser == null) ? null : i_Info.damageCauser.GetComponent<AGun>();
        if (kWeapon != null)
            kWeapon.PlayHitEffectOnLocal(this, i_Info.vPosition, Quaternion.LookRotation(i_Info.vNormal), i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head));
    }

    //----------------------------------------------------------------
    // Down
    protected void Down(ENetTargets i_eNetTargets, ref SDamageInfo i_Info)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            Down_Impl(ref i_Info);

        if (this.NetworkID != -1)
        {
            if (i_eNetTargets != ENetTargets.Local)
            {
                // Object references travel as network ids, -1 for null, and the other fields are
                // sent one by one.
                int nInstigatorNetworkId = (i_Info.instigator == null) ? -1 : i_Info.instigator.GetNetworkID();
                int nDamageCauserNetworkId = (i_Info.damageCauser == null) ? -1 : i_Info.damageCauser.GetNetworkID();
                this.NetworkView.RPC("RPC_Down", i_eNetTargets, true,
                    nInstigatorNetworkId, nDamageCauserNetworkId, i_Info.weaponId, (int)i_Info.eDamageAttrs,
                    i_Info.damage, i_Info.duration,
                    i_Info.vPosition, i_Info.vNormal, i_Info.vMomentum);
            }
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_Down(int i_InstigatorNetworkId, int i_DamageCauserNetworkId, int i_WeaponId, int i_DamageAttrs, float i_Damage, float i_Duration, Vector3 i_vHitPos, Vector3 i_vHitNormal, Vector3 i_vMomentum)
    {
        GameObject Instigator = CNetworkManager.FindGameObject(i_InstigatorNetworkId);
        GameObject DamageCauser = CNetworkManager.FindGameObject(i_DamageCauserNetworkId);

        // SDamageInfo is rebuilt from the RPC arguments; fields that are not among them keep their
        // default values.
        SDamageInfo Info = new SDamageInfo();
        Info.instigator = Instigator;
        Info.instigatorPawn = (Instigator == null) ? null : Instigator.GetComponent<APawn>();
        Info.damageCauser = DamageCauser;
        Info.weaponId = i_WeaponId;
        Info.eDamageAttrs = (EDamageAttr)i_DamageAttrs;
        Info.damage = i_Damage;
        Info.duration = i_Duration;
        Info.vPosition = i_vHitPos;
        Info.vNormal = i_vHitNormal;
        Info.vMomentum = i_vMomentum;

        Down_Impl(ref Info);
    }

    protected virtual void Down_Impl(ref SDamageInfo i_Info)
    {
        // The state is set before OnDowned and the game notification so both see Downed; from then
        // on TakeDamage is ignored.
        m_eAliveState = EAliveState.Downed;

        OnDowned(ref i_Info);

        AGameInfo CurrentGame = AGameInfo.Current;
        if (CurrentGame != null)
            CurrentGame.Downed(this, ref i_Info);
    }
    protected virtual void OnDowned(ref SDamageInfo i_Info) { }

    //----------------------------------------------------------------
    // 죽음 처리
    protected void Die(ENetTargets i_eNetTargets, ref SDamageInfo i_Info)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
            Die_Impl(ref i_Info);

        if (this.NetworkID != -1)
        {
            if (i_eNetTargets != ENetTargets.Local)
            {
                int nInstigatorNetworkId = (i_Info.instigator == null) ? -1 : i_Info.instigator.GetNetworkID();
                int nDamageCauserNetworkId = (i_Info.damageCauser == null) ? -1 : i_Info.damageCauser.GetNetworkID();
                this.NetworkView.RPC("RPC_Die", i_eNetTargets, true,
                    nInstigatorNetworkId, nDamageCauserNetworkId, i_Info.weaponId, (int)i_Info.eDamageAttrs,
                    i_Info.damage, i_Info.duration,
                    i_Info.vPosition, i_Info.vNormal, i_Info.vMomentum);
            }
        }
    }

    [PunRPC]
    [RPC]
    protected void RPC_Die(int i_InstigatorNetworkId, int i_DamageCauserNetworkId, int i_WeaponId, int i_DamageAttrs, float i_Damage, float i_Duration, Vector3 i_vHitPos, Vector3 i_vHitNormal, Vector3 i_vMomentum)
    {
        GameObject Instigator = CNetworkManager.FindGameObject(i_InstigatorNetworkId);
        GameObject DamageCauser = CNetworkManager.FindGameObject(i_DamageCauserNetworkId);

        SDamageInfo Info = new SDamageInfo();
        Info.instigator = Instigator;
        Info.instigatorPawn = (Instigator == null) ? null : Instigator.GetComponent<APawn>();
        Info.damageCauser = DamageCauser;
        Info.weaponId = i_WeaponId;
        Info.eDamageAttrs = (EDamageAttr)i_DamageAttrs;
        Info.damage = i_Damage;
        Info.duration = i_Duration;
        Info.vPosition = i_vHitPos;
        Info.vNormal = i_vHitNormal;
        Info.vMomentum = i_vMomentum;

        Die_Impl(ref Info);
    }

    protected virtual void Die_Impl(ref SDamageInfo i_Info)
    {
        // Set before OnDie and Killed so both see Dead; damage and unflagged health changes are
        // ignored afterwards.
        m_eAliveState = EAliveState.Dead;

        OnDie(ref i_Info);

        AGameInfo CurrentGame = AGameInfo.Current;
        if (CurrentGame != null)
            CurrentGame.Killed(this, ref i_Info);
    }

    protected virtual void OnDie(ref SDamageInfo i_Info)
    {
    }
}
