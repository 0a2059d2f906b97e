/*
 * Wraps a Unity Animator for the player character. It caches hashed parameter, state and tag
 * identifiers, exposes the Animator's parameters as typed properties, and reports which state the
 * base layer is in or is moving to. All identifiers are hashed together by one static initializer,
 * which the first getter call triggers; every getter checks the shared flag before returning a
 * cached value. Awake runs the base-class setup and then finds the Animator index of each weapon
 * layer by name. The weight, state-check and reset methods rely on those indices. Clip events
 * arrive through the AnimEvent_ methods, which validate or parse their argument and forward it to
 * callbacks installed through write-only properties.
 */
using UnityEngine;
using System;

public class CPlayerAnimator : CAnimatorController
{
	//===========================================================
	// Static Members
	//===========================================================
	#region Static Members
	//-------------------------------------
	// for AdjustLayerFlags
	//-------------------------------------
	public static int LayerFlag_BaseLayer = 1;
	/// <summary>
	/// Each flag equals 1 shifted left by the matching ELayer value: Shotgun is 1, giving 2, and
	/// SubmachineGun is 7, giving 128. NameToLayerFlags builds its masks the same way, so these
	/// constants and its results can be mixed freely. There is no flag for the assault-rifle name
	/// because that name resolves to the base layer.
	/// </summary>
	public static int LayerFlag_Shotgun = 2;
	public static int LayerFlag_Handgun = 4;
	public static int LayerFlag_RocketLauncher = 8;
	public static int LayerFlag_HandGrenade = 16;
	public static int LayerFlag_GrenadeLauncher = 32;
	public static int LayerFlag_SniperRifle = 64;
	public static int LayerFlag_SubmachineGun = 128;

	/// <summary>
	/// These are the short layer names that clip event strings use. NameToLayer compares them
	/// exactly, while NameToLayerFlags matches them as prefixes at each token position. "aslt"
	/// resolves to ELayer.Base rather than to a layer of its own.
	/// </summary>
	public static string LayerShortName_BaseLayer = "base";
	public static string LayerShortName_AssaultRifle = "aslt";
	public static string LayerShortName_Shotgun = "sgun";
	public static string LayerShortName_Handgun = "hgun";
	public static string LayerShortName_RockerLauncher = "rktl";
	public static string LayerShortName_HandGrenade = "hgre";
	public static string LayerShortName_GrenadeLauncher = "grel";
	public static string LayerShortName_SniperRifle = "snip";
	public static string LayerShortName_SubmachineGun = "smg";
    #endregion

	//===========================================================
	// Public Materials
	//===========================================================
	#region Public Materials
	public enum EActionState
	{
		/// <summary>
		/// The numeric values, not the names, are written to the integer ActionState parameter.
		/// Renumbering a member therefore changes what the Animator receives. Values 8 and 9 are
		/// not declared here.
		/// </summary>
		Idle = 0,
		Move = 1,
		StandingCoverIdle = 2,
		StandingCoverMove = 3,
		CrouchingCoverIdle = 4,
		CrouchingCoverMove = 5,
		StandingAim = 6,
		Rescue = 7,

		Down = 10,
		Die = 11,
	}
	public enum ELayer
	{
		/// <summary>
		/// Declaration order sets each layer's bit position in the flag masks and the order
		/// GetCurrentMainLayer searches. Reordering the members would change both.
		/// </summary>
		Base,
		Shotgun,
		Handgun,
		RocketLauncher,
		HandGrenade,
		GrenadeLauncher,
		SniperRifle,
		SubmachineGun,
	}
	#endregion
	#region Public Properties
	/// <summary>
	/// Animatorにアクセスせずに、Base layerのIndexを取得する。
	/// </summary>
	public int LayerIndex_BaseLayer {
		// Returns the index that Awake cached. It is -1 before Awake has run, or when no layer
		// info is named "Base Layer".
		get {
			return m_LayerIndex_BaseLayer;
		}
	}

