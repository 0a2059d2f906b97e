/*
 * Holds the state and rules shared by every weapon that is an inventory item. When serialized
 * instantiation data arrives, it builds per-instance level, deterioration, reinforcement values
 * and a strength-parameter set derived from the weapon definition. It runs a timed firing cycle:
 * StartFire opens a shot, UpdateFiring advances it each frame and either chains the next burst
 * shot or closes the cycle, and BreakFire aborts it, with OnFireStart and OnFireEnd raised at each
 * step. Static helpers turn a hit collider into a damage target and compute final damage from
 * range, category, scales, friend-bot and shield state. Setup must have run before anything that
 * reads CurrentStrengthParams directly, such as StartFire with a negative duration or
 * resetShottngBlurParameter.
 */
using System;
using UnityEngine;
using Pb;

// 武器の抽象クラス
public abstract class AWeapon : AInventory
{
    /// <summary>
    /// Returned unchanged by both WeaponGripType and GetGripWeaponType unless a subclass overrides
    /// the latter; defaults to Shotgun when not set in the inspector.
    /// </summary>
    [SerializeField]
    protected EWeaponType weaponGripType = EWeaponType.Shotgun;

    // グリップ設定の読み込みの必要性の有無
    [SerializeField]
    protected bool useGrip;
    
    /// <summary>
    /// オーディオコントローラー
    /// </summary>
    protected CAdxAudioController m_AudioController;

    /// <summary>
    /// エフェクトコントローラー
    /// </summary>
    protected CEffectController m_EffectController;

    /// <summary>
    /// 今の武器の戦闘性能定義
    /// </summary>
    protected IWeaponDef m_WeaponDef;

    /// <summary>
    /// レベル
    /// </summary>
    protected int m_Level;

    /// <summary>
    /// 劣化度
    /// </summary>
    protected float m_Deterioration;

    /// <summary>
    /// 武器の状態
    /// </summary>
    protected EWeaponState m_eState;

    /// <summary>
    /// 今の武器のリインフォース値
    /// </summary>
    protected CWeaponReinforceValues m_ReinforceValues;

    /// <summary>
    /// 今の武器の戦闘性能
    /// </summary>
    protected CWeaponStrengthParams m_CurrentStrParams;

    // 射撃ブレ・レティクル関連
    public float muzzleBlurMinReticleSize;
    /// <summary>
    /// resetShottngBlurParameter copies these from CurrentStrengthParams, addReticleSize grows them
    /// per shot and updateGunShootingBlur decays them per frame. After those calls
    /// currentReticleSize stays within minReticleArea and maxReticleArea, and CurrentMuzzleBlur
    /// stays within zero and maxMuzzleBlur.
    /// </summary>
    public float muzzleBlurPerShot;
    public float maxMuzzleBlur;
    public float muzzleBlurRecoverySpeed;
    public float minReticleArea;
    public float maxReticleArea;
    public float reticleExandPerShot;
    public float reticleShrinkSpeed;
    public float currentReticleSize;
    public float CurrentMuzzleBlur;

    /// <summary>
    /// 武器のグリップ状態
    /// </summary>
    public EWeaponType WeaponGripType
    {
        get
        {
            return this.weaponGripType;
        }
    }

    /// <summary>
    /// グリップ設定を使用するかどうか
    /// </summary>
    public bool UserGrip 
    {
        get
        {
            return this.useGrip;
        }
    }




    // オーディオ定義
    public static readonly string AudioClipHash_Equip = "Equip";
    public static readonly string AudioClipHash_House = "House";

    /// <summary>
    /// オーディオコントローラー
    /// </summary>
    public CAdxAudioController AudioController
    {
        get
        {
            return m_AudioController;
        }
    }

    /// <summary>
    /// エフェクトコントローラー
    /// </summary>
    public CEffectController EffectController
    {
        get
        {
            return m_EffectController;
        }
    }

    /// <summary>
    /// 今の武器の戦闘性能定義
    /// </summary>
    public IWeaponDef WeaponDef
    {
        get
        {
            return m_WeaponDef;
        }
        set
        {
            // Replacing the definition here does not rebuild CurrentStrengthParams; those are only
            // derived in SetupByInstantiationData.
            m_WeaponDef = value;
        }
    }

