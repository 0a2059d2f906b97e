// System
using System;
// Unity
using UnityEngine;

/// <summary>
/// Turret field object that creates its gun on the owner and mirrors it to other clients. It
/// registers inactive, search and aim actions, and answers firing-range, targeting and colour
/// queries about other pawns.
/// </summary>
public class CStandardTurretUnit : CDependOnSupplyBoxFieldObject, IAttackFieldObject
{
  //===============================
  // Public  
  //===============================
  public static readonly int ActionId_Inactive = APawnAction.NameToId("Inactive");
  public static readonly int ActionId_Search = APawnAction.NameToId("Search");
  public static readonly int ActionId_Aim = APawnAction.NameToId("Aim");
  
  // Attr
  public static readonly string AudioClipHash_LockOn = "LockOn";
	//-------------------------------
  // Public Variable  
	//-------------------------------  
  public Transform MuzzleTransform                     // 총구 트랜스폼 
  {
    // Falls back to the turret's own transform when no muzzle is assigned.
    get { return m_MuzzleTransform != null ? m_MuzzleTransform : transform; }
  }
  public Transform NeckTransform                       // 목 트랜스폼 
  {
    get { return m_NeckTransform; }
  }
  public AGun GunWeapon                                // 건 객체 
  {
    get { return m_GunWeapon; }
  }
  public float BobbingAngle                            // 상하 흔들림 각도 
  {
    get { return m_BobbingAngle; }
  }
  //===============================
  // -
  //===============================
  [SerializeField] Transform m_MuzzleTransform; // 총구 트랜스폼
  [SerializeField] Transform m_NeckTransform; // 목 트랜스폼
  [SerializeField] float m_BobbingAngle; // 상하 흔들림 각도
  AGun m_GunWeapon; // 건 객체
  //-------------------------------
  // -Operation   
  //-------------------------------
  protected void SetupWeapon() // 건 셋업 
  {
    // Without a current game info no weapon is created, and GunWeapon stays null.
    if(AGameInfo.Current == null)
      return;
    
    // 시뮬레이션 씬 오브젝트인지 확인.
    bool bSimulationSceneObject = NetworkView != null && NetworkView.isSceneView;
    IFieldObjectPerfParams PerfParams = CurrentPerfParams;
    CWeaponInstData wid = new CWeaponInstData();
    wid.ownerNetworkId = NetworkID;
    // The weapon id comes from the performance params' SubObjectId, or 0 when there are none.
    wid.weaponId = PerfParams == null ? 0 : PerfParams.SubObjectId;
    wid.weaponLevel = Level;
    wid.deterioration = 0.0f;
    wid.reinforceFireInterval = 0.0f;
    wid.reinforceMuzzleBlur = 0.0f;
    wid.reinforceDamageToHuman = 0.0f;
    wid.reinforceDamageToMaterial = 0.0f;
    wid.reinforceDamageAreaMaxRange = 0.0f;;
    wid.reinforceMaxMagazineAmmoCount = 0;
    wid.reinforceMaxSpareAmmoCount = 0;
    wid.reinforceMaxBalisticAngle = 0.0f;
    // Creation is asynchronous, so GunWeapon is still null until the callback below runs.
    AWeapon.InstantiateWeaponAsync(
      bSimulationSceneObject,
      wid,
      MuzzleTransform.position,
      MuzzleTransform.rotation,
      true,
      delegate(AWeapon i_Weapon)
      {
        AGun Gun = i_Weapon as AGun;
        // A result that is not a gun is destroyed and ignored.
        if(Gun == null)
        {
          if(i_Weapon)
            DestroyResource(i_Weapon.gameObject);
          
          return;
        }
        
        SetWeapon_Impl(Gun);

        if (NetworkView != null)
        {
          // Buffered for others, so clients that join later also receive the weapon assignment.
          NetworkView.RPC("RPC_SetWeapon", ENetTargets.OthersBuffered, false, Gun.NetworkID);
        }
      }
    );
  }
  //-------------------------------
  // -Gun Command  
  //-------------------------------
  protected virtual void SetWeapon_Impl(AGun i_Weapon)
  {
    // Assigning the same gun again does nothing, so repeated RPCs are harmless. A previous gun is
    // destroyed only on the machine that owns it.
    AGun PrevGun = m_GunWeapon;
    if(PrevGun == i_Weapon)
      return;
    
    // 현재 무기가 있으면 파괴.
    if(PrevGun != null && PrevGun.IsNetOwner)
      DestroyResource(PrevGun.gameObject);

    m_GunWeapon = i_Weapon;
    if(i_Weapon != null)
    {
      i_Weapon.SetOwnerGameObject(ENetTargets.Local, gameObject);
            
      Transform MuzzleTransform = this.MuzzleTransform;
      // The gun is parented and snapped to the muzzle, so it follows the muzzle's transform.
      i_Weapon.transform.parent = MuzzleTransform;
      i_Weapon.transform.position = MuzzleTransform.position;
      i_Weapon.transform.rotation = MuzzleTransform.rotation;
    }
    
    //-CFieldObject
    {
      CGameInfoBase gameInfo = GameInfoBase;
    }
  }
  //-------------------------------
  // -RPC Callback
  //-------------------------------
  [PunRPC, RPC]
  protected void RPC_SetWeapon(int i_WeaponNetworkId)
  {
    // The owner already assigned the gun locally in SetupWeapon, so it ignores its own broadcast.
    if(IsNetOwner)
      return;

    GameObject weaponOjbect = CNetworkManager.FindGameObject(i_WeaponNetworkId);
    // An unresolved id gives a null gun. This clears GunWeapon instead of keeping the old one.
    AGun Gun = weaponOjbect != null ? weaponOjbect.GetComponent<AGun>() : null;
    SetWeapon_Impl(Gun);
  }
  //-------------------------------
  // -Util
  //-------------------------------
  public static Vector3 GetFireTargetPos(APawn i_Pawn, Vector3 i_vMaxJiggle)
  {
    // A null pawn yields the world origin.
    if(i_Pawn == null)
      return Vector3.zero;

    Vector3 vNormalTargetPos;
    CPlayerPawn playertawn = i_Pawn as CPlayerPawn;
    if(playertawn != null)
    {
      // Players are aimed at the chest, and other pawns at their aim center.
      vNormalTargetPos = playertawn.ChestPosition;
    }
    else
    {
      vNormalTargetPos = i_Pawn.AimCenterPosition;  
    }
    
    if(i_vMaxJiggle != Vector3.zero)
    {
      Vector3 vRandValue = UnityEngine.Random.insideUnitSphere;
      // Each axis is scaled separately, so the offset stays within ±i_vMaxJiggle per axis. For
      // example, max (0.5,0,0.5) with random (0.4,0.9,-0.2) gives an offset of (0.2,0,-0.1).
      Vector3 vJiggle = new Vector3(i_vMaxJiggle.x * vRandValue.x, i_vMaxJiggle.y * vRandValue.y, i_vMaxJiggle.z * vRandValue.z);
      return vNormalTargetPos + vJiggle; 
    }
    
    return vNormalTargetPos;
  }	
  //-------------------------------
  // - 
  //-------------------------------  
  protected override void OnActive()
  {
    base.OnActive();
  }
  protected override void OnInactive()
  {
    base.OnInactive();
  }
  protected override void Awake ()
  {
    base.Awake();

    RegistAction(ActionId_Inactive, gameObject.AddComponent<CStandardTurretAction_Inactive>());
    RegistAction(ActionId_Search, gameObject.AddComponent<CStandardTurretAction_Search>());
    RegistAction(ActionId_Aim, gameObject.AddComponent<CStandardTurretAction_Aim>());
  }
  protected override void Start()
  {
    base.Start ();
    
    // Only the network owner creates the weapon and controller and broadcasts the initial
    // undiscovered state.
    if(IsNetOwner)
    {
      // 무기 생성 및 초기화.
      SetupWeapon();

      // 컨트롤러 설정.
      APawnController Controller = CreateController(this, typeof(CStandardTurretController));
      Controller.Possess(this);

      // 디스커버리 정보 등록.
      SetDiscoveryState(ENetTargets.All, false);
    }
  }
  /// <summary>
  /// True when the target is within gun range and inside VisibilityAngle of the turret's flat
  /// forward. False until GunWeapon is set.
  /// </summary>
  public bool IsInFiringArea(APawn targetPawn)
  {
    if (GunWeapon == null) return false;
    // 사정거리 체크.
    float fMaxRange = GunWeapon.CurrentStrengthParams.MaxRange;
    Transform MuzzleTransform = this.MuzzleTransform;
    // Squared lengths are compared to avoid a square root. For example, a range of 30 gives 900,
    // so a target 20 away (400) passes.
    float distance = fMaxRange * fMaxRange;
    float TotalDist = GetDistancePawn(targetPawn);
    Vector3 aimPos = GetFireTargetPos(targetPawn, Vector3.zero);
    Vector3 targetDir = aimPos - MuzzleTransform.position;
    if(distance < targetDir.sqrMagnitude)
      return false;
      
    // 시야각 체크.
    Vector3 vNormalTargetDir = new Vector3(targetDir.x, 0.0f, targetDir.z).normalized;
    Vector3 myFrontDir = transform.forward;
    myFrontDir.y = 0.0f;
    myFrontDir.Normalize();
    float angle = Vector3.Angle(vNormalTargetDir, myFrontDir);
    if(VisibilityAngle < angle)
      return false;
    
    return true;
  }
  /// <summary>
  /// Same range and cone test, but for a raw point measured from the muzzle.
  /// </summary>
  public bool IsInFiringArea(Vector3 position)
  {
    // 사정거리 체크.
    float fMaxRange = GunWeapon.CurrentStrengthParams.MaxRange;
    Transform MuzzleTransform = this.MuzzleTransform;
    float distance = fMaxRange * fMaxRange;
    Vector3 targetDir = position - MuzzleTransform.position;
    if(distance < targetDir.sqrMagnitude)
      return false;
      
    // 시야각 체크.
    Vector3 vNormalTargetDir = new Vector3(targetDir.x, 0.0f, targetDir.z).normalized;
    Vector3 myFrontDir = transform.forward;
    myFrontDir.y = 0.0f;
    myFrontDir.Normalize();
    float angle = Vector3.Angle(vNormalTargetDir, myFrontDir);
    if(VisibilityAngle < angle)
      return false;
    
    return true;
  }
  public bool IsNowTarget(APawn pawn)
  {
    if (!IsInFiringArea(pawn))
      return false;

    // A pawn can only be the current target while the aim action is running.
    if (CurrentActionId != ActionId_Aim)
      return false;
    
    /// if not target.
    Vector3 lookat = pawn.BasePosition - BasePosition;
    // |lookat|·sin(angle) is the pawn's perpendicular distance from the neck's forward line. For
    // example, 10 units away at 30 degrees gives 5.
    float fRad = Vector3.Angle(NeckTransform.forward, lookat) * Mathf.Deg2Rad;
    Vector3 vsin = lookat * Mathf.Sin(fRad);
    float dist = vsin.magnitude;
    // The pawn counts as targeted only if that offset is within the AI aim distance.
    if (GameInfoBase.AIParamsBase.AimTargetDistance < dist)
      return false;

    return true;
  }  
  //-------------------------------
  // - Util  
  //-------------------------------  
  public Vector3 GetCurrentWeaponMuzzlePosition()
  {
    // Uses the gun's muzzle when a gun exists, otherwise the turret's aim center.
    AGun Gun = m_GunWeapon;
    if(Gun != null)
      return Gun.MuzzlePosition;
    
    return AimCenterPosition;
  }
  //-------------------------------
  // - Enemy Color
  //-------------------------------
  public TargetColor GetEnemyColor(APawn target)
  {
    // if target is visible
    if(!target.IsDiscovery || IsTargetShielding(target, APawn.RayCastCheckType.ColorCheckStand))
      return TargetColor.White;

    // if my pawn sees target
    bool bInFiringArea_Attack = IsInFiringArea(target) && false == IsTargetShielding(target, APawn.RayCastCheckType.CanShotHead);
    // The target threatens the turret only if it implements IAttackFieldObject and its own firing
    // area contains this turret.
    IAttackFieldObject fieldobejct = target as IAttackFieldObject;
    bool bInFiringArea_Defense = (fieldobejct != null) && fieldobejct.IsInFiringArea(this);
    // White when neither side can reach the other.
    if(!bInFiringArea_Attack && !bInFiringArea_Defense)
      return TargetColor.White;

    // Orange when only the target can hit the turret. Green when only the turret can hit the
    // target.
    if(!bInFiringArea_Attack)
    {
      if(bInFiringArea_Defense)
        return TargetColor.Orange;
    }
    
    if(bInFiringArea_Attack && !bInFiringArea_Defense)
      return TargetColor.Green;
    
    // When both are in range, cover decides. Red if both lines are clear, green if only the
    // turret's is clear, and yellow otherwise, including when both are blocked.
    bool canAtkPlayer = !IsTargetShielding(target, APawn.RayCastCheckType.ColorCheckCover);
    bool canAtkTurret = !target.IsTargetShielding(this, APawn.RayCastCheckType.ColorCheckCover);
    if(canAtkPlayer)
    {
      if(canAtkTurret)
        return TargetColor.Red; 
    }
    
    if(canAtkPlayer && !canAtkTurret)
      return TargetColor.Green;
      
    return TargetColor.Yellow;
  }
  