	/// <summary>
	/// OnTransitionBegin raises this only for base-layer transitions. It passes false when the
	/// target state's name ends in L, and true for every other target state.
	/// </summary>
	public event Action<bool> OnWeaponHandCheckTiming;
	#endregion
	// Animator parameters
	#region Animator Parameters
	#region MoveSpeed
	private static bool _StaticFieldIniitalized = false;
	/// <summary>
	/// Like every underscore field in this class, this holds 0 until InitializeSaticField runs.
	/// Code outside this class should read the property forms, which run the initializer first,
	/// rather than the public fields directly.
	/// </summary>
	public static int _ParamId_MoveSpeed;
	/// <summary>
	/// Hashes every parameter name, full state path and tag with Animator.StringToHash in a single
	/// pass. It then leaves the shared flag true so later getters skip the work. State hashes are
	/// built from full paths such as "Base Layer.StandingCover.IdleL", so they match
	/// AnimatorStateInfo.fullPathHash and not shortNameHash.
	/// </summary>
	private static void InitializeSaticField() {
		_StaticFieldIniitalized = true;
		_ParamId_MoveSpeed = Animator.StringToHash("MoveSpeed");
		_ParamId_AimX = Animator.StringToHash("AimX");
		_ParamId_AimY = Animator.StringToHash("AimY");
		_ParamId_ActionState = Animator.StringToHash("ActionState");
		_ParamId_MoveDirX = Animator.StringToHash("MoveDirX");
		_ParamId_MoveDirZ = Animator.StringToHash("MoveDirZ");
		_ParamId_IsFiring = Animator.StringToHash("IsFiring");
		_ParamId_ClimbOver = Animator.StringToHash("ClimbOver");
		_ParamId_Put = Animator.StringToHash("Put");
		_ParamId_Reload = Animator.StringToHash("Reload");
		_ParamId_ChangeWeapon = Animator.StringToHash("ChangeWeapon");
		_ParamId_ReloadSpeed = Animator.StringToHash("ReloadSpeed");
		_ParamId_Rescue = Animator.StringToHash("Rescue");
		_StateHash_BaseLayer_Idle = Animator.StringToHash(StateName_BaseLayer_Idle);
		_StateHash_BaseLayer_Move = Animator.StringToHash(StateName_BaseLayer_Move);
		_StateHash_BaseLayer_Reload = Animator.StringToHash(StateName_BaseLayer_Reload);
		_StateHash_BaseLayer_Put = Animator.StringToHash(StateName_BaseLayer_Put);
		_StateHash_BaseLayer_ChangeWeapon = Animator.StringToHash(StateName_BaseLayer_ChangeWeapon);
		_StateHash_BaseLayer_StandingCover_IdleL = Animator.StringToHash(StateName_BaseLayer_StandingCover_IdleL);
		_StateHash_BaseLayer_StandingCover_IdleR = Animator.StringToHash(StateName_BaseLayer_StandingCover_IdleR);
		_StateHash_BaseLayer_StandingCover_ReloadL = Animator.StringToHash(StateName_BaseLayer_StandingCover_ReloadL);
		_StateHash_BaseLayer_StandingCover_ReloadR = Animator.StringToHash(StateName_BaseLayer_StandingCover_ReloadR);
		_StateHash_BaseLayer_StandingCover_ChangeWeaponL = Animator.StringToHash(StateName_BaseLayer_StandingCover_ChangeWeaponL);
		_StateHash_BaseLayer_StandingCover_ChangeWeaponR = Animator.StringToHash(StateName_BaseLayer_StandingCover_ChangeWeaponR);
		_StateHash_BaseLayer_StandingCover_PutL = Animator.StringToHash(StateName_BaseLayer_StandingCover_PutL);
		_StateHash_BaseLayer_StandingCover_PutR = Animator.StringToHash(StateName_BaseLayer_StandingCover_PutR);
		_StateHash_BaseLayer_CrouchingCover_IdleL = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_IdleL);
		_StateHash_BaseLayer_CrouchingCover_IdleR = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_IdleR);
		_StateHash_BaseLayer_CrouchingCover_ReloadL = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_ReloadL);
		_StateHash_BaseLayer_CrouchingCover_ReloadR = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_ReloadR);
		_StateHash_BaseLayer_CrouchingCover_ChangeWeaponL = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_ChangeWeaponL);
		_StateHash_BaseLayer_CrouchingCover_ChangeWeaponR = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_ChangeWeaponR);
		_StateHash_BaseLayer_CrouchingCover_PutL = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_PutL);
		_StateHash_BaseLayer_CrouchingCover_PutR = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_PutR);
		_StateHash_BaseLayer_CrouchingCover_ClimbOverL = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_ClimbOverL);
		_StateHash_BaseLayer_CrouchingCover_ClimbOverR = Animator.StringToHash(StateName_BaseLayer_CrouchingCover_ClimbOverR);
		_StateHash_BaseLayer_StandingAim_ClimbOver = Animator.StringToHash(StateName_BaseLayer_StandingAim_ClimbOver);
		_StateHash_BaseLayer_StandingAim_Idle = Animator.StringToHash(StateName_BaseLayer_StandingAim_Idle);
		_StateHash_BaseLayer_StandingAim_Reload = Animator.StringToHash(StateName_BaseLayer_StandingAim_Reload);
		_StateHash_BaseLayer_StandingAim_ChangeWeapon = Animator.StringToHash(StateName_BaseLayer_StandingAim_ChangeWeapon);
		_StateHash_BaseLayer_StandingAim_FireA = Animator.StringToHash(StateName_BaseLayer_StandingAim_FireA);
		_StateHash_BaseLayer_StandingAim_FireB = Animator.StringToHash(StateName_BaseLayer_StandingAim_FireB);
		_StateHash_BaseLayer_Down = Animator.StringToHash(StateName_BaseLayer_Down);
		_StateHash_BaseLayer_DownLoop = Animator.StringToHash(StateName_BaseLayer_DownLoop);
		_StateHash_BaseLayer_Die = Animator.StringToHash(StateName_BaseLayer_Die);
		_StateHash_BaseLayer_Rise = Animator.StringToHash(StateName_BaseLayer_Rise);
		_StateHash_BaseLayer_FinishKill = Animator.StringToHash(StateName_BaseLayer_FinishKill);
		_StateHash_BaseLayer_FinishKillDie = Animator.StringToHash(StateName_BaseLayer_FinishKillDie);
		_StateHash_BaseLayer_Trapped = Animator.StringToHash(StateName_BaseLayer_Trapped);
		_StateHash_BaseLayer_OutGameIdle = Animator.StringToHash(StateName_BaseLayer_OutGameIdle);
		_StateHash_BaseLayer_Rescue_IdleRescue = Animator.StringToHash(StateName_BaseLayer_Rescue_IdleRescue);
		_StateHash_BaseLayer_Rescue_DoRescue = Animator.StringToHash(StateName_BaseLayer_Rescue_DoRescue);
		// The tag "Reload" hashes to the same value as the Reload parameter name. The two never
		// meet, because tag hashes are compared only with AnimatorStateInfo.tagHash and parameter
		// ids are only passed to Animator setters.
		_TagHash_CoverIdle = Animator.StringToHash("CoverIdle");
		_TagHash_Reload = Animator.StringToHash("Reload");
		_TagHash_Fire = Animator.StringToHash("Fire");
		_TagHash_ChangeWeapon = Animator.StringToHash("ChangeWeapon");
		_TagHash_PutAction = Animator.StringToHash("PutAction");

	}
	/// <summary>
	/// Every ParamId_, StateHash_ and TagHash_ getter follows this pattern: if the shared flag is
	/// false, hash everything, then return the cached field.
	/// </summary>
	public static int ParamId_MoveSpeed {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_MoveSpeed;
		}
	}
    #endregion
	#region AimX
    public static int _ParamId_AimX;	// for static initialized
	public static int ParamId_AimX {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_AimX;
		}
	}
    #endregion
	#region AimY
    public static int _ParamId_AimY;	// for static initialized
	public static int ParamId_AimY {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_AimY;
		}
	}
    #endregion
	#region ActionState
    public static int _ParamId_ActionState;	// for static initialized
	/// <summary>
	/// ActionState and ActionStateInt both write through this id, so they set the same integer
	/// parameter.
	/// </summary>
	public static int ParamId_ActionState {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_ActionState;
		}
	}
    #endregion
	#region MoveDirX
    public static int _ParamId_MoveDirX;	// for static initialized
	public static int ParamId_MoveDirX {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_MoveDirX;
		}
	}
    #endregion
	#region MoveDirZ
    public static int _ParamId_MoveDirZ;	// for static initialized
	public static int ParamId_MoveDirZ {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_MoveDirZ;
		}
	}
    #endregion
	#region IsFiring
    public static int _ParamId_IsFiring;	// for static initialized
	public static int ParamId_IsFiring {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_IsFiring;
		}
	}
    #endregion
	#region ClimbOver
    public static int _ParamId_ClimbOver;	// for static initialized
	public static int ParamId_ClimbOver {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_ClimbOver;
		}
	}
    #endregion
	#region Put
    public static int _ParamId_Put;	// for static initialized
	public static int ParamId_Put {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_Put;
		}
	}
    #endregion
	#region Reload
    public static int _ParamId_Reload;	// for static initialized
	public static int ParamId_Reload {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_Reload;
		}
	}
    #endregion
	#region ChangeWeapon
    public static int _ParamId_ChangeWeapon;	// for static initialized
	public static int ParamId_ChangeWeapon {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_ChangeWeapon;
		}
	}
    #endregion
	#region ReloadSpeed
    public static int _ParamId_ReloadSpeed;	// for static initialized
	public static int ParamId_ReloadSpeed {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_ReloadSpeed;
		}
	}
    #endregion
	#region Rescue
    public static int _ParamId_Rescue;	// for static initialized
	public static int ParamId_Rescue {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _ParamId_Rescue;
		}
	}
	#endregion
	#endregion
	// State paths
	#region Animation State Path
	public const string LayerName_BaseLayer = "Base Layer";
	/// <summary>
	/// These must equal the Animator's layer names exactly. Awake compares them with the m_Name of
	/// each base-class layer info, and any layer with no matching name keeps index -1.
	/// </summary>
	public const string LayerName_Shotgun = "Shotgun";
	public const string LayerName_Handgun = "Handgun";
	public const string LayerName_RocketLauncher = "RocketLauncher";
	public const string LayerName_HandGrenade = "HandGrenade";
	public const string LayerName_GrenadeLauncher = "GrenadeLauncher";
	public const string LayerName_SniperRifle = "SniperRifle";
	public const string LayerName_SubmachineGun = "SubmachineGun";
	/// <summary>
	/// A full path is the layer name, a dot, and the state path: "Base Layer" + ".Idle" gives "Base
	/// Layer.Idle". ResetParameters passes this string to Animator.Play, and InitializeSaticField
	/// hashes each path for fullPathHash comparisons.
	/// </summary>
	public const string StateName_BaseLayer_Idle = LayerName_BaseLayer + ".Idle";
	public const string StateName_BaseLayer_Move = LayerName_BaseLayer + ".Move";
	public const string StateName_BaseLayer_Reload = LayerName_BaseLayer + ".Reload";
	public const string StateName_BaseLayer_Put = LayerName_BaseLayer + ".Put";
	public const string StateName_BaseLayer_ChangeWeapon = LayerName_BaseLayer + ".ChangeWeapon";
	/// <summary>
	/// Paths with a middle segment name states inside a sub-state machine of the base layer. The
	/// segment is part of the full path, so it changes the hash.
	/// </summary>
	public const string StateName_BaseLayer_StandingCover_IdleL = LayerName_BaseLayer + ".StandingCover.IdleL";
	public const string StateName_BaseLayer_StandingCover_IdleR = LayerName_BaseLayer + ".StandingCover.IdleR";
	public const string StateName_BaseLayer_StandingCover_ReloadL = LayerName_BaseLayer + ".StandingCover.ReloadL";
	public const string StateName_BaseLayer_StandingCover_ReloadR = LayerName_BaseLayer + ".StandingCover.ReloadR";
	public const string StateName_BaseLayer_StandingCover_ChangeWeaponL = LayerName_BaseLayer + ".StandingCover.ChangeWeaponL";
	public const string StateName_BaseLayer_StandingCover_ChangeWeaponR = LayerName_BaseLayer + ".StandingCover.ChangeWeaponR";
	public const string StateName_BaseLayer_StandingCover_PutL = LayerName_BaseLayer + ".StandingCover.PutL";
	public const string StateName_BaseLayer_StandingCover_PutR = LayerName_BaseLayer + ".StandingCover.PutR";
	public const string StateName_BaseLayer_CrouchingCover_IdleL = LayerName_BaseLayer + ".CrouchingCover.IdleL";
	public const string StateName_BaseLayer_CrouchingCover_IdleR = LayerName_BaseLayer + ".CrouchingCover.IdleR";
	public const string StateName_BaseLayer_CrouchingCover_ReloadL = LayerName_BaseLayer + ".CrouchingCover.ReloadL";
	public const string StateName_BaseLayer_CrouchingCover_ReloadR = LayerName_BaseLayer + ".CrouchingCover.ReloadR";
	public const string StateName_BaseLayer_CrouchingCover_ChangeWeaponL = LayerName_BaseLayer + ".CrouchingCover.ChangeWeaponL";
	public const string StateName_BaseLayer_CrouchingCover_ChangeWeaponR = LayerName_BaseLayer + ".CrouchingCover.ChangeWeaponR";
	public const string StateName_BaseLayer_CrouchingCover_PutL = LayerName_BaseLayer + ".CrouchingCover.PutL";
	public const string StateName_BaseLayer_CrouchingCover_PutR = LayerName_BaseLayer + ".CrouchingCover.PutR";
	public const string StateName_BaseLayer_CrouchingCover_ClimbOverL = LayerName_BaseLayer + ".CrouchingCover.ClimbOverL";
	public const string StateName_BaseLayer_CrouchingCover_ClimbOverR = LayerName_BaseLayer + ".CrouchingCover.ClimbOverR";
	public const string StateName_BaseLayer_StandingAim_ClimbOver = LayerName_BaseLayer + ".StandingAim.ClimbOver";
	public const string StateName_BaseLayer_StandingAim_Idle = LayerName_BaseLayer + ".StandingAim.Idle";
	public const string StateName_BaseLayer_StandingAim_Reload = LayerName_BaseLayer + ".StandingAim.Reload";
	public const string StateName_BaseLayer_StandingAim_ChangeWeapon = LayerName_BaseLayer + ".StandingAim.ChangeWeapon";
	public const string StateName_BaseLayer_StandingAim_FireA = LayerName_BaseLayer + ".StandingAim.FireA";
	public const string StateName_BaseLayer_StandingAim_FireB = LayerName_BaseLayer + ".StandingAim.FireB";
	public const string StateName_BaseLayer_Down = LayerName_BaseLayer + ".Down";
	public const string StateName_BaseLayer_DownLoop = LayerName_BaseLayer + ".DownLoop";
	public const string StateName_BaseLayer_Die = LayerName_BaseLayer + ".Die";
	public const string StateName_BaseLayer_Rise = LayerName_BaseLayer + ".Rise";
	public const string StateName_BaseLayer_FinishKill = LayerName_BaseLayer + ".FinishKill";
	public const string StateName_BaseLayer_FinishKillDie = LayerName_BaseLayer + ".FinishKillDie";
	public const string StateName_BaseLayer_Trapped = LayerName_BaseLayer + ".Trapped";
	public const string StateName_BaseLayer_OutGameIdle = LayerName_BaseLayer + ".OutGameIdle";
	public const string StateName_BaseLayer_Rescue_IdleRescue = LayerName_BaseLayer + ".Rescue.IdleRescue";
	public const string StateName_BaseLayer_Rescue_DoRescue = LayerName_BaseLayer + ".Rescue.DoRescue";
	#endregion
	// State hashes
	#region Animation State Hash
	public static int _StateHash_BaseLayer_Idle;
	/// <summary>
	/// These fields are public but stay 0 until the initializer runs. Compare hashes through the
	/// StateHash_ properties.
	/// </summary>
	public static int _StateHash_BaseLayer_Move;
	public static int _StateHash_BaseLayer_Reload;
	public static int _StateHash_BaseLayer_Put;
	public static int _StateHash_BaseLayer_ChangeWeapon;
	public static int _StateHash_BaseLayer_StandingCover_IdleL;
	public static int _StateHash_BaseLayer_StandingCover_IdleR;
	public static int _StateHash_BaseLayer_StandingCover_ReloadL;
	public static int _StateHash_BaseLayer_StandingCover_ReloadR;
	public static int _StateHash_BaseLayer_StandingCover_ChangeWeaponL;
	public static int _StateHash_BaseLayer_StandingCover_ChangeWeaponR;
	public static int _StateHash_BaseLayer_StandingCover_PutL;
	public static int _StateHash_BaseLayer_StandingCover_PutR;
	public static int _StateHash_BaseLayer_CrouchingCover_IdleL;
	public static int _StateHash_BaseLayer_CrouchingCover_IdleR;
	public static int _StateHash_BaseLayer_CrouchingCover_ReloadL;
	public static int _StateHash_BaseLayer_CrouchingCover_ReloadR;
	public static int _StateHash_BaseLayer_CrouchingCover_ChangeWeaponL;
	public static int _StateHash_BaseLayer_CrouchingCover_ChangeWeaponR;
	public static int _StateHash_BaseLayer_CrouchingCover_PutL;
	public static int _StateHash_BaseLayer_CrouchingCover_PutR;
	public static int _StateHash_BaseLayer_CrouchingCover_ClimbOverL;
	public static int _StateHash_BaseLayer_CrouchingCover_ClimbOverR;
	public static int _StateHash_BaseLayer_StandingAim_ClimbOver;
	public static int _StateHash_BaseLayer_StandingAim_Idle;
	public static int _StateHash_BaseLayer_StandingAim_Reload;
	public static int _StateHash_BaseLayer_StandingAim_ChangeWeapon;
	public static int _StateHash_BaseLayer_StandingAim_FireA;
	public static int _StateHash_BaseLayer_StandingAim_FireB;
	public static int _StateHash_BaseLayer_Down;
	public static int _StateHash_BaseLayer_DownLoop;
	public static int _StateHash_BaseLayer_Die;
	public static int _StateHash_BaseLayer_Rise;
	public static int _StateHash_BaseLayer_FinishKill;
	public static int _StateHash_BaseLayer_FinishKillDie;
	public static int _StateHash_BaseLayer_Trapped;
	public static int _StateHash_BaseLayer_OutGameIdle;
	public static int _StateHash_BaseLayer_Rescue_IdleRescue;
	public static int _StateHash_BaseLayer_Rescue_DoRescue;

	public static int StateHash_BaseLayer_Idle {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Idle;
		}
	}
	public static int StateHash_BaseLayer_Move {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Move;
		}
	}
	public static int StateHash_BaseLayer_Reload {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Reload;
		}
	}
	public static int StateHash_BaseLayer_Put {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Put;
		}
	}
	public static int StateHash_BaseLayer_ChangeWeapon {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_ChangeWeapon;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_IdleL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_IdleL;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_IdleR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_IdleR;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_ReloadL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_ReloadL;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_ReloadR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_ReloadR;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_ChangeWeaponL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_ChangeWeaponL;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_ChangeWeaponR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_ChangeWeaponR;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_PutL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_PutL;
		}
	}
	public static int StateHash_BaseLayer_StandingCover_PutR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingCover_PutR;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_IdleL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_IdleL;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_IdleR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_IdleR;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_ReloadL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_ReloadL;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_ReloadR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_ReloadR;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_ChangeWeaponL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_ChangeWeaponL;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_ChangeWeaponR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_ChangeWeaponR;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_PutL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_PutL;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_PutR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_PutR;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_ClimbOverL {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_ClimbOverL;
		}
	}
	public static int StateHash_BaseLayer_CrouchingCover_ClimbOverR {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_CrouchingCover_ClimbOverR;
		}
	}
	public static int StateHash_BaseLayer_StandingAim_ClimbOver {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingAim_ClimbOver;
		}
	}
	public static int StateHash_BaseLayer_StandingAim_Idle {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingAim_Idle;
		}
	}
	public static int StateHash_BaseLayer_StandingAim_Reload {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingAim_Reload;
		}
	}
	public static int StateHash_BaseLayer_StandingAim_ChangeWeapon {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingAim_ChangeWeapon;
		}
	}
	public static int StateHash_BaseLayer_StandingAim_FireA {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingAim_FireA;
		}
	}
	public static int StateHash_BaseLayer_StandingAim_FireB {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_StandingAim_FireB;
		}
	}
	public static int StateHash_BaseLayer_Down {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Down;
		}
	}
	public static int StateHash_BaseLayer_DownLoop {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_DownLoop;
		}
	}
	public static int StateHash_BaseLayer_Die {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Die;
		}
	}
	public static int StateHash_BaseLayer_Rise {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Rise;
		}
	}
	public static int StateHash_BaseLayer_FinishKill {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_FinishKill;
		}
	}
	public static int StateHash_BaseLayer_FinishKillDie {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_FinishKillDie;
		}
	}
	public static int StateHash_BaseLayer_Trapped {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Trapped;
		}
	}
	public static int StateHash_BaseLayer_OutGameIdle {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_OutGameIdle;
		}
	}
	public static int StateHash_BaseLayer_Rescue_IdleRescue {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Rescue_IdleRescue;
		}
	}
	public static int StateHash_BaseLayer_Rescue_DoRescue {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _StateHash_BaseLayer_Rescue_DoRescue;
		}
	}
	#endregion
	// Tag hashes
	#region Tag Hash
	public static int _TagHash_CoverIdle;
	/// <summary>
	/// These tag hashes match any state carrying the tag, whatever its path. The reload,
	/// change-weapon, put, fire and cover-idle checks use them instead of path hashes.
	/// </summary>
	public static int _TagHash_Reload;
	public static int _TagHash_Fire;
	public static int _TagHash_ChangeWeapon;
	public static int _TagHash_PutAction;
	
	public static int TagHash_CoverIdle {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _TagHash_CoverIdle;
		}
	}
	public static int TagHash_Reload {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _TagHash_Reload;
		}
	}
	public static int TagHash_Fire {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _TagHash_Fire;
		}
	}
	public static int TagHash_ChangeWeapon {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _TagHash_ChangeWeapon;
		}
	}
	public static int TagHash_PutAction {
		get {
			if (!_StaticFieldIniitalized)
				InitializeSaticField();
			return _TagHash_PutAction;
		}
	}
	#endregion

	#region Animation Event Function
	/// <summary>
	/// The Fire, Reload and ChangeWeapon callbacks receive the layer that raised the event. The
	/// PlayAudio callback receives a layer flag mask built like the LayerFlag_ constants, plus a
	/// clip name.
	/// </summary>
	public delegate void AnimEventDelegate_Fire(ELayer i_eLayer);
	public delegate void AnimEventDelegate_Reload(ELayer i_eLayer);
	public delegate void AnimEventDelegate_ChangeWeapon(ELayer i_eLayer);
	public delegate void AnimEventDelegate_PutItem();
	public delegate void AnimEventDelegate_FinishKillFar();
	public delegate void AnimEventDelegate_PlayAudio(int i_LayerFlags, string i_ClipName);

	/// <summary>
	/// Each callback stays null until its property is set. The AnimEvent_ methods test for null
	/// before invoking, so events with no callback are dropped without error.
	/// </summary>
	AnimEventDelegate_Fire m_AnimEvent_Fire = null;
	AnimEventDelegate_Reload m_AnimEvent_Reload = null;
	AnimEventDelegate_ChangeWeapon m_AnimEvent_ChangeWeapon = null;
	AnimEventDelegate_PutItem m_AnimEvent_PutItem = null;
	AnimEventDelegate_FinishKillFar m_AnimEvent_FinishKillFar = null;
	AnimEventDelegate_PlayAudio m_AnimEvent_PlayAudio = null;

	/// <summary>
	/// Each setter replaces any earlier callback rather than combining with it, so only the last
	/// one assigned is called. Assigning null detaches it.
	/// </summary>
	public AnimEventDelegate_Fire AnimEventCallback_Fire {
		set {
			m_AnimEvent_Fire = value;
		}
	}
	public AnimEventDelegate_Reload AnimEventCallback_Reload {
		set {
			m_AnimEvent_Reload = value;
		}
	}
	public AnimEventDelegate_ChangeWeapon AnimEventCallback_ChangeWeapon {
		set {
			m_AnimEvent_ChangeWeapon = value;
		}
	}
	public AnimEventDelegate_PutItem AnimEventCallback_PutItem {
		set {
			m_AnimEvent_PutItem = value;
		}
	}
	public AnimEventDelegate_FinishKillFar AnimEventCallback_FinishKillFar {
		set {
			m_AnimEvent_FinishKillFar = value;
		}
	}
	public AnimEventDelegate_PlayAudio AnimEventCallback_PlayAudio {
		set {
			m_AnimEvent_PlayAudio = value;
		}
	}
	#endregion
	#region Public Properties
	/// <summary>
	/// The float properties read or write an Animator parameter by its cached id. Without an
	/// Animator, the getter returns 0 and the setter does nothing.
	/// </summary>
	public float MoveSpeed {
		get {
			if (m_Animator != null) {
				return m_Animator.GetFloat(ParamId_MoveSpeed);
			}
			return 0F;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetFloat(ParamId_MoveSpeed, value);
			}
		}
	}

	public float AimX {
		get {
			if (m_Animator != null) {
				return m_Animator.GetFloat(ParamId_AimX);
			}
			return 0F;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetFloat(ParamId_AimX, value);
			}
		}
	}

	public float AimY {
		get {
			if (m_Animator != null) {
				return m_Animator.GetFloat(ParamId_AimY);
			}
			return 0F;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetFloat(ParamId_AimY, value);
			}
		}
	}

	/// <summary>
	/// The stored integer is cast to the enum without a range check, so a value written through
	/// ActionStateInt comes back as an unnamed EActionState. Without an Animator the getter reports
	/// Idle.
	/// </summary>
	public EActionState ActionState {
		get {
			if (m_Animator != null) {
				return (EActionState)(m_Animator.GetInteger(ParamId_ActionState));
			}
			return EActionState.Idle; // とりあえず
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetInteger(ParamId_ActionState, (int)value);
			}
		}
	}

	/// <summary>
	/// This is a write-only raw form of ActionState. It lets callers set integers that EActionState
	/// does not declare.
	/// </summary>
	public int ActionStateInt {
		set {
			if (m_Animator != null) {
				m_Animator.SetInteger(ParamId_ActionState, value);
			}
		}
	}


	public float MoveDirX {
		get {
			if (m_Animator != null) {
				return m_Animator.GetFloat(ParamId_MoveDirX);
			}
			return 0F;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetFloat(ParamId_MoveDirX, value);
			}
		}
	}

	public float MoveDirZ {
		get {
			if (m_Animator != null) {
				return m_Animator.GetFloat(ParamId_MoveDirZ);
			}
			return 0F;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetFloat(ParamId_MoveDirZ, value);
			}
		}
	}

	/// <summary>
	/// This reads and writes the IsFiring bool parameter directly. It is a parameter flag, not a
	/// trigger, so it stays set until written false, for example by ResetParameters.
	/// </summary>
	public bool IsFiring {
		get {
			if (m_Animator != null) {
				return m_Animator.GetBool(ParamId_IsFiring);
			}
			return false;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetBool(ParamId_IsFiring, value);
			}
		}
	}

	/// <summary>
	/// Returns true when the base layer's current state is tagged Reload, or when that layer is
	/// mid-transition into a state tagged Reload. This gives the same answer as
	/// CheckAnimState_Reload with IncludeToFrom. It reads the layer info through GetLayerInfo
	/// rather than asking the Animator.
	/// </summary>
	public bool IsReloading
	{
		get
		{
			ILayerInfo baseLayerInfo = GetLayerInfo(LayerIndex_BaseLayer);

			bool isInTransition =  baseLayerInfo.IsInTransition && (baseLayerInfo.NextStateInfo.tagHash == TagHash_Reload);
			bool isReload = (baseLayerInfo.CurrentStateInfo.tagHash == TagHash_Reload);
			if(isInTransition || isReload)
			{
				return true;
			}
			return false;
		}
		
	}
	
	/// <summary>
	/// This is a write-only trigger: true calls SetTrigger and false calls ResetTrigger. A set
	/// trigger stays pending until a transition consumes it or it is reset, so writing false
	/// cancels a request not yet taken. Put, Reload, ChangeWeapon and Rescue follow the same
	/// pattern.
	/// </summary>
	public bool ClimbOver {
		// write only
		set {
			if (m_Animator != null) {
				if (value) {
					m_Animator.SetTrigger(ParamId_ClimbOver);
				}
				else {
					m_Animator.ResetTrigger(ParamId_ClimbOver);
				}
			}
		}
	}
	
	public bool Put {
		// write only
		set {
			if (m_Animator != null) {
				if (value) {
					m_Animator.SetTrigger(ParamId_Put);
				}
				else {
					m_Animator.ResetTrigger(ParamId_Put);
				}
			}
		}
	}
	/// <summary>
	/// Requests the reload trigger. Whether the base layer actually entered a reload state can be
	/// checked afterwards through IsReloading or CheckAnimState_Reload.
	/// </summary>
	public bool Reload {
		// write only
		set {
			
			if (m_Animator != null) {
				if (value) {
					m_Animator.SetTrigger(ParamId_Reload);
				}
				else {
					m_Animator.ResetTrigger(ParamId_Reload);
				}
			}
		}
	}
	public bool ChangeWeapon {
		// write only
		set {
			if (m_Animator != null) {
				if (value) {
					m_Animator.SetTrigger(ParamId_ChangeWeapon);
				}
				else {
					m_Animator.ResetTrigger(ParamId_ChangeWeapon);
				}
			}
		}
	}
	
	/// <summary>
	/// This float parameter's value is passed to the Animator unchanged. With no Animator the
	/// getter returns 0.
	/// </summary>
	public float ReloadSpeed {
		get {
			if (m_Animator != null) {
				return m_Animator.GetFloat(ParamId_ReloadSpeed);
			}
			return 0F;
		}
		set {
			if (m_Animator != null) {
				m_Animator.SetFloat(ParamId_ReloadSpeed, value);
			}
		}
	}

	public bool Rescue {
		// write only
		set {
			if (m_Animator != null) {
				if (value) {
					m_Animator.SetTrigger(ParamId_Rescue);
				}
				else {
					m_Animator.ResetTrigger(ParamId_Rescue);
				}
			}
		}
	}
	#endregion
	#region Public Methods
	/// <summary>
	/// Sets Animator.speed, which scales playback of every layer together. Unlike the parameter
	/// properties, it does not test m_Animator first, so it requires the Animator to be assigned.
	/// </summary>
	public void SetBaseSpeed(float i_BaseSpeed)
	{
		m_Animator.speed = i_BaseSpeed;
	}
	/// <summary>
	/// Compares the whole name exactly and case-sensitively against each short name. "aslt" and any
	/// unrecognised name, including an empty one, both give ELayer.Base, so the result cannot tell
	/// a base-layer name from an unknown one.
	/// </summary>
	public static ELayer NameToLayer(string i_Name) {
		if (i_Name == LayerShortName_BaseLayer) {
			return ELayer.Base;
		} else
		if (i_Name == LayerShortName_AssaultRifle) {
			return ELayer.Base;
		} else
		if (i_Name == LayerShortName_Shotgun) {
			return ELayer.Shotgun;
		} else
		if (i_Name == LayerShortName_Handgun) {
			return ELayer.Handgun;
		} else
		if (i_Name == LayerShortName_RockerLauncher) {
			return ELayer.RocketLauncher;
		} else
		if (i_Name == LayerShortName_HandGrenade) {
			return ELayer.HandGrenade;
		} else
		if (i_Name == LayerShortName_GrenadeLauncher) {
			return ELayer.GrenadeLauncher;
		} else
		if (i_Name == LayerShortName_SniperRifle) {
			return ELayer.SniperRifle;
		} else
		if (i_Name == LayerShortName_SubmachineGun) {
			return ELayer.SubmachineGun;
		}
		// とりあえず
		return ELayer.Base;
	}
	/// <summary>
	/// Turns a '|'-separated list of short names into a bit mask. For "sgun|hgun": position 0
	/// matches "sgun", giving Shotgun (bit 2). The next '|' is at 4, so scanning moves to 5, which
	/// matches "hgun", giving Handgun (bit 4). No further '|' follows, so the result is 6. Unknown
	/// tokens add nothing, and an empty string gives 0.
	/// </summary>
	public static int NameToLayerFlags(string i_Name) {
		int layerFlags = 0;

		int pos = 0;
		int end = i_Name.Length;
		// pos is the start of the token being examined. The loop ends once pos becomes -1, which
		// happens when no delimiter follows or a delimiter is the last character.
		while (0 <= pos) {
			const char DELIM_CHAR = '|';

			ELayer? eLayer = null;
			// This overload compares only as many characters as the short name has, starting at
			// pos. So "sgun" matches a token "sgun" and also one beginning "sgunx". A remainder
			// shorter than the short name compares unequal.
			if (string.Compare(i_Name, pos, LayerShortName_BaseLayer, 0, LayerShortName_BaseLayer.Length) == 0) {
				eLayer = ELayer.Base;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_AssaultRifle, 0, LayerShortName_AssaultRifle.Length) == 0) {
				eLayer = ELayer.Base;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_Shotgun, 0, LayerShortName_Shotgun.Length) == 0) {
				eLayer = ELayer.Shotgun;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_Handgun, 0, LayerShortName_Handgun.Length) == 0) {
				eLayer = ELayer.Handgun;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_RockerLauncher, 0, LayerShortName_RockerLauncher.Length) == 0) {
				eLayer = ELayer.RocketLauncher;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_HandGrenade, 0, LayerShortName_HandGrenade.Length) == 0) {
				eLayer = ELayer.HandGrenade;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_GrenadeLauncher, 0, LayerShortName_GrenadeLauncher.Length) == 0) {
				eLayer = ELayer.GrenadeLauncher;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_SniperRifle, 0, LayerShortName_SniperRifle.Length) == 0) {
				eLayer = ELayer.SniperRifle;
			} else
			if (string.Compare(i_Name, pos, LayerShortName_SubmachineGun, 0, LayerShortName_SubmachineGun.Length) == 0) {
				eLayer = ELayer.SubmachineGun;
			}
			if (eLayer != null) {
				// The bit position is the ELayer value: Handgun is 2, so this ORs in 4. A name
				// given twice sets the same bit twice and has no further effect.
				layerFlags |= 1 << (int)eLayer;
			}
			
			// Looks for the next delimiter at or after the current token's start. For "sgun|" the
			// delimiter at 4 is the last character, so 4 + 1 < 5 fails and pos becomes -1 instead
			// of pointing past the end.
			pos = i_Name.IndexOf(DELIM_CHAR, pos);
			if (0 <= pos) {
				if (pos + 1 < end) {
					pos++;
				} else {
					pos = -1;
				}
			}
		}

		return layerFlags;
	}
	/// <summary>
	/// Tests one layer's bit in a mask. With mask 6 and Handgun, the bit is 4 and 6 &amp; 4 == 4,
	/// so the result is true. With Base the bit is 1, 6 &amp; 1 is 0, and the result is false. A
	/// null layer always gives false.
	/// </summary>
	public static bool IsTargetLayer(int i_LayerFlags, ELayer? i_eLayer) {
		if (i_eLayer == null) {
			return false;
		}
		int layerFlag = 1 << (int)i_eLayer;
		if ((i_LayerFlags & layerFlag) == layerFlag) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// AssaultRifle, SniperRifle, SubmachineGun and any unlisted type all map to ELayer.Base. So
	/// this method never returns the SniperRifle or SubmachineGun layers, even though GetLayerIndex
	/// can resolve them.
	/// </summary>
	public static ELayer WeaponTypeToLayer(EWeaponType i_eType) {
		switch (i_eType) {
		case EWeaponType.AssaultRifle:
			return ELayer.Base;
		case EWeaponType.Shotgun:
			return ELayer.Shotgun;
		case EWeaponType.Handgun:
			return ELayer.Handgun;
		case EWeaponType.RocketLauncher:
			return ELayer.RocketLauncher;
		case EWeaponType.HandGrenade:
			return ELayer.HandGrenade;
		case EWeaponType.GrenadeLauncher:
			return ELayer.GrenadeLauncher;
		case EWeaponType.SniperRifle:
			return ELayer.Base;
		case EWeaponType.SubmachineGun:
			return ELayer.Base;
		default:
			return ELayer.Base;
		}
	}
	/// <summary>
	/// Returns the index Awake found for the layer. It returns -1 when the Animator has no layer of
	/// that name, and also for integers cast to ELayer that match no case.
	/// </summary>
	public int GetLayerIndex(ELayer i_eLayer) {
		switch (i_eLayer) {
		case ELayer.Base:
			return m_LayerIndex_BaseLayer;
		case ELayer.Shotgun:
			return m_LayerIndex_Shotgun;
		case ELayer.Handgun:
			return m_LayerIndex_Handgun;
		case ELayer.RocketLauncher:
			return m_LayerIndex_RocketLauncher;
		case ELayer.HandGrenade:
			return m_LayerIndex_HandGrenade;
		case ELayer.SniperRifle:
			return m_LayerIndex_SniperRifle;
		case ELayer.GrenadeLauncher:
			return m_LayerIndex_GrenadeLauncher;
		case ELayer.SubmachineGun:
			return m_LayerIndex_SubmachineGun;
		default:
			return -1;
		}
	}
	/// <summary>
	/// Does nothing when there is no Animator or the layer is missing, so callers need not check
	/// GetLayerIndex themselves.
	/// </summary>
	public void SetLayerWeight(ELayer i_eLayer, float i_Weight) {
		int layerIndex = GetLayerIndex(i_eLayer);
		if (m_Animator == null || layerIndex < 0) {
			return;
		}

		m_Animator.SetLayerWeight(layerIndex, i_Weight);
	}
	/// <summary>
	/// Reports 0 for a missing layer or a missing Animator. GetCurrentMainLayer therefore treats an
	/// absent layer as unweighted.
	/// </summary>
	public float GetLayerWeight(ELayer i_eLayer) {
		int layerIndex = GetLayerIndex(i_eLayer);
		if (m_Animator == null || layerIndex < 0) {
			return 0F;
		}

		return m_Animator.GetLayerWeight(layerIndex);
	}
	/// <summary>
	/// Walks ELayer in declaration order, skipping Base, and returns the first layer with weight
	/// above 0. With Shotgun at 0 and Handgun at 0.5 it returns Handgun. If Shotgun is also 0.2,
	/// Shotgun wins because it comes first. When every weapon layer is 0 or missing, the result is
	/// Base.
	/// </summary>
	public ELayer GetCurrentMainLayer() {
		//-----------------------------------
		// ウエイト0.0fはスルー:最初に重み付けのあるレイヤを返す
		//-----------------------------------
		foreach (ELayer eLayerCheck in Enum.GetValues(typeof(ELayer))) {
			if (eLayerCheck == ELayer.Base) {
				continue;
			}
			if (0.0F < GetLayerWeight(eLayerCheck)) {
				return eLayerCheck;
			}
		}
		return ELayer.Base;
	}
	/// <summary>
	/// Applies a state predicate to one layer's cached state info, choosing the current state, the
	/// next state or both according to the mode. It returns false when there is no Animator, before
	/// looking at the layer info at all.
	/// </summary>
	private bool CheckAnimState(
		CLayerInfo i_LayerInfo,
		AnimStateCheckDelegate i_CheckAnimState,
		EAnimTransitionCheck i_eTransitionCheck)
	{
		if (m_Animator == null) {
			return false;
		}

		switch (i_eTransitionCheck) {
		// Matches only when the layer is settled. During any transition this mode returns false,
		// even if the current state matches.
		case EAnimTransitionCheck.Exclude: // 移行中は除く:現在ステートのみチェック
			if (i_LayerInfo.m_IsInTransition == false
				&& i_CheckAnimState(ref i_LayerInfo.m_CurrentStateInfo)
			) {
				return true;
			}
			break;
		// During a transition only the destination state is tested. Otherwise the current state is
		// tested.
		case EAnimTransitionCheck.IncludeTo: // 移行中:遷移先ステートをチェック
			if (i_LayerInfo.m_IsInTransition) {
				if (i_CheckAnimState(ref i_LayerInfo.m_NextStateInfo)) {
					return true;
				}
			} else {
				if (i_CheckAnimState(ref i_LayerInfo.m_CurrentStateInfo)) {
					return true;
				}
			}
			break;
		// Tests the current state whether or not a transition is running, so it still matches
		// while that state is being left.
		case EAnimTransitionCheck.IncludeFrom: // 移行中:遷移前ステートをチェック
			if (i_CheckAnimState(ref i_LayerInfo.m_CurrentStateInfo)
			) {
				return true;
			}
			break;
		// Matches if either the current state or, during a transition, the destination state
		// passes the predicate.
		case EAnimTransitionCheck.IncludeToFrom: // 移行中:いずれかのステートをチェック
			if (i_CheckAnimState(ref i_LayerInfo.m_CurrentStateInfo)	// Fromをチェック
				|| (i_LayerInfo.m_IsInTransition && i_CheckAnimState(ref i_LayerInfo.m_NextStateInfo))	// To側チェック
			) {
				return true;
			}
			break;
		}
		return false;
	}
	/// <summary>
	/// Every CheckAnimState_ wrapper indexes the layer infos with the base-layer index. This
	/// requires Awake to have found "Base Layer"; with index -1 the array access fails.
	/// </summary>
	public bool CheckAnimState_Reload(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Reload, i_eTransitionCheck);
	}
	public bool CheckAnimState_ChangeWeapon(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_ChangeWeapon, i_eTransitionCheck);
	}
	public bool CheckAnimState_Put(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Put, i_eTransitionCheck);
	}
	public bool CheckAnimState_DefaultIdle(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Idle, i_eTransitionCheck);
	}
	/// <summary>
	/// The static Is...NameHash helpers expect a full path hash, as in
	/// AnimatorStateInfo.fullPathHash. A short name hash never equals these values.
	/// </summary>
	public static bool IsStandingCoverIdleNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_StandingCover_IdleL
			|| i_NameHash == StateHash_BaseLayer_StandingCover_IdleR
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_StandingCoverIdle(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_StandingCoverIdle, i_eTransitionCheck);
	}
	public static bool IsCrouchingCoverIdleNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_CrouchingCover_IdleL
			|| i_NameHash == StateHash_BaseLayer_CrouchingCover_IdleR
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_CrouchingCoverIdle(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_CrouchingCoverIdle, i_eTransitionCheck);
	}
	/// <summary>
	/// Selects states by the CoverIdle tag rather than by path. It can match more states than the
	/// standing and crouching idle checks, which compare only their two L and R paths each.
	/// </summary>
	public bool CheckAnimState_CoverIdle(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_CoverIdle, i_eTransitionCheck);
	}
	public static bool IsCrouchingClimbOverNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_CrouchingCover_ClimbOverL
			|| i_NameHash == StateHash_BaseLayer_CrouchingCover_ClimbOverR
		) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Matches only the climb-over state under StandingAim. The crouching-cover climb-over states
	/// are tested separately by IsCrouchingClimbOverNameHash.
	/// </summary>
	public static bool IsClimbOverNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_StandingAim_ClimbOver
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_CrouchingClimbOver(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_CrouchingClimbOver, i_eTransitionCheck);
	}
	public bool CheckAnimState_ClimbOver(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_ClimbOver, i_eTransitionCheck);
	}
	public static bool IsAimIdleNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_StandingAim_Idle
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_AimIdle(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_AimIdle, i_eTransitionCheck);
	}
	public static bool IsFireNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_StandingAim_FireA
			|| i_NameHash == StateHash_BaseLayer_StandingAim_FireB
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_Fire(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Fire, i_eTransitionCheck);
	}
	/// <summary>
	/// Covers both the Down state and DownLoop. A caller checking for "down" stays true while the
	/// character passes from one to the other.
	/// </summary>
	public static bool IsDownNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_Down
			|| i_NameHash == StateHash_BaseLayer_DownLoop
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_Down(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Down, i_eTransitionCheck);
	}
	public bool CheckAnimState_Rise(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Rise, i_eTransitionCheck);
	}
	/// <summary>
	/// Covers both the Die state and FinishKillDie, so either death state counts as dead.
	/// </summary>
	public static bool IsDieNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_Die
			|| i_NameHash == StateHash_BaseLayer_FinishKillDie
		) {
			return true;
		}
		return false;
	}
	public bool CheckAnimState_Die(EAnimTransitionCheck i_eTransitionCheck) {
		CLayerInfo layerInfo = m_aLayerInfos[LayerIndex_BaseLayer];
		return CheckAnimState(layerInfo, _CheckAnimState_Die, i_eTransitionCheck);
	}
	/// <summary>
	/// Returns true for the listed idle, move, cover-idle, aim-idle, fire and rescue-idle states.
	/// Reload, change-weapon, put, climb-over, down, die and every other state return false.
	/// </summary>
	public static bool IsUseWeaponHandIKNameHash(int i_NameHash) {
		if (i_NameHash == StateHash_BaseLayer_Idle
			|| i_NameHash == StateHash_BaseLayer_Move
			|| i_NameHash == StateHash_BaseLayer_StandingCover_IdleL
			|| i_NameHash == StateHash_BaseLayer_StandingCover_IdleR
			|| i_NameHash == StateHash_BaseLayer_CrouchingCover_IdleL
			|| i_NameHash == StateHash_BaseLayer_CrouchingCover_IdleR
			|| i_NameHash == StateHash_BaseLayer_StandingAim_Idle
			|| i_NameHash == StateHash_BaseLayer_StandingAim_FireA
			|| i_NameHash == StateHash_BaseLayer_StandingAim_FireB
			|| i_NameHash == StateHash_BaseLayer_Rescue_IdleRescue
		) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Puts the controller back in a neutral state. It writes zero floats and Idle to the
	/// parameters, clears the IsFiring flag, and clears pending ClimbOver, Put and Reload triggers.
	/// It then jumps the base layer straight to Idle.
	/// </summary>
	public void ResetParameters()
	{
		MoveSpeed = 0F;
		AimX = 0F;
		AimY = 0F;
		ActionState = EActionState.Idle;
		MoveDirX = 0F;
		MoveDirZ = 0F;
		IsFiring = false;
		ClimbOver = false;
		Put = false;
		Reload = false;
		
		if(m_Animator != null)
		{
			// Animator.Play switches to the state at once instead of waiting for a transition.
			// Clearing the triggers first keeps a pending one from carrying the layer straight
			// back out of Idle.
			m_Animator.Play(StateName_BaseLayer_Idle, m_LayerIndex_BaseLayer);
		}
	}
	#endregion
	#region MonoBehaviour Methods
	/// <summary>
	/// Each index stays -1 until Awake finds a layer with the matching name. GetLayerIndex hands
	/// out -1 for any layer not found.
	/// </summary>
	private int m_LayerIndex_BaseLayer = -1;
	private int m_LayerIndex_Shotgun = -1;
	private int m_LayerIndex_Handgun = -1;
	private int m_LayerIndex_RocketLauncher = -1;
	private int m_LayerIndex_HandGrenade = -1;
	private int m_LayerIndex_GrenadeLauncher = -1;
	private int m_LayerIndex_SniperRifle = -1;
	private int m_LayerIndex_SubmachineGun = -1;
	
	/// <summary>
	/// Runs the base-class Awake first, because the layer info array it scans is read only after
	/// that call. It then records the index of each recognised layer name.
	/// </summary>
	protected override void Awake()
	{
		// This is set before base.Awake() so the value is already true while the base-class Awake
		// runs.
		UseNetwork = true;
		
		base.Awake();

		// Each layer info's m_Name is compared exactly with the layer name constants. If two
		// layers carry the same name, the later index overwrites the earlier one.
		for (int index = 0; index < m_aLayerInfos.Length; index++) {
			if (m_aLayerInfos[index].m_Name == LayerName_BaseLayer) {
				m_LayerIndex_BaseLayer = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_Shotgun) {
				m_LayerIndex_Shotgun = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_Handgun) {
				m_LayerIndex_Handgun = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_RocketLauncher) {
				m_LayerIndex_RocketLauncher = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_HandGrenade) {
				m_LayerIndex_HandGrenade = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_GrenadeLauncher) {
				m_LayerIndex_GrenadeLauncher = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_SniperRifle) {
				m_LayerIndex_SniperRifle = index;
			} else
			if (m_aLayerInfos[index].m_Name == LayerName_SubmachineGun) {
				m_LayerIndex_SubmachineGun = index;
			}
		}
	}
	
	/// <summary>
	/// Runs when any layer begins a transition, after the base-class handling. Only base-layer
	/// transitions raise OnWeaponHandCheckTiming, and they raise it exactly once per transition.
	/// </summary>
	protected override void OnTransitionBegin(CAnimatorController.CLayerInfo i_Info)
	{
		base.OnTransitionBegin(i_Info);

		// 武器持ち替えアニメ終了タイミング
		if (i_Info.LayerIndex == m_LayerIndex_BaseLayer) {
			// Uses the destination state's full path hash. The choice of true or false therefore
			// reflects the state being entered, not the one being left.
			int hash = i_Info.m_NextStateInfo.fullPathHash;
			if (hash == StateHash_BaseLayer_StandingCover_IdleL
				|| hash == StateHash_BaseLayer_StandingCover_ReloadL
				|| hash == StateHash_BaseLayer_StandingCover_ChangeWeaponL
				|| hash == StateHash_BaseLayer_StandingCover_PutL
				|| hash == StateHash_BaseLayer_CrouchingCover_IdleL
				|| hash == StateHash_BaseLayer_CrouchingCover_ReloadL
				|| hash == StateHash_BaseLayer_CrouchingCover_ChangeWeaponL
				|| hash == StateHash_BaseLayer_CrouchingCover_PutL
				|| hash == StateHash_BaseLayer_CrouchingCover_ClimbOverL
				) {
				if (OnWeaponHandCheckTiming != null) OnWeaponHandCheckTiming.Invoke(false);
			} else {
				if (OnWeaponHandCheckTiming != null) OnWeaponHandCheckTiming.Invoke(true);
			}
		}
	}

	/// <summary>
	/// Returns true only when a clip currently playing on the given layer carries an event whose
	/// function name matches. Null clips and clips without events are skipped, and a clip list with
	/// no match gives false.
	/// </summary>
	private bool ValidateAnimEvent(int i_Layer, string i_EventName)
	{
		AnimatorClipInfo[] clipInfos = m_Animator.GetCurrentAnimatorClipInfo(i_Layer);
		if (clipInfos != null) {
			foreach (AnimatorClipInfo info in clipInfos) {
				if (info.clip != null && info.clip.events != null) {
					foreach (AnimationEvent animEvent in info.clip.events) {
						if (animEvent.functionName == i_EventName) return true;
					}
				}
			}	
		}
		return false;
	}
	
	private bool ParseFireParams(
		string i_Params,
		out ELayer o_eLayer,
		out int o_Pos
	) {
		const char DELIM_CHAR = ';';
		string[] param = i_Params.Split(DELIM_CHAR);
		if (param.Length == 1) {
			// レイヤのみ
			o_eLayer = NameToLayer(param[0]);
			o_Pos = 0;
			return true;
		} else
		if (2 <= param.Length) {
			o_eLayer = NameToLayer(param[0]);
			switch (param[1][0]) {
			case 'C':
			case 'c':
				o_Pos = 0;
				break;
			case 'D':
			case 'd':
				o_Pos = -1;
				break;
			case 'U':
			case 'u':
				o_Pos = +1;
				break;
			default:
				o_Pos = 0;
				break;
			}
			return true;
		}
		// デフォルトはベースレイヤー
		o_eLayer = ELayer.Base;
		o_Pos = 0;
		return false;
	}
	public virtual void AnimEvent_Fire(string i_Params)
	{
	}

	/// <summary>
	/// The clip passes the layer as an int, which is cast to ELayer: 1 becomes Shotgun. Validation
	/// always inspects clips on Animator layer 0, whatever value i_Layer carries. The event is
	/// dropped when none of those clips declares AnimEvent_Reload.
	/// </summary>
	public virtual void AnimEvent_Reload(int i_Layer)
	{
		if (!ValidateAnimEvent(0, "AnimEvent_Reload"))
		{
			return;
		}
		
		if (m_AnimEvent_Reload != null) {
			m_AnimEvent_Reload((ELayer)i_Layer);
		}
	}
	
	/// <summary>
	/// This works like AnimEvent_Reload. It validates against layer 0 clips declaring
	/// AnimEvent_ChangeWeapon, casts the int to ELayer, and forwards it if a callback is set.
	/// </summary>
	public virtual void AnimEvent_ChangeWeapon(int i_Layer)
	{
		if (!ValidateAnimEvent(0, "AnimEvent_ChangeWeapon"))
		{
			return;
		}
		
		if (m_AnimEvent_ChangeWeapon != null) {
			m_AnimEvent_ChangeWeapon((ELayer)i_Layer);
		}
	}

	/// <summary>
	/// Forwards the event with no clip validation. It fires whenever the clip raises it, as long as
	/// a callback is installed.
	/// </summary>
	public virtual void AnimEvent_PutItem() {
		if (m_AnimEvent_PutItem != null) {
			m_AnimEvent_PutItem();
		}
	}

	/// <summary>
	/// Like AnimEvent_PutItem, this forwards unconditionally to its callback when one is set.
	/// </summary>
	public virtual void AnimEvent_FinishKillFar() {
		if (m_AnimEvent_FinishKillFar != null) {
			m_AnimEvent_FinishKillFar();
		}
	}
	
	/// <summary>
	/// The parameter string is split on ';'. "step01" gives mask 1 (base layer) and clip "step01".
	/// "sgun|hgun;step01" gives mask 6 and clip "step01". Fields after the second are ignored.
	/// </summary>
	private bool ParsePlayAudioParams(
		string i_Params,
		out int o_LayerFlags,
		out string o_ClipName
	) {
		const char DELIM_CHAR = ';';
		string[] param = i_Params.Split(DELIM_CHAR);
		if (param.Length == 1) {
			// クリップ名のみ
			o_LayerFlags = LayerFlag_BaseLayer;
			o_ClipName = param[0];
			return true;
		} else
		if (2 <= param.Length) {
			// レイヤフラグ付き
			o_LayerFlags = NameToLayerFlags(param[0]);
			o_ClipName = param[1];
			return true;
		}
		// デフォルトはベースレイヤー
		o_LayerFlags = LayerFlag_BaseLayer;
		o_ClipName = string.Empty;
		return false;
	}
	/// <summary>
	/// Returns early when no callback is set, before parsing. It then passes the parsed mask and
	/// clip name on unchanged. Choosing which layers should actually sound is left to the callback,
	/// for example through IsTargetLayer.
	/// </summary>
	public virtual void AnimEvent_PlayAudio(string i_Params) {
		if (m_AnimEvent_PlayAudio == null) return;
		int layerFlags;
		string clipName;
		if (!ParsePlayAudioParams(i_Params, out layerFlags, out clipName)) return;
		m_AnimEvent_PlayAudio(layerFlags, clipName);
	}
    #endregion

	//===========================================================
	// Check Animation State
	//===========================================================
	#region Check Animation State
	/// <summary>
	/// アニメステート情報を検査するデリゲートです。
	/// </summary>
	/// <param name="i_StateInfo"></param>
	/// <returns>
	/// 条件に一致したときに true を返します。
	/// </returns>
	private delegate bool AnimStateCheckDelegate(
		ref AnimatorStateInfo i_StateInfo
	);
	/// <summary>
	/// Selects which state info CheckAnimState tests while a layer may be mid-transition. The
	/// choices are the settled current state only, the destination, the source, or either of them.
	/// </summary>
	public enum EAnimTransitionCheck {
		Exclude,
		IncludeTo,
		IncludeFrom,
		IncludeToFrom,
	}
	/// <summary>
	/// The predicates are static and read only the state info passed in. Tag-based predicates match
	/// any state carrying the tag, and path-based ones match only the exact full paths named.
	/// </summary>
	private static bool _CheckAnimState_Reload(ref AnimatorStateInfo i_StateInfo) {
		return (i_StateInfo.tagHash == TagHash_Reload);
	}
	private static bool _CheckAnimState_ChangeWeapon(ref AnimatorStateInfo i_StateInfo) {
		return (i_StateInfo.tagHash == TagHash_ChangeWeapon);
	}
	private static bool _CheckAnimState_Put(ref AnimatorStateInfo i_StateInfo) {
		return (i_StateInfo.tagHash == TagHash_PutAction);
	}
	/// <summary>
	/// Matches only "Base Layer.Idle". StandingAim.Idle and OutGameIdle have different full paths
	/// and do not count.
	/// </summary>
	private static bool _CheckAnimState_Idle(ref AnimatorStateInfo i_StateInfo) {
		return (i_StateInfo.fullPathHash == StateHash_BaseLayer_Idle);
	}
	private static bool _CheckAnimState_StandingCoverIdle(ref AnimatorStateInfo i_StateInfo) {
		return (IsStandingCoverIdleNameHash(i_StateInfo.fullPathHash));
	}
	private static bool _CheckAnimState_CrouchingCoverIdle(ref AnimatorStateInfo i_StateInfo) {
		return (IsCrouchingCoverIdleNameHash(i_StateInfo.fullPathHash));
	}
	private static bool _CheckAnimState_CoverIdle(ref AnimatorStateInfo i_StateInfo) {
		return i_StateInfo.tagHash == TagHash_CoverIdle;
	}
	private static bool _CheckAnimState_CrouchingClimbOver(ref AnimatorStateInfo i_StateInfo) {
		return IsCrouchingClimbOverNameHash(i_StateInfo.fullPathHash);
	}
	private static bool _CheckAnimState_ClimbOver(ref AnimatorStateInfo i_StateInfo) {
		return IsClimbOverNameHash(i_StateInfo.fullPathHash);
	}
	private static bool _CheckAnimState_AimIdle(ref AnimatorStateInfo i_StateInfo) {
		return IsAimIdleNameHash(i_StateInfo.fullPathHash);
	}
	private static bool _CheckAnimState_Fire(ref AnimatorStateInfo i_StateInfo) {
		return (i_StateInfo.tagHash == TagHash_Fire);
	}
	private static bool _CheckAnimState_Down(ref AnimatorStateInfo i_StateInfo) {
		return IsDownNameHash(i_StateInfo.fullPathHash);
	}
	private static bool _CheckAnimState_Rise(ref AnimatorStateInfo i_StateInfo) {
		return (i_StateInfo.fullPathHash == StateHash_BaseLayer_Rise);
	}
	private static bool _CheckAnimState_Die(ref AnimatorStateInfo i_StateInfo) {
		return IsDieNameHash(i_StateInfo.fullPathHash);
	}
	#endregion
}