    /// <summary>
    /// レベル
    /// </summary>
    public int Level
    {
        get
        {
            return m_Level;
        }
    }

    /// <summary>
    /// 劣化度
    /// </summary>
    public float Deterioration
    {
        get
        {
            return m_Deterioration;
        }
    }

    /// <summary>
    /// 武器の状態
    /// </summary>
    public EWeaponState State
    {
        get
        {
            return m_eState;
        }
    }

    /// <summary>
    /// 今の武器のリインフォース値
    /// </summary>
    public IWeaponReinforceValues ReinforceValues
    {
        get
        {
            // Null until SetupByInstantiationData has run with valid data.
            return m_ReinforceValues;
        }
    }

    /// <summary>
    /// 今の武器の戦闘性能
    /// </summary>
    public IWeaponStrengthParams CurrentStrengthParams
    {
        get
        {
            // Null until setup finds the weapon definition, so readers such as BurstFireCount must
            // handle null.
            return m_CurrentStrParams;
        }
    }

    



    /// <summary>
    /// 標的位置取得デリゲートタイプ
    /// </summary>
    /// <returns></returns>
    public delegate Vector3 GetTargetPosDelegate();
    

    /// <summary>
    /// 発砲開始時のデリゲートタイプ
    /// </summary>
    /// <param name="i_BurstCount"></param>
    public delegate void OnFireStartDelegate(int i_BurstCount);
    /// <summary>
    /// Raised with 0 by StartFire and with the new shot index by UpdateFiring each time a burst
    /// continues.
    /// </summary>
    public event OnFireStartDelegate OnFireStart;

    /// <summary>
    /// 発砲終了時のデリゲートタイプ
    /// </summary>
    /// <param name="i_BurstCount"></param>
    /// <param name="i_bFireNext"></param>
    public delegate void OnFireEndDelegate(int i_BurstCount, bool i_bFireNext);
    /// <summary>
    /// Receives the index of the shot that just finished and whether another shot follows;
    /// UpdateFiring passes the counter minus one because it has already been incremented.
    /// </summary>
    public event OnFireEndDelegate OnFireEnd;

    /// <summary>
    /// 発射可能かどうか
    /// </summary>
    public abstract bool CanFire();

    /// <summary>
    /// 発射関数
    /// </summary>
    /// <param name="i_GetTargetPos">標的取得デリゲート</param>
    /// <returns>成功したかどうか</returns>
    public abstract bool Fire(GetTargetPosDelegate i_GetTargetPos);




    /// <summary>
    /// 発砲中か
    /// </summary>
    public bool IsFiring
    {
        get
        {
            // The counter is -1 whenever idle (Awake, BreakFire and the end branch of UpdateFiring
            // all reset it), and 0 or more during a cycle.
            return 0 <= m_FiringCount;
        }
    }

    /// <summary>
    /// バースト発射数(or 連続発射数)
    /// </summary>
    protected int BurstFireCount
    {
        get
        {
            IWeaponStrengthParams StrParams = this.CurrentStrengthParams;
            // Zero before setup, which makes UpdateFiring end any cycle after its first shot.
            return null != StrParams ? StrParams.BurstFireCount : 0;
        }
    }

