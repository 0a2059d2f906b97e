/*
 * Runs a mortar field object. On the network owner, Start requests a gun weapon asynchronously at
 * the muzzle, attaches it in the spawn callback and sends its network id to other clients by
 * buffered RPC. Start then creates and possesses a CMortarController and marks the unit
 * undiscovered everywhere. Awake registers the Inactive, Search and Aim action components under
 * their ids so the unit can switch between them. IsInFiringArea, IsNowTarget and GetEnemyColor
 * answer range, aim and threat questions about other pawns. Damage from an enemy of the local
 * player while undiscovered reveals the unit to all clients.
 */
using UnityEngine;
using System;


//-------------------------------------------------------------------------------------------------
/// <summary>
/// Mortarユニット
/// </summary>
public class CMortarUnit : CDependOnSupplyBoxFieldObject, IAttackFieldObject
{
	//--------------------------------------------------
	#region コンストラクタ定義
	//==================================================
	public CMortarUnit(){}
	#endregion
	//--------------------------------------------------
	#region フィールド定義
	//==================================================
	[SerializeField] private Transform m_MuzzleTransform = null;
	/// <summary>
	/// No fallback here, unlike MuzzleTransform, so IsNowTarget needs this assigned in the
	/// inspector.
	/// </summary>
	[SerializeField] private Transform m_NeckTransform = null;

	/// <summary>
	/// Half-angle in degrees of the horizontal cone that the position overload of IsInFiringArea
	/// accepts.
	/// </summary>
	[SerializeField] private float m_BobbingAngle;

	/// <summary>
	/// Written only by SetWeapon_Impl, so it stays null until the async spawn callback runs or
	/// RPC_SetWeapon arrives.
	/// </summary>
	private AGun m_GunWeapon = null;
	//--------------------------------------------------
	/// <summary>
	/// Actionキーを定義
	/// </summary>
	public static readonly int ActionId_Inactive = APawnAction.NameToId("Inactive");
	/// <summary>
	/// Awake registers the action components under these ids, and IsNowTarget compares
	/// CurrentActionId with ActionId_Aim.
	/// </summary>
	public static readonly int ActionId_Search = APawnAction.NameToId("Search");
	public static readonly int ActionId_Aim = APawnAction.NameToId("Aim");
	static public readonly string AudioClipHash_LockOn = "LockOn";
	#endregion
	//--------------------------------------------------
	#region プロパティ定義
	//==================================================
	public Transform MuzzleTransform { 
		// Falls back to the unit's own transform, so the weapon spawn and firing-area checks
		// always have an origin.
		get{ return (m_MuzzleTransform != null)? m_MuzzleTransform : transform; } 
    }
    public Transform NeckTransform
    {
	    get{ return m_NeckTransform; }
    }
	public AGun GunWeapon { get{ return m_GunWeapon; } }

	public float BobbingAngle { get { return m_BobbingAngle; } }
	#endregion
	//--------------------------------------------------
	#region パブリック関数定義
	//==================================================
	/// <summary>
	/// 武器を生成
	/// </summary>
	protected void SetupWeapon()
	{
		// Without a current game info no weapon is requested, and GunWeapon stays null.
		if(null == AGameInfo.Current){ return; }

		bool bSceneView = (null != NetworkView) ? NetworkView.isSceneView : false; 
		IFieldObjectPerfParams perfParams = CurrentPerfParams;

		CWeaponInstData weaponData = new CWeaponInstData();
		weaponData.ownerNetworkId				= NetworkID;
		// The weapon kind comes from the perf params' SubObjectId, or 0 when no params are
		// available.
		weaponData.weaponId						= (perfParams != null) ? perfParams.SubObjectId : 0;
		weaponData.weaponLevel					= Level;
		// Deterioration and every reinforce field are zeroed, so the weapon carries none of those
		// modifiers.
		weaponData.deterioration				= 0.0f;
		weaponData.reinforceFireInterval		= 0.0f;
		weaponData.reinforceMuzzleBlur			= 0.0f;
		weaponData.reinforceDamageToHuman		= 0.0f;
		weaponData.reinforceDamageToMaterial	= 0.0f;
		weaponData.reinforceDamageAreaMaxRange	= 0.0f;
		weaponData.reinforceMaxMagazineAmmoCount= 0;
		weaponData.reinforceMaxSpareAmmoCount	= 0;
		weaponData.reinforceMaxBalisticAngle	= 0.0f;

		AWeapon.InstantiateWeaponAsync(
			bSceneView,
			weaponData,
			MuzzleTransform.position,
			MuzzleTransform.rotation,
			true, 
			delegate (AWeapon weapon) 
			{ 
				// A spawned weapon that is not an AGun is destroyed and nothing is attached.
				AGun createdWeapon = weapon as AGun;
				if( null == createdWeapon )
				{
					if(weapon != null) CMonoBehaviour.DestroyResource(weapon.gameObject);
					return;
				}

				SetWeapon_Impl(createdWeapon);
				// OthersBuffered keeps the call stored so clients that join later also attach the
				// weapon.
				if(NetworkView != null) NetworkView.RPC("RPC_SetWeapon", ENetTargets.OthersBuffered, false, createdWeapon.NetworkID);
			}
		);
	}

