/*
 * Lock-on turret field object that spawns its gun asynchronously, attaches it to the muzzle and
 * announces it to other peers over RPC. It registers Inactive, Search and Aim actions and gives
 * itself a CLockonTurretController on its owning peer. It also supplies the geometry the
 * controller uses: a range-and-angle firing area test, an aim check, and a threat color per enemy
 * based on mutual reach and sight. The turret spawns undiscovered and is revealed when enemies
 * damage it.
 */
using UnityEngine;
using System;


public class CLockonTurretUnit
:	CDependOnSupplyBoxFieldObject
,	IAttackFieldObject
{
	// Constants.
	public static readonly	int			ActionId_Inactive						= APawnAction.NameToId("Inactive");
	public static readonly	int			ActionId_Search							= APawnAction.NameToId("Search");
	public static readonly	int			ActionId_Aim							= APawnAction.NameToId("Aim");

	//
	public static readonly	string		AudioClipHash_LockOn					= "LockOn";


	// Members.
	[SerializeField] private Transform	m_MuzzleTransform			= null;
	[SerializeField] private Transform	m_NeckTransform				= null;

	//
	private					AGun		m_GunWeapon					= null;

	// Properties.
	public					Transform		MuzzleTransform
	{
		get
		{
			// Without a muzzle transform, the turret's own transform is used for spawn placement,
			// weapon parenting and range checks.
			return (m_MuzzleTransform==null) ? base.transform : m_MuzzleTransform;
		}
	}

	public					Transform		NeckTransform
	{
		get
		{
			return m_NeckTransform;
		}
	}

	public					AGun			GunWeapon
	{
		get
		{
			return m_GunWeapon;
		}
	}

	// Methods.

	protected				void			SetupWeapon()
	{
		if( AGameInfo.Current == null ) return;

		// Only a scene-owned network view marks the weapon with network authority.
		bool bNetAuthority = (this.NetworkView != null && this.NetworkView.isSceneView == true);
		var perfParams = CurrentPerfParams;
		var weaponInstData = new CWeaponInstData()
		{
			ownerNetworkId					= NetworkID,
			weaponId						= (perfParams == null) ? 0 : perfParams.SubObjectId,
			weaponLevel						= Level,
			deterioration					= 0,
			reinforceFireInterval			= 0,
			reinforceMuzzleBlur				= 0,
			reinforceDamageToHuman			= 0,
			reinforceDamageToMaterial		= 0,
			reinforceDamageAreaMaxRange		= 0,
			reinforceMaxMagazineAmmoCount	= 0,
			reinforceMaxSpareAmmoCount		= 0,
			reinforceMaxBalisticAngle		= 0,
		};
		AWeapon.InstantiateWeaponAsync
		(
			bNetAuthority,
			weaponInstData,
			this.MuzzleTransform.position,
			this.MuzzleTransform.rotation,
			true,
			delegate(AWeapon weapon)
			{
				// Anything spawned that is not a gun is destroyed and the turret stays without a
				// weapon.
				var gun = weapon as AGun;
				if( gun == null )
				{
					if( weapon != null )
					{
						CMonoBehaviour.DestroyResource(weapon.gameObject);
					}
					return;
				}

				this.SetWeapon_Impl(gun);

				if( NetworkView != null )
				{
					// Buffered so peers joining later also receive the weapon assignment.
					NetworkView.RPC("RPC_SetWeapon", ENetTargets.OthersBuffered, false, gun.NetworkID);
				}
			}
		);
	}


	protected virtual		void	SetWeapon_Impl(AGun i_Weapon)
	{
		var prevWeapon = m_GunWeapon;
		// Assigning the same weapon again is ignored; a replaced weapon is destroyed only on the
		// peer that owns it.
		if( prevWeapon == i_Weapon ) return;

		//
		if( prevWeapon != null && prevWeapon.IsNetOwner == true )
		{
			CMonoBehaviour.DestroyResource(prevWeapon.gameObject);
		}
		m_GunWeapon = i_Weapon;

		//
		if( i_Weapon != null )
		{
			i_Weapon.SetOwnerGameObject(ENetTargets.Local, this.gameObject);
			var cabinTrans = MuzzleTransform;
			// The weapon is parented to the muzzle and snapped to its pose so it follows the
			// turret's rotation.
			i_Weapon.transform.parent   = cabinTrans;
			i_Weapon.transform.position = cabinTrans.position;
			i_Weapon.transform.rotation = cabinTrans.rotation;
		}
	}

	[PunRPC, RPC]
	protected void RPC_SetWeapon(int i_WeaponNetworkId)
	{
		// The owner already set the weapon in the spawn callback; other peers look it up by
		// network id, and an unknown id clears the weapon.
		if( IsNetOwner ) return;

		var netObj = CNetworkManager.FindGameObject(i_WeaponNetworkId);
		var weapon = (netObj==null) ? null : netObj.GetComponent<AGun>();
		this.SetWeapon_Impl(weapon);
	}

	public static			Vector3		GetFireTargetPos(APawn i_Pawn)
	{
		// Player pawns are aimed at the chest, others at their aim center; null yields the origin.
		if( i_Pawn == null ) return Vector3.zero;

		var playerPawn = i_Pawn as CPlayerPawn;
		if( playerPawn != null )
		{
			return playerPawn.ChestPosition;
		}
		return i_Pawn.AimCenterPosition;
	}

	protected override void OnActive()
	{
		base.OnActive();
	}

	protected override void OnInactive()
	{
		base.OnInactive();
	}

	protected override void Awake()
	{
		base.Awake();

		// Each action is a component on this game object, registered under its id for StartAction.
		RegistAction(ActionId_Inactive, this.gameObject.AddComponent<CLockonTurretAction_Inactive>());
		RegistAction(ActionId_Search,   this.gameObject.AddComponent<CLockonTurretAction_Search>());
		RegistAction(ActionId_Aim,      this.gameObject.AddComponent<CLockonTurretAction_Aim>());
	}

	protected override void Start()
	{
		base.Start();

		// Only the owning peer creates the weapon and the AI controller, and starts the turret
		// undiscovered.
		if( IsNetOwner )
		{
			SetupWeapon();
			var turretController = APawn.CreateController(this, typeof(CLockonTurretController));
			turretController.Possess(this); // スポーンに伴い、即時コントローラーに所有させる（AIとして振る舞わせるようにする）

			SetDiscoveryState(ENetTargets.All, false);
		}
	}

	protected override void OnTakeDamage(ref SDamageInfo i_Info)
	{
		base.OnTakeDamage(ref i_Info);

		// A positive hit while hidden reveals the turret to all peers unless the local player is
		// on the turret's team.
		if(	IsNetOwner							== true
		&&	this.IsDiscovery					== false
		&&	i_Info.damage						> 0.0f
		&&	AGameInfo.Current.IsSameTeam
			(
				AGameInfo.Current.LocalPlayerController.TeamId
			,	this.TeamId
			)									== false
		)
		{
			this.SetDiscoveryState(ENetTargets.All, true);
		}
	}

	public					bool		IsInFiringArea(APawn targetPawn)
	{
		// GunWeapon is null until the async spawn completes; there is no firing area until then.
		if( GunWeapon == null ) return false;
		float range = GunWeapon.CurrentStrengthParams.MaxRange;

		var muzzleTransform = MuzzleTransform;
		// Squared distances avoid a square root; e.g. range 30 allows a squared distance up to
		// 900.
		float maxDistance = range * range;

		Vector3 pawnPosition = CStandardTurretUnit.GetFireTargetPos(targetPawn, Vector3.zero);
		Vector3 cabinSpHeadPosition = muzzleTransform.position;
		Vector3 distance = pawnPosition - cabinSpHeadPosition;
		var distanceSqr = distance.sqrMagnitude;
		if( maxDistance < distanceSqr ) return false;

		
		Vector3 directionToTarget;
		// Height is dropped so only the horizontal bearing counts; VisibilityAngle is measured to
		// either side of forward, so 45 covers a 90-degree arc.
		Vector3 localPosition = new Vector3(distance.x, 0.0f, distance.z);
		directionToTarget = localPosition.normalized;
		Vector3 forward = transform.forward;
		forward.y = 0.0f;
		forward.Normalize();
		var angle = Vector3.Angle(directionToTarget, forward);
		if( this.VisibilityAngle < angle ) return false;

		return true;
	}

	public					bool		IsInFiringArea(Vector3 position)
	{
		// Same range and horizontal-angle test as the pawn overload, applied to a raw point.
		float range = GunWeapon.CurrentStrengthParams.MaxRange;

		var muzzleTransform = MuzzleTransform;
		float maxDistance = range * range;

		Vector3 spHeadPosition = position;
		Vector3 cabinSpHeadPosition = muzzleTransform.position;
		Vector3 distance = spHeadPosition - cabinSpHeadPosition;
		var distanceSqr = distance.sqrMagnitude;
		if( maxDistance < distanceSqr ) return false;


		Vector3 directionToTarget;
		Vector3 localPosition = new Vector3(distance.x, 0.0f, distance.z);
		directionToTarget = localPosition.normalized;
		Vector3 forward = transform.forward;
		forward.y = 0.0f;
		forward.Normalize();
		var angle = Vector3.Angle(directionToTarget, forward);
		if( this.VisibilityAngle < angle ) return false;

		return true;
	}

	public					bool		IsNowTarget(APawn pawn)
	{
		if (IsInFiringArea (pawn) == false)
			return false;
		if (this.CurrentActionId != CLockonTurretUnit.ActionId_Aim)
			return false;
		var neckTransform = this.NeckTransform;
		Vector3 localBase = pawn.BasePosition - BasePosition;
		float aimTargetAngle = Vector3.Angle (neckTransform.forward,localBase ) * Mathf.Deg2Rad;
		// Offset length times the sine of the angle is the target's distance from the neck's aim
		// line; e.g. 10 units at 30 degrees gives 5, which must not exceed AimTargetDistance.
		Vector3 aimTargetVector = localBase * Mathf.Sin (aimTargetAngle);
		float aimPosition = aimTargetVector.magnitude;
		if (aimPosition > this.GameInfoBase.AIParamsBase.AimTargetDistance)
			return false;
		return true;
	}

	public					Vector3		GetCurrentWeaponMuzzlePosition()
	{
		var weapon = m_GunWeapon;
		if( weapon != null )
		{
			return weapon.MuzzlePosition;
		}
		return AimCenterPosition;
	}

	/// <summary>
	/// Colors by mutual reach, then mutual sight. Neither side in range is White, only the target
	/// able to reach is Blue, and only the turret is Green. When both reach, cover raycasts decide:
	/// Red for mutual sight, Green if only the turret sees, Orange if only the target sees, Yellow
	/// for neither.
	/// </summary>
	public					TargetColor	GetEnemyColor(APawn target){

		// Undiscovered targets, or ones shielded by the stand raycast check, are White before any
		// range test.
		if( target.IsDiscovery == false || IsTargetShielding(target, CFieldObject.RayCastCheckType.ColorCheckStand) == true)
			return TargetColor.White;
		bool inFiringA = IsInFiringArea (target);
		IAttackFieldObject targetAttack = target as IAttackFieldObject;
		bool inFiringT = (targetAttack != null && targetAttack.IsInFiringArea (this));
		if(inFiringA == false && inFiringT == false)
			return TargetColor.White;
		if (inFiringA == false && inFiringT == true)
			return TargetColor.Blue;
		if (inFiringA == true && inFiringT == false) {
			return TargetColor.Green;
		}
			bool visible = IsTargetShielding (target,CFieldObject.RayCastCheckType.ColorCheckCover) == false;
			bool visibleT =  target.IsTargetShielding (this,CFieldObject.RayCastCheckType.ColorCheckCover) == false;

		if(visible == true && visibleT == true)
			return TargetColor.Red;
		
		if(visible == true && visibleT == false)
			return TargetColor.Green;
		if(visible == false && visibleT == true)
			return TargetColor.Orange;
		return TargetColor.Yellow;
	}

	protected override	void	SetDiscoveryState_Impl(bool isDiscovery)
	{
		if( this.gameObject.activeSelf == false ) return;

		base.SetDiscoveryState_Impl(isDiscovery);

		//ローカルプレイヤーが設定されていない場合、設定されるまで待つ
		if( AGameInfo.Current == null || AGameInfo.Current.LocalPlayerController == null )
		{
			StartCoroutine( CheckWaitLocalSet( isDiscovery));
			return;
		}

		//味方はスルー (基地を取って味方がリスポンしたときに味方のサプライボックスが見える様に)
		if(AGameInfo.Current.IsSameTeam(AGameInfo.Current.LocalPlayerController.TeamId, this.TeamId))
			return;

		// Only revealing sets the discovery effect; hiding leaves IsDiscoveryEffect as it was
		// here.
		if (isDiscovery) {
			IsDiscoveryEffect = true;
		}
	}

	protected override void Update()
	{
		base.Update();
	}
}