    /// <summary>
    /// バースト/単発が終了したかどうか
    /// </summary>
    public bool IsBurstDone
    {
        get
        {
			// Example with BurstFireCount 3: StartFire sets the counter to 0, so the check is 2 <=
			// counter and becomes true on the third shot. When idle with no params it reads 0 - 1
			// <= -1, which is true.
			if(this.BurstFireCount - 1 /*StartFire()時も含むので*/ <= m_FiringCount)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 最大発射間隔
    /// </summary>
    private float m_MaxFiringDuration;

    /// <summary>
    /// 発射間隔
    /// </summary>
    private float m_FiringDuration;

    /// <summary>
    /// 発射間隔経過時間
    /// </summary>
    private float m_FiringTime;

    /// <summary>
    /// バースト発射数カウンタ
    /// </summary>
    private int m_FiringCount;

    /// <summary>
    /// 発射間隔経過時間
    /// </summary>
    public float FiringTime
    {
        get
        {
            return m_FiringTime;
        }
    }

    /// <summary>
    /// ＨＵＤ用：クールダウン割合取得
    /// </summary>
    /// <returns></returns>
    public float GetCoolDownRatio()
    {
			// m_FiringDuration is -1 while idle, so the ratio is 0 then; during a shot with
			// duration 0.5 and elapsed 0.2 it returns 0.4, clamped to 1 once the time passes the
			// duration.
			if (0 < m_FiringDuration) 
            {
				return Mathf.Clamp01(m_FiringTime / m_FiringDuration);
			}
			return 0;
		}

    /// <summary>
    /// 武器をインスタンス化します。
    /// </summary>
    /// <param name="i_InstData">インスタンスデータ</param>
    /// <param name="i_vPos">インスタンス化位置</param>
    /// <param name="i_qRot">インスタンス化方向</param>
    /// <param name="i_bReplicate">ネットワーク同期するかどうか</param>
    /// <returns>インスタンス化された武器オブジェクト</returns>
    public static AWeapon InstantiateWeapon(bool i_bSceneObject, CPBWeaponInstData i_InstData, Vector3 i_vPos = default(Vector3), Quaternion i_qRot = default(Quaternion), bool i_bReplicate = true)
    {
        // An unknown weapon id makes the whole call return null before anything is spawned.
        IWeaponDef WeaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_InstData.weaponId);
        if (null == WeaponDef)
        {
            return null;
        }

        // The serialized instance data is passed as the only instantiation argument, which is the
        // single-element shape SetupByInstantiationData requires.
        AInventory Inventory = AInventory.InstantiateInventory(i_bSceneObject, WeaponDef.ModelResPath, i_vPos, i_qRot, new object[]{i_InstData.Serializer()}, i_bReplicate);
        AWeapon Weapon = Inventory as AWeapon;
        // A spawned prefab that is not an AWeapon is destroyed, so the caller only ever receives a
        // weapon or null.
        if (null == Weapon)
        {
            if (null != Inventory)
            {
                DestroyResource(Inventory.gameObject);
            }
            return null;
        }

        return Weapon;
    }

    /// <summary>
    /// 武器をインスタンス化して、コールバックを呼び出す。
    /// </summary>
    /// <param name="i_InstData">インスタンスデータ。</param>
    /// <param name="i_vPos">インスタンス化位置。</param>
    /// <param name="i_qRot">インスタンス化方向。</param>
    /// <param name="i_bReplicate">ネットワーク同期するかどうか。</param>
    /// <param name="i_Callback">コールバック。インスタンス化が失敗したときはnullがコールバックから返る。</param>
    public static void InstantiateWeaponAsync(bool i_bSceneObject, CPBWeaponInstData i_InstData, Vector3 i_vPos = default(Vector3), Quaternion i_qRot = default(Quaternion), bool i_bReplicate = true, Action<AWeapon> i_Callback = null)
    {
        // With an unknown weapon id this returns without invoking i_Callback at all, so a caller
        // that waits for the callback gets no null result in that case.
        var weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_InstData.weaponId);
        if (null == weaponDef)
        {
            return;
        }

        AInventory.InstantiateInventoryAsync(i_bSceneObject, weaponDef.ModelResPath, i_vPos, i_qRot, new object[]{i_InstData.Serializer()}, i_bReplicate, (AWeapon weapon) =>
        {
            if (null == weapon)
            {
                if (null != i_Callback)
                {
                    i_Callback(weapon);
                }
                return;
            }

            // Guns spawned through this path get their ammo reset before the callback sees them;
            // InstantiateWeapon does not do this.
            var gun = weapon as AGun;
            if (null != gun)
            {
                gun.ResetAmmo();
            }

            if (null != i_Callback)
            {
                i_Callback(weapon);
            }
        });
    }