  //-------------------------------
  // -SetDiscoveryState
  //-------------------------------  
  protected override void SetDiscoveryState_Impl(bool isDiscovery)
  {
    // 비활성화 오브젝트에도 설정이 들어가는 문제를 해결 위해 예외케이스 삽입.
    if(gameObject.activeSelf == false)
      return;
    
    // The base runs before the team check, so discovery state is applied for allies too; only the
    // effect below is enemy-only.
    base.SetDiscoveryState_Impl(isDiscovery);

    if(AGameInfo.Current == null || AGameInfo.Current.LocalPlayerController == null)
    {
      // With no local player controller yet, the decision is deferred to a coroutine.
      StartCoroutine(CheckWaitLocalSet(isDiscovery));
      return;
    }
    
    if(AGameInfo.Current.IsSameTeam(AGameInfo.Current.LocalPlayerController.TeamId, TeamId))
    {
      return;
    }
    
    // The effect is only switched on here and never switched off.
    if(isDiscovery)
      IsDiscoveryEffect = true;
  }
  //-------------------------------
  // -Debug Draw
  //-------------------------------
  void OnDrawGizmos()
  {
    Vector3 vLook = NeckTransform.forward * 10.0f;
    Gizmos.color = Color.red;
    Gizmos.DrawLine(CenterPosition, CenterPosition + vLook);
  }
	//-------------------------------
  // -Update  
	//-------------------------------
  protected override void Update()
  {
    base.Update();
  }
  //-------------------------------
  // -OnTakeDamage  
	//-------------------------------
  protected override void OnTakeDamage(ref SDamageInfo i_Info)
  {
    base.OnTakeDamage(ref i_Info);
    
    // When an undiscovered turret owned here takes positive damage and is not on the local
    // player's team, it reveals itself to everyone.
    if(IsNetOwner)
    {
      // 실제 데미지가 들어왔을때.
      if(!IsDiscovery && 0.0f < i_Info.damage)
      {
        // 대상이 아군이 아니면
        if(!AGameInfo.Current.IsSameTeam(AGameInfo.Current.LocalPlayerController.TeamId, TeamId))
        {
          SetDiscoveryState(ENetTargets.All, true);
        }
      }
    }
  }
}
