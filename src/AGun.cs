/*
 * Holds the ammo state and aiming helpers shared by every gun. Two counts are kept: rounds in the
 * magazine and spare rounds. Their limits come from CurrentStrengthParams, and a negative spare
 * count means unlimited spares. ReloadAmmo moves rounds from spares into the magazine and raises
 * OnReloadAmmo, and PopAmmoFromMagazine takes rounds out. CanFire is true only while the magazine
 * holds a round. OffsetBallisticPosition scatters an aim point inside a cone around the
 * muzzle-to-target line, and the hit helpers play effects and sounds through the base class's
 * controllers.
 */
using UnityEngine;

/// <summary>
/// 銃の抽象クラス（即着弾銃・発射体銃）
/// マズルとグリップ、マガジンと予備弾、弾道のブレ、着弾エフェクトとSE
/// </summary>
public abstract class AGun : AWeapon, IUseAmmoWeapon
{
    public static readonly int FxHash_MuzzleFlash = CEffectController.EffectNameToHash("MuzzleFlash");
    public static readonly int FxHash_Shell = CEffectController.EffectNameToHash("Shell");
    public static readonly int FxHash_HitGnd = CEffectController.EffectNameToHash("HitGnd");
    protected static readonly int FxHash_HitObj = CEffectController.EffectNameToHash("HitObj");
    protected static readonly int FxHash_HitHead = CEffectController.EffectNameToHash("HitHead");
    protected static readonly int FxHash_HitCover = CEffectController.EffectNameToHash("HitCover");

    public static readonly string AudioClipHash_Reload = "Reload";
    protected static readonly string AudioClipHash_HitObject = "HitObject";

    [SerializeField]
    protected Transform m_MuzzleTransform = null;
    [SerializeField]
    protected Transform m_ForeGripLHandTransform = null;
    [SerializeField]
    protected Transform m_ForeGripRHandTransform = null;
    [SerializeField]
    protected Transform m_ForeGripCenterTransform = null;

    /// <summary>
    /// Both counts stay at zero until ResetAmmo runs; every method here treats a negative spare
    /// count as unlimited.
    /// </summary>
    protected int m_MagazineAmmoCount = 0;
    protected int m_SpareAmmoCount = 0;

    /// <summary>
    /// リロード時（マガジンに込めた弾数）
    /// </summary>
    public delegate void OnReloadAmmoDelegate(int i_PushToMagazineCount);
    public event OnReloadAmmoDelegate OnReloadAmmo;

    #region Muzzle and grips
    public Transform MuzzleTransform { get { return (m_MuzzleTransform != null) ? m_MuzzleTransform : transform; } }
    public Vector3 MuzzlePosition { get { return MuzzleTransform.position; } }
    public Vector3 MuzzleForward { get { return MuzzleTransform.forward; } }
    public Transform ForeGripLHandTransform { get { return m_ForeGripLHandTransform; } }
    public Transform ForeGripRHandTransform { get { return m_ForeGripRHandTransform; } }
    public Transform ForeGripCenterTransform { get { return m_ForeGripCenterTransform; } }
    #endregion

    #region Ammo (IUseAmmoWeapon)
    public int MagazineAmmoCount { get { return m_MagazineAmmoCount; } }

    /// <summary>
    /// 予備弾数（負なら無制限）
    /// </summary>
    public int SpareAmmoCount { get { return m_SpareAmmoCount; } }

    /// <summary>
    /// All three limits read 0 when no strength params are set, so ResetAmmo then empties the gun
    /// and CanReloadAmmo fails.
    /// </summary>
    public int MaxMagazineAmmoCount { get { return (CurrentStrengthParams != null) ? CurrentStrengthParams.MaxMagazineAmmoCount : 0; } }

    /// <summary>
    /// 最大予備弾数（負なら無制限）
    /// </summary>
    public int MaxSpareAmmoCount { get { return (CurrentStrengthParams != null) ? CurrentStrengthParams.MaxSpareAmmoCount : 0; } }

    public float SupplyInterval { get { return (CurrentStrengthParams != null) ? CurrentStrengthParams.SupplyInterval : 0f; } }

    /// <summary>
    /// マガジン・予備弾を満タンにする
    /// </summary>
    public void ResetAmmo()
    {
        m_MagazineAmmoCount = MaxMagazineAmmoCount;
        m_SpareAmmoCount = MaxSpareAmmoCount;
    }

    /// <summary>
    /// 予備弾を最大数まで補充（無制限ならそのまま）
    /// </summary>
    public void AddSpareAmmo(int i_Count)
    {
        if (m_SpareAmmoCount < 0)
        {
            return;
        }
        m_SpareAmmoCount += i_Count;
        // A negative maximum means no cap, so the sum is left unclamped; with max 90, spare 80
        // plus 30 gives 90.
        if (0 <= MaxSpareAmmoCount)
        {
            m_SpareAmmoCount = Mathf.Min(m_SpareAmmoCount, MaxSpareAmmoCount);
        }
    }