    /// <summary>
    /// インスタンスデータセットアップ関数
    /// </summary>
    /// <param name="i_aData">インスタンスデータ</param>
    protected override void SetupByInstantiationData(object[] i_aData)
    {
        // Any shape other than exactly one element leaves the defaults set in Awake, so the weapon
        // keeps null strength params.
        if (null == i_aData || 1 != i_aData.Length)
        {
            return;
        }

        // Element zero must be the byte array produced by CPBWeaponInstData.Serializer; a failed
        // deserialization also leaves Awake's defaults.
        CPBWeaponInstData InstData = new CPBWeaponInstData().Deserializer((byte[])i_aData[0]) as CPBWeaponInstData;
        if (null == InstData)
        {
            return;
        }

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

        m_WeaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(InstData.weaponId);
        if (null != m_WeaponDef)
        {
            // Reinforcement and deterioration are applied to the object returned by Clone rather
            // than to the one the definition returned for this level. If the definition is
            // missing, m_CurrentStrParams stays null while level and reinforcement are still
            // stored.
            m_CurrentStrParams = m_WeaponDef.GetPerfParams(m_Level).StrengthParams.Clone();
            m_CurrentStrParams.ApplyParams(m_ReinforceValues, m_Deterioration);
        }

        // Links the weapon to its owner through the network id carried in the same data.
        RPC_SetOwnerGameObject(InstData.ownerNetworkId);
    }

    protected override void Awake()
    {
        // Set before base.Awake runs, together with the field resets, so the base initialization
        // sees a networked weapon with no definition yet.
        UseNetwork = true;

        // 基本初期化
        m_WeaponDef = null;
        m_Level = 0;
        m_Deterioration = 0;
        m_eState = EWeaponState.Normal;
        m_ReinforceValues = null;
        m_CurrentStrParams = null;

        base.Awake();

        m_AudioController = this.GetComponent<CAdxAudioController>();
        m_EffectController = this.GetComponent<CEffectController>();

        // The -1 values act as the idle sentinel tested by IsFiring, UpdateFiring and
        // GetCoolDownRatio.
        m_MaxFiringDuration = -1;
        m_FiringDuration = -1;
        m_FiringTime = 0;
        m_FiringCount = -1;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }
	
    protected virtual void Update()
    {
        UpdateFiring();
    }

    /// <summary>
    /// 発射状態更新関数
    /// </summary>
    protected virtual void UpdateFiring()
    {
        // Nothing advances while idle, so Update costs only this check between cycles.
        if (m_FiringCount < 0)
        {
            return;
        }

        float PrevFiringTime = m_FiringTime;
        m_FiringTime += Time.deltaTime;
        // The shot counts as finished only on the frame where the elapsed time first crosses the
        // duration. Example: with a duration of 0.1, previous time 0.09 and current time 0.11, it
        // triggers once; later frames no longer satisfy the first comparison.
        if (PrevFiringTime < m_FiringDuration && m_FiringDuration <= m_FiringTime)
        {
            // 発射完了
            ++m_FiringCount;
            // With BurstFireCount 3: when shot 0 finishes the counter becomes 1, so the burst
            // continues. When shot 2 finishes it becomes 3, so the cycle ends with OnFireEnd(2,
            // false). A false CanFire, for example from an empty magazine, also ends it early.
            if(this.m_FiringCount < BurstFireCount && CanFire())
            {
                // 連射継続
                if(null != OnFireEnd)
                {
                    OnFireEnd(m_FiringCount-1, true);
                }
                // Each chained shot gets its own duration, so the burst spacing can differ from
                // the final interval.
                m_FiringDuration = CalcFiringDuration(m_MaxFiringDuration, m_FiringCount);
                m_FiringTime = 0;
                if(null != OnFireStart)
                {
                    OnFireStart(m_FiringCount);
                }
            }
            else
            {
                // 発射終了
                int Tmp = m_FiringCount - 1;
                m_MaxFiringDuration = -1;
                m_FiringDuration = -1;
                m_FiringTime = 0;
                m_FiringCount = -1;
                if(null != OnFireEnd)
                {
                    OnFireEnd(Tmp, false);
                }
            }
        }
    }

