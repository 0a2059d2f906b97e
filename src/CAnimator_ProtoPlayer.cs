/*
 * Caches Animator hashes for the player's parameters, state tags and full-path state names, and
 * exposes typed setters and getters that drive the inherited m_Animator through those hashes. The
 * hashes are computed lazily: the first read of any public hash property fills every field at
 * once. WeaponTypeToCategoryValue folds the weapon types into the smaller category set stored in
 * the WeaponCategory integer. ResetAllParameters returns the parameters to their defaults and
 * fires the reset trigger.
 */
using UnityEngine;

public class CAnimator_ProtoPlayer : CAnimatorUtil
{
    // Event ID
    private static bool _StaticFieldIniitalized;

    /// <summary>
    /// Parameter hashes stay zero until initialization, so read them only through the public
    /// properties, which trigger it.
    /// </summary>
    private static int _ParamId_MoveSpeed;
    private static int _ParamId_CoverState;
    private static int _ParamId_CoverDir;
    private static int _ParamId_WeaponCategory;
    private static int _ParamId_IsAiming;
    private static int _ParamId_IsFiringWeapon;
    private static int _ParamId_IsReloading;
    private static int _ParamId_IsDead;
    private static int _ParamId_TakeDamage;
    private static int _ParamId_FireWeapon;
    private static int _ParamId_ClimbOver;
    private static int _ParamId_ResetState;

    /// <summary>
    /// Hashes of state tag strings; these are tags, not parameters, so they are not set on the
    /// Animator here.
    /// </summary>
    private static int _TagHash_CoverTransition;
    private static int _TagHash_ChangeDir;
    private static int _TagHash_AimTransition;
    private static int _TagHash_FiringWeapon;

    /// <summary>
    /// Full-path state name hashes, written as layer, then state machine, then state.
    /// </summary>
    private static int _NameHash_FireGun_AimIdle;
    private static int _NameHash_ThrowBomb_AimIdle;
    private static int _NameHash_TakeDamage;