	/// <summary>
	/// 実際に武器を受け入れてコンポーネントと関連づける処理
	/// </summary>
	/// <param name="i_Weapon"></param>
	protected virtual void SetWeapon_Impl(AGun i_Weapon)
	{
		AGun oldWeapon = m_GunWeapon;
		// Passing the current weapon again is a no-op, so it is never destroyed and re-attached.
		if( oldWeapon == i_Weapon ) return;
		// Only the network owner destroys the replaced weapon. Remote copies are left for the
		// owner's destruction.
		if( null != oldWeapon && oldWeapon.IsNetOwner ) CMonoBehaviour.DestroyResource(oldWeapon.gameObject);

		m_GunWeapon = i_Weapon;

		if( null != i_Weapon )
		{			
			i_Weapon.SetOwnerGameObject(ENetTargets.Local, gameObject);

			Transform worldTransform = MuzzleTransform;
			// Parenting to the muzzle makes the weapon follow the muzzle's position and rotation
			// from now on.
			i_Weapon.transform.parent = worldTransform;
			i_Weapon.transform.position = worldTransform.position;
			i_Weapon.transform.rotation = worldTransform.rotation;
		}

		CGameInfoBase gameInfoBase = GameInfoBase;
		
	}

	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetWeapon(int i_WeaponNetworkId)
	{
		// The owner already attached its weapon in the spawn callback, so only remote clients act
		// on this call.
		if(IsNetOwner) return;

		GameObject weaponObject = CNetworkManager.FindGameObject(i_WeaponNetworkId);
		// An id that cannot be found yields null, which clears GunWeapon. The old weapon is
		// destroyed only if this side owns it.
		AGun weapon = (weaponObject != null) ? weaponObject.GetComponent<AGun>() : null;
		SetWeapon_Impl(weapon);
	}

	/// <summary>
	/// Returns a player pawn's chest position, any other pawn's aim center, or Vector3.zero for
	/// null.
	/// </summary>
	public static Vector3 GetFireTargetPos(APawn i_Pawn)
	{
		if(i_Pawn == null) return Vector3.zero;

		CPlayerPawn playerPawn = i_Pawn as CPlayerPawn;
		if(playerPawn != null) return playerPawn.ChestPosition;
		
		return i_Pawn.AimCenterPosition;
	}

	#endregion
	//--------------------------------------------------
	#region 仮想関数定義
	//==================================================
	/// <summary>
	/// アクティブになった時に呼ばれます
	/// </summary>
	protected override void OnActive()
	{
		base.OnActive();
	}

	/// <summary>
	/// 非アクティブになった時に呼ばれます
	/// </summary>
	protected override void OnInactive()
	{
		base.OnInactive();
	}