    /// <summary>
    /// 発射開始関数
    /// </summary>
    /// <param name="i_MaxDuration">最大発射間隔(e.g. DefのInterval,Reinforce込)</param>
    /// <returns>成功したかどうか</returns>
    public virtual bool StartFire(float i_MaxDuration)
    {
        if (!CanFire())
        {
            return false;
        }

        // A negative argument means the weapon's own FireInterval is used, which dereferences
        // CurrentStrengthParams and so requires prior setup.
        if (i_MaxDuration < 0/*暗黙的*/)
        {
            i_MaxDuration = CurrentStrengthParams.FireInterval;
        }
        m_MaxFiringDuration = i_MaxDuration;
        m_FiringCount = 0;
        // The first shot's wait is computed immediately; UpdateFiring only compares against it.
        m_FiringDuration = CalcFiringDuration(m_MaxFiringDuration, m_FiringCount);
        m_FiringTime = 0;
        if (null != OnFireStart)
        {
            OnFireStart(m_FiringCount);
        }
        return true;
    }

    /// <summary>
    /// 発射終了関数
    /// </summary>
    /// <param name="i_bCallFireEndCallback">強制的に発射終了コールバックを発動するかどうか[true:発動する][false:発動しない]</param>
    public virtual void BreakFire(bool i_bCallFireEndCallback)
    {
        // The counter is captured before clearing so the event can report the interrupted shot;
        // unlike UpdateFiring it passes the counter as is, not minus one.
        int Tmp = m_FiringCount;
        m_MaxFiringDuration = -1;
        m_FiringDuration = -1;
        m_FiringTime = 0;
        m_FiringCount = -1;
        // The callback fires only when a cycle was actually running and the caller asks for it.
        if(0 <= Tmp)
        {
            if(i_bCallFireEndCallback && null != OnFireEnd)
            {
                OnFireEnd(Tmp, false);
            }
        }
    }

    /// <summary>
    /// 発射間隔計算関数
    /// </summary>
    /// <param name="i_MaxDuration">最大発射間隔</param>
    /// <param name="i_BurstCount">今のバースト発射数</param>
    /// <returns></returns>
    protected virtual float CalcFiringDuration(float i_MaxDuration, int i_BurstCount)
    {
        // Returns 0 before setup; note that UpdateFiring's crossing test cannot fire for a
        // duration of 0.
        if (m_WeaponDef == null)
        {
            return 0;
        }

        // バースト発射できるかどうか
        if (BurstFireCount < 2)
        {
            // The burst index is clamped to the last shot. With BurstFireCount 3, index 5 becomes
            // 2, and a count below 2 always uses index 0.
            i_BurstCount = 0;
        }
        else
        {
            if (BurstFireCount <= i_BurstCount)
            {
                i_BurstCount = BurstFireCount - 1;
            }
        }

        IWeaponStrengthParams StrParams = this.CurrentStrengthParams;

        float FiringDuration = 0;
        // Only Once uses the caller's maximum duration; the other two types read the intervals
        // from the strength params and ignore it.
        switch (StrParams.FireType)
        {
        case EWeaponFireType.Once:
            FiringDuration = i_MaxDuration;
            break;
        case EWeaponFireType.SemiAuto:
            {
                // With BurstFireCount 3, shots 0 and 1 wait BurstFireInterval and shot 2 waits
                // FireInterval. With a count of 1, index 0 is not below 0, so FireInterval is
                // used.
                if(i_BurstCount < (BurstFireCount - 1))
                {
                    FiringDuration = m_CurrentStrParams.BurstFireInterval;
                }
                else
                {
                    FiringDuration = m_CurrentStrParams.FireInterval;
                }
            }
            break;
        case EWeaponFireType.FullAuto:
            // SemiAutoと同じ項目を使う
            {
                if (i_BurstCount < (BurstFireCount - 1))
                {
                    FiringDuration = m_CurrentStrParams.BurstFireInterval;
                }
                else
                {
                    FiringDuration = m_CurrentStrParams.FireInterval;
                }
            }
            break;
        }

        // A zero or negative result, or a fire type not listed above, is raised to a small
        // positive value so the crossing test in UpdateFiring can trigger at all.
        if (FiringDuration <= 0)
        {
            FiringDuration = 0.001f;
        }

        return FiringDuration;
    }