    /// <summary>
    /// Each getter runs the initializer on first use, so callers need no setup call before reading
    /// a hash.
    /// </summary>
    public static int ParamId_MoveSpeed           { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_MoveSpeed; } }
    public static int ParamId_CoverState          { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_CoverState; } }
    public static int ParamId_CoverDir            { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_CoverDir; } }
    public static int ParamId_WeaponCategory      { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_WeaponCategory; } }
    public static int ParamId_IsAiming            { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_IsAiming; } }
    public static int ParamId_IsFiringWeapon      { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_IsFiringWeapon; } }
    public static int ParamId_IsReloading         { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_IsReloading; } }
    public static int ParamId_IsDead              { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_IsDead; } }
    public static int ParamId_TakeDamage          { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_TakeDamage; } }
    public static int ParamId_FireWeapon          { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_FireWeapon; } }
    public static int ParamId_ClimbOver           { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_ClimbOver; } }
    public static int ParamId_ResetState          { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_ResetState; } }

    public static int TagHash_CoverTransition     { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _TagHash_CoverTransition; } }
    public static int TagHash_ChangeDir           { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _TagHash_ChangeDir; } }
    public static int TagHash_AimTransition       { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _TagHash_AimTransition; } }
    public static int TagHash_FiringWeapon        { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _TagHash_FiringWeapon; } }

    public static int NameHash_FireGun_AimIdle    { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _NameHash_FireGun_AimIdle; } }
    public static int NameHash_ThrowBomb_AimIdle  { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _NameHash_ThrowBomb_AimIdle; } }
    public static int NameHash_TakeDamage         { get { if(!_StaticFieldIniitalized) { InitializeSaticField(); } return _NameHash_TakeDamage; } }

    //================================================================================

    public enum EWeaponCategory
    {
        AssaultRifle    = 0,
        Shotgun         = 1,
        Handgun         = 2,
        RocketLauncher  = 3,
        ThrowingWeapon  = 4,
        SniperRifle     = 5,

        /// <summary>
        /// Returned for weapon types with no mapping; it lies outside the 0 to 5 range the other
        /// members use.
        /// </summary>
        Unknown         = -1
    }

    private static void InitializeSaticField()
    {
        // Only this flag guards the whole table, and every field below is assigned in the same
        // call.
        _StaticFieldIniitalized = true;

        _ParamId_MoveSpeed            = Animator.StringToHash("MoveSpeed");
        _ParamId_CoverState           = Animator.StringToHash("CoverState");
        _ParamId_CoverDir             = Animator.StringToHash("CoverDir");
        _ParamId_WeaponCategory       = Animator.StringToHash("WeaponCategory");

        _ParamId_IsAiming             = Animator.StringToHash("IsAiming");
        _ParamId_IsFiringWeapon       = Animator.StringToHash("IsFiringWeapon");
        _ParamId_IsReloading          = Animator.StringToHash("IsReloading");
        _ParamId_IsDead               = Animator.StringToHash("IsDead");

        _ParamId_TakeDamage           = Animator.StringToHash("TakeDamage");
        _ParamId_FireWeapon           = Animator.StringToHash("FireWeapon");
        _ParamId_ClimbOver            = Animator.StringToHash("ClimbOver");
        _ParamId_ResetState           = Animator.StringToHash("ResetState");

        _TagHash_CoverTransition      = Animator.StringToHash("CoverTransition");
        _TagHash_ChangeDir            = Animator.StringToHash("ChangeDir");
        _TagHash_AimTransition        = Animator.StringToHash("AimTransition");
        _TagHash_FiringWeapon         = Animator.StringToHash("FiringWeapon");

        // These strings must match the controller's layer and state machine names exactly, or the
        // hashes will match no state.
        _NameHash_FireGun_AimIdle     = Animator.StringToHash("Base Layer.FireGun.AimIdle");
        _NameHash_ThrowBomb_AimIdle   = Animator.StringToHash("Base Layer.ThrowBomb.AimIdle");

        _NameHash_TakeDamage          = Animator.StringToHash("Base Layer.TakeDamage");
    }

    /// <summary>
    /// Several weapon types share one animation category. For example, GrenadeLauncher yields 1
    /// (Shotgun), SubmachineGun yields 0 (AssaultRifle) and HandGrenade yields 4 (ThrowingWeapon).
    /// </summary>
    public static int WeaponTypeToCategoryValue(EWeaponType i_eType)
    {
        switch (i_eType)
        {
            case EWeaponType.AssaultRifle:      return (int)EWeaponCategory.AssaultRifle;
            case EWeaponType.Shotgun:           return (int)EWeaponCategory.Shotgun;
            case EWeaponType.Handgun:           return (int)EWeaponCategory.Handgun;
            case EWeaponType.RocketLauncher:    return (int)EWeaponCategory.RocketLauncher;
            case EWeaponType.HandGrenade:       return (int)EWeaponCategory.ThrowingWeapon;

            case EWeaponType.GrenadeLauncher:   return (int)EWeaponCategory.Shotgun;
            case EWeaponType.SniperRifle:       return (int)EWeaponCategory.SniperRifle;
            case EWeaponType.SubmachineGun:     return (int)EWeaponCategory.AssaultRifle;
            // Any unlisted type yields -1, which SetWeaponCategory would write to the Animator
            // unchanged.
            default:                            return (int)EWeaponCategory.Unknown;
        }
    }

    //--------------------------------
    // Move
    public void SetMoveSpeed(float i_Speed)     { m_Animator.SetFloat (ParamId_MoveSpeed, i_Speed); }
    /// <summary>
    /// The getters read the Animator's current values back, not a cached copy.
    /// </summary>
    public float GetMoveSpeed()                 { return m_Animator.GetFloat(ParamId_MoveSpeed); }

    public void SetCoverState(int i_State)      { m_Animator.SetInteger (ParamId_CoverState, i_State); }
    public int GetCoverState()                  { return m_Animator.GetInteger (ParamId_CoverState); }

    public void SetCoverDir (int i_Dir)         { m_Animator.SetInteger (ParamId_CoverDir, i_Dir); }
    public int GetCoverDir()                    { return m_Animator.GetInteger (ParamId_CoverDir); }

    /// <summary>
    /// Takes the integer from WeaponTypeToCategoryValue rather than the enum.
    /// </summary>
    public void SetWeaponCategory(int i_Category)   { m_Animator.SetInteger (ParamId_WeaponCategory, i_Category); }
    public int GetWeaponCategory()                  { return m_Animator.GetInteger (ParamId_WeaponCategory); }

    //--------------------------------
    // Action
    public void SetIsAiming (bool i_b)          { m_Animator.SetBool (ParamId_IsAiming, i_b); }
    public bool GetIsAiming()                   { return m_Animator.GetBool (ParamId_IsAiming); }

    public void SetIsFiringWeapon (bool i_b)    { m_Animator.SetBool (ParamId_IsFiringWeapon, i_b); }
    public bool GetIsFiringWeapon()             { return m_Animator.GetBool (ParamId_IsFiringWeapon); }

    public void SetIsDead (bool i_b)            { m_Animator.SetBool(ParamId_IsDead, i_b); }
    public bool GetIsDead()                     { return m_Animator.GetBool(ParamId_IsDead); }

    //--------------------------------
    // Command
    public void SetTakeDamage()                 { m_Animator.SetTrigger (ParamId_TakeDamage); }
    public void SetFireWeapon()                 { m_Animator.SetTrigger (ParamId_FireWeapon); }
    public void SetClimbOver()                  { m_Animator.SetTrigger(ParamId_ClimbOver); }

    /// <summary>
    /// ResetAllParameters calls this; it is the only trigger set there.
    /// </summary>
    public void SetStateReset ()                { m_Animator.SetTrigger (ParamId_ResetState); }

    //--------------------------------

    public void ResetAllParameters ()
    {
        // Category 0 here means AssaultRifle in EWeaponCategory.
        SetMoveSpeed (0.0f);
        SetCoverState (0);
        SetCoverDir (0);
        SetWeaponCategory (0);

        SetIsAiming (false);
        SetIsFiringWeapon (false);
        SetIsDead (false);

        SetStateReset();

        // Restores normal playback rate, since the Animator's speed is not a parameter and the
        // calls above leave it as it was.
        m_Animator.speed = 1.0f;
    }
}