	/// <summary>
	/// オブジェクト読み込み後、初期処理の前に呼ばれる
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// Each action is added as a component on this object before being registered under its id.
		RegistAction(ActionId_Inactive, gameObject.AddComponent<CMortarAction_Inactive>());
		RegistAction(ActionId_Search, gameObject.AddComponent<CMortarAction_Search>());
		RegistAction(ActionId_Aim, gameObject.AddComponent<CMortarAction_Aim>());
	}

	/// <summary>
	/// 初期処理
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// Only the owner spawns the weapon and runs the controller. Other clients get the weapon
		// through RPC_SetWeapon.
		if(IsNetOwner)
		{
			SetupWeapon();

			APawnController controller = APawn.CreateController(this, typeof(CMortarController));
			controller.Possess(this);

            			SetDiscoveryState(ENetTargets.All, false);
		}
	}

	public bool IsInFiringArea(APawn targetPawn)
	{
		// GunWeapon is null until the async spawn completes; there is no firing area until
		// then.
		if(GunWeapon == null) return false;
		// Range is tested in 3D, but the angle is tested on the horizontal plane only. Example:
		// with MaxRange 20, the limit is 400. A target offset of (12,5,9) has a squared length of
		// 144+25+81=250, so it is in range.
		float rangeMax = GunWeapon.CurrentStrengthParams.MaxRange;
		Transform muzzleTransform = MuzzleTransform;
		float rangeMaxSqr = rangeMax * rangeMax;

		Vector3 sightDiff = CStandardTurretUnit.GetFireTargetPos(targetPawn, Vector3.zero) - muzzleTransform.position; //角度に上下動は考慮しない
		if(rangeMaxSqr < sightDiff.sqrMagnitude) return false;

		// Dropping y leaves a horizontal direction. A target straight above or below would
		// normalize to zero.
		Vector3 sightDirXZ = new Vector3(sightDiff.x, 0f, sightDiff.z); 
		Vector3 sightNorm = sightDirXZ.normalized;

		Vector3 transformForward = base.transform.forward;
		transformForward.y = 0f;
		transformForward.Normalize();
		// The angle is 0 to 180 degrees, measured as a half-cone. For example, with forward along
		// +z, a target on +x gives 90 and is rejected when VisibilityAngle is 60.
		float sightAngle = Vector3.Angle(sightNorm, transformForward);//攻撃範囲
		if (VisibilityAngle < sightAngle) return false;

		return true;
	}

	/// <summary>
	/// Performs the same range and horizontal-angle test against a point, with BobbingAngle as the
	/// cone limit.
	/// </summary>
	public bool IsInFiringArea(Vector3 position)
	{
		float rangeMax = GunWeapon.CurrentStrengthParams.MaxRange;
		Transform muzzleTransform = MuzzleTransform;
		float rangeMaxSqr = rangeMax * rangeMax;
		
		Vector3 sightDiff = position - muzzleTransform.position; //角度に上下動は考慮しない
		if(rangeMaxSqr < sightDiff.sqrMagnitude) return false;

		Vector3 sightDirXZ = new Vector3(sightDiff.x, 0f, sightDiff.z); 
		Vector3 sightNorm = sightDirXZ.normalized;
		
		Vector3 transformForward = base.transform.forward;
		transformForward.y = 0f;
		transformForward.Normalize();
		float sightAngle = Vector3.Angle(sightNorm, transformForward);//攻撃範囲
		if (BobbingAngle < sightAngle) return false;
		
		return true;
	}

    public bool IsNowTarget(APawn pawn)
    {
	    // A target counts only while it is in the firing area and the unit is running its Aim
	    // action.
	    if (!this.IsInFiringArea(pawn)) return false;

		if(this.CurrentActionId != ActionId_Aim) return false;
		
		//自分から標的への方向
		Vector3 diff = pawn.BasePosition - this.BasePosition;
		Vector3 to = diff;
		
		Transform neckTransform = this.NeckTransform;
		
		//自分の前方方向から標的への方向
		float degreeBetween = Vector3.Angle(neckTransform.forward, to)*Mathf.Deg2Rad;
		// Length times the sine of the angle is the target's perpendicular distance from the
		// neck's forward line. Example: at 10 units and 30 degrees it is 10*0.5=5, rejected if
		// AimTargetDistance is below 5.
		Vector3 DtoTargetV = to * Mathf.Sin( degreeBetween );
		float DtoTarget = DtoTargetV.magnitude;
		if(base.GameInfoBase.AIParamsBase.AimTargetDistance < DtoTarget ) return false;

		return true;
    }

	public Vector3 GetCurrentWeaponMuzzlePosition()
	{
		AGun gun = m_GunWeapon;
		// Before the weapon exists, the unit's aim center stands in as the muzzle position.
		if(gun != null) return gun.MuzzlePosition;
		
		return AimCenterPosition;
	}
	
	
	/// <summary>
	/// 色を返す
	/// </summary>
	public TargetColor GetEnemyColor(APawn target)
	{
		// ステルス時 もしくは 遮蔽物がある場合
		if ( !target.IsDiscovery || IsTargetShielding( target, APawn.RayCastCheckType.ColorCheckStand ) )
		{
			// An undiscovered target, or one behind a stand-height obstruction, is always White.
			return TargetColor.White;
		}

		bool SelfInFiringArea = IsInFiringArea( target );
		IAttackFieldObject Attack = target as IAttackFieldObject;
		bool TargetInFiringArea = ( Attack != null ) && Attack.IsInFiringArea( this );
		
		// 戦闘できない
		if ( !SelfInFiringArea && !TargetInFiringArea)
		{
			return TargetColor.White;
		}
		// Blue means only the target can reach this unit. Green means only this unit can reach the
		// target.
		if ( !SelfInFiringArea )
		{
			if ( TargetInFiringArea )
			{
				return TargetColor.Blue;
			}
		}
		if ( SelfInFiringArea && !TargetInFiringArea )
		{
			return TargetColor.Green;
		}
		
		// Each flag is true when the cover-height ray between the two is not blocked.
		bool SelfToTargetCover = !IsTargetShielding( target, APawn.RayCastCheckType.ColorCheckCover );
		bool TargetToSelfCover = !target.IsTargetShielding( this, APawn.RayCastCheckType.ColorCheckCover );
		
		// Both in range: Red if neither side has cover, Green if only the target is covered,
		// Orange if only this unit is covered, Yellow if both are.
		if ( SelfToTargetCover && TargetToSelfCover) return TargetColor.Red;
		
		//有利
		if ( SelfToTargetCover && !TargetToSelfCover )
		{
			return TargetColor.Green;
		}
		//不利
		if ( !SelfToTargetCover && TargetToSelfCover )
		{
			return TargetColor.Orange;
		}
		return TargetColor.Yellow;
	}
	#endregion
	//--------------------------------------------------
	#region 継承クラスが必ず実装する抽象関数定義
	//==================================================
	#endregion
	//--------------------------------------------------
	#region 継承クラスが必要に応じて実装する仮想関数定義
	//==================================================


    /// <summary>
    /// 発見状態を設定
    /// </summary>
    /// <param name="isDiscovery">発見されているか</param>
	protected override void SetDiscoveryState_Impl(bool isDiscovery)
	{
		// Inactive objects ignore discovery changes entirely.
		if( !gameObject.activeSelf ) return;

		base.SetDiscoveryState_Impl( isDiscovery );

		if( AGameInfo.Current == null || AGameInfo.Current.LocalPlayerController == null )
		{
			// If the local player controller is not registered yet, CheckWaitLocalSet is started
			// with the same flag and this call ends.
			StartCoroutine( CheckWaitLocalSet( isDiscovery ) ); //チーム情報の登録タイミングがマップによって違うので、登録されるまでループ処理
			return;
		}
		// The discovery effect is shown only when the unit is on a team other than the local
		// player's.
		if(AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, TeamId )){
			return;
		}
		
		if (isDiscovery) IsDiscoveryEffect = true;
	}

	/// <summary>
	/// 毎フレーム呼ばれる
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
	protected override void OnTakeDamage(ref SDamageInfo i_Info)
	{
		base.OnTakeDamage(ref i_Info);

		// Positive damage from an enemy of the local player reveals an undiscovered unit, and only
		// the owner sends this to all clients.
		if(IsNetOwner                                            //当たり判定を持つプレイヤーが自分
			&& !IsDiscovery                                      //索敵されていない
			&& i_Info.damage > 0								 //ダメージを受けた
			&& !AGameInfo.Current.IsSameTeam( AGameInfo.Current.LocalPlayerController.TeamId, TeamId ) //自分の敵陣に発見される
			)
		{
			SetDiscoveryState( ENetTargets.All , true);
		}
	}
	#endregion
}