    /// <summary>
    /// 使用者の攻撃スケールを取得する
    /// </summary>
    /// <returns>攻撃スケール値</returns>
    protected float GetOwnerAttackScale()
    {
        if (m_OwnerPawn is CPlayerPawn)
        {
            CPlayerPawn playerPawn = m_OwnerPawn as CPlayerPawn;

            float bonus = 0.0f;
            // The bonus is keyed by the definition's WeaponType, not the grip type, and
            // dereferences WeaponDef.
            switch(this.WeaponDef.WeaponType)
            {
                case EWeaponType.Handgun:

                    // Only the excess over 1 is accumulated. Example: a factor of 1.2 gives a
                    // bonus of 0.2 and a final scale of 1.2; weapon types not listed keep the
                    // scale at 1.
                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.HandgunAttackUp) - 1.0f);
                    break;

                case EWeaponType.AssaultRifle:

                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.AssaultRifleAttackUp) - 1.0f);
                    break;

                case EWeaponType.SubmachineGun:

                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.SubmachineGunAttackUp) - 1.0f);
                    break;

                case EWeaponType.Shotgun:

                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.ShotgunAttackUp) - 1.0f);
                    break;

                case EWeaponType.SniperRifle:

                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.SniperRifleAttackUp) - 1.0f);
                    break;

                case EWeaponType.RocketLauncher:

                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.RocketLauncherAttackUp) - 1.0f);
                    break;
                case EWeaponType.GrenadeLauncher:

                    bonus += (playerPawn.GetCharacterSkillEffectFactor(ECharacterSkillEffect.GrenadeLauncherAttackUp) - 1.0f);
                    break;
            }

            return 1.0f + bonus;
        }
        else if (m_OwnerPawn is CFieldObject)
        {
            // Field-object owners and all other owners get a neutral scale of 1.
            float towerScale = 1.0f;

            return towerScale;
        }
        return 1.0f;
    }

    /// <summary>
    /// 盾展開中であるかどうか判定する
    /// </summary>
    /// <param name="targetPawn">判定対象Pawn</param>
    /// <param name="fromPoint">判定元位置</param>
    /// <returns>盾展開中であるかどうか判定する</returns>
    public static bool IsShielding(ITakeDamageObject targetPawn, Vector3 fromPoint)
    {
        // 盾持ちは人しか存在しないので
        CPlayerPawn playerPawn = targetPawn as CPlayerPawn;
        if (playerPawn == null)
        {
            return false;
        }

        // 展開してない時点ではじく
        if (playerPawn.IsShielding == false)
        {
            return false;
        }

        // どの角度から当てられたか確認
        Vector3 targetDist = fromPoint- playerPawn.trans.position;
        // The angle is measured between the direction toward the attacker and the pawn's forward
        // direction.
        float angle = Vector3.Angle(targetDist, playerPawn.trans.forward);

        float defTargetAngle = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().ShieldAngle;

        // Example with ShieldAngle 60: an attacker 45 degrees off the pawn's forward direction
        // counts as blocked, and one directly behind at 180 degrees does not.
        return Mathf.Abs(angle) <= defTargetAngle;

    }

    /// <summary>
    /// フレンドBOTであるかどうかを取得する
    /// </summary>
    /// <param name="owner">対象プレイヤー</param>
    public static bool IsFriendBot(APawn owner)
    {
        // マルチではないならフレンド状態はない
        if (null == CGameInfoBase.Current || false == CGameInfoBase.Current.IsCoopGame)
        {
            // Outside a coop game no owner is ever treated as a friend bot.
            return false;
        }

        // 自チームでないならフレンド状態ではない
        if(null == owner || owner.TeamId != SingleGameRuleExtraData.FriendTeamID){
            return false;
        }

        // BOTであるかどうか
        return null != owner.PRI && null != owner.PRI.PRD && owner.PRI.PRD.IsBot;
    }

    /// <summary>
    /// ダメージを計算する
    /// </summary>
    /// <param name="i_StrParams">戦闘性能パラメータ</param>
    /// <param name="i_Obj">攻撃対象</param>
    /// <param name="i_Distance">距離</param>
    /// <param name="i_DefenseScale">防御スケール</param>
    /// <param name="i_OptionDamageScale">オプションダメージスケール</param>
    /// <param name="i_OptionAttenuationDisable">オプション減衰禁止</param>
    /// <returns>ダメージ計算結果</returns>
    public static float CalcDamage(IWeaponStrengthParams i_StrParams, ITakeDamageObject i_Obj, float i_Distance, float i_AttackScale, float i_DefenseScale, float i_OptionDamageScale = 1, bool i_OptionAttenuationDisable = false, bool i_IsShielding = false, bool i_FriendBot = false)
    {
        if (null == i_StrParams)
        {
            return 0;
        }
        float RangeScale = 1;


        // Beyond the maximum range the hit deals nothing, regardless of attenuation settings.
        if (i_StrParams.DamageAreaMaxRange < i_Distance)
        {
            return 0;
        }
        else if (i_StrParams.DamageAreaForcibleRange < i_StrParams.DamageAreaMaxRange && i_StrParams.DamageAreaForcibleRange < i_Distance && i_OptionAttenuationDisable == false)
        {
            // 減衰威力発生
            float Distance = i_Distance - i_StrParams.DamageAreaForcibleRange;
            // Attenuation applies only between the forcible and maximum ranges, and the forcible <
            // max test keeps this divisor positive.
            float AttenuationRange = i_StrParams.DamageAreaMaxRange - i_StrParams.DamageAreaForcibleRange;
            float t = Distance / AttenuationRange;
            // Example: forcible range 10, max range 30, max-range scale 0.5, distance 20 gives t =
            // 0.5 and a range scale of 0.75.
            RangeScale = Mathf.Lerp(1, i_StrParams.DamageAreaMaxRangeDamageScale, t);
        }

        // 3種類判定
        float Damage;
        var obj = i_Obj as ICategorizedObject;
        // A target that is not categorized, or is null, falls back to DamageToNoCategory.
        if (!obj.IsNull())
        {
            switch (obj.ObjectCategory)
            {
                case EObjectCategory.Human:
                    Damage = i_StrParams.DamageToHuman;
                    break;
                case EObjectCategory.Material:
                    Damage = i_StrParams.DamageToMaterial;
                    break;
                default:
                    Damage = i_StrParams.DamageToNoCategory;
                    break;
            }
        }
        else
        {
            Damage = i_StrParams.DamageToNoCategory;
        }

        // 味方BOTなら被ダメージを軽減
        if (i_FriendBot)
        {
            Damage *= CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().FriendBotMitigation; ;
        }

        // Example: base 100, attack scale 1.2, defense scale 0.8, range scale 0.75 and option
        // scale 2 give 144.
        float ans = Damage * i_AttackScale * i_DefenseScale * RangeScale * i_OptionDamageScale;

        // Negative products, for example from a defense above 100 percent, are clamped to zero
        // before shield mitigation.
        if (0 > ans) ans = 0;

        // 盾系チェック
        if (i_IsShielding)
        {
            float shieldMitigation = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().ShieldMitigation;

            // Shield mitigation multiplies the already clamped result, after the friend-bot
            // reduction.
            return ans * shieldMitigation;
        }

        return ans;
    }

    /// <summary>
    /// 当たり判定から攻撃対象を割り出す
    /// </summary>
    /// <param name="i_Transform">当たり判定</param>
    /// <returns>攻撃対象</returns>
    public static ITakeDamageObject FindTakeDamageObject(Transform i_Transform)
    {
        // This overload discards the scale and attributes and only returns the target.
        float DamageScale = 0;
        EDamageAttr eDamageAttrs;
        return FindTakeDamageObject(i_Transform, out DamageScale, out eDamageAttrs);
    }

    /// <summary>
    /// 当たり判定から攻撃対象を割り出す
    /// </summary>
    /// <param name="i_Transform">当たり判定</param>
    /// <param name="o_DamageScale">オプションダメージスケール</param>
    /// <returns></returns>
    public static ITakeDamageObject FindTakeDamageObject(Transform i_Transform, out float o_DamageScale, out EDamageAttr o_eDamageAttrs)
    {
        if (null == i_Transform) // == nullで判定する必要あり
        {
            o_DamageScale = 0;
            o_eDamageAttrs = EDamageAttr.None;
            return null;
        }

        ITakeDamageObject DamageObj = null;
        float DamageScale = 1;
        EDamageAttr eDamageAttrs = EDamageAttr.None;

        // A damage receiver on the hit collider redirects damage to another object and supplies
        // its own scale and attributes, such as a head hitbox.
        CDamageReceiver DamageReceiver = i_Transform.GetComponent<CDamageReceiver>();
        if (null != DamageReceiver)
        {
            DamageObj = DamageReceiver.DamagedObject;
            DamageScale = DamageReceiver.DamageScale;
            eDamageAttrs = DamageReceiver.DamageAttrs;
        }

        if (DamageObj.IsNull()) // !=では判定できない
        {
            // Without a receiver, or one with no target, the interface is looked up on the hit
            // transform itself, using a scale of 1 and no attributes.
            DamageObj = i_Transform.GetInterfaceComponent<ITakeDamageObject>();
        }

        if (DamageObj.IsNull())
        {
            // Both out values are zeroed whenever no target is found, so callers can still read
            // them.
            o_DamageScale = 0;
            o_eDamageAttrs = EDamageAttr.None;
            return null;
        }
        
        o_DamageScale = DamageScale;
        o_eDamageAttrs = eDamageAttrs;
        return DamageObj;
    }



    public void resetShottngBlurParameter()

    {

        this.CurrentMuzzleBlur = 0;

        // Requires CurrentStrengthParams to be set; everything here is copied from it.
        this.muzzleBlurMinReticleSize = this.CurrentStrengthParams.MuzzleBlurMinReticleSize;

        this.muzzleBlurPerShot = this.CurrentStrengthParams.MuzzleBlurPerShot;

        this.maxMuzzleBlur = this.CurrentStrengthParams.MaxMuzzleBur;

        this.muzzleBlurRecoverySpeed = this.CurrentStrengthParams.MuzzleBlurRecoverySpeed;

        this.minReticleArea = this.CurrentStrengthParams.MinReticleArea;

        this.maxReticleArea = this.CurrentStrengthParams.MaxReticleArea;

        this.reticleExandPerShot = this.CurrentStrengthParams.ReticleExandPerShot;

        this.reticleShrinkSpeed = this.CurrentStrengthParams.ReticleShrinkSpeed;

        // The reticle restarts at its minimum and the blur at zero.
        this.currentReticleSize = minReticleArea;

        this.CurrentMuzzleBlur = 0;



    }



    public void updateGunShootingBlur()

    {

        // A linear per-second decay. Example: a shrink speed of 10 at a frame time of 0.02 shrinks
        // the reticle by 0.2, never below minReticleArea.
        this.currentReticleSize -= this.reticleShrinkSpeed * Time.deltaTime;

        this.currentReticleSize = Mathf.Max( this.minReticleArea, this.currentReticleSize );

        // 毎秒muzzleBlurRecoverySpeed減少

        this.CurrentMuzzleBlur -= this.muzzleBlurRecoverySpeed * Time.deltaTime;

        this.CurrentMuzzleBlur = Math.Max(0, this.CurrentMuzzleBlur);

    }



    public void addReticleSize()

    {

        // Each shot widens the reticle by a fixed step up to maxReticleArea.
        this.currentReticleSize += this.reticleExandPerShot;

        this.currentReticleSize = Mathf.Min ( currentReticleSize, maxReticleArea );



        // Blur grows only once the reticle has expanded past muzzleBlurMinReticleSize. Example:
        // with a threshold of 5, a reticle of 4 adds nothing, while 6 adds muzzleBlurPerShot,
        // capped at maxMuzzleBlur.
        this.CurrentMuzzleBlur += this.muzzleBlurMinReticleSize >= this.currentReticleSize ? 0 : this.muzzleBlurPerShot;

        this.CurrentMuzzleBlur = Mathf.Min ( this.CurrentMuzzleBlur, this.maxMuzzleBlur );

    }

    /// <summary>
    /// 武器のグリップ状態を取得する
    /// </summary>
    public virtual EWeaponType GetGripWeaponType()
    {
            // Virtual so subclasses can report a grip that differs from the serialized value.
            return this.weaponGripType;
    }

}