    public bool CanReloadAmmo()
    {
        // The check is != 0, so an unlimited (negative) supply passes as well as a positive one.
        return (m_MagazineAmmoCount < MaxMagazineAmmoCount) && (m_SpareAmmoCount != 0);
    }

    /// <summary>
    /// 予備弾からマガジンが満タンになるまで込める
    /// </summary>
    /// <returns>込めた弾数</returns>
    public int ReloadAmmo()
    {
        if (!CanReloadAmmo())
        {
            return 0;
        }
        // Max 30, magazine 12, spare 10 gives nPush 18, cut to 10, leaving spare 0 and magazine
        // 22; with spare -1 all 18 go in and spare stays -1.
        int nPush = MaxMagazineAmmoCount - m_MagazineAmmoCount;
        if (0 <= m_SpareAmmoCount)
        {
            nPush = Mathf.Min(nPush, m_SpareAmmoCount);
            m_SpareAmmoCount -= nPush;
        }
        m_MagazineAmmoCount += nPush;
        if (OnReloadAmmo != null)
        {
            OnReloadAmmo(nPush);
        }
        return nPush;
    }

    /// <summary>
    /// マガジンから最大i_Count発取り出す
    /// </summary>
    /// <returns>取り出した弾数</returns>
    public int PopAmmoFromMagazine(int i_Count)
    {
        // Clamp turns a negative request into 0 and never takes more than is loaded: magazine 2,
        // request 3 returns 2.
        int nPop = Mathf.Clamp(i_Count, 0, m_MagazineAmmoCount);
        m_MagazineAmmoCount -= nPop;
        return nPop;
    }

    /// <summary>
    /// デバッグ用：マガジン満タン・予備弾90発
    /// </summary>
    public void NinteyAmmo()
    {
        m_MagazineAmmoCount = MaxMagazineAmmoCount;
        m_SpareAmmoCount = 90;
    }
    #endregion

    /// <summary>
    /// 発射可能かどうか（マガジンに弾があるか）
    /// </summary>
    public override bool CanFire()
    {
        return (CurrentStrengthParams != null) && (0 < m_MagazineAmmoCount);
    }

    /// <summary>
    /// 弾道のブレ（マズルから目標への線を軸とする円錐の角度）内で目標位置をランダムにずらす
    /// </summary>
    /// <param name="i_vTarget">目標位置</param>
    /// <param name="i_Rate">ブレの割合（0：ブレなし）</param>
    public Vector3 OffsetBallisticPosition(Vector3 i_vTarget, float i_Rate)
    {
        Vector3 vDir = i_vTarget - MuzzlePosition;
        float fDist = vDir.magnitude;
        float fAngle = CurrentMuzzleBlur * i_Rate;
        // At zero distance the look direction is undefined, and a zero angle means no scatter, so
        // the target comes back unchanged in both cases.
        if (fDist <= 0f || fAngle <= 0f)
        {
            return i_vTarget;
        }
        // The angle is capped at 89 degrees because tan grows without bound toward 90. For
        // example, distance 10, CurrentMuzzleBlur 2 and rate 0.5 give 1 degree and a radius of
        // about 0.175.
        float fRadius = fDist * Mathf.Tan(Mathf.Min(fAngle, 89f) * Mathf.Deg2Rad);
        Vector2 vRand = Random.insideUnitCircle * fRadius;
        Quaternion qRot = Quaternion.LookRotation(vDir / fDist);
        return i_vTarget + qRot * new Vector3(vRand.x, vRand.y, 0f);
    }

    /// <summary>
    /// 着弾エフェクト再生（このクライアントのみ）
    /// </summary>
    public void PlayHitEffectOnLocal(ITakeDamageObject i_Target, Vector3 i_vPos, Quaternion i_qRot, bool i_bHead)
    {
        if (EffectController == null)
        {
            return;
        }
        // A head hit wins over everything else; otherwise field objects get the cover effect and
        // any other target the object effect.
        int nHash = i_bHead ? FxHash_HitHead : ((i_Target is CFieldObject) ? FxHash_HitCover : FxHash_HitObj);
        EffectController.PlayAtPoint(i_vPos, i_qRot, nHash);
    }

    /// <summary>
    /// フィールドオブジェクトへのヒットSE（ローカルプレイヤーの射撃）
    /// </summary>
    protected void PlayHitSe(CFieldObject i_FieldObject)
    {
        if (i_FieldObject == null || AudioController == null)
        {
            return;
        }
        AudioController.Play(AudioClipHash_HitObject);
    }
}
