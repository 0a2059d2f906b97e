/*
 * Implements the player-controlled soldier pawn: weapon slots, hand IK, clothing, boost items,
 * healing, cloaking and shielding timers, character voices, and enemy visibility. Most state
 * changes follow one pattern: a public method applies the change locally, then sends an RPC so
 * other clients run the matching RPC_ method, which ignores the call on the net owner where
 * needed. Update drives the per-frame timers (supply, cloak, shield, respawn invincibility) and
 * resets the cached IK layer index that OnAnimatorIK recomputes on its first call each frame.
 * Animator events registered in Awake call back into reload, weapon-change and audio handling, so
 * weapon swaps started by DoChangeWeapon finish only when the animation fires its event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CPlayerPawn : CBattleFieldPawn, ICategorizedObject, IAttackFieldObject
{
	private APlayerPawnController m_PlayerPawnController;
	private CPlayerAnimator m_PlayerAnimController;

	/// <summary>
	/// One entry per EWeaponSlot value, pre-filled with null in Awake, so the indexer in GetWeapon
	/// and CurrentWeapon never misses a key; an empty slot reads as null.
	/// </summary>
	private Dictionary<EWeaponSlot, AWeapon> m_Weapons;
	private EWeaponSlot m_eCurrentWeaponSlot;
	/// <summary>
	/// Target slot for an animated weapon change; DoChangeWeapon sets it and
	/// AnimEventCallback_ChangeWeapon switches to it when the animation event fires. Restart also
	/// uses it when a hand grenade runs out.
	/// </summary>
	private EWeaponSlot m_eNextWeaponSlot;
	private AWeapon.GetTargetPosDelegate m_GetFireWeaponTargetPos;

	private CWeaponAmmoLoader m_WeaponAmmoLoader;

	/// <summary>
	/// Seconds of respawn invincibility left; set in Restart from the game rules and counted down
	/// in Update. While positive, GetTakeDamageLevel reports EnableButNoDamage.
	/// </summary>
	private float m_InvincibleTimeRemain;

	private List<IBoostItemDef> m_BoostItemList;

	/// <summary>
	/// Edge flag for the cloak timer: UpdateCloaking uses it to detect the start and end of a
	/// cloak, so OnCloakingStart and OnCloakingStop each fire once per cloak.
	/// </summary>
	private bool m_bIsCloaking;
	private float m_CloakingTimeRemain;

	private AProjectile m_ClassActionProjectile;

	/// <summary>
	/// Same edge-detection role as m_bIsCloaking, but for m_ShieldingTimeRemain; IsShielding reads
	/// this flag, whereas IsCloaking reads the timer directly.
	/// </summary>
	private bool m_bIsShielding;
	private float m_ShieldingTimeRemain;
	private GameObject m_ShieldingEffect;

	public const float POS_INTERP_SPEED = 10.0f;
	public const float ROT_INTERP_SPEED = 1440.0f;

	//==========================================

	public readonly static int ActionId_Idle =				APawnAction.NameToId( "Idle" );
	public readonly static int ActionId_StandSearch =		APawnAction.NameToId( "StandSearch" );
	public readonly static int ActionId_StraightMoveTo =	APawnAction.NameToId( "StraightMoveTo" );
	public readonly static int ActionId_PathMoveTo =		APawnAction.NameToId( "PathMoveTo" );
	public readonly static int ActionId_AutoAim =			APawnAction.NameToId( "AutoAim" );
	public readonly static int ActionId_ManualAim =			APawnAction.NameToId( "ManualAim" );
	public readonly static int ActionId_Cover =				APawnAction.NameToId( "Cover" );
	public readonly static int ActionId_CoverClimbOver =	APawnAction.NameToId( "CoverClimbOver" );
	public readonly static int ActionId_ClimbOver =			APawnAction.NameToId( "ClimbOver" );
	public readonly static int ActionId_PutAction =			APawnAction.NameToId( "PutAction" );
	public readonly static int ActionId_Down =				APawnAction.NameToId( "Down" );
	public readonly static int ActionId_Die =				APawnAction.NameToId( "Die" );
	public readonly static int ActionId_FinishKill_Far =	APawnAction.NameToId( "FinishKill_Far" );
	public readonly static int ActionId_Stun =				APawnAction.NameToId( "Stun" );
	public readonly static int ActionId_DebugFreeMove =		APawnAction.NameToId( "DebugFreeMove" );
	public readonly static int ActionId_Rescue =			APawnAction.NameToId( "Rescue" );
	public readonly static int ActionId_Reload =			APawnAction.NameToId("Reload");
	public readonly static int ActionId_Supply =			APawnAction.NameToId("Supply");
	public readonly static int ActionId_ChangeWeapon =		APawnAction.NameToId("ChangeWeapon");

	public static readonly string AudioClipHash_Footstep =		"Footstep";
	public static readonly string AudioClipHash_Heal =			"Heal";
	public static readonly string AudioClipHash_Shield =		"Shield";
	public static readonly string AudioClipHash_Repair =		"Repair";
	public static readonly string AudioClipHash_Cloak =			"Cloak";
	public static readonly string AudioClipHash_ClimbOver =		"ClimbOver";
	public static readonly string AudioClipHash_AimStart =		"AimStart";
	public static readonly string AudioClipHash_FinishKillFar =	"FinishKillFar";
	public static readonly string AudioClipHash_HitShield = "HitShield";

	public static readonly int FxHash_Heal =				CEffectController.EffectNameToHash( "Heal" );
	public static readonly int FxHash_Cloak =				CEffectController.EffectNameToHash( "Cloak" );
	public static readonly int FxHash_RespawnInvincible =	CEffectController.EffectNameToHash( "RespawnInvincible" );
	public static readonly int FxHash_Shield =				CEffectController.EffectNameToHash( "Shield" );
	public static readonly int FxHash_Shield_Bullet =		CEffectController.EffectNameToHash( "ShieldBullet" );
	public static readonly int FxHash_Shield_Explosion =	CEffectController.EffectNameToHash( "ShieldExplorsion" );

	public static readonly float AUTO_RELOAD_SPEED = 0.66f ;
	//==========================================

	[System.Flags()]
	public enum EPlayerVoiceType : int
	{
		/// <summary>
		/// The high bits are routing flags (2D/3D output, private/team audience, loop/one-shot,
		/// alive-only); the low 16 bits give each voice a distinct identifier. For example, Damage
		/// is 2D, private, one-shot and alive-only, with id 2.
		/// </summary>
		Flag_2D =			0x10000000,
		Flag_3D =			0x20000000,
		Flag_Private =		0x01000000,
		Flag_Team =			0x02000000,
		Flag_Loop =			0x00100000,
		Flag_OneShot =		0x00200000,
		Flag_OnlyAlive =	0x00010000,	// 생존 상태일 때만 플레이.

		Invalid				= 0,

		// 플레이어 고유
		Down =				Flag_2D | Flag_Private | Flag_OneShot | 0x0001,
		Damage =			Flag_2D | Flag_Private | Flag_OneShot | Flag_OnlyAlive | 0x0002,
		DownLoop =			Flag_2D | Flag_Private | Flag_Loop | 0x0003,
		DashLoop =			Flag_2D | Flag_Private | Flag_Loop | Flag_OnlyAlive | 0x0004,
		Reload =			Flag_3D | Flag_Private | Flag_OneShot | Flag_OnlyAlive | 0x0005,
		GrenadeWarning =	Flag_2D | Flag_Team | Flag_OneShot | Flag_OnlyAlive | 0x0006,

		// 팀 전개
		Cloak =				Flag_2D | Flag_Team | Flag_OneShot | 0x0007,
		PutMine =			Flag_2D | Flag_Team | Flag_OneShot | 0x0008,
		PutMedicKit =		Flag_2D | Flag_Team | Flag_OneShot | 0x0009,
		PutRepairSystem =	Flag_2D | Flag_Team | Flag_OneShot | 0x000A,
		Resque =			Flag_2D | Flag_Team | Flag_OneShot | 0x000B,
	}

	private enum EPlayerVoiceAttr : int
	{
		PrivateOneShot,			// 한번 재생
		PrivateLoop,			// 반복 재생
		TeamOneShot,			// 팀에게 재생
	}

	public enum EWeaponSlot
	{
		Slot0,
		Slot1,
		Slot2,
		Slot3,
		Slot4,
	}
	public enum EBelongingId : long { NONE = 0, LAST_TIME_EQUIP = -2 }	// weapon slot contents other than a weapon id

	//==========================================

	private CClothesSet m_ClothesSet = new CClothesSet();
	public CClothesSet CurrentClothSet
	{ get { return m_ClothesSet; } }

	public UnityEngine.AI.NavMeshAgent Agent { get; private set; }

	[System.NonSerialized]
	public CoverPoint	currentStayingCoverPoint;
	[System.NonSerialized]
	public CoverPoint	prevStayingCoverPoint;

	public void SetCurrentCoverPoint(CoverPoint coverPoint)
	{
		prevStayingCoverPoint = currentStayingCoverPoint;
		currentStayingCoverPoint = coverPoint;
	}

	/// <summary>
	/// Index of the animator layer whose IK pass drives the hands. Update resets it to -1 each
	/// frame, and OnAnimatorIK recomputes it on its first call of that frame.
	/// </summary>
	private int m_ActiveAnimLayerIndex = -1;

	public APlayerPawnController	PlayerPawnController
	{ get { return m_PlayerPawnController; } }
	public CPlayerAnimator			PlayerAnimController
	{ get { return m_PlayerAnimController; } }

	public EWeaponSlot	CurrentWeaponSlot
	{ get { return m_eCurrentWeaponSlot; } }
	public AWeapon		CurrentWeapon
	{ get { return m_Weapons[m_eCurrentWeaponSlot]; } }

	[SerializeField]
	private Transform m_ChestTransform;
	[SerializeField]
	private Transform m_HeadTransform;

	public Vector3 ChestPosition
	{ get { return (m_ChestTransform != null) ? m_ChestTransform.position : this.AimCenterPosition; } }
	public Vector3 HeadPosition
	{ get { return (m_HeadTransform != null) ? m_HeadTransform.position : this.AimCenterPosition; } }

	public override Vector3 AimCenterPosition
	{ get { return (m_ChestTransform != null) ? m_ChestTransform.position : base.AimCenterPosition; } }
	public override Vector3 AimHeadShotPosition
	{ get { return (m_HeadTransform != null) ? m_HeadTransform.position : base.AimHeadShotPosition; } }

	Coroutine m_WeaponHandSwitchCoroutine;
	private int m_WeaponHand;
	private float m_WeaponHandSwitchRatio;
	private float m_WeaponHandIKWeight;

	private Transform	m_WeaponAttachTransform;
	public Transform	WeaponAttachTransform
	{ get { return m_WeaponAttachTransform; } }

	public AWeapon.GetTargetPosDelegate	GetFireWeaponTargetPosCallback
	{ set { m_GetFireWeaponTargetPos = value; } }

	public CWeaponAmmoLoader	WeaponAmmoLoader
	{ get { return m_WeaponAmmoLoader; } }

	public virtual EObjectAttr ObjectAttr
	{ get { return EObjectAttr.None; } }
	public virtual EObjectCategory ObjectCategory
	{ get { return EObjectCategory.Human; } }

	public AProjectile ClassActionProjectile
	{ get { return m_ClassActionProjectile; } }

	public bool IsCloaking
	{ get { return m_CloakingTimeRemain > 0.0f; } }
	public bool IsShielding
	{ get { return m_bIsShielding; } }

	public override bool CanTakeDamage
	{ get { return CanTakeDamage_Impl( true ); } }
	public override bool CanDowned
	{ get { return true; } }

	public Vector3 AimingMuzzleApproxOffset
	{ get { return this.AimCenterOffset + new Vector3( 0.0f, 0.0f, 0.5f ); } }

	public bool IsSupplyingAmmo
	{
		get
		{
			// Only the owning client tracks supply state, because UpdateSupplyBoxEffect returns
			// early on other clients; reading it anywhere else throws instead of returning a stale
			// false.
			if( IsNetOwner == false )
				throw new System.InvalidOperationException( "Can't call on non-net owner." );

			return m_bSupplyingAmmo;
		}
	}

	public override float MaxHealth
	{ get { return base.MaxHealth; } }

	public override float Defense
	{
		get
		{
			var perfParams = this.CurrentPerfParams;
			return (perfParams == null) ? base.Defense : perfParams.Defense;
		}
	}

	public float MoveSpeedFactor
	{ get { return this.CurrentPerfParams.MoveSpeed; } }

	public float StandSquatSpeedFactor
	{ get { return this.CurrentPerfParams.StandSquatSpeedRatio; } }

	public float ReloadSpeedFactor
	{
		get
		{
			var perfParams = this.CurrentPerfParams;

			float reloadTime = 1.0f;
			if( this.CurrentWeapon != null )
			{
				// The weapon reload time is floored at one frame so the division below never goes
				// to zero.
				reloadTime = Mathf.Max( this.CurrentWeapon.WeaponDef.ReloadTime, Time.deltaTime );
			}

			float charaReloadSpeed = Mathf.Min( 0.9f, perfParams.ReloadSpeed );
			float boostFactor = GetBoostEffectFactor( EBoostEffect.ReloadSpeed );

			// Gives the animator speed that fits the reload animation into the weapon reload time.
			// For example, ReloadSpeed 1.2 is capped to 0.9, and one boost with factor 1.1 gives
			// boostFactor 1.1, so 0.9 + 1.1 - 1 = 1.0. If the animation length equals the weapon
			// reload time, the speed is 1.0; if the weapon reload time is twice as long, it is
			// 0.5.
			return (charaReloadSpeed + boostFactor - 1.0f) * GameDef.CharacterReloadAnimationLength / reloadTime;
		}
	}

	public float ClassPower
	{
		get
		{
			var perfParams = this.CurrentPerfParams;
			// Defaults of 100, 30 and 100 apply only when no performance parameters exist for the
			// current character state.
			return (perfParams == null) ? 100.0f : perfParams.ClassPower;
		}
	}

	public float ClassCoolTime
	{
		get
		{
			var perfParams = this.CurrentPerfParams;
			return (perfParams == null) ? 30.0f : perfParams.ClassCoolTime;
		}
	}

	public float ClassRange
	{
		get
		{
			var perfParams = this.CurrentPerfParams;
			return (perfParams == null) ? 100.0f : perfParams.ClassRange;
		}
	}

	public IAIParams AIParams
	{ get { return GameInfoBase.GetAIParams( this.AiLevel ); } }

	public override float SensingCircleRange
	{ get { return this.AIParams.SensingCircleRange; } }

	public override float VisibilityRange
	{
		get
		{
			if( this.CurrentWeapon == null )
				return 0.0f;

			// Sight distance scales with the weapon reach; for example, a MaxRange of 40 and a
			// coefficient of 0.5 give 20. With no weapon the pawn sees nothing.
			return this.CurrentWeapon.CurrentStrengthParams.MaxRange * this.AIParams.VisibilityCoefficient;
		}
	}

	public override float VisibilityAngle
	{
		get
		{
			// Stand-search widens or narrows the view cone to a fixed 90 degrees, whatever the AI
			// level setting.
			if( CurrentActionId == ActionId_StandSearch )
				return 90.0f;

			return this.AIParams.VisibilityAngle;
		}
	}

	/// <summary>
	/// False while any radio chat voice is still playing; the counter goes up in
	/// PlayRadioChatMessage and down in its finish callback.
	/// </summary>
	public bool CanPlayRadioChatVoice
	{ get { return m_iPlayingRadioChatVoiceCount == 0; } }

	//==========================================

	[SerializeField]
	private Renderer[] m_aFaceMeshRendererList;
	public bool	IsFaceMeshVisible = true;

	[SerializeField]
	private Transform	m_AccessoryHeadTransform;
	[SerializeField]
	private Transform	m_AccessoryFaceTransform;
	[SerializeField]
	private GameObject	m_Projector;
	[SerializeField]
	private Projector createdProjector;
	[SerializeField]
	private List<SkinnedMeshRenderer> bottomList;
	/// <summary>
	/// Original field of view of the shadow projector, saved in createProjector so
	/// SetDiscoveryState_Impl can restore it after hiding the shadow with a field of view of 0.
	/// </summary>
	private float defaultprojectorSize;
	private Transform projectorTrans;

	private bool m_bSupplyingAmmo;

	private GameObject m_RespawnInvincibleEffect;

	//==========================================

	private int m_iPlayingRadioChatVoiceCount;
	private int m_iPlayingTeamVoiceCount;	// 수색 등 팀에게 들리는 보이스 재생 회수
	private EPlayerVoiceType m_iPlayingPrivateVoiceType;
	private EPlayerVoiceType m_iRadioChatRestoreLoopVoiceType;	// 라디오챗 보이스가 끝났을 때 복원할 루프 보이스 타입
	/// <summary>
	/// Damage taken since the last damage voice; DoTakeDamageReaction plays the voice once this
	/// passes 50 and then clears it.
	/// </summary>
	private float m_fDamageVoiceStackDamage;
	private bool m_bInGrenadeAlertRange;

	//==========================================

	public static CPlayerPawn InstantiatePlayerPawn( bool i_bSceneObj, Pb.CPBPlayerPawnInstData i_InstData, System.Type i_PawnControllerClass, Vector3 i_vPos, Quaternion i_qRot, bool i_bReplicate = true )
	{
		// Returns null on a missing instance data, an unknown character id, or a spawned object
		// that is not a CPlayerPawn. In that last case the spawned object is destroyed so it does
		// not linger in the scene.
		if( i_InstData == null )
			return null;

		var defPawn = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef( i_InstData.charaId );
		if( defPawn == null )
			return null;

		// The serialized instance data travels as the single instantiation argument;
		// SetupByInstantiationData on each client expects exactly one byte array.
		APawn pawn = APawn.InstantiatePawn( i_bSceneObj, defPawn.ModelResPath, i_PawnControllerClass, i_vPos, i_qRot, new object[]{ i_InstData.Serializer() }, i_bReplicate );

		CPlayerPawn playerPawn = pawn as CPlayerPawn;
		if( playerPawn == null )
		{
			if( pawn != null )
				CMonoBehaviour.DestroyResource( pawn.gameObject );

			return null;
		}
		return playerPawn;
	}

	public static CPlayerPawn InstantiatePlayerPawn( bool i_bSceneObj, Pb.CPBPlayerPawnInstData i_InstData, System.Type i_PawnControllerClass, CSpawnPoint i_Point )
	{
		if( i_Point == null )
			return null;

		return InstantiatePlayerPawn( i_bSceneObj, i_InstData, i_PawnControllerClass, i_Point.Position, i_Point.Rotation );
	}

	public static bool LoadPlayerPawnSkinnedMesh( CPlayerPawn i_Pawn, int i_ClothesId )
	{
		if( i_Pawn.IsNull() )
			return false;

		string modelResPath;
		// Clothes id 0 means the character's own default model; any other id must resolve to a
		// clothes definition or the load is refused.
		if( i_ClothesId == 0 )
		{
			modelResPath = i_Pawn.CharacterDef.ModelResPath;
		}
		else
		{
			var clothesDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef( i_ClothesId );
			if( clothesDef == null )
				return false;

			modelResPath = clothesDef.ModelResPath;
		}

		if( string.IsNullOrEmpty(modelResPath) )
			return false;

		return APawn.LoadPawnSkinnedMesh( i_Pawn, modelResPath );
	}

	protected override void AddEssentialComponents()
	{
		m_PlayerAnimController = gameObject.AddComponent<CPlayerAnimator>();
		// The animator reports when the weapon should change hands; OnWeaponHandCheckTiming turns
		// that into a hand-switch coroutine.
		m_PlayerAnimController.OnWeaponHandCheckTiming += OnWeaponHandCheckTiming;

		gameObject.AddComponent<CPawnReplicationInfo>();
	}

	public override void PossessedBy( APawnController i_Controller )
	{
		base.PossessedBy( i_Controller );

		m_PlayerPawnController = i_Controller as APlayerPawnController;

		// Hand grenades get fresh ammo whenever a controller takes over the pawn; other weapons
		// are refilled in Restart instead.
		foreach( EWeaponSlot eSlot in System.Enum.GetValues(typeof(EWeaponSlot)) )
		{
			AWeapon weapon = GetWeapon( eSlot );
			if( weapon != null && weapon.WeaponDef.WeaponType == EWeaponType.HandGrenade )
			{
				((IUseAmmoWeapon)weapon).ResetAmmo();
			}
		}
	}
	public override void UnPossessed()
	{
		m_PlayerPawnController = null;

		base.UnPossessed();
	}

	protected override void Restart( float i_Health )
	{
		base.Restart( i_Health );

		// Clears the status icon on the HUD, then resets animator parameters and hides the pawn
		// from enemies before weapons are refilled.
		CUIInGameHud.Current.UITop.UpdateCharacterStatusIcon( (CPawnReplicationData)this.PRI.PRD, false );

		PlayerAnimController.ResetParameters();
		SetDiscoveryState_Impl( false );
		foreach( EWeaponSlot eSlot in System.Enum.GetValues(typeof(EWeaponSlot)) )
		{
			AWeapon weapon = GetWeapon( eSlot );
			IUseAmmoWeapon ammoWeapon = weapon as IUseAmmoWeapon;
			if( ammoWeapon != null )
			{
				// Guns get full ammo on respawn. A hand grenade keeps its count, but if its
				// magazine is empty the pawn switches to m_eNextWeaponSlot so it is not left
				// holding nothing to throw.
				if( weapon.WeaponDef.WeaponType != EWeaponType.HandGrenade )
				{
					ammoWeapon.ResetAmmo();
				}
				else if( ammoWeapon.MagazineAmmoCount == 0 )
				{
					SwitchToWeapon( m_eNextWeaponSlot );
				}
			}
		}

		if( PlayerAnimController != null )
		{
			// Reload speed depends on the now-current weapon, so it is recomputed after any weapon
			// switch above.
			PlayerAnimController.ReloadSpeed = this.ReloadSpeedFactor;
		}

		if( m_PlayerPawnController != null )
		{
			m_PlayerPawnController.OnPawnRestarted();
		}

		if( GameInfoBase != null )
		{
			m_InvincibleTimeRemain = GameInfoBase.GRI.GRD.GameRuleData.RespawnInvincibleTime;
		}

		m_ShieldingTimeRemain = 0.0f; 

		if( m_RespawnInvincibleEffect != null )
		{
			Destroy( m_RespawnInvincibleEffect );
			m_RespawnInvincibleEffect = null;
		}

		// The respawn invincibility effect is shown only during a match, while invincibility time
		// remains, and only to the local player's own team; enemies get it later through
		// SetDiscoveryState_Impl once the pawn is discovered.
		if( AGameInfo.Current.IsMatchInProgress &&
			m_InvincibleTimeRemain > 0.0f &&
			AGameInfo.Current != null &&
			AGameInfo.Current.LocalPlayerController != null &&
			AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId ) &&
			this.EffectController != null )
		{
			m_RespawnInvincibleEffect = this.EffectController.Play( FxHash_RespawnInvincible );
			m_RespawnInvincibleEffect.transform.SetParent( this.transform );
		}
	}

	//==========================================

	public AWeapon	GetWeapon( EWeaponSlot i_eSlot )
	{
		return m_Weapons[ i_eSlot ];
	}

	/// <summary>
	/// Visits occupied slots in dictionary order and skips empty ones. The callback returns false
	/// to stop early, for example once it has found a weapon of a given type.
	/// </summary>
	public void	ForEachWeapon( System.Func< KeyValuePair< EWeaponSlot, AWeapon >, bool > i_Callback )
	{
		if( i_Callback == null )
			return;

		foreach( var keyValue in m_Weapons )
		{
			if( keyValue.Value == null )
				continue;

			if( i_Callback( keyValue ) == false )
				break;
		}
	}

	public void	SetWeapon( EWeaponSlot i_eSlot, AWeapon i_Weapon, bool i_bActivate )
	{
		this.SetWeapon_Impl( i_eSlot, i_Weapon, i_bActivate );

		// Only the owner broadcasts, and the call is buffered so clients that join later also
		// receive the loadout. A null weapon is sent as network id -1.
		if( this.NetworkID != -1 && this.IsNetOwner )
		{
			int netID = (i_Weapon != null ? i_Weapon.NetworkID : -1);

			this.NetworkView.RPC( "RPC_SetWeapon", ENetTargets.OthersBuffered, false,
									(int)i_eSlot,
									netID,
									i_bActivate );
		}
	}

	protected virtual void	SetWeapon_Impl( EWeaponSlot i_eSlot, AWeapon i_Weapon, bool i_bActivate )
	{
		var oldWeapon = m_Weapons[ i_eSlot ];
		// Setting the same weapon again does nothing, so it is neither destroyed nor re-parented.
		if( oldWeapon == i_Weapon )
			return;

		// The replaced weapon is destroyed only on the client that owns it; other clients just
		// drop the reference and let the network destroy the object.
		if( oldWeapon != null && oldWeapon.IsNetOwner )
		{
			CMonoBehaviour.DestroyResource( oldWeapon.gameObject );
		}

		m_Weapons[ i_eSlot ] = i_Weapon;

		if( i_Weapon != null )
		{
			i_Weapon.SetOwnerGameObject( ENetTargets.Local, this.gameObject );

			var tf = this.WeaponAttachTransform;

			// The weapon is snapped onto the hand attach point and hidden; only SwitchToWeapon
			// makes a weapon visible.
			i_Weapon.transform.SetParent( tf );
			i_Weapon.transform.position = tf.position;
			i_Weapon.transform.rotation = tf.rotation;

			i_Weapon.gameObject.SetActive( false );
		}

		if( i_bActivate )
			SwitchToWeapon( i_eSlot );
	}

	[PunRPC] [RPC]
	protected void	RPC_SetWeapon( int i_Slot, int i_WeaponNetworkId, bool i_bActivate )
	{
		if( this.IsNetOwner )
			return;

		// Rejects slot numbers outside EWeaponSlot that arrive over the network. A network id that
		// does not resolve yields a null weapon, which clears the slot.
		if( System.Enum.IsDefined( typeof(EWeaponSlot), i_Slot ) == false )
			return;

		GameObject gameObject = CNetworkManager.FindGameObject( i_WeaponNetworkId );
		AWeapon weapon = gameObject != null ? gameObject.GetComponent<AWeapon>() : null;

		this.SetWeapon_Impl( (EWeaponSlot)i_Slot, weapon, i_bActivate );
	}

	public void	SwitchToWeapon( EWeaponSlot i_eSlot )
	{
		// The old weapon is hidden before the slot index changes. Switching to an empty slot
		// leaves the pawn unarmed, and OnSwitchToWeapon then selects the base animation layer.
		var oldWeapon = m_Weapons[ m_eCurrentWeaponSlot ];
		if( oldWeapon != null )
		{
			oldWeapon.gameObject.SetActive( false );
		}

		m_eCurrentWeaponSlot = i_eSlot;

		var newWeapon = m_Weapons[ m_eCurrentWeaponSlot ];
		if( newWeapon != null )
		{
			newWeapon.gameObject.SetActive( true );
		}

		this.OnSwitchToWeapon( oldWeapon, newWeapon );

		if( this.NetworkID != -1 && this.IsNetOwner )
		{
			// Buffered so that late joiners see the currently held weapon; RPC_SwitchToWeapon
			// ignores it on the owner to avoid switching twice.
			m_NetworkView.RPC( "RPC_SwitchToWeapon", ENetTargets.OthersBuffered, false,
								(int)m_eCurrentWeaponSlot );
		}
		resetShootingBlur ();

	}

	private void resetShootingBlur(){
		if (CurrentWeapon == null) {
			return;
		}
		CurrentWeapon.resetShottngBlurParameter ();
	}

	[PunRPC] [RPC]
	protected virtual void	RPC_SwitchToWeapon( int i_Slot )
	{
		if( this.IsNetOwner )
			return;

		if( System.Enum.IsDefined( typeof(EWeaponSlot), i_Slot ) == false )
			return;

		this.SwitchToWeapon( (EWeaponSlot)i_Slot );
	}

	public static EWeaponSlot	IncrementWeaponSlot( EWeaponSlot i_eSlot )
	{
		// Wraps around the slot range: Slot4 + 1 gives 5, which is not defined, so the first
		// value, Slot0, is used. DecrementWeaponSlot does the reverse, turning Slot0 - 1 into
		// Slot4.
		EWeaponSlot eNextSlot = (EWeaponSlot)((int)i_eSlot + 1);

		if( System.Enum.IsDefined( typeof(EWeaponSlot), eNextSlot ) == false )
		{
			System.Array aValues = System.Enum.GetValues( typeof(EWeaponSlot) );
			eNextSlot = (EWeaponSlot)aValues.GetValue(0);
		}
		return eNextSlot;
	}

	public static EWeaponSlot	DecrementWeaponSlot( EWeaponSlot i_eSlot )
	{
		EWeaponSlot eNextSlot = (EWeaponSlot)((int)i_eSlot - 1);

		if( System.Enum.IsDefined( typeof(EWeaponSlot), eNextSlot ) == false )
		{
			System.Array aValues = System.Enum.GetValues( typeof(EWeaponSlot) );
			eNextSlot = (EWeaponSlot)aValues.GetValue(aValues.Length-1);
		}
		return eNextSlot;
	}

	public EWeaponSlot	GetNextValidWeaponSlot( EWeaponSlot i_eCurrent, bool i_bPrev )
	{
		// Walks the slots in one direction, wrapping around, until it finds an occupied slot. For
		// example, from Slot1 going forward with weapons in Slot0 and Slot3, Slot2 is empty and
		// Slot3 is returned. If only the current slot holds a weapon, the loop comes back to it
		// and the current slot is returned.
		EWeaponSlot eNextCandidate = i_bPrev ? DecrementWeaponSlot(i_eCurrent) : IncrementWeaponSlot(i_eCurrent);

		while( eNextCandidate != i_eCurrent )
		{
			if( this.GetWeapon(eNextCandidate) != null )
				return eNextCandidate;

			eNextCandidate = i_bPrev ? DecrementWeaponSlot(eNextCandidate) : IncrementWeaponSlot(eNextCandidate);
		}
		return i_eCurrent;
	}

	public EWeaponSlot	SwitchToNextWeapon( bool i_bPrev )
	{
		var eNextWeaponSlot =  GetNextValidWeaponSlot( m_eCurrentWeaponSlot, i_bPrev );

		if( eNextWeaponSlot != m_eCurrentWeaponSlot )
		{
			SwitchToWeapon( eNextWeaponSlot );
			return eNextWeaponSlot;
		}
		return m_eCurrentWeaponSlot;
	}

	public Transform getStayingCoverPoint(){
		if (currentStayingCoverPoint == null) {
			// Outside cover, the pawn's own transform stands in for the cover transform.
			return trans;
		}
		return currentStayingCoverPoint.cover.trans;
	}

	protected virtual void	OnSwitchToWeapon( AWeapon i_WeaponOld, AWeapon i_WeaponNew )
	{
		// A missing weapon or definition selects the Base layer, which leaves every weapon layer
		// below at weight 0. Otherwise exactly one weapon layer is set to 1.
		var eNewLayer = (i_WeaponNew != null && i_WeaponNew.WeaponDef != null) ? CPlayerAnimator.WeaponTypeToLayer(i_WeaponNew.WeaponDef.WeaponType) : CPlayerAnimator.ELayer.Base;

		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.Shotgun,			eNewLayer == CPlayerAnimator.ELayer.Shotgun				? 1.0f : 0.0f );
		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.Handgun,			eNewLayer == CPlayerAnimator.ELayer.Handgun				? 1.0f : 0.0f );
		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.RocketLauncher,	eNewLayer == CPlayerAnimator.ELayer.RocketLauncher		? 1.0f : 0.0f );
		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.HandGrenade,		eNewLayer == CPlayerAnimator.ELayer.HandGrenade			? 1.0f : 0.0f );
		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.GrenadeLauncher,	eNewLayer == CPlayerAnimator.ELayer.GrenadeLauncher		? 1.0f : 0.0f );
		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.SniperRifle,		eNewLayer == CPlayerAnimator.ELayer.SniperRifle			? 1.0f : 0.0f );
		this.PlayerAnimController.SetLayerWeight( CPlayerAnimator.ELayer.SubmachineGun,		eNewLayer == CPlayerAnimator.ELayer.SubmachineGun		? 1.0f : 0.0f );

		// 무장 교체 SFX 플레이
		var gameInfo = GameInfoBase;


		bool preventSound = false;

		// Equip sounds are muted outside a running match, for example during loadout before the
		// round starts. They still play when no game info exists.
		if( AGameInfo.Current != null &&
			AGameInfo.Current.IsMatchInProgress == false )
		{
			preventSound = true;
		}	

		if( preventSound == false &&
			i_WeaponNew!=null &&
			i_WeaponNew.AudioController != null  )
		{
			i_WeaponNew.AudioController.Play( AWeapon.AudioClipHash_Equip );
		}

		// Points the ammo loader at the new weapon; weapons that use no ammo set it to null.
		m_WeaponAmmoLoader.SuppliedWeapon = i_WeaponNew as IUseAmmoWeapon;

		if( this.PlayerPawnController != null )
		{
			this.PlayerPawnController.OnSwitchToWeapon( i_WeaponOld, i_WeaponNew );
		}
	}

	public Vector3	GetCurrentWeaponMuzzlePosition()
	{
		AGun gun = this.CurrentWeapon as AGun;
		if( gun != null )
			return gun.MuzzlePosition;

		return this.WeaponAttachTransform.position;
	}

	public void OnWeaponHandCheckTiming( bool i_bRHand )
	{
		// Hand is encoded as 1 for right and -1 for left; repeating the current hand is ignored,
		// and an earlier switch still running is stopped first.
		int hand = i_bRHand ? 1 : -1;
		if( m_WeaponHand == hand )
			return;

		if( m_WeaponHandSwitchCoroutine != null )
		{
			StopCoroutine(m_WeaponHandSwitchCoroutine);
			m_WeaponHandSwitchCoroutine = null;
		}

		m_WeaponHandSwitchCoroutine = StartCoroutine( this.SwitchWeaponHandCoroutine( hand, 0.0f ) );
	}

	private IEnumerator SwitchWeaponHandCoroutine( int i_Hand, float i_Duration )
	{
		if( m_WeaponAttachLTransform == null ||
			m_WeaponAttachRTransform == null ||
			m_WeaponAttachTransform == null )
		{
			yield break;
		}

		var beginTF = (0 <= i_Hand) ? m_WeaponAttachLTransform : m_WeaponAttachRTransform;
		var endTF = (0 <= i_Hand) ? m_WeaponAttachRTransform : m_WeaponAttachLTransform;

		var BeforePosition = beginTF.position;
		var rotation = beginTF.rotation;

		// If the attach point is already on the target hand's transform, nothing changes.
		if( m_WeaponAttachTransform.parent == endTF )
		{
			yield break;
		}

		m_WeaponHand = i_Hand;

		m_WeaponHandSwitchRatio = 0.0f;
		float time = 0.0f;
		while(m_WeaponHandSwitchRatio < 1.0f)
		{
			m_WeaponHandSwitchRatio = 1.0f;

			if(m_WeaponHandSwitchRatio < 1.0f)
			{
				m_WeaponAttachTransform.position = Vector3.Lerp( beginTF.position, endTF.position, m_WeaponHandSwitchRatio );
				m_WeaponAttachTransform.rotation = Quaternion.Slerp( beginTF.rotation, endTF.rotation, m_WeaponHandSwitchRatio );
				yield return null;
			}
			else
			{
				m_WeaponAttachTransform.SetParent( endTF );
				m_WeaponAttachTransform.position = endTF.position;
				m_WeaponAttachTransform.rotation = endTF.rotation;

				// Dividing localScale by lossyScale after re-parenting keeps the attach point at
				// unit world scale. For example, under a parent scaled 0.01 the local scale
				// becomes 100.
				var scale = m_WeaponAttachTransform.localScale;
				var lossyScale = m_WeaponAttachTransform.lossyScale;

				m_WeaponAttachTransform.localScale = new Vector3( scale.x / lossyScale.x,
																scale.y / lossyScale.y,
																scale.z / lossyScale.z );
			}
		}

		m_WeaponHandSwitchCoroutine = null;
	}

	protected void OnAnimatorIK( int i_LayerIndex )
	{
		var animator = this.PlayerAnimController.AnimatorRef;

		// Computed once per frame (Update resets it to -1), so the layer lookup does not run for
		// every IK layer callback.
		if( m_ActiveAnimLayerIndex < 0 )
		{
			CPlayerAnimator.ELayer eActiveLayer = this.PlayerAnimController.GetCurrentMainLayer();
			m_ActiveAnimLayerIndex = this.PlayerAnimController.GetLayerIndex(eActiveLayer);
		}

		if( i_LayerIndex != m_ActiveAnimLayerIndex )
			return;

		// Hand IK weight follows the base layer's animator states. Entering an IK state ramps the
		// weight up with the transition's normalizedTime, for example 0.4 partway through; leaving
		// an IK state ramps it down as 1 - normalizedTime. The weight is 1 between two IK states
		// and 0 between two non-IK states.
		CPlayerAnimator.ILayerInfo layer = this.PlayerAnimController.GetLayerInfo( this.PlayerAnimController.GetLayerIndex( CPlayerAnimator.ELayer.Base ) );
		int crntNameHash;
		int nextNameHash;
		if( layer.IsInTransition == true )
		{
			var crntStateInfo = layer.CurrentStateInfo;
			crntNameHash = crntStateInfo.fullPathHash;
			var nextStateInfo = layer.NextStateInfo;
			nextNameHash = nextStateInfo.fullPathHash;

			if( CPlayerAnimator.IsUseWeaponHandIKNameHash( crntNameHash ) == false &&
				CPlayerAnimator.IsUseWeaponHandIKNameHash( nextNameHash ) == false )
			{
				m_WeaponHandIKWeight = 0.0f;
			}
			else if( CPlayerAnimator.IsUseWeaponHandIKNameHash( crntNameHash ) == false &&
						CPlayerAnimator.IsUseWeaponHandIKNameHash( nextNameHash ) == true )
			{
				var transition = layer.TransitionInfo;
				m_WeaponHandIKWeight = Mathf.Clamp01( transition.normalizedTime );
			}
			else if( CPlayerAnimator.IsUseWeaponHandIKNameHash( crntNameHash ) == true &&
						CPlayerAnimator.IsUseWeaponHandIKNameHash( nextNameHash ) == false )
			{
				var transition = layer.TransitionInfo;
				m_WeaponHandIKWeight = Mathf.Clamp01( 1.0f - transition.normalizedTime );
			}
			else
			{
				m_WeaponHandIKWeight = 1.0f;
			}
		}
		else
		{
			var stateInfo = layer.CurrentStateInfo;
			crntNameHash = stateInfo.fullPathHash;

			if( CPlayerAnimator.IsUseWeaponHandIKNameHash( crntNameHash ) == true )
			{
				m_WeaponHandIKWeight = 1.0f;
			}
			else
			{
				m_WeaponHandIKWeight = 0.0f;
			}
		}

		AGun gun = this.CurrentWeapon as AGun;
		if( gun != null && gun.ForeGripLHandTransform != null && gun.ForeGripRHandTransform != null )
		{
			float lWeight = 0.0f;
			float rWeight = 0.0f;
			
			// Chooses which hand is pinned to the gun's fore-grip from the holding hand and the
			// switch ratio. For example, with the right hand and a ratio of 1.0, the left hand
			// gets the full IK weight and the right hand none, and both are then scaled by the
			// state-based weight above.
			if( 0 <= m_WeaponHand )
			{
				if( m_WeaponHandSwitchRatio < 0.5f )
				{
					//  LOption.RHand.
					lWeight = 0.0f;
					rWeight = 1.0f;
				}
				else
				{
					// ROption.LHand.
					lWeight = 1.0f;
					rWeight = 0.0f;
				}
			}
			else
			{
				if( m_WeaponHandSwitchRatio < 0.5f )
				{
					// ROption.RHand.
					lWeight = 1.0f;
					rWeight = 0.0f;
				}
				else
				{
					// LOption.LHand.
					lWeight = 0.0f;
					rWeight = 1.0f;
				}
			}

			lWeight *= m_WeaponHandIKWeight;
			rWeight *= m_WeaponHandIKWeight;

			animator.SetIKPositionWeight( AvatarIKGoal.LeftHand, lWeight );
			animator.SetIKRotationWeight( AvatarIKGoal.LeftHand, lWeight );
			animator.SetIKPositionWeight( AvatarIKGoal.RightHand, rWeight );
			animator.SetIKRotationWeight( AvatarIKGoal.RightHand, rWeight );
			animator.SetIKPosition( AvatarIKGoal.LeftHand, gun.ForeGripLHandTransform.position );
			animator.SetIKRotation( AvatarIKGoal.LeftHand, gun.ForeGripLHandTransform.rotation );
			animator.SetIKPosition( AvatarIKGoal.RightHand, gun.ForeGripRHandTransform.position );
			animator.SetIKRotation( AvatarIKGoal.RightHand, gun.ForeGripRHandTransform.rotation);
		}
		else
		{
			// Weapons without a fore-grip, such as non-guns, switch hand IK off entirely.
			animator.SetIKPositionWeight( AvatarIKGoal.LeftHand, 0.0f );
			animator.SetIKRotationWeight( AvatarIKGoal.LeftHand, 0.0f );
			animator.SetIKPositionWeight( AvatarIKGoal.RightHand, 0.0f );
			animator.SetIKRotationWeight( AvatarIKGoal.RightHand, 0.0f );
		}
	}

	//==========================================
	// Clothes

	private bool DestroyAccessory( EClothesPosition i_ePos )
	{
		Transform transform = null;
		switch( i_ePos )
		{
		case EClothesPosition.AccessoryHead:	transform = m_AccessoryHeadTransform;	break;
		case EClothesPosition.AccessoryFace:	transform = m_AccessoryFaceTransform;	break;
		}

		if( transform == null )
			return false;

		// Destroys every child under the accessory mount and reports whether anything was there;
		// positions without a mount return false.
		int count = 0;
		foreach( Transform childTransform in transform )
		{
			CMonoBehaviour.DestroyResource( childTransform.gameObject );
			++count;
		}
		return 0 < count;
	}

	public bool RemoveClothes( EClothesPosition i_ePos )
	{
		// Accessory models are destroyed only when the current set actually holds a definition
		// there. The set entry itself is then cleared for all flags given.
		if( i_ePos.HasFlag(EClothesPosition.AccessoryHead) )
		{
			if( m_ClothesSet.DefAccessoryHead.IsNull() == false )
			{
				DestroyAccessory( EClothesPosition.AccessoryHead );
			}
		}
		if( i_ePos.HasFlag(EClothesPosition.AccessoryFace) )
		{
			if( m_ClothesSet.DefAccessoryFace.IsNull() == false )
			{
				DestroyAccessory( EClothesPosition.AccessoryFace );
			}
		}

		return m_ClothesSet.Remove( i_ePos );
	}

	private Transform GetAccessoryAttachToTransform( EClothesPosition i_ePos )
	{
		if( i_ePos.HasFlag(EClothesPosition.AccessoryHead) )
			return m_AccessoryHeadTransform;
		else if( i_ePos.HasFlag(EClothesPosition.AccessoryFace) )
			return m_AccessoryFaceTransform;

		return null;
	}

	public bool LoadClothes( int i_ClothesId )
	{
		var def = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef( i_ClothesId );
		return this.LoadClothes( def );
	}

	public bool LoadClothes( IClothesDef i_ClothesDef )
	{
		// Refuses a null definition, a None position, or an empty model path before anything is
		// removed, so a bad definition never strips what is already worn.
		if( i_ClothesDef.IsNull() || i_ClothesDef.ClothesPosition == EClothesPosition.None )
			return false;

		if( string.IsNullOrEmpty(i_ClothesDef.ModelResPath) )
			return false;

		this.RemoveClothes( i_ClothesDef.ClothesPosition );

		// Accessories, but not full-body All outfits, are loaded asynchronously and parented at
		// zero offset under the head or face mount. Body clothing replaces the skinned mesh
		// directly.
		if( i_ClothesDef.ClothesPosition != EClothesPosition.All && (i_ClothesDef.ClothesPosition & EClothesPosition.AccessoryAll) != 0 )
		{
			Transform attachTransform = GetAccessoryAttachToTransform( i_ClothesDef.ClothesPosition );
			if( attachTransform.IsNull() )
			{
				Debug.LogError( "Can't find Accessory-attach-to transform. Position=" + i_ClothesDef.ClothesPosition );
				return false;
			}

			CMonoSingleton<CResourceManager>.Instance.LoadAsync<GameObject>( i_ClothesDef.ModelResPath, obj =>
			{
				if( obj == null )
				{
					Debug.LogError( "Can't load ClothesID:" + i_ClothesDef.Id + " " + i_ClothesDef.Name );
					return;
				}

				var instanceObj = Instantiate( obj ) as GameObject;
				instanceObj.transform.SetParent( attachTransform );
				instanceObj.transform.localPosition = Vector3.zero;
				instanceObj.transform.localRotation = Quaternion.identity;
				instanceObj.transform.localScale = Vector3.one;
			}
			);
		}
		else
		{
			APawn.LoadPawnSkinnedMesh( this, i_ClothesDef.ModelResPath );
		}

		// A TopsAndBottoms outfit hides the separate bottom meshes; any other clothing position
		// shows them again.
		for( var i = 0;i < bottomList.Count;i++ )
		{
			bottomList[i].gameObject.SetActive( !(i_ClothesDef.ClothesPosition == EClothesPosition.TopsAndBottoms) );
		}

		m_ClothesSet.SetDef( i_ClothesDef );

		// The face is hidden if any worn item asks for it. The flag reaches the renderers through
		// updateHideFaceStatus, which runs in Start.
		bool bHasHideFaceMeshProperty = false;
		foreach( var clothesDef in m_ClothesSet )
		{
			if( clothesDef.HideFaceMesh )
			{
				bHasHideFaceMeshProperty = true;
				break;
			}
		}
		IsFaceMeshVisible = !bHasHideFaceMeshProperty;

		return true;
	}

	public bool LoadClothes( CClothesSet i_ClothesSet )
	{
		if( i_ClothesSet == null ) return false;

		// Applies each of the four positions in turn, removing the position when the set leaves it
		// empty, so the result mirrors the given set.
		if( i_ClothesSet.DefTops.IsNull() )       this.RemoveClothes( EClothesPosition.Tops );
		else                                      this.LoadClothes( i_ClothesSet.DefTops );

		if( i_ClothesSet.DefBottoms.IsNull() )    this.RemoveClothes( EClothesPosition.Bottoms );
		else                                      this.LoadClothes( i_ClothesSet.DefBottoms );

		if( i_ClothesSet.DefAccessoryHead.IsNull() )    this.RemoveClothes( EClothesPosition.AccessoryHead );
		else                                            this.LoadClothes( i_ClothesSet.DefAccessoryHead );

		if( i_ClothesSet.DefAccessoryFace.IsNull() )    this.RemoveClothes( EClothesPosition.AccessoryFace );
		else                                            this.LoadClothes( i_ClothesSet.DefAccessoryFace );

		return true;
	}

	//==========================================

	private void AnimEventCallback_Fire( CPlayerAnimator.ELayer i_eLayer )
	{
	}

	private void AnimEventCallback_Reload( CPlayerAnimator.ELayer i_eLayer )
	{
		// Only the owner changes ammo; other clients get ammo state through the weapon itself.
		if( IsNetOwner == false )
			return;

		// Animation events fire on every weapon layer, so each is matched against the current
		// weapon's layer and the others are ignored, which keeps one reload from counting several
		// times.
		if( this.CurrentWeapon == null || this.CurrentWeapon.WeaponDef == null || CPlayerAnimator.WeaponTypeToLayer( this.CurrentWeapon.WeaponDef.WeaponType ) != i_eLayer )
			return;

		IUseAmmoWeapon ammoWeapon = this.CurrentWeapon as IUseAmmoWeapon;
		if( ammoWeapon != null )
		{
			ammoWeapon.ReloadAmmo();
		}
	}

	private void AnimEventCallback_ChangeWeapon( CPlayerAnimator.ELayer i_eLayer )
	{
		if( IsNetOwner == false )
			return;

		if( this.CurrentWeapon == null || this.CurrentWeapon.WeaponDef == null || CPlayerAnimator.WeaponTypeToLayer( this.CurrentWeapon.WeaponDef.WeaponType ) != i_eLayer )
			return;

		// DoChangeWeapon may have targeted the slot already in hand by the time the event fires;
		// in that case no switch happens.
		if( this.CurrentWeaponSlot == m_eNextWeaponSlot )
			return;

		this.SwitchToWeapon( m_eNextWeaponSlot );
	}

	private void AnimEventCallback_PlayAudio( int i_LayerFlags, string i_ClipName )
	{
		if( this.AudioController == null )
			return;

		// True only when the event comes from the current weapon's animation layer; footstep,
		// reload and holster-type clips are played only then, to avoid duplicates from layers
		// blended at weight 0.
		bool bIsCrntLayer = this.CurrentWeapon != null && this.CurrentWeapon.WeaponDef != null && CPlayerAnimator.IsTargetLayer( i_LayerFlags, CPlayerAnimator.WeaponTypeToLayer( this.CurrentWeapon.WeaponDef.WeaponType ) );

		if( i_ClipName == "Footstep" )
		{
			if( bIsCrntLayer )
				this.AudioController.Play( AudioClipHash_Footstep );
		}
		else if( i_ClipName == "Reload" )
		{
			if( bIsCrntLayer )
			{
				// A weapon-specific reload cue id above 0 takes priority over the generic gun
				// reload clip.
				if( this.CurrentWeapon.WeaponDef.ReloadCueId > 0 )
				{
					this.CurrentWeapon.AudioController.Play( this.CurrentWeapon.WeaponDef.ReloadCueId );
				}
				else if( this.CurrentWeapon.AudioController != null )
				{
					this.CurrentWeapon.AudioController.Play( AGun.AudioClipHash_Reload );
				}
			}
		}
		else if( i_ClipName == "House" )
		{
			if( bIsCrntLayer )
			{
				if( this.CurrentWeapon.AudioController != null )
				{
					this.CurrentWeapon.AudioController.Play( AWeapon.AudioClipHash_House );
				}
			}
		}
		else
		{
			// Any other clip name is played on the pawn's own audio controller, whatever the
			// layer.
			this.AudioController.Play( i_ClipName );
		}
	}

	//==========================================
	// Weapon

	public void FireWeapon()
	{
		if( this.CurrentWeapon == null )
			return;

		// The slot is marked as used in the replicated player data the first time a shot succeeds,
		// and only then; later shots do not resend it.
		if( this.CurrentWeapon.Fire( m_GetFireWeaponTargetPos ) &&
			!this.PRI.IsNull() &&
			this.PRI.PRD.GetSlotWeaponUsed( m_eCurrentWeaponSlot ) == false )
		{
			this.PRI.SetSlotWeaponUsed( ENetTargets.All, m_eCurrentWeaponSlot, true );
		}
		// Reticle spread grows on every call that has a current weapon, even when Fire returns
		// false.
		addWeaponReticleSize ();
	}

	private void addWeaponReticleSize(){
		if (CurrentWeapon == null) {
			return;
		}
		CurrentWeapon.addReticleSize ();
	}

	public override void OnWeaponFired( AWeapon i_Weapon )
	{
		if( this.PlayerPawnController != null )
		{
			this.PlayerPawnController.OnWeaponFired( i_Weapon );
		}
	}

	protected override void AddHealth_Impl(ref SAddHealthInfo i_Info )
	{
		if( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			// On the server, healing a downed pawn (health at or below 0) counts as a rescue for
			// the healing pawn's player, if that pawn has replication info.
			var instigatorPRI = (i_Info.instigatorPawn == null) ? null : i_Info.instigatorPawn.PRI;
			if( instigatorPRI != null )
			{
				if( this.Health <= 0.0f && this.m_eAliveState == EAliveState.Downed &&
					i_Info.addHealth > 0.0f && i_Info.eAddHealthAttr.HasFlag( EAddHealthAttr.Type_Heal ) )
				{
					instigatorPRI.SetDownRescueCount( ENetTargets.All, instigatorPRI.PRD.DownRescueCount + 1 );
				}
			}
		}

		// Health changes only for alive or downed pawns, unless the ignore-alive-state flag forces
		// it, for example to revive a dead pawn.
		if( this.m_eAliveState == EAliveState.Alive ||
			this.m_eAliveState == EAliveState.Downed ||
			i_Info.eAddHealthAttr.HasFlag( EAddHealthAttr.Flag_IgnoreAliveState ) )
		{
			SetHealth_Impl( this.Health + i_Info.addHealth );
		}
	}

	private bool CanTakeDamage_Impl( bool i_bCheckInvincible )
	{
		if( IsGodMode )
			return false;

		// The invincibility check is optional so GetTakeDamageLevel can tell fully immune cases
		// apart from respawn invincibility.
		if( i_bCheckInvincible && m_InvincibleTimeRemain > 0.0f )
			return false;

		if( CurrentActionId == CPlayerPawn.ActionId_Down )
			return false;

		return true;
	}

	protected override ETakeDamageLevel GetTakeDamageLevel( bool i_bCheckActionTakeDamage )
	{
		// Checked in order: not alive, god mode or downed, the current action refusing damage, and
		// only then respawn invincibility. So a freshly respawned pawn still registers hits
		// (EnableButNoDamage), and OnHit plays the shield sound.
		if( m_eAliveState != EAliveState.Alive )
			return ETakeDamageLevel.Disable;

		if( CanTakeDamage_Impl(false) == false )
			return ETakeDamageLevel.Disable;

		if( i_bCheckActionTakeDamage && !this.CurrentActionCanTakeDamage )
			return ETakeDamageLevel.Disable;

		if( CanTakeDamage_Impl(true) == false )
			return ETakeDamageLevel.EnableButNoDamage;

		return ETakeDamageLevel.Enable;
	}

	protected override void OnHit( ref SDamageInfo i_Info )
	{
		base.OnHit( ref i_Info );

		// While respawn invincibility lasts, hits involving a human-controlled pawn on either side
		// play the shield-hit sound at the impact point.
		if( m_InvincibleTimeRemain > 0.0f )
		{
			APawn instigatorPawn = i_Info.instigatorPawn;
			APawn dPawn = this;
			if( instigatorPawn.PawnController is CPlayerController || dPawn.PawnController is CPlayerController )
			{
				if( this.AudioController != null )
				{
					this.AudioController.PlayAtPoint( i_Info.vPosition, this.AudioController.GetCueId(AudioClipHash_HitShield) );
				}
			}
		}
	}

	protected override void OnTakeDamage( ref SDamageInfo i_Info )
	{
		base.OnTakeDamage( ref i_Info );

		// Damage from the local player's pawn reveals this pawn locally. Otherwise the owner
		// announces discovery to everyone when it is an enemy of the local player. Cloaked or
		// already discovered pawns, and zero-damage hits, change nothing.
		if( i_Info.instigatorPawn == AGameInfo.Current.LocalPlayerController.Pawn && !IsDiscovery && !IsCloaking && i_Info.damage > 0.0f ) {
			this.SetDiscoveryState_Impl( true );
		} else if( IsNetOwner && !IsDiscovery && !IsCloaking && i_Info.damage > 0.0f &&
			!AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId ) ) {
			SetDiscoveryState( ENetTargets.All, true );

		}

		DoTakeDamageReaction( ref i_Info );
		playShieldHitEffect( ref i_Info );
	}

	private void playShieldHitEffect( ref SDamageInfo i_Info ){
		GameObject effectObject = null;
		switch( i_Info.hitShieldEffect ) {
		case HitShieldEffectType.HitBullet:
			effectObject = this.EffectController.Play( FxHash_Shield_Bullet, true );
			break;
		case HitShieldEffectType.HitExplosion:
			effectObject = this.EffectController.Play( FxHash_Shield_Explosion, true );
			break;
		}
		if( effectObject == null ) {
			return;
		}
		effectObject.transform.SetParent( trans );
		// The shield effect sits 0.5 units out from the hit point along the surface normal, so it
		// appears in front of the body.
		effectObject.transform.position = i_Info.vPosition +  i_Info.vNormal.normalized*0.5f;
	}

	protected virtual void DoTakeDamageReaction( ref SDamageInfo i_Info )
	{
		// Traps stun only on the owner, and only when the stun action is allowed now; the start
		// parameters carry the trap duration and the current pose to all clients.
		if( i_Info.eDamageAttrs.HasFlag( EDamageAttr.Type_Trap ) &&
			this.IsNetOwner && this.CanDoAction( ActionId_Stun ) )
		{
			CPPA_Stun.CStartParams	actionStartParams = new CPPA_Stun.CStartParams();
			actionStartParams.eType = CPPA_Stun.EStunType.Trap;
			actionStartParams.duration = i_Info.duration;
			actionStartParams.vPos = this.transform.position;
			actionStartParams.qRot = this.transform.rotation;

			this.StartAction( ENetTargets.All, ActionId_Stun, actionStartParams );
		}

		// 데미지 보이스
		m_fDamageVoiceStackDamage += i_Info.damage;
		// Damage voices are throttled by accumulated damage. For example, hits of 30 and then 25
		// reach 55, which is over 50, so one voice is requested and the total resets to 0. A pawn
		// at 0 health keeps accumulating without a voice.
		if( m_fDamageVoiceStackDamage > 50.0f && this.Health > 0.0f )
		{
			this.RequestPlayPlayerVoice( EPlayerVoiceType.Damage );
			m_fDamageVoiceStackDamage = 0.0f;
		}
	}

	private void pinchDamageReaction(){
		bool isPincheffect = Health / MaxHealth <= GameDef.pitchHealthRate;
		CameraNoiseEffect.instance.playLongNoise(isPincheffect);
	}

	public void OnClassActionExecuted( AProjectile i_Projectile )
	{
		// A new class action replaces the previous projectile; its object is destroyed only on the
		// owning client. Cloak and shield pass null here so that controller notification and skill
		// counting still happen.
		if( m_ClassActionProjectile != null )
		{
			if( m_ClassActionProjectile.IsNetOwner )
			{
				CMonoBehaviour.DestroyResource( m_ClassActionProjectile.gameObject );
			}
			m_ClassActionProjectile = null;
		}

		m_ClassActionProjectile = i_Projectile;

		if( this.PlayerPawnController != null )
		{
			this.PlayerPawnController.OnClassActionExecuted();
		}

		// The server alone increments the skill-use statistic and replicates it to all clients.
		if( CMonoSingleton<CNetworkManager>.Instance.IsServer && !PRI.IsNull() )
		{
			this.PRI.SetClassSkillUseCount( ENetTargets.All, this.PRI.PRD.ClassSkillUseCount + 1 );
		}
	}

	public void OnClassActionProjectileDestroyed()
	{
		if( this.PlayerPawnController != null )
		{
			this.PlayerPawnController.OnClassActionProjectileDestroyed();
		}

		m_ClassActionProjectile = null;
	}

	//==========================================
	// Boost Items

	public void SetEquipment( ENetTargets i_eNetTargets, IPlayerPawnEquipmentData i_Data )
	{
		if( i_Data == null )
			return;

		// The local boost list is built from the equipment data, and other targets receive the
		// serialized equipment to build their own.
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) )
		{
			this.SetBoostItems( ENetTargets.Local, i_Data.CreateBoostItemIdList() );
		}

		if( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			var data = i_Data.Serialize();
			this.NetworkView.RPC( "RPC_SetEquipment", i_eNetTargets, true,
								data );
		}
	}

	[PunRPC] [RPC]
	public void RPC_SetEquipment( byte[] i_aPBData )
	{
		var data = new CPlayerPawnEquipmentData( i_aPBData );
		this.SetBoostItems( ENetTargets.Local, data.CreateBoostItemIdList() );
	}

	public void SetBoostItems( ENetTargets i_eNetTargets, List<IBoostItemDef> i_DefList )
	{
		List<int> idList = null;

		// An empty or null definition list becomes a null id list, which clears the boost items.
		if( i_DefList != null && 0 < i_DefList.Count )
		{
			idList = new List<int>();
			foreach( var boostItemDef in i_DefList )
			{
				idList.Add( boostItemDef.Id );
			}
		}

		// RPC로 전송하는 데이터가 클라이언트에 따라 다를 수 있으므로, '아이템정의ID리스트' 형태로 주고 받는다.
		this.SetBoostItems( i_eNetTargets, idList );
	}

	public void SetBoostItems( ENetTargets i_eNetTargets, List<int> i_IdList )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) )
		{
			// The list is rebuilt from scratch; ids unknown to the database are silently dropped.
			m_BoostItemList.Clear();
			if( i_IdList != null )
			{
				var db = CMonoSingleton<CResourceManager>.Instance.DB;
				foreach( var itemId in i_IdList )
				{
					var boostItemDef = db.GetBoostItemDef( itemId );
					if( !boostItemDef.IsNull() )
					{
						m_BoostItemList.Add( boostItemDef );
					}
				}
			}
		}

		if( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			// The ids travel as a string; RPC_SetBoostItems parses it back and repeats the same
			// database lookup.
			var idListStr = CPlayerPawnEquipmentData.BoostItemIdListToString( i_IdList );
			this.NetworkView.RPC( "RPC_SetBoostItems", i_eNetTargets, true,
									idListStr );
		}
	}

	[PunRPC] [RPC]
	protected void RPC_SetBoostItems( string i_IdListStr )
	{
		m_BoostItemList.Clear();

		List<int> idList = CPlayerPawnEquipmentData.StringToBoostItemIdList( i_IdListStr );
		var db = CMonoSingleton<CResourceManager>.Instance.DB;
		foreach( var itemId in idList )
		{
			var boostItemDef = db.GetBoostItemDef( itemId );
			if( !boostItemDef.IsNull() )
			{
				m_BoostItemList.Add( boostItemDef );
			}
		}
	}

	public bool CheckBoostItemActive( EBoostEffect i_eEffect )
	{
		foreach( var item in m_BoostItemList )
		{
			for( int i = 0;i < item.EffectCount;++i )
			{
				var effect = item.GetEffect( i );
				if( effect.Effect == i_eEffect )
				{
					return true;
				}
			}
		}
		return false;
	}

	public float GetBoostEffectFactor( EBoostEffect i_eEffect )
	{
		float factor = 0.0f;

		foreach( var item in m_BoostItemList )
		{
			for( int i = 0;i < item.EffectCount;++i )
			{
				var effect = item.GetEffect(i);
				if( effect.Effect == i_eEffect )
				{
					// Effects combine additively as bonuses over 1.0. For example, two items with
					// factors 1.1 and 1.2 give 0.1 + 0.2 + 1 = 1.3. With no matching effect the
					// result is 1.0, a neutral multiplier.
					factor += (effect.Factor - 1.0f);
				}
			}
		}

		return factor + 1.0f;
	}

	public int GetBoostEffectCount( EBoostEffect i_eEffect )
	{
		int count = 0;

		foreach( var item in m_BoostItemList )
		{
			for( int i = 0;i < item.EffectCount;++i )
			{
				var effect = item.GetEffect(i);
				if( effect.Effect == i_eEffect )
				{
					// Factors are truncated to int and summed here, so this counts uses, for
					// example extra charges, rather than scaling.
					count += (int)effect.Factor;
				}
			}
		}

		return count;
	}

	public float GetMapEffectFactor( EMapEffectType i_eEffect )
	{
		// Map effects exist only in the default in-game mode; any other game info yields a neutral
		// 1.0.
		var gameInfo = CGameInfoBase.Current as CGameInfoDefaultInGame;
		if( gameInfo == null )
			return 1.0f;

		return gameInfo.GetMapEffectFactor( this.TeamId, i_eEffect );
	}

	// 1.0f는 100%이고, 리턴 값 1.1f는 '100%+스킬로 추가되는 %'
	public float GetCharacterSkillEffectFactor( ECharacterSkillEffect i_eEffect )
	{
		float factor = 0.0f;

		var perfParams = this.CharacterDef.GetPerfParams( this.Level );
		for( int i = 0;i < perfParams.SkillCount;++i )
		{
			var skillParams = perfParams.GetSkill(i);
			if( skillParams.Effect == i_eEffect )
			{
				// Skill factors are percentages. For example, skills of 10 and 5 add 0.15, which
				// gives 1.15.
				factor += skillParams.Factor * 0.01f;
			}
		}

		return factor + 1.0f;
	}

	//==========================================

	public void Heal( ref SHealInfo i_Info )
	{
		// With a network view the heal is sent to all clients, the sender included, so effects
		// play everywhere; health itself is applied only on the owner inside Heal_Impl.
		if( this.NetworkView != null )
		{
			var data = new Pb.CPBHealInfo( ref i_Info ).Serializer();

			this.NetworkView.RPC( "RPC_Heal", ENetTargets.All, false,
									data );
		}
		else
		{
			Heal_Impl( ref i_Info );
		}
	}

	[PunRPC] [RPC]
	protected void RPC_Heal( byte[] i_aInfoData )
	{
		// If the payload fails to deserialize, a default heal info is used, which has zero health
		// to add.
		var info = default(SHealInfo);
		var infoPB = new Pb.CPBHealInfo().Deserializer(i_aInfoData) as Pb.CPBHealInfo;
		if( infoPB != null )
		{
			infoPB.Get(out info);
		}

		Heal_Impl( ref info );
	}

	private void Heal_Impl( ref SHealInfo i_Info )
	{
		switch( i_Info.eHealType )
		{
		case EHealType.ClassSkill:
			if( this.EffectController != null ) this.EffectController.Play( ENetTargets.Local, FxHash_Heal );
			break;
		case EHealType.DownRescue:
			Play_DownRescueEffect( ENetTargets.Local, FxHash_Heal );
			break;
		}

		// The heal sound plays as a 2D effect only for a pawn controlled by a human player
		// controller.
		if( this.PawnController is CPlayerController &&
			this.AudioController != null )
		{
			CMonoSingleton<CAdxManager>.Instance.PlaySE( this.AudioController.GetCueId(AudioClipHash_Heal) );
		}

		// The owner turns the heal into a Type_Heal health change; on the server, AddHealth_Impl
		// counts it as a rescue when the pawn was downed.
		if( this.IsNetOwner )
		{
			SAddHealthInfo addHealthInfo = default(SAddHealthInfo);
			addHealthInfo.instigator = i_Info.instigator;
			addHealthInfo.instigatorPawn = i_Info.instigatorPawn;
			addHealthInfo.eAddHealthAttr = EAddHealthAttr.Type_Heal;
			addHealthInfo.addHealth = i_Info.fAddHealth;

			this.AddHealth( ENetTargets.All, ref addHealthInfo );
		}
	}

	public bool Play_DownRescueEffect( ENetTargets i_eNetTargets, int i_NameHash )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) )
		{
			this.RPC_Play_DownRescueEffect( i_NameHash );
		}

		if( this.NetworkView != null && i_eNetTargets != ENetTargets.Local )
		{
			this.NetworkView.RPC( "RPC_Play_DownRescueEffect", i_eNetTargets, true,
									i_NameHash );
		}
		return true;
	}

	[PunRPC] [RPC]
	protected void RPC_Play_DownRescueEffect( int i_NameHash )
	{
		if( this.EffectController == null )
			return;

		GameObject effectObject = this.EffectController.Play( i_NameHash , true);
		ParticleSystem particleSystem = (effectObject != null) ? effectObject.GetComponent<ParticleSystem>() : null;
		if( particleSystem != null )
		{
			// Rescue heals reuse the heal effect but tint its particles yellow.
			particleSystem.startColor = new Color( 1.0f, 1.0f, 0.5f );
		}

	}

	//==========================================

	public void UpdateSupplyBoxEffect()
	{
		// Cleared every frame; it becomes true again only if every supply condition below holds
		// this frame.
		m_bSupplyingAmmo = false;

		if( this.IsNetOwner == false )
			return;

		if( CurrentActionId != ActionId_Cover &&
			CurrentActionId != ActionId_Supply )
		{
			return;
		}

		var gameInfo = GameInfoBase;

		if( gameInfo == null )
			return;

		var weapon = CurrentWeapon;
		var ammoWeapon = weapon as IUseAmmoWeapon;
		if( ammoWeapon == null || weapon.WeaponDef == null )
			return;

		// 수류탄은 제외
		if( weapon.WeaponDef.WeaponType == EWeaponType.HandGrenade )
			return;

		// Nothing to supply when spare ammo is already at or above its maximum.
		if( ammoWeapon.MaxSpareAmmoCount <= ammoWeapon.SpareAmmoCount )
			return;

		bool bSupplyMinute = false;

		// 가까운 SupplyUnit을 찾아본다.
		var controller = this.PawnController as APlayerPawnController;
		if( controller != null && controller.CoveringFieldObj != null )
		{
			var supplyBox = controller.CoveringFieldObj as CSupplyBoxUnit;
			if( supplyBox != null && supplyBox.IsActive )
			{
				// A supply box serves its own team. In battle royal mode it serves anyone, but
				// only if the box accepts the weapon's object attribute.
				if( gameInfo.IsSameTeam( supplyBox.TeamId, this.TeamId ) ||
					GameInfoBase.GRI.GRD.GameRuleData.GameMode == EGameMode.BattleRoyal )
				{
					bSupplyMinute = supplyBox.CheckEnableObjectAttr( weapon.WeaponDef.ObjAttr );
				}
			}
		}

		m_WeaponAmmoLoader.Update( bSupplyMinute );
		m_bSupplyingAmmo = bSupplyMinute;
	}

	//==========================================

	public bool CheckRadarEffect( out CRadarUnit.IEffectParam o_EffectParam )
	{
		o_EffectParam = null;
		var gameInfo = GameInfoBase;
		if( gameInfo == null )
			return false;

		bool bRadared = false;
		// Stops at the first radar that affects this pawn, and reports that radar's effect
		// parameter.
		foreach( CFieldObject fieldObj in gameInfo.FieldObjects )
		{
			if( fieldObj.IsA(EFieldObjectType.Radar) == false )
				continue;

			var radarUnit = fieldObj as CRadarUnit;
			if( radarUnit.IsRadarAffected( this, out o_EffectParam ) )
			{
				bRadared = true;
				break;
			}
		}

		return bRadared;
	}

	public bool CheckJammerEffect()
	{
		var gameInfo = GameInfoBase;
		if( gameInfo == null )
			return false;

		bool bJammered = false;
		foreach( CFieldObject fieldObj in gameInfo.FieldObjects )
		{
			if( fieldObj.IsA(EFieldObjectType.Jammer) == false )
				continue;

			var jammerUnit = fieldObj as CJammerUnit;
			if( jammerUnit.IsJammerAffected( this ) )
			{
				bJammered = true;
				break;
			}
		}

		return bJammered;
	}

	//==========================================

	public void	StartCloaking( float i_Time )
	{
		// Applied locally first, then sent unbuffered to the others; each side keeps the longer of
		// its current and new cloak time.
		RPC_StartCloaking( i_Time );

		if( this.NetworkView != null )
		{
			this.NetworkView.RPC( "RPC_StartCloaking", ENetTargets.Others, false, i_Time );
		}
	}

	[PunRPC] [RPC]
	protected void	RPC_StartCloaking( float i_Time )
	{
		// A shorter request never cuts an active cloak short; only StopCloaking sets the time back
		// to 0.
		if( m_CloakingTimeRemain < i_Time )
		{
			m_CloakingTimeRemain = i_Time;
		}
	}

	public void	StopCloaking()
	{
		RPC_StopCloaking();

		if( this.NetworkView != null )
		{
			this.NetworkView.RPC( "RPC_StopCloaking", ENetTargets.Others, false );
		}
	}

	[PunRPC] [RPC]
	protected void	RPC_StopCloaking()
	{
		m_CloakingTimeRemain = 0.0f;
	}

	public void	StartShielding( float i_Time )
	{
		RPC_StartShielding( i_Time );

		if( this.NetworkView != null )
		{
			this.NetworkView.RPC( "RPC_StartShielding", ENetTargets.Others, false, i_Time );
		}
	}

	[PunRPC] [RPC]
	protected void	RPC_StartShielding( float i_Time )
	{
		if( m_ShieldingTimeRemain < i_Time )
		{
			m_ShieldingTimeRemain = i_Time;
		}
	}

	public void	StopShielding()
	{
		RPC_StopShielding();

		if( this.NetworkView != null )
		{
			this.NetworkView.RPC( "RPC_StopShielding", ENetTargets.Others, false );
		}
	}

	[PunRPC] [RPC]
	protected void	RPC_StopShielding()
	{
		m_ShieldingTimeRemain = 0.0f;
	}

	protected virtual void	OnCloakingStart()
	{
		if( this.AudioController != null )
		{
			this.AudioController.Play( AudioClipHash_Cloak, 1.0f, false );
		}

		if( AGameInfo.Current != null &&
			AGameInfo.Current.LocalPlayerController != null &&
			AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId ) )
		{
			// Teammates of the local player see a translucent version through the projector-based
			// transparency. Enemies see it only if the pawn is currently discovered, and for them
			// the respawn and shield effects are removed.
			CPlayerTransparent playerTransparent = this.trans.GetOrAddComponent<CPlayerTransparent>();
			playerTransparent.setupProjector( createdProjector );
			playerTransparent.InitTranspareent();
			playerTransparent.startTransparent();
		}
		else
		{
			if( IsDiscovery ) {
				CPlayerTransparent playerTransparent = this.trans.GetOrAddComponent<CPlayerTransparent>();
				playerTransparent.setupProjector( createdProjector );
				playerTransparent.InitTranspareent();
				playerTransparent.startTransparent();
			}

			if( this.m_RespawnInvincibleEffect != null )
			{
				Destroy( this.m_RespawnInvincibleEffect );
				m_RespawnInvincibleEffect = null;
			}

			if( this.m_ShieldingEffect != null )
			{
				Destroy( this.m_ShieldingEffect );
				m_ShieldingEffect = null;
			}
		}

		// Cloaking always clears discovery.
		IsDiscovery = false;

		this.OnClassActionExecuted( null );

		CMonoSingleton<CAdxManager>.Instance.PlaySE( this.AudioController.GetCueId(AudioClipHash_Cloak) );

		this.RequestPlayPlayerVoice( EPlayerVoiceType.Cloak );
	}

	protected virtual void	OnCloakingStop()
	{
		// Teammates fade the transparency out with a coroutine; for enemies it resets at once and
		// the pawn goes back to undiscovered.
		if( AGameInfo.Current != null &&
			AGameInfo.Current.LocalPlayerController != null )
		{
			if( AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId ) )
			{

				CPlayerTransparent shader = this.GetComponent<CPlayerTransparent>();
				if( shader != null ) {
					shader.ResetDestroyingState();
					StartCoroutine( shader.destroyRoutine() );
				}
			}
			else
			{
				CPlayerTransparent shader = this.GetComponent<CPlayerTransparent>();
				if( shader != null ) {
					shader.ResetDestroyingState();
					shader.ResetImmediate();
				}

				SetDiscoveryState_Impl( false );
			}
		}

		if( this.PawnController != null && this.PawnController is CPlayerController )
		{
			CPlayerController pawnController = this.PawnController as CPlayerController;
			pawnController.OnStopCloakingStop();
		}
	}

	private void UpdateCloaking()
	{
		// The flag and the timer together detect the start and end edges. The countdown runs only
		// after the start callback has fired, and reaching 0 fires the stop callback once and
		// clamps the timer to 0.
		if( 0.0f < m_CloakingTimeRemain && !m_bIsCloaking )
		{
			m_bIsCloaking = true;
			OnCloakingStart();
		}

		if( m_bIsCloaking )
		{
			m_CloakingTimeRemain -= Time.deltaTime;
			if( m_CloakingTimeRemain <= 0.0f )
			{
				m_bIsCloaking = false;
				m_CloakingTimeRemain = 0.0f;

				OnCloakingStop();
			}
		}
	}

	private void UpdateShielding()
	{
		if( 0.0f < m_ShieldingTimeRemain && !m_bIsShielding )
		{
			m_bIsShielding = true;
			OnShieldingStart();
		}

		if( m_bIsShielding )
		{
			m_ShieldingTimeRemain -= Time.deltaTime;
			if( m_ShieldingTimeRemain <= 0.0f )
			{
				m_bIsShielding = false;
				m_ShieldingTimeRemain = 0.0f;
				OnShieldingStop();
			}
		}
	}

	protected virtual void	OnShieldingStart()
	{
		// Any leftover shield effect is destroyed before a new one is made, so at most one stays
		// attached.
		if( this.m_ShieldingEffect != null )
		{
			Destroy( this.m_ShieldingEffect );
			m_ShieldingEffect = null;
		}

		// Like cloaking, the shield visual is shown to the local player's team, and to enemies
		// only while the pawn is discovered.
		if( AGameInfo.Current != null &&
			AGameInfo.Current.LocalPlayerController != null &&
			AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId ) )
		{
			if( this.EffectController != null )
			{ 
				m_ShieldingEffect = this.EffectController.Play( FxHash_Shield );
				m_ShieldingEffect.transform.SetParent( this.transform );
			}
		}
		else if( IsDiscovery ) {
			if( this.EffectController != null )
			{ 
				m_ShieldingEffect = this.EffectController.Play( FxHash_Shield );
				m_ShieldingEffect.transform.SetParent( this.transform );
			}
		}

		this.OnClassActionExecuted( null );

		CMonoSingleton<CAdxManager>.Instance.PlaySE( this.AudioController.GetCueId(AudioClipHash_Shield) );
	}

	protected virtual void	OnShieldingStop()
	{
		if( this.m_ShieldingEffect != null )
		{
			Destroy( this.m_ShieldingEffect );
			m_ShieldingEffect = null;
		}
	}

	//==========================================

	public bool	DoChangeWeapon( EWeaponSlot i_eDesiredSlot )
	{
		if( IsNetOwner == false )
			return false;

		if( m_eCurrentWeaponSlot == i_eDesiredSlot )
			return false;

		// The switch is deferred: the trigger starts the change-weapon animation on all clients,
		// and the owner's animation event later calls SwitchToWeapon with this slot.
		m_eNextWeaponSlot = i_eDesiredSlot;
		this.PlayerAnimController.AnimatorSetTrigger( ENetTargets.All, CPlayerAnimator.ParamId_ChangeWeapon );

		return true;
	}

	public bool	DoChangeWeaponLocal( EWeaponSlot i_eDesiredSlot )
	{
		if( m_eCurrentWeaponSlot == i_eDesiredSlot )
			return false;

		if( IsNetOwner == true )
		{
			m_eNextWeaponSlot = i_eDesiredSlot;
		}

		// The cross-fade plays only on this client; the target slot is recorded only when this
		// client owns the pawn.
		this.PlayerAnimController.AnimatorCrossFade( ENetTargets.Local, CPlayerAnimator.StateHash_BaseLayer_StandingAim_ChangeWeapon, 0.3f );
		
		return true;
	}

	public void OnGrenadeRange()
	{
		m_bInGrenadeAlertRange = true;
	}

	public bool PlayRadioChatMessage( IChatMessageDef i_MsgDef )
	{
		// Counted before playback, and CanPlayRadioChatVoice and RequestPlayPlayerVoice stay
		// blocked until OnFinishRadioChatMessageVoice decrements it.
		++m_iPlayingRadioChatVoiceCount;

		if( CMonoSingleton<CAdxManager>.Instance.PlayVOICE( i_MsgDef.CueId, base.gameObject, OnFinishRadioChatMessageVoice ) == false )
			return false;

		// A looping private voice, such as DownLoop, is remembered so it can restart after the
		// radio message; one-shot voices are simply cut off.
		if( m_iPlayingPrivateVoiceType.HasFlag( EPlayerVoiceType.Flag_Loop ) )
		{
			m_iRadioChatRestoreLoopVoiceType = m_iPlayingPrivateVoiceType;
		}

		StopPlayerVoice();

		return true;
	}

	private void OnFinishRadioChatMessageVoice( int i_CueId )
	{
		--m_iPlayingRadioChatVoiceCount;

		if( m_iRadioChatRestoreLoopVoiceType != EPlayerVoiceType.Invalid )
		{
			PlayPlayerVoice( m_iRadioChatRestoreLoopVoiceType );
			m_iRadioChatRestoreLoopVoiceType = EPlayerVoiceType.Invalid;
		}
	}

	public bool RequestPlayPlayerVoice( EPlayerVoiceType eVoiceType )
	{
		// Requests are rejected during radio chat, for unknown or undefined cues, for the wrong
		// listener, for alive-only voices on a non-alive pawn, and for private voices while a team
		// voice plays.
		if( m_iPlayingRadioChatVoiceCount > 0 )
			return false;

		if( eVoiceType == EPlayerVoiceType.Invalid )
			return false;

		if( false == CheckHasPlayerVoiceType( eVoiceType ) )
			return false;

		if( false == CheckPlayerVoiceTypeTarget( eVoiceType ) )
			return false;

		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_OnlyAlive ) && AliveState != EAliveState.Alive )
			return false;

		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_Private ) && m_iPlayingTeamVoiceCount > 0 )
			return false;



		// Re-requesting the loop that is already playing, or the one waiting to be restored after
		// radio chat, returns success without restarting it.
		if( m_iPlayingPrivateVoiceType == eVoiceType &&
			eVoiceType.HasFlag( EPlayerVoiceType.Flag_Loop ) )
		{
			// 이미 재생 중이면 그대로 둔다.
			return true;
		}

		if( m_iRadioChatRestoreLoopVoiceType == eVoiceType )
		{
			// 이미 재생 예정이면 그대로 둔다.
			return true;
		}

		if( m_iPlayingPrivateVoiceType != EPlayerVoiceType.Invalid )
		{
			StopPlayerVoice( m_iPlayingPrivateVoiceType );
		}

		return PlayPlayerVoice( eVoiceType );
	}

	public void RequestStopPlayerVoice( EPlayerVoiceType eVoiceType )
	{
		if( eVoiceType == EPlayerVoiceType.Invalid )
			return;

		if( false == CheckHasPlayerVoiceType( eVoiceType ) )
			return;

		if( false == CheckPlayerVoiceTypeTarget( eVoiceType ) )
			return;



		// A stop request for the loop waiting to be restored cancels the restore instead of
		// stopping a sound.
		if( m_iRadioChatRestoreLoopVoiceType == eVoiceType )
		{
			m_iRadioChatRestoreLoopVoiceType = EPlayerVoiceType.Invalid;
			return;
		}

		if( m_iPlayingPrivateVoiceType != eVoiceType )
			return;

		StopPlayerVoice( eVoiceType );
	}

	private bool PlayPlayerVoice( EPlayerVoiceType eVoiceType )
	{
		int cueId = GetPlayerVoiceTypeCueId( eVoiceType );
		if( cueId < 0 )
			return false;

		CAdxPlayEndChecker.CallBackDelegate callback = null;
		// Team voices are counted until their finish callback fires; private requests are refused
		// while this count is above 0.
		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_Team ) )
		{
			m_iPlayingTeamVoiceCount++;
			callback = OnFinishTeamPlayerVoice;
		}

		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_3D ) )
		{
			// 3D voices play as positioned sound effects at the pawn; the others play on the 2D
			// voice channel.
			if( CMonoSingleton<CAdxManager>.Instance.PlaySE3D( gameObject.transform, cueId, gameObject.transform.position, callback == null ? null : gameObject, callback ) == false )
				return false;
		}
		else
		{
			if( CMonoSingleton<CAdxManager>.Instance.PlayVOICE( cueId, callback == null ? null : gameObject, callback ) == false )
				return false;
		}

		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_Private ) )
		{
			m_iPlayingPrivateVoiceType = eVoiceType;
		}

		return true;
	}

	private void StopPlayerVoice()
	{
		StopPlayerVoice( m_iPlayingPrivateVoiceType );
	}

	private void StopPlayerVoice( EPlayerVoiceType eVoiceType )
	{
		int cueId = GetPlayerVoiceTypeCueId( eVoiceType );
		if( cueId < 0 )
			return;

		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_3D ) )
		{
			CMonoSingleton<CAdxManager>.Instance.StopSE( cueId, false );
		}
		else
		{
			CMonoSingleton<CAdxManager>.Instance.StopVOICE( cueId, false );
		}

		// The private-voice record is cleared only when the stopped type is the one recorded, so
		// stopping a team voice leaves it alone.
		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_Private ) && eVoiceType == m_iPlayingPrivateVoiceType )
		{
			m_iPlayingPrivateVoiceType = EPlayerVoiceType.Invalid;
		}
	}

	private void OnFinishTeamPlayerVoice( int i_CueId )
	{
		m_iPlayingTeamVoiceCount--;
	}

	private bool CheckPlayerVoiceTypeTarget( EPlayerVoiceType eVoiceType )
	{
		var gameInfo = CGameInfoBase.Current;
		if( gameInfo == null )
			return false;

		// Team voices are heard only when the pawn is on the local player's team; private voices
		// play only for the local player's own pawn.
		if( eVoiceType.HasFlag( EPlayerVoiceType.Flag_Team ) )
		{
			if( gameInfo.LocalPlayerTeamId != this.TeamId )
				return false;
		}
		else
		{
			if( gameInfo.LocalPlayerController == null )
				return false;

			if( gameInfo.LocalPlayerController.Pawn == null )
				return false;

			if( !ReferenceEquals(gameInfo.LocalPlayerController.Pawn,this) )
				return false;
		}

		return true;
	}

	private bool CheckHasPlayerVoiceType( EPlayerVoiceType eVoiceType )
	{
		return (GetPlayerVoiceTypeCueId( eVoiceType ) >= 0);
	}

	private int GetPlayerVoiceTypeCueId( EPlayerVoiceType eVoiceType )
	{
		// A negative cue id means the voice is unavailable; CheckHasPlayerVoiceType depends on
		// this to refuse the request.
		var charDef = m_CharacterDef;
		if( charDef == null )
			return -1;

		switch( eVoiceType )
		{
		case EPlayerVoiceType.Down:				return charDef.VoiceDownCueId;
		case EPlayerVoiceType.Damage:			return charDef.VoiceDamageCueId;
		case EPlayerVoiceType.DownLoop:			return charDef.VoiceDownLoopCueId;
		case EPlayerVoiceType.DashLoop:			return charDef.VoiceDashLoopCueId;
		case EPlayerVoiceType.Reload:			return charDef.VoiceReloadCueId;
		case EPlayerVoiceType.GrenadeWarning:	return charDef.VoiceGrenadeWarningCueId;

		case EPlayerVoiceType.Cloak:			return charDef.VoiceCloakCueId;
		case EPlayerVoiceType.PutMine:			return charDef.VoicePutMineCueId;
		case EPlayerVoiceType.PutMedicKit:		return charDef.VoicePutMedicKitCueId;
		case EPlayerVoiceType.PutRepairSystem:	return charDef.VoicePutRepairSystemCueId;
		case EPlayerVoiceType.Resque:			return charDef.VoicePutMedicKitCueId;
		}
		return -1;
	}

	private void UpdatePlayerVoice()
	{
		if( m_bInGrenadeAlertRange )
		{
			var gameInfo = CGameInfoBase.Current;
			if( gameInfo != null && gameInfo.LocalPlayerController != null && gameInfo.LocalPlayerController.Pawn != null )
			{
				var localPlayerPawn = gameInfo.LocalPlayerController.Pawn;
				if( (this.transform.position-localPlayerPawn.transform.position).sqrMagnitude < 5.0f * 5.0f )
				{
				}
			}
		}

		m_bInGrenadeAlertRange = false;
	}

	//==========================================

	public void	DestroyAllNetworkedObjects()
	{
		// Only the owner destroys objects, so each networked object is removed once: every weapon,
		// then any scene projectile owned by this pawn, then the pawn itself.
		if( this.IsNetOwner == false )
			return;

		foreach( EWeaponSlot eSlot in System.Enum.GetValues(typeof(EWeaponSlot)) )
		{
			AWeapon weapon = GetWeapon( eSlot );
			if( weapon.IsNull() )
				continue;

			CMonoBehaviour.DestroyResource( weapon.gameObject );
		}

		foreach( var sceneObject in AGameInfo.Current.SceneObjects )
		{
			AProjectile projectile = sceneObject as AProjectile;
			if( projectile.IsNull() )
				continue;

			if( ReferenceEquals( projectile.OwnerPawn, this ) )
			{
				CMonoBehaviour.DestroyResource( projectile.gameObject );
			}
		}

		CMonoBehaviour.DestroyResource( this.gameObject );
	}

	protected override void SetupByInstantiationData( object[] i_aData )
	{
		// Expects exactly the one byte-array argument passed by InstantiatePlayerPawn; anything
		// else leaves the pawn without a character definition.
		if( i_aData == null || i_aData.Length != 1 )
			return;

		var instPB = new Pb.CPBPlayerPawnInstData().Deserializer((byte[])i_aData[0]) as Pb.CPBPlayerPawnInstData;
		if( instPB == null )
			return;

		var db = CMonoSingleton<CResourceManager>.Instance.DB;
		m_CharacterDef = db.GetCharacterDef( instPB.charaId );

		m_Level = instPB.charaLevel;

		var clothesSetFromInstData = db.CreateClothesSetByIdList( instPB.CreateClothesIdList() );
		var clothesSetFromDef = db.CreateClothesSetByIdList( m_CharacterDef.CreatePresetClothesIdList() );
		// Instance-data clothes are merged with the character's preset clothes; the third argument
		// is true only for one character type. Each item in the merged set is then loaded.
		var dressSet = CClothesSet.Merge( clothesSetFromInstData, clothesSetFromDef, (m_CharacterDef.CharaType == ECharacter.PC_Toshiaki) );
		foreach( var defClothes in dressSet )
		{
			this.LoadClothes( defClothes );
		}
	}

	protected override void Awake()
	{
		base.Awake();

		m_PlayerAnimController = AnimController as CPlayerAnimator;
		if( m_PlayerAnimController != null )
		{
			// Animation events reach the pawn through these callbacks, so the reload and
			// weapon-change flows depend on this hookup.
			m_PlayerAnimController.AnimEventCallback_Fire  = AnimEventCallback_Fire;
			m_PlayerAnimController.AnimEventCallback_Reload = AnimEventCallback_Reload;
			m_PlayerAnimController.AnimEventCallback_ChangeWeapon = AnimEventCallback_ChangeWeapon;
			m_PlayerAnimController.AnimEventCallback_PlayAudio = AnimEventCallback_PlayAudio;
		}

		// 손 위치 보정용 T.F
		var tfObj = new GameObject("WeaponAttach");
		m_WeaponAttachTransform = tfObj.transform;
		// The attach point starts on the right-hand transform, matching m_WeaponHand = 1 with the
		// switch ratio at 1 (switch finished).
		m_WeaponAttachTransform.SetParent( m_WeaponAttachRTransform );
		m_WeaponAttachTransform.localPosition = Vector3.zero;
		m_WeaponAttachTransform.localRotation = Quaternion.identity;

		var scale = m_WeaponAttachTransform.localScale;
		var lossyScale = m_WeaponAttachTransform.lossyScale;

		m_WeaponAttachTransform.localScale = new Vector3( scale.x / lossyScale.x,
														scale.y / lossyScale.y,
														scale.z / lossyScale.z );
		m_WeaponHand = 1;
		m_WeaponHandSwitchRatio = 1.0f;

		m_Weapons = new Dictionary<EWeaponSlot, AWeapon>();

		foreach( EWeaponSlot eSlot in System.Enum.GetValues(typeof(EWeaponSlot)) )
		{
			// Every slot key is inserted up front so lookups never throw for an unequipped slot.
			m_Weapons[eSlot] = null;
		}
		m_eCurrentWeaponSlot = EWeaponSlot.Slot0;

		m_WeaponAmmoLoader = new CWeaponAmmoLoader();

		m_BoostItemList = new List<IBoostItemDef>();

		m_iPlayingRadioChatVoiceCount = 0;

		m_iPlayingTeamVoiceCount = 0;
		m_iPlayingPrivateVoiceType = EPlayerVoiceType.Invalid;
		m_iRadioChatRestoreLoopVoiceType = EPlayerVoiceType.Invalid;

		m_fDamageVoiceStackDamage = 0.0f;

		m_bInGrenadeAlertRange = false;

		RegistAction( ActionId_Idle,				gameObject.AddComponent<CPPA_Idle>() );
		RegistAction( ActionId_StandSearch,			gameObject.AddComponent<CPPA_StandSearch>() );
		RegistAction( ActionId_StraightMoveTo,		gameObject.AddComponent<CPPA_StraightMoveTo>() );
		RegistAction( ActionId_PathMoveTo,			gameObject.AddComponent<CPPA_PathMoveTo>() );
		RegistAction( ActionId_AutoAim,				gameObject.AddComponent<CPPA_AutoAim>() );
		RegistAction( ActionId_ManualAim,			gameObject.AddComponent<CPPA_ManualAim>() );
		RegistAction( ActionId_Cover,				gameObject.AddComponent<CPPA_Cover>() );
		RegistAction( ActionId_CoverClimbOver,		gameObject.AddComponent<CPPA_CoverClimbOver>() );
		RegistAction( ActionId_ClimbOver,			gameObject.AddComponent<CPPA_ClimbOver>() );
		RegistAction( ActionId_PutAction,			gameObject.AddComponent<CPPA_PutAction>() );
		RegistAction( ActionId_Down,				gameObject.AddComponent<CPPA_Down>() );
		RegistAction( ActionId_Die,					gameObject.AddComponent<CPPA_Die>() );
		RegistAction( ActionId_FinishKill_Far,		gameObject.AddComponent<CPPA_FinishKill_Far>() );
		RegistAction( ActionId_Stun,				gameObject.AddComponent<CPPA_Stun>() );
		RegistAction( ActionId_DebugFreeMove,		gameObject.AddComponent<CPPA_DebugFreeMove>() );
		RegistAction( ActionId_Rescue,				gameObject.AddComponent<CPPA_Rescue>() );
		RegistAction( ActionId_Reload,				gameObject.AddComponent<CPPA_Reload>() );
		RegistAction( ActionId_ChangeWeapon,		gameObject.AddComponent<CPPA_ChangeWeapon>());
		RegistAction( ActionId_Supply,				gameObject.AddComponent<CPPA_Supply>());

		this.Agent = gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
		// The agent only plans paths: it does not move the transform, repath automatically or
		// avoid other agents; movement actions apply its results.
		this.Agent.obstacleAvoidanceType = UnityEngine.AI.ObstacleAvoidanceType.NoObstacleAvoidance;
		this.Agent.radius = 0.1f;
		this.Agent.stoppingDistance = 0.1f;
		this.Agent.autoRepath = false;
		this.Agent.updatePosition = false;
	}

	protected override void Start()
	{
		base.Start();

		var animator = GetComponent<Animator>();
		// Keeps animating while offscreen, so animation events for reload and weapon change still
		// fire.
		animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

		resetShootingBlur ();

		createProjector ();
		updateHideFaceStatus ();
	}

	private void updateHideFaceStatus(){
		// Applies the face visibility decided by the clothing loads that ran during setup.
		foreach( Renderer renderer in m_aFaceMeshRendererList ) {
			if( renderer == null ) {
				continue;
			}
			renderer.gameObject.SetActive( this.IsFaceMeshVisible );
		}
	}

	private void createProjector(){
		if( m_Projector == null ) {
			return;
		}
		// The shadow projector spawns GameDef.ProjectorHeight above the pawn and is parented to
		// it, so it follows the pawn.
		Vector3 projectPos = this.transform.position + Vector3.up*GameDef.ProjectorHeight;


		GameObject instantiatedObject = Instantiate( m_Projector, projectPos , Quaternion.identity ) as GameObject;
		if( instantiatedObject == null ) {
			Debug.Log("============================================");
			Debug.LogError( " instantiate doesn't work for shadow projector" );
			return;
		}

		projectorTrans = instantiatedObject.transform;
		projectorTrans.SetParent(this.transform);

		createdProjector = instantiatedObject.GetComponent<Projector>();
		defaultprojectorSize = createdProjector.fieldOfView;
	}

	protected override void Update()
	{
		base.Update();

		// Forces OnAnimatorIK to look up the active layer again this frame, since the weapon or
		// layer may have changed.
		m_ActiveAnimLayerIndex = -1;

		this.UpdateSupplyBoxEffect();
		UpdateCloaking();
		UpdateShielding();

		UpdatePlayerVoice();

		if( m_InvincibleTimeRemain > 0.0f )
		{
			m_InvincibleTimeRemain -= Time.deltaTime;
			// When the countdown drops below 0, the timer clamps to 0 and the invincibility effect
			// is removed.
			if( m_InvincibleTimeRemain < 0.0f )
			{
				m_InvincibleTimeRemain = 0.0f;

				if( m_RespawnInvincibleEffect != null )
				{
					Destroy( m_RespawnInvincibleEffect );
					m_RespawnInvincibleEffect = null;
				}
			}
		}

		updateGunShootingBlur ();
		updateProjectTrans ();
	}

	private void updateGunShootingBlur(){
		if (CurrentWeapon == null) {
			return;
		}

		CurrentWeapon.updateGunShootingBlur ();
	}


	private void updateProjectTrans(){
		if (projectorTrans == null) {
			return;
		}
		// Re-aimed straight down every frame so the shadow stays vertical whatever the pawn's
		// rotation.
		projectorTrans.forward = Vector3.down;
	}

	public void SetReloadAnimatorSpeed( bool isMissReload )
	{
		this.PlayerAnimController.ReloadSpeed = this.ReloadSpeedFactor;
	}


	public bool IsSpecialtyTarget( APawn target )
	{
		var wpnDef = this.CurrentWeapon != null ? this.CurrentWeapon.WeaponDef : null;
		if( wpnDef == null )
			return false;

		// 강점 대상
		switch( wpnDef.AntiObjCat )
		{
		case EObjectCategory.Human:
			return (target is CBattleFieldPawn);
		case EObjectCategory.Material:
			return (target is IAttackFieldObject);
		}

		return false;
	}

	public TargetColor  GetEnemyColor( APawn target )
	{
		if (target.IsDiscovery == false) { return TargetColor.White; }

		// Stand
		if (IsTargetShielding (target, RayCastCheckType.ColorCheckStand)) { return TargetColor.White; }

		bool IsMyCoveringEnemy = IsInFiringArea (target);
		IAttackFieldObject fieldObj = target as IAttackFieldObject;
		bool IsEnemyCoveringMe = (fieldObj != null) && fieldObj.IsInFiringArea (this);

		// 대치중이 아니면, 화이트
		if (!IsMyCoveringEnemy && !IsEnemyCoveringMe)
			{ return TargetColor.White; }

		// Enemy Cover Me
		if (!IsMyCoveringEnemy) {
			if (IsEnemyCoveringMe) {
				return TargetColor.Blue;
			}
		}

		// I Cover Enemy
		if (IsMyCoveringEnemy && !IsEnemyCoveringMe) {
			return TargetColor.Pink;
		}

		// Cover
		bool IsCoverA2B = !IsTargetShielding (target, RayCastCheckType.ColorCheckCover);
		bool IsCoverB2A = !target.IsTargetShielding (this, RayCastCheckType.ColorCheckCover);

		if (IsCoverA2B) {
			if (IsCoverB2A) {
				return TargetColor.Red;
			}
		}

		if (IsCoverA2B && !IsCoverB2A) {
			return TargetColor.Green;
		}

		if (!IsCoverA2B) {
			if (IsCoverB2A) {
				return TargetColor.Orange;
			}
		}
		return TargetColor.Yellow;
	}

	public bool IsInFiringArea( APawn targetPawn )
	{
		if( this.CurrentWeapon == null )
			return false;

		float dist = GetDistancePawn ( targetPawn );
		// In range means strictly closer than the weapon's MaxRange; a target exactly at the limit
		// is out of range.
		return this.CurrentWeapon.CurrentStrengthParams.MaxRange > dist;
	}

	public bool IsInFiringArea( Vector3 position )
	{
		if( this.CurrentWeapon == null ) return false;

		float dist = Vector3.Distance (trans.position, position);
		return this.CurrentWeapon.CurrentStrengthParams.MaxRange > dist;
	}

	public bool IsNowTarget( APawn pawn )
	{
		if (IsInFiringArea (pawn) == false) {
			return false;
		}

		// State == AutoAim, ManualAim
		if (this.CurrentActionId != CPlayerPawn.ActionId_AutoAim && this.CurrentActionId != CPlayerPawn.ActionId_ManualAim)
			return false;

		// The target's sideways distance from the aim line is its distance times the sine of the
		// angle between the line and the target. For example, a target 10 units away at 30 degrees
		// is 5 units off the line, and it counts only if that is within AimTargetDistance.
		Vector3 targetVector = pawn.BasePosition - BasePosition;
		float angle = Vector3.Angle (trans.forward, targetVector) * Mathf.Deg2Rad;
		Vector3 dieVector = targetVector * Mathf.Sin (angle);
		float dist = dieVector.magnitude;
		if (GameInfoBase.AIParamsBase.AimTargetDistance < dist) {
			return false;
		}

		return true;
	}

	public bool IsSameCover(APawn target) {
		// Pawns closer than 3 units are treated as sharing the same cover.
		return GetDistancePawn (target) < 3f;
	}

	protected override void SetDiscoveryState_Impl( bool isDiscovery )
	{
		// Inactive pawns are skipped completely; the base state is not updated either.
		if( !gameObject.activeSelf ) {
			return;
		}

		bool currentDiscoveryState = IsDiscovery;
		base.SetDiscoveryState_Impl( isDiscovery );

		if( AGameInfo.Current == null || AGameInfo.Current.LocalPlayerController == null ) {
			// Before the local player exists, team membership cannot be judged, so the coroutine
			// retries once it is available.
			StartCoroutine( CheckWaitLocalSet( isDiscovery ) );
			return;
		}

		// Teammates of the local player are never hidden, so only enemy visuals are toggled below.
		if( AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId ) ) {
			return;
		}


		if( isDiscovery && !currentDiscoveryState) {
			IsDiscoveryEffect = true;
		}


		// Hides or shows every body and accessory mesh, inactive ones included, so clothing loaded
		// later inherits nothing stale.
		SkinnedMeshRenderer[] characterMesh = this.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach( SkinnedMeshRenderer renderer in characterMesh) {
			renderer.enabled = isDiscovery;
		}

		MeshRenderer[] accessoryMesh = this.GetComponentsInChildren<MeshRenderer>(true);
		foreach( MeshRenderer renderer in accessoryMesh ) {
			renderer.enabled = isDiscovery;
		}


		if( this.createdProjector == null ) {
			return;
		}
		if( isDiscovery ) {
			this.createdProjector.fieldOfView = defaultprojectorSize;

			if( AGameInfo.Current.IsMatchInProgress &&
				m_InvincibleTimeRemain > 0.0f &&
				this.EffectController != null )
			{
				m_RespawnInvincibleEffect = this.EffectController.Play( FxHash_RespawnInvincible );
				m_RespawnInvincibleEffect.transform.SetParent( this.transform );
			}
		} else {
			// A field of view of 0 hides the shadow projector while the enemy is undiscovered;
			// discovery restores the saved size.
			this.createdProjector.fieldOfView = 0;
		}

		if( m_ShieldingEffect != null )
		{
			Destroy( m_ShieldingEffect );
			m_ShieldingEffect = null;
		}

		// The shield effect is rebuilt only when the pawn is discovered and shield time remains;
		// discovery also restores the respawn invincibility effect during a match.
		if( isDiscovery && m_ShieldingTimeRemain > 0.0f &&
			this.EffectController != null )
		{
			m_ShieldingEffect = this.EffectController.Play( FxHash_Shield );
			m_ShieldingEffect.transform.SetParent( this.transform );
		}
	}

	private void OnDrawGizmos() 
	{
		if (this.CurrentWeapon != null) {
			Vector3 dirVector = this.trans.forward * this.CurrentWeapon.CurrentStrengthParams.MaxRange;

			Gizmos.color = Color.red;
			Gizmos.DrawLine( this.CenterPosition, this.CenterPosition + dirVector );
		}
	}

	public void RenderLine( bool show )
	{
		var projectileGun = this.CurrentWeapon as CProjectileGun;
		if( projectileGun == null )
			return;

		projectileGun.renderLine( show );
	}

	public void StopMovement()
	{
		// Stopping is skipped when the agent is already disabled; the agent is left disabled in
		// every case.
		if( this.Agent.enabled )
			this.Agent.Stop();

		this.Agent.enabled = false;
	}

	protected override void OnDie( ref SDamageInfo i_Info )
	{
		// Shield and cloak are stopped on every client before the base death handling runs.
		if( this.IsShielding )
		{
			this.StopShielding();
		}
		if( this.IsCloaking )
		{
			this.StopCloaking();
		}
		base.OnDie( ref i_Info );
	}
}
