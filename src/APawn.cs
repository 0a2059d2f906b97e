/*
 * Base component for anything that must stay in sync across players in a match: it holds team,
 * health, alive state, AI level and radar discovery, and runs the pawn's actions and state
 * coroutines. Most setters share one pattern. The public method calls its _Impl when the target
 * set includes this machine, then sends an RPC whose handler calls the same _Impl on the other
 * peers. Damage goes TakeDamage → TakeDamage_Impl → (server) calculateDamage → AddHealth → Die.
 * Die then reaches the controller and the current AGameInfo. Update advances the current action
 * and swaps in a newly requested state coroutine. Raycast and range helpers decide line of sight
 * and mark enemies as discovered.
 */
using Pb;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// マルチプレイ時に同期させなければならないオブジェクト
/// ・プレイヤー
/// ・プレイヤーではないが、他のプレイヤーに影響するオブジェクト
/// </summary>
[RequireComponent(typeof(CNetworkView))]
public abstract class APawn : CMonoBehaviour, ISceneObject, ITeamObject, ITakeDamageObject
{
  /// <summary>
  /// 破壊判定の種類
  /// </summary>
  public enum RayCastCheckType
  {
    /// <summary>
    /// Each value chooses the start and end points that GetTargetShieldingPawn casts between; the
    /// switch there shows which positions each one uses.
    /// </summary>
    Visibility,
    ColorCheckStand,
    ColorCheckCover,
    CanShotHead,
    CanShotBody,
    /// <summary>
    /// Casts from Camera.main's position, so this type needs a main camera in the scene.
    /// </summary>
    CameraVisibility,
  }


  #region SerializeField

  /// <summary>
  /// -1 is outside 0 and 1, so EnemyTeamID returns -1 until a real team is assigned through
  /// SetTeamId.
  /// </summary>
  [SerializeField]
  protected int m_TeamId = -1;

  /// <summary>
  /// Added to BasePosition by CameraLookAtPosition.
  /// </summary>
  [SerializeField]
  private Vector3 m_vCameraLookAtOffset;

  /// <summary>
  /// Added to BasePosition by AimCenterPosition. CenterPosition and AimHeadShotPosition return that
  /// same point unless a subclass overrides them.
  /// </summary>
  [SerializeField]
  private Vector3 m_vAimCenterOffset;

  /// <summary>
  /// Upper bound used by the clamp in SetHealth_Impl. A negative value makes isHP0 always report
  /// false, so such a pawn never dies from damage.
  /// </summary>
  [SerializeField]
  private float m_MaxHealth;

  /// <summary>
  /// The left and right weapon mount points are not read in this class.
  /// </summary>
  [SerializeField]
  protected Transform m_WeaponAttachLTransform;

  [SerializeField]
  protected Transform m_WeaponAttachRTransform;

  /// <summary>
  /// Added to GroundPosition, whose y is forced to 0. The y of this offset is therefore an absolute
  /// world height, not a height above the pawn's feet.
  /// </summary>
  [SerializeField]
  private Vector3 m_vBaseStandHeadOffset;

  /// <summary>
  /// Same as the stand offset, but for the head while in cover; GetTargetShieldingPawn uses it as
  /// the target point for ColorCheckCover.
  /// </summary>
  [SerializeField]
  private Vector3 m_vBaseCoverHeadOffset;


  #endregion // SerializeField


  #region Variable

  /// <summary>
  /// キャラクター共通コンポーネント
  /// </summary>
  protected CharacterController m_CharaController;
  /// <summary>
  /// Set only by PossessedBy and cleared by UnPossessed or DetachFromPawnController. Every use
  /// below checks it for null.
  /// </summary>
  protected APawnController m_PawnController;
  /// <summary>
  /// This field and the following component caches are filled once in Awake with GetComponent on
  /// this object, and stay null when the component is absent.
  /// </summary>
  protected CAnimatorController m_AnimController;
  protected CAdxAudioController m_AudioController;
  protected CEffectController m_EffectController;
  protected CPawnReplicationInfo m_PRI;

  /// <summary>
  /// 体力
  /// </summary>
  private float m_Health;

  /// <summary>
  /// 生存状態
  /// </summary>
  protected EAliveState m_eAliveState;

  /// <summary>
  /// ゴッドモード
  /// </summary>
  private bool m_bGodMode;

  /// <summary>
  /// 不死身
  /// </summary>
  public bool m_bImmortality;

  /// <summary>
  /// 最後に出現したスポーンポイント
  /// </summary>
  private CSpawnPoint m_LastSpawnPoint;

  /// <summary>
  /// AIキャラレベル
  /// </summary>
  private int m_AiLevel;

  /// <summary>
  /// 行動テーブル（サーバから指定されたIDだと探すのが大変なので便宜的に）
  /// </summary>
  private Dictionary<int, APawnAction> m_ActionTable;

  /// <summary>
  /// 現在実行されている行動
  /// </summary>
  private APawnAction m_CurrAction;

  /// <summary>
  /// 前回実行されていた行動ID
  /// </summary>
  private int m_LastActionId;

  /// <summary>
  /// 実行予約されている行動ID
  /// </summary>
  private int m_PendingActionId;

  /// <summary>
  /// 実行予約されている行動の開始引数
  /// </summary>
  private APawnAction.IStartParams m_PendingActionParams;

  /// <summary>
  /// 前回実行されていたステートコルーチン
  /// </summary>
  private IEnumerator m_PrevStateCoroutine;

  /// <summary>
  /// 次回実行されるステートコルーチン
  /// </summary>
  private IEnumerator m_NextStateCoroutine;

  /// <summary>
  /// 現在実行しているステートコルーチン
  /// </summary>
  private IEnumerator m_CurrentStateCoroutine;

  /// <summary>
  /// レーダに見つかっているか
  /// </summary>
  public bool IsDiscovery { get; protected set; }

  /// <summary>
  /// 発見されたと、周りにわかる演出
  /// </summary>
  public bool IsDiscoveryEffect { get; set; }

  /// <summary>
  /// キャッシュしたTransform
  /// </summary>
  public Transform trans;

  /// <summary>
  /// Seconds that IsHudView stays true after OnTakeDamage starts the countdown in
  /// m_DamageHudViewRemain; UpdateDamageHud lowers the countdown every frame.
  /// </summary>
  private readonly float DamageHudViewTime = 2.0f;
  private float m_DamageHudViewRemain = 0.0f;
  
  /// <summary>
  /// HUDを更新すべきか
  /// </summary>
  public bool IsHudView
  {
    get {
      // With the countdown set to 2.0 and 60 frames per second, this stays true for about 120
      // frames.
      return 0.0f < this.m_DamageHudViewRemain;
    }
  }
  
  /// <summary>
  /// ObjectInfoHUD
  /// </summary>
  private AUIHudObjectInfo m_HudObjectInfo;

  public bool TutorialTarget;

  #endregion // Variable


  #region Property

  /// <summary>
  /// 現在のゲーム情報
  /// </summary>
  public CGameInfoBase GameInfoBase
  {
    get
    {
      // Returns the static current instance on every call; nothing is cached on the pawn.
      return CGameInfoBase.Current;
    }
  }

  /// <summary>
  /// 中心座標
  /// </summary>
  public virtual Vector3 CenterPosition
  {
    get
    {
      // Distance and view-cone checks (GetDistancePawn, IsInVisibility) measure from this point.
      return AimCenterPosition;
    }
  }

  /// <summary>
  /// CharacterController
  /// </summary>
  public CharacterController CharaController
  {
    get {
      return m_CharaController;
    }
  }

  /// <summary>
  /// Pawnの情報等を操作するController
  /// </summary>
  public APawnController PawnController
  {
    get
    {
      return m_PawnController;
    }
  }

  public CAnimatorController AnimController
  {
    get
    {
      return m_AnimController;
    }
  }

  public CAdxAudioController AudioController
  {
    get {
      return m_AudioController;
    }
  }

  public CEffectController EffectController
  {
    get {
      return m_EffectController;
    }
  }

  /// <summary>
  /// CPawnReplicationInfo
  /// </summary>
  public CPawnReplicationInfo PRI
  {
    get
    {
      return m_PRI;
    }
  }

  public CSpawnPoint LastSpawnPoint
  {
    get
    {
      return m_LastSpawnPoint;
    }

    set
    {
      m_LastSpawnPoint = value;
    }
  }

  public virtual int TeamId
  {
    get
    {
      return m_TeamId;
    }
  }

  /// <summary>
  /// AIキャラレベル
  /// </summary>
  public virtual int AiLevel
  {
    get
    {
      return m_AiLevel;
    }
  }

  /// <summary>
  /// 敵の属する TeamId
  /// </summary>
  public virtual int EnemyTeamID
  {
    get
    {
      // XOR with 1 swaps the two teams: TeamId 0 gives 1 and TeamId 1 gives 0. Any other id,
      // including the initial -1, gives -1.
      return ((TeamId == 0)
          || (TeamId == 1))
        ? (TeamId ^ 1)
        : -1;
    }
  }

  /// <summary>
  /// 体力 : MAX
  /// </summary>
  public virtual float MaxHealth
  {
    get
    {
      return m_MaxHealth;
    }
  }

  /// <summary>
  /// 体力
  /// </summary>
  public float Health
  {
    get 
    {
      return m_Health;
    }
  }

  /// <summary>
  /// 防御力
  /// </summary>
  public virtual float Defense
  {
    get
    {
      return 0.0f;
    }
  }

  /// <summary>
  /// 生存状態
  /// </summary>
  public EAliveState AliveState
  {
    get
    {
      return m_eAliveState;
    }
  }

  /// <summary>
  /// 表示名
  /// </summary>
  public virtual string DisplayName
  {
    get
    {
      // Uses the replicated player name when a CPawnReplicationInfo component exists, and the
      // GameObject name otherwise.
      return ((PRI != null) ? PRI.PRD.PlayerName : name);
    }
  }

  /// <summary>
  /// ゴッドモード
  /// </summary>
  /// <returns>always false</returns>
  public bool IsGodMode
  {
    get 
    {
      return false;
    }

    set
    {
      m_bGodMode = value;
    }
  }

  /// <summary>
  /// ダメージを受けるか
  /// </summary>
  public virtual bool CanTakeDamage
  {
    // Because the IsGodMode getter returns false whatever was stored, this is true in this class
    // unless a subclass overrides one of the two properties.
    get { return !IsGodMode; }
  }

  /// <summary>
  /// 現在実行している行動オブジェクト(IPawnAction)が被ダメージ可能か
  /// </summary>
  /// <returns>true: 許可 false: 不許可</returns>
  protected bool CurrentActionCanTakeDamage
  {
    // True when no action is running, or when the running action allows damage.
    get { return !(m_CurrAction != null && !m_CurrAction.CanTakeDamage); }
  }

  /// <summary>
  /// キャラクターがダウン可能か
  /// </summary>
  public virtual bool CanDowned
  {
    get { return false; }
  }

  /// <summary>
  /// キャラクターの基準座標
  /// </summary>
  public virtual Vector3 BasePosition
  {
    // Base point for every derived position below (camera, aim, ground and head positions).
    get { return (transform != null) ? transform.position : Vector3.zero; }
  }

  /// <summary>
  /// カメラ注視位置へのオフセット
  /// </summary>
  public virtual Vector3 CameraLookAtOffset
  {
    get { return m_vCameraLookAtOffset; }
  }

  /// <summary>
  /// カメラ注視位置
  /// </summary>
  public virtual Vector3 CameraLookAtPosition
  {
    get { return BasePosition + CameraLookAtOffset; }
  }

  public virtual Vector3 AimCenterOffset
  {
    get
    {
      return m_vAimCenterOffset;
    }
  }

  public virtual Vector3 AimCenterPosition
  {
    get { return BasePosition + AimCenterOffset; }
  }

  public virtual Vector3 AimHeadShotPosition
  {
    get
    {
      return AimCenterPosition;
    }
  }

  public virtual Vector3 GroundPosition
  {
    get
    {
      Vector3 vPos = BasePosition;
      // The vertical part is dropped: a pawn at (3, 5, 7) gives (3, 0, 7).
      vPos.y = 0.0f;
      return vPos;
    }
  }

  /// <summary>
  /// HUD ObjectInfo
  /// </summary>
  public AUIHudObjectInfo HudObjectInfo
  {
    get { 
      // The lookup happens on first access and the result is cached. It is retried on each access
      // while the result is still null.
      if (m_HudObjectInfo.IsNull() == true) {
        // 実際に呼んで見るまでは、HUDオブジェクトは存在していない可能性がある
        m_HudObjectInfo = CUIInGameHud.Current.SubCanvas.GetObjectInfo(this);
      }

      return m_HudObjectInfo; 
    }
  }

  public virtual Vector3 BaseStandHeadPosition
  {
    get 
    {
      // For a pawn at (3, 5, 7) with offset (0, 1.6, 0) this gives (3, 1.6, 7), whatever the
      // pawn's own height.
      return GroundPosition + m_vBaseStandHeadOffset;
    }
  }
  public virtual Vector3 BaseCoverHeadPosition
  {
    get
    {
      return GroundPosition + m_vBaseCoverHeadOffset;
    }
  }

  /// <summary>
  /// 実行中行動ID
  /// </summary>
  public int CurrentActionId
  {
    // 0 means "no action". RegistAction refuses ID 0, so no real action can be confused with the
    // idle case.
    get { return (m_CurrAction != null) ? m_CurrAction.ActionId : 0; }
  }

  /// <summary>
  /// 前回の行動ID
  /// </summary>
  public int LastActionId
  {
    get { return m_LastActionId; }
  }

  /// <summary>
  /// キャラクターをロックオンできる距離
  /// </summary>
  public virtual float SensingCircleRange
  {
    // With the base value of 0, IsInSensingCircle never succeeds, because a distance is never
    // below 0. Subclasses must override this for sensing to work.
    get { return 0.0f; }
  }

  /// <summary>
  /// キャラクターのロックオン可能距離
  /// </summary>
  public virtual float VisibilityRange
  {
    // The base value of 0 limits IsInVisibility to targets at distance 0.
    get { return 0.0f; }
  }

  /// <summary>
  /// キャラクターのロックオン最大角度
  /// ※半分. 最大の角度の半分を設定する
  /// </summary>
  public virtual float VisibilityAngle
  {
    // Half-angle in degrees. With the base value of 0 the `angle < VisibilityAngle` test in
    // IsInVisibility never passes.
    get { return 0.0f; }
  }

  /// <summary>
  /// PawnのStateCoroutine名
  /// </summary>
  public string StateName
  {
    get
    {
      string stateName = string.Empty;

      // A requested but not yet started coroutine takes priority over the running one, so the name
      // reflects the state that is about to run.
      if (m_NextStateCoroutine != null) {
        stateName = m_NextStateCoroutine.ToString();
      }
      else if (m_CurrentStateCoroutine != null) {
        stateName = m_CurrentStateCoroutine.ToString();
      }
      else {
        return string.Empty;
      }

      // StateCoroutine名をフィルタリングして返却
      int begin = stateName.IndexOf('<');
      // Only the text between the first '<' and the first '>' is kept: an enumerator whose
      // ToString is "Ns.<Walk>x" gives "Walk". If either character is missing, the whole string is
      // returned.
      int end = stateName.IndexOf('>');
      if (0 <= begin && 0 <= end) {
        // '<'と'>'の間
        return stateName.Substring(begin + 1, end - (begin + 1));
      }
      else {
        return stateName;
      }
    }
  }

  #endregion // Property


  #region Function

  /// <summary>
  /// 指定したPawnにAPawnControllerを追加する
  /// </summary>
  /// <param name="i_Pawn">APawn</param>
  public static APawnController CreateController(APawn i_Pawn, Type i_ControllerClass)
  {
    // Returns null without changing anything if the pawn is missing, the type is null, or the type
    // does not derive from APawnController.
    if (i_Pawn.IsNull() == true) { 
      return null; 
    }

    if (i_ControllerClass == null) {
      return null;
    }

    // IsSubclassOf is false for APawnController itself, so only derived controller types are
    // accepted.
    if (i_ControllerClass.IsSubclassOf(typeof(APawnController)) == false) {
      return null;
    }

    // GetComponent with a Type also matches components derived from that type, so an existing
    // controller of the requested kind is reused.
    APawnController Controller = i_Pawn.GetComponent(i_ControllerClass) as APawnController;
    if (Controller != null) {
      return Controller;
    }

    // Any other controller is detached and removed first, so the new one is the pawn's only
    // controller. Object.Destroy takes effect at the end of the frame, so both components briefly
    // exist.
    DestroyController(i_Pawn);

    Controller = i_Pawn.gameObject.AddComponent(i_ControllerClass) as APawnController;
    return Controller;
  }

  /// <summary>
  /// 指定したPawnからAPawnControllerを削除する
  /// </summary>
  /// <param name="i_Pawn">APawn</param>
  public static void DestroyController(APawn i_Pawn)
  {
    if (i_Pawn.IsNull() == true) {
      return;
    }

    // Only the first APawnController found is removed.
    APawnController Controller = i_Pawn.GetComponent<APawnController>();
    if (Controller != null) {
      // The pawn detaches before the component is destroyed, so the controller's UnPossess runs
      // while it is still a live component.
      i_Pawn.DetachFromPawnController();
      UnityEngine.Object.Destroy(Controller);
    }
  }

  /// <summary>
  /// APawnを生成する
  /// </summary>
  /// <param name="i_bSceneObject">シーンオブジェクトとして生成するか</param>
  /// <param name="i_ResourcePath">リソースパス</param>
  /// <param name="i_ControllerClass">APawnControllerクラス</param>
  /// <param name="i_vPos">位置</param>
  /// <param name="i_qRot">回転</param>
  /// <param name="i_aData">アイテムユーザデータ</param>
  /// <param name="i_bReplicate">レプリケートするか</param>
  public static APawn InstantiatePawn(bool i_bSceneObject, string i_ResourcePath, Type i_ControllerClass, Vector3 i_vPos, Quaternion i_qRot, object[] i_aData = null, bool i_bReplicate = true)
  {
    // A null controller class is allowed: the pawn is created without a controller, because
    // CreateController returns null for a null type.
    if (i_ControllerClass != null && i_ControllerClass.IsSubclassOf(typeof(APawnController)) == false) {
      return null;
    }

    GameObject Instance = CResourceManager.InstantiateResource(i_bSceneObject, i_ResourcePath, i_vPos, i_qRot, i_aData, i_bReplicate);
    // An instantiated object with no APawn component is destroyed again and the call returns null,
    // so callers never get a half-made pawn.
    APawn Pawn = (Instance != null) ? Instance.GetComponent<APawn>() : null;
    if (Pawn == null) {
      DestroyResource(Instance);
      return null;
    }

    // The controller is attached after instantiation, so the pawn's Awake has already run without
    // a controller.
    CreateController(Pawn, i_ControllerClass);

    return Pawn;
  }

  /// <summary>
  /// APawnのメッシュをリソースと同じに置き換える
  /// </summary>
  /// <param name="i_Pawn">置き換えたいAPawn</param>
  /// <param name="i_ResourcePath">置き換えたいリソースのパス</param>
  public static bool LoadPawnSkinnedMesh(APawn i_Pawn, string i_ResourcePath)
  {
    if (i_Pawn.IsNull() == true || string.IsNullOrEmpty(i_ResourcePath)) {
      return false;
    }

    // Loading is asynchronous. The true return only means the request was made. A null prefab from
    // the loader is ignored, leaving the current mesh in place.
    CResourceManager.Instance.LoadAsync<GameObject>(i_ResourcePath, (meshPrefab) => {
      if (meshPrefab != null) {
        i_Pawn.ReplaceMesh(meshPrefab);
      }
    });
    return true;
  }

  /// <summary>
  /// シーンへ追加した際のイベント
  /// </summary>
  /// <param name="i_Scene">Scene</param>
  public virtual void OnRegisteredOnScene( AGameInfo i_Scene )
  {
  }

  /// <summary>
  /// シーンから削除した際のイベント
  /// </summary>
  public virtual void OnUnregisteredFromScene()
  {
  }

  /// <summary>
  /// セットアップする
  /// </summary>
  /// <param name="i_aData">インスタンス化時に渡されたデータ</param>
  protected virtual void SetupByInstantiationData( object[] i_aData )
  {
  }

  /// <summary>
  /// TeamIdを設定する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_NewTeamId">新しいTeamId</param>
  public virtual void SetTeamId( ENetTargets i_eNetTargets, int i_NewTeamId )
  {
    // IsLocalTarget decides whether this machine applies the change itself. The RPC is only sent
    // when the object has a network id and the target is not Local alone.
    if (CNetworkManager.IsLocalTarget(i_eNetTargets) == true) {
      // ローカル処理
      SetTeamId_Impl(i_NewTeamId);
    }

    // RPC送信
    if ((NetworkID != -1) && (i_eNetTargets != ENetTargets.Local)) {
      // The string must match the name of the RPC method below; renaming one without the other
      // silently breaks the remote call.
      NetworkView.RPC("RPC_SetTeamId", i_eNetTargets, true, i_NewTeamId);
    }
  }

  /// <summary>
  /// [RPC] TeamIdを設定する
  /// </summary>
  [PunRPC]
  [RPC]
  protected void RPC_SetTeamId( int i_NewTeamId )
  {
    SetTeamId_Impl(i_NewTeamId);
  }

  /// <summary>
  /// TeamIdを設定する
  /// </summary>
  /// <param name="i_NewTeamId">新しいTeamId</param>
  protected virtual void SetTeamId_Impl( int i_NewTeamId )
  {
    // The old id is kept so both hooks can react to the change. The pawn's OnSetTeamId runs before
    // the controller's OnSetPawnTeamId.
    int OldTeamId = m_TeamId;

    m_TeamId = i_NewTeamId;
    OnSetTeamId(OldTeamId);
    if (PawnController != null) { 
      PawnController.OnSetPawnTeamId(OldTeamId); 
    }
  }

  /// <summary>
  /// m_TeamId が書き換わった際の副作用
  /// </summary>
  protected virtual void OnSetTeamId( int i_OldTeamId )
  {
  }

  /// <summary>
  /// AIキャラレベルを設定する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_AiLevel">新しいAIキャラレベル</param>
  public virtual void SetAiLevel(ENetTargets i_eNetTargets, int i_AiLevel)
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets) == true)
    {
      // ローカル処理
      SetAiLevel_Impl(i_AiLevel);
    }

    // RPC送信
    if ((NetworkID != -1) && (i_eNetTargets != ENetTargets.Local))
    {
      // The RPC name here is RPC_SetAiCharaLevel, not the SetAiLevel method name; it must match
      // the handler below.
      NetworkView.RPC("RPC_SetAiCharaLevel", i_eNetTargets, true, i_AiLevel);
    }
  }

  /// <summary>
  /// [RPC] AIキャラレベルを設定する
  /// </summary>
  [PunRPC]
  [RPC]
  protected void RPC_SetAiCharaLevel(int i_AiLevel)
  {
    SetAiLevel_Impl(i_AiLevel);
  }
  
  /// <summary>
  /// AIキャラレベルを設定する
  /// </summary>
  /// <param name="i_AiLevel">新しいAIキャラレベル</param>
  protected virtual void SetAiLevel_Impl(int i_AiLevel)
  {
    // Only stores the value; AiLevel reads it back and nothing else in this class uses it.
    m_AiLevel = i_AiLevel;
  }

  /// <summary>
  /// APawnControllerから参照された時のイベント
  /// </summary>
  /// <param name="i_Controller">PawnController</param>
  public virtual void PossessedBy(APawnController i_Controller)
  {
    m_PawnController = i_Controller;
  }

  /// <summary>
  /// APawnControllerから参照が解消された時のイベント
  /// </summary>
  public virtual void UnPossessed()
  {
    m_PawnController = null;
  }

  /// <summary>
  /// APawnControllerの参照を解除する
  /// </summary>
  public virtual void DetachFromPawnController()
  {
    // UnPossess is only asked of a controller that still points at this pawn. The reference is
    // cleared in every case.
    if ((m_PawnController != null) && ReferenceEquals(m_PawnController.Pawn, this))
    {
      m_PawnController.UnPossess();
    }
    m_PawnController = null;
  }

  /// <summary>
  /// このpawnを出現させる
  /// フィールドに置いた時は、setactiveをfalseにしておいて、敵出現地点で呼ぶ
  /// </summary>
  public void SpawnIn(float i_time = 0)
  {
    // The alive state is set at once, but activation, restart and the bot's default-move switch
    // wait i_time seconds.
    m_eAliveState = EAliveState.Alive;
    this.DelayAction(i_time, ()=>
    {
      gameObject.SetActive(true);
      // Restart only takes effect on the network owner; other peers get it through the RPC that
      // NetSync_Restart sends.
      NetSync_Restart();
      // Switches the first CBotController on this object or its children, if any, back to its
      // default movement.
      CBotController li = GetComponentInChildren<CBotController>();
      if (li != null) li.ChangeState_DefaultMove();
    });
  }

  /// <summary>
  /// 再出発させる
  /// </summary>
  public void NetSync_Restart()
  {
    // On a non-owner this returns without changing health or sending anything.
    if (IsNetOwner == false) {
      return;
    }

    // ローカル処理
    Restart(MaxHealth);

    // RPC送信
    if (NetworkID != -1) {
      // Other peers run RPC_Restart with their own MaxHealth, not a value sent by the owner.
      NetworkView.RPC("RPC_Restart", ENetTargets.OthersBuffered, false);
    }
  }

  /// <summary>
  /// [RPC] 再出発させる
  /// </summary>
  [PunRPC]
  [RPC]
  protected void RPC_Restart()
  {
    Restart(MaxHealth);
  }

  /// <summary>
  /// 指定した体力で再出発させる
  /// </summary>
  public void NetSync_RestartWithHealth(float i_Health)
  {
    if (IsNetOwner == false) {
      return;
    }

    // ローカル処理
    Restart(i_Health);

    // RPC送信
    if (NetworkID != -1) {
      // Unlike NetSync_Restart, the health value is sent explicitly, so every peer restarts with
      // the same number.
      NetworkView.RPC("RPC_RestartWithHealth", ENetTargets.OthersBuffered, false, i_Health);
    }
  }
  [PunRPC]
  [RPC]
  protected void RPC_RestartWithHealth(float i_Health)
  {// 指定した体力で再出発させる
    Restart(i_Health);
  }

  /// <summary>
  /// 体力を指定して再出発させる
  /// </summary>
  /// <param name="i_Health">体力</param>
  protected virtual void Restart( float i_Health )
  {
    // The owner pushes the health to every peer. A non-owner, reached through the RPC handlers,
    // sets it only locally, so the value is not broadcast a second time.
    if (IsNetOwner) {
      SetHealth(ENetTargets.All, i_Health);
    } else {
      SetHealth(ENetTargets.Local, i_Health);
    }

    // Health is set before the state becomes Alive. SetHealth_Impl does not check the alive state,
    // so this order is harmless.
    m_eAliveState = EAliveState.Alive;
  }

  /// <summary>
  /// 位置姿勢を設定する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_vPos">座標</param>
  /// <param name="i_qRot">姿勢</param>
  public void SetTransform( ENetTargets i_eNetTargets, Vector3 i_vPos, Quaternion i_qRot )
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets)) {
      // Position and rotation are written to the transform directly, bypassing any
      // CharacterController movement.
      transform.position = i_vPos;
      transform.rotation = i_qRot;
    }

    // RPC送信
    if ((NetworkID != -1) && (i_eNetTargets != ENetTargets.Local)) {
      NetworkView.RPC("RPC_SetTransform", i_eNetTargets, true, i_vPos, i_qRot);
    }
  }

  /// <summary>
  /// [RPC] 位置姿勢を設定する
  /// </summary>
  [PunRPC]
  [RPC]
  protected void RPC_SetTransform(
    Vector3 i_vPos, 
    Quaternion i_qRot
  )
  {
    transform.position = i_vPos;
    transform.rotation = i_qRot;
  }

  /// <summary>
  /// 試合開始時のイベント
  /// </summary>
  public virtual void OnMatchStart()
  {
    if (PawnController != null) {
      PawnController.OnMatchStart();
    }
  }

  /// <summary>
  /// 試合終了時のイベント
  /// </summary>
  public virtual void OnMatchEnd()
  {
    if (PawnController != null) {
      PawnController.OnMatchEnd();
    }
  }

  #region SetFunction

  /// <summary>
  /// 体力の上限値を設定する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_MaxHealth">体力の上限値</param>
  /// <param name="i_bResetHealth">体力もリセットするか</param>
  public void SetMaxHealth(ENetTargets i_eNetTargets, float i_MaxHealth, bool i_bResetHealth)
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets)) {
      SetMaxHealth_Impl(i_MaxHealth, i_bResetHealth);
    }

    // This checks for a NetworkView, whereas the other setters check NetworkID != -1.
    if ((NetworkView != null) && (i_eNetTargets != ENetTargets.Local)) {
      NetworkView.RPC("RPC_SetMaxHealth", i_eNetTargets, true, i_MaxHealth, i_bResetHealth);
    }
  }

  /// <summary>
  /// [RPC] 体力の上限値を設定する
  /// </summary>
  /// <param name="i_MaxHealth">体力の上限値</param>
  /// <param name="i_bResetHealth">体力もリセットするか</param>
  [PunRPC]
  [RPC]
  protected void RPC_SetMaxHealth(float i_MaxHealth, bool i_bResetHealth)
  {
    SetMaxHealth_Impl(i_MaxHealth, i_bResetHealth);
  }

  /// <summary>
  /// 体力の上限値を設定する
  /// </summary>
  /// <param name="i_MaxHealth">体力の上限値</param>
  /// <param name="i_bResetHealth">体力もリセットするか</param>
  protected virtual void SetMaxHealth_Impl(float i_MaxHealth, bool i_bResetHealth)
  {
    m_MaxHealth = i_MaxHealth;

    // Without a reset, m_Health keeps its old value even if it is above the new maximum, until the
    // next SetHealth_Impl clamps it.
    if (i_bResetHealth) {
      SetHealth_Impl(i_MaxHealth);
    }
  }

  /// <summary>
  /// 体力を設定する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_Health">体力</param>
  public void SetHealth(ENetTargets i_eNetTargets, float i_Health)
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets)) {
      SetHealth_Impl(i_Health);
    }

    if ((NetworkView != null) && (i_eNetTargets != ENetTargets.Local)) {
      NetworkView.RPC("RPC_SetHealth", i_eNetTargets, true, i_Health);
    }
  }

  /// <summary>
  /// [RPC] 体力を設定する
  /// </summary>
  /// <param name="i_Health">体力</param>
  [PunRPC]
  [RPC]
  protected void RPC_SetHealth(float i_Health)
  {
    SetHealth_Impl(i_Health);
  }

  /// <summary>
  /// 体力を設定する
  /// </summary>
  /// <param name="i_Health">体力</param>
  protected virtual void SetHealth_Impl(float i_Health)
  {
    // With MaxHealth 100, a value of 130 becomes 100 and -20 becomes 0. When m_bImmortality is
    // set, that 0 is raised to 1 so the pawn keeps at least 1 health.
    m_Health = Mathf.Clamp(i_Health, 0, this.MaxHealth);
    if (this.m_bImmortality && m_Health <= 0) m_Health = 1;
  }

  /// <summary>
  /// 体力を加算する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_Info">体力加算情報</param>
  public void AddHealth(ENetTargets i_eNetTargets, ref SAddHealthInfo i_Info)
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets)) {
      AddHealth_Impl(ref i_Info);
    }

    if ((i_eNetTargets != ENetTargets.Local) && (NetworkID != -1)) {
      // The info is serialized to a byte array through CPBAddHealthInfo, and RPC_AddHealth
      // rebuilds it on the receiving side.
      byte[] aData = (new CPBAddHealthInfo(ref i_Info)).Serializer();
      NetworkView.RPC("RPC_AddHealth", i_eNetTargets, true, aData);
    }
  }

  /// <summary>
  /// [RPC] 体力を加算する
  /// </summary>
  /// <param name="i_aInfoData">体力加算情報</param>
  [PunRPC]
  [RPC]
  protected void RPC_AddHealth(byte[] i_aInfoData)
  {
    SAddHealthInfo Info;
    // If deserialization fails, a freshly constructed SAddHealthInfo is applied instead of
    // rejecting the call.
    CPBAddHealthInfo PbInfo = ((new CPBAddHealthInfo()).Deserializer(i_aInfoData)) as CPBAddHealthInfo;
    if (PbInfo != null) {
      PbInfo.Get(out Info);
    }
    else {
      // Leave empty
      Info = new SAddHealthInfo();
    }

    AddHealth_Impl(ref Info);
  }

  /// <summary>
  /// 体力を加算する
  /// </summary>
  /// <param name="i_Info">体力加算情報</param>
  protected virtual void AddHealth_Impl(ref SAddHealthInfo i_Info)
  {
    // Health changes are ignored unless the pawn is Alive or the info carries
    // Flag_IgnoreAliveState. For example, a Dead pawn only gains health when that flag is set.
    if ((AliveState == EAliveState.Alive) || ((i_Info.eAddHealthAttr & EAddHealthAttr.Flag_IgnoreAliveState) != 0)) {
      SetHealth_Impl(Health + i_Info.addHealth);
    }
  }

  /// <summary>
  /// 被ダメージ可否レベルを取得する
  /// </summary>
  /// <param name="i_bCheckActionTakeDamage">実行中のActionに依存させるか</param>
  /// <returns>被ダメージ可否判定レベル</returns>
  protected virtual ETakeDamageLevel GetTakeDamageLevel(bool i_bCheckActionTakeDamage)
  {
    // The base version only ever returns Disable or Enable; EnableButNoDamage can only come from a
    // subclass override or from AGameInfo.CheckTakeDamageLevel.
    if ((AliveState != EAliveState.Alive) || (!CanTakeDamage) || ((i_bCheckActionTakeDamage) && (!CurrentActionCanTakeDamage)))
    {
      return ETakeDamageLevel.Disable;
    }

    return ETakeDamageLevel.Enable;
  }

  /// <summary>
  /// ダメージ判定を行う
  /// </summary>
  /// <param name="i_Info">ダメージ情報</param>
  public void TakeDamage(ref SDamageInfo i_Info)
  {
    // Only the entry point checks the current action. TakeDamage_Impl, which also runs from the
    // RPC on other peers, passes false, so receivers do not reject a hit because of their own copy
    // of the action.
    ETakeDamageLevel TakeDamageLevel = GetTakeDamageLevel(true);
    if (TakeDamageLevel == ETakeDamageLevel.Disable) {
      return;
    }
    
    TakeDamage_Impl(ref i_Info);

    // サーバは RPC_OnTakeDamage を使って、各CLへダメージ情報を伝播させる
    if (NetworkID != -1) {
      byte[] aData = (new CPBDamageInfo(ref i_Info)).Serializer();
      // Sent to the other peers without the local copy, because TakeDamage_Impl has already run
      // here.
      NetworkView.RPC("RPC_TakeDamage", ENetTargets.Others, false, aData);
    }
  }

  /// <summary>
  /// [RPC] ダメージ判定を行う
  /// </summary>
  /// <param name="i_aInfoData">ダメージ情報</param>
  [PunRPC]
  [RPC]
  protected void RPC_TakeDamage(byte[] i_aInfoData)
  {
    SDamageInfo Info;
    CPBDamageInfo PbInfo = ((new CPBDamageInfo()).Deserializer(i_aInfoData)) as CPBDamageInfo;
    if (PbInfo != null) {
      PbInfo.Get(out Info);
    }
    else {
      // Leave empty
      Info = new SDamageInfo();
    }

    TakeDamage_Impl(ref Info);
  }

  /// <summary>
  /// ダメージ判定を行う
  /// </summary>
  /// <param name="i_Info">ダメージ情報</param>
  protected virtual void TakeDamage_Impl(ref SDamageInfo i_Info)
  {
    // Dead pawns and pawns that cannot take damage stop here on every peer. EnableButNoDamage
    // still plays the hit through OnHit, then stops.
    switch (GetTakeDamageLevel(false)) {
      case ETakeDamageLevel.Disable:
      // ダメージを受けない判定
      return;

      case ETakeDamageLevel.EnableButNoDamage:
      // ダメージは食らわないがダメージ処理はする判定
      OnHit(ref i_Info);
      return;
    }

    AGameInfo GameInfo = AGameInfo.Current;
    // The current game rules can lower or forbid damage for this hit. When there is no AGameInfo,
    // damage is allowed.
    ETakeDamageLevel TakeDamageLevel = (GameInfo != null) ? GameInfo.CheckTakeDamageLevel(this, ref i_Info) : ETakeDamageLevel.Enable;

    if (TakeDamageLevel != ETakeDamageLevel.Disable) {
      OnHit(ref i_Info);

      // ゲーム情報・ダメージ情報に従って減算値を計算
      if (CMonoSingleton<CNetworkManager>.Instance.IsServer) {
        calculateDamage(TakeDamageLevel, ref i_Info);

        // 体力が0以下になった場合は死亡処理
        if (isHP0()) {
          // The function returns right after Die, so on the killing hit the controller's
          // OnPawnTakeDamage and OnTakeDamage are skipped.
          Die(ENetTargets.All, ref i_Info);
          return;
        }
      } else if (TakeDamageLevel != ETakeDamageLevel.EnableButNoDamage) {
        if (GameInfo != null) {
          GameInfo.Damaged(this, ref i_Info);
        }
      }

      if (PawnController != null) {
        PawnController.OnPawnTakeDamage(ref i_Info);
      }
      OnTakeDamage(ref i_Info);
    }
  }

  protected virtual void calculateDamage(ETakeDamageLevel eTakeDamageLevel, ref SDamageInfo i_Info) {
    if (eTakeDamageLevel == ETakeDamageLevel.EnableButNoDamage) {
      return;
    }
    AGameInfo GameInfo = AGameInfo.Current;
    SAddHealthInfo Info = new SAddHealthInfo();
    Info.instigator = i_Info.instigator;
    Info.instigatorPawn = i_Info.instigatorPawn;
    Info.eAddHealthAttr = EAddHealthAttr.Type_Damage;
    // Damage is rounded up and negated: 12.3 becomes an addHealth of -13. AddHealth with All
    // applies it locally at once, so the isHP0 check that follows sees the new value.
    Info.addHealth = -Mathf.Ceil(i_Info.damage);
    this.AddHealth(ENetTargets.All, ref Info);
    
    //ゲーム側にダメージを与えた情報を送る インゲーム時のダメージ検知に必要
    if ((GameInfo != null) && (MaxHealth > 0f)) {
      GameInfo.Damaged(this, ref i_Info);
    }

  }

  protected bool isHP0() {
    // 体力の上限が負なら死亡しない
    if (this.MaxHealth < 0.0f) return false;
    // A health of exactly 0 counts as dead. Immortal pawns stay at 1 or more and never pass this
    // check.
    return m_Health <= 0.0f;
  }

  /// <summary>
  /// 命中時のイベント
  /// </summary>
  /// <param name="i_Info">ダメージ情報</param>
  protected virtual void OnHit(ref SDamageInfo i_Info)
  {
    // Hit effects are only played when the damage causer carries an AGun. The head-shot flag comes
    // from the Humanoid_Head bit of the damage attributes.
    AGun Gun = ((i_Info.damageCauser != null) ? i_Info.damageCauser.GetComponent<AGun>() : null);
    if (Gun != null) {
      Gun.PlayHitEffectOnLocal(this, i_Info.vPosition, Quaternion.LookRotation(i_Info.vNormal), i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head));
    }
  }

  /// <summary>
  /// ダメージ時のイベント
  /// </summary>
  /// <param name="i_Info">ダメージ情報</param>
  protected virtual void OnTakeDamage(ref SDamageInfo i_Info)
  {
    AGameInfo gameInf = AGameInfo.Current;
    if (gameInf != null) {
      if (gameInf.LocalPlayerController != null) {
        if (i_Info.instigatorPawn != null) {  
          // The timer only starts when the local player's pawn shares the instigator's team and
          // the attributes equal Type_Explosion exactly; an explosion that carries other flags as
          // well does not match.
          if (AGameInfo.Current.LocalPlayerController.Pawn.TeamId == i_Info.instigatorPawn.TeamId){
            // 味方からの爆発ダメージだったら表示する
            if (i_Info.eDamageAttrs == EDamageAttr.Type_Explosion) {
              m_DamageHudViewRemain = DamageHudViewTime;
            }
          }
        }
      }
    }
  }
  #endregion // SetFunction


  #region General
  /// <summary>
  /// ダウン・死亡状態から起き上がらせる
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_Health">起き上がった際に設定する体力</param>
  protected void Rise( ENetTargets i_eNetTargets, float i_Health)
  {
    // Only Downed or Dead pawns can rise. For an Alive pawn this returns before any local change
    // or RPC.
    if ((m_eAliveState != EAliveState.Downed) && (m_eAliveState != EAliveState.Dead)) {
      return;
    }

    if (CNetworkManager.IsLocalTarget(i_eNetTargets)) {
      Rise_Impl(i_Health);
    }

    if ((NetworkID != -1) && (i_eNetTargets != ENetTargets.Local)) {
      NetworkView.RPC("RPC_Rise", i_eNetTargets, true, i_Health);
    }
  }

  /// <summary>
  /// サーバ権限で起き上がらせる
  /// </summary>
  public void ServerRise(float i_Health)
  {
    // Throws when called on a non-server, so only the server can start a rise for all peers.
    if (CMonoSingleton<CNetworkManager>.Instance.IsServer == false) {
      throw new System.InvalidOperationException();
    }

    Rise(ENetTargets.All, i_Health);
  }

  /// <summary>
  /// [RPC] 起き上がらせる
  /// </summary>
  /// <param name="i_Health">起き上がった際に設定する体力</param>
  [PunRPC]
  [RPC]
  protected void RPC_Rise(float i_Health)
  {
    Rise_Impl(i_Health);
  }

  /// <summary>
  /// 死亡状態から復活させる
  /// </summary>
  /// <param name="i_Health">復活した際に設定する体力</param>
  protected virtual void Rise_Impl(float i_Health)
  {
    // 蘇る
    m_eAliveState = EAliveState.Alive;
    // The state is set to Alive before health and OnRise, so OnRise overrides see a living pawn.
    SetHealth_Impl(i_Health);

    OnRise();
  }

  /// <summary>
  /// 起き上がった時のイベント
  /// </summary>
  protected virtual void OnRise()
  {
  }
  #endregion // General


  #region DeathFunction

  /// <summary>
  /// バトルロイヤル時、敵チームのオブジェクトを全てレーダに発見済みにする
  /// </summary>
  private void ResetIndicator()
  {
    // The radar reveal below only applies in the BattleRoyal game mode.
    bool GameModeBREdit = 
      (CGameInfoBase.Current.CurrentGameRuleDef != null) &&
      (CGameInfoBase.Current.CurrentGameRuleDef.GameRuleData.GameMode == EGameMode.BattleRoyal);

    if (GameModeBREdit == false)
    {
      return;
    }

    // 指しているオブジェクト全てが対象
    List<APawn> allObjectPawns = GameInfoBase.GetAttackFieldObjectPawnsNot(this.TeamId);
    for (int lp = 0; lp < allObjectPawns.Count; ++lp)
    {
      allObjectPawns[lp].SetDiscoveryState_Impl(true);
    }
  }

  /// <summary>
  /// 死亡する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_Info">ダメージ情報</param>
  protected void Die(ENetTargets i_eNetTargets, ref SDamageInfo i_Info)
  {
    ResetIndicator();

    if (CNetworkManager.IsLocalTarget(i_eNetTargets)) {
      Die_Impl(ref i_Info);
    }

    if ((NetworkID != -1) && (i_eNetTargets != ENetTargets.Local)) {
      // GameObjects cannot be sent over the network, so they travel as network ids, with -1 when
      // absent. RPC_Die looks them up again with FindGameObject.
      int InstigatorNetworkId = ((i_Info.instigator != null) ? i_Info.instigator.GetNetworkID() : -1);
      int DamageCauserNetworkId = ((i_Info.damageCauser != null) ? i_Info.damageCauser.GetNetworkID() : -1);

      NetworkView.RPC(
        "RPC_Die", i_eNetTargets, true,
        InstigatorNetworkId, DamageCauserNetworkId,
        i_Info.weaponId, (int)i_Info.eDamageAttrs, i_Info.damage, i_Info.duration,
        i_Info.vPosition, i_Info.vNormal, i_Info.vMomentum
      );
    }
  }

  /// <summary>
  /// サーバ権限で死亡させる
  /// </summary>
  public void ServerDie(ref SDamageInfo i_Info)
  {
    if (CMonoSingleton<CNetworkManager>.Instance.IsServer == false) {
      throw new System.InvalidOperationException();
    }

    Die(ENetTargets.All, ref i_Info);
  }

  /// <summary>
  /// [RPC] 死亡する
  /// </summary>
  /// <param name="i_InstigatorNetworkId">起動者のNetworkId</param>
  /// <param name="i_DamageCauserNetworkId">ダメージ発生源のNetworkId</param>
  /// <param name="i_WeaponId">武器ID</param>
  /// <param name="i_DamageAttrs">ダメージ属性(上書き)</param>
  /// <param name="i_Damage">ダメージ量</param>
  /// <param name="i_Duration">継続時間</param>
  /// <param name="i_vHitPos">命中位置</param>
  /// <param name="i_vHitNormal">命中方向</param>
  /// <param name="i_vMomentum">モーメント</param>
  [PunRPC]
  [RPC]
  protected void RPC_Die(
    int i_InstigatorNetworkId, int i_DamageCauserNetworkId,
    int i_WeaponId, int i_DamageAttrs, float i_Damage, float i_Duration,
    Vector3 i_vHitPos, Vector3 i_vHitNormal, Vector3 i_vMomentum
  )
  {
    GameObject Instigator = CNetworkManager.FindGameObject(i_InstigatorNetworkId);
    GameObject DamageCauser = CNetworkManager.FindGameObject(i_DamageCauserNetworkId);

    SDamageInfo Info = new SDamageInfo();
    Info.instigator = Instigator;
    // The instigator pawn is rebuilt from the GameObject's APawn component. Any SDamageInfo field
    // not sent as a parameter keeps its default on the receiving peer.
    Info.instigatorPawn = ((Instigator != null) ? Instigator.GetComponent<APawn>() : null);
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

  /// <summary>
  /// 死亡させる
  /// </summary>
  /// <param name="i_Info">ダメージ情報</param>
  protected virtual void Die_Impl(ref SDamageInfo i_Info)
  {
    // The Dead state is set before the controller, OnDie and AGameInfo.Killed run, so all of them
    // already see a dead pawn.
    m_eAliveState = EAliveState.Dead;

    if (PawnController != null) {
      PawnController.OnPawnDie(ref i_Info);
    }

    OnDie(ref i_Info);

    AGameInfo GameInfo = AGameInfo.Current;
    if (GameInfo != null) {
      GameInfo.Killed(this, ref i_Info);
    }
  }

  /// <summary>
  /// 死亡した時のイベント
  /// </summary>
  /// <param name="i_Info">ダメージ情報</param>
  protected virtual void OnDie(ref SDamageInfo i_Info)
  {
  }
  #endregion // DeathFunction

  /// <summary>
  /// 武器を発射したときの処理
  /// </summary>
  public virtual void OnWeaponFired(AWeapon i_Weapon)
  {
  }

  /// <summary>
  /// ステートコルーチンを登録する
  /// </summary>
  /// <param name="i_NewStateCoroutine"></param>
  public void StartStateCoroutine(IEnumerator i_NewStateCoroutine)
  {
    // 次回のステートを記録
    m_NextStateCoroutine = i_NewStateCoroutine;
    // Passing null stops the running state at once. A non-null coroutine is only started on the
    // next Update.
    if (m_NextStateCoroutine == null)
    {
      // nullの場合は現在のステートを破棄
      StopStateCoroutine();
    }
    // 実行はUpdate内で個別ハンドリング
  }

  /// <summary>
  /// ステートコルーチンを停止する
  /// </summary>
  public void StopStateCoroutine()
  {
    if (m_CurrentStateCoroutine != null)
    {
      // 実行中のステートがあれば停止
      StopCoroutine(m_CurrentStateCoroutine);
      // The stopped enumerator is kept for ResumeStateCoroutine. Starting the same enumerator
      // again continues it from where it stopped, not from the beginning.
      m_PrevStateCoroutine = m_CurrentStateCoroutine;
      m_CurrentStateCoroutine = null;
    }
  }

  /// <summary>
  /// 前回停止したステートコルーチンを再開させる
  /// </summary>
  /// <returns>再開できたらtrue</returns>
  public bool ResumeStateCoroutine()
  {
    if (m_PrevStateCoroutine == null)
    {
      return false;
    }

    // Only one stopped state is remembered, and it is cleared here, so a second resume returns
    // false until another stop.
    m_NextStateCoroutine = m_PrevStateCoroutine;
    m_PrevStateCoroutine = null;
    return true;
  }

  /// <summary>
  /// 行動を登録する
  /// </summary>
  /// <param name="i_ActionId">行動ID</param>
  /// <param name="i_Action">行動オブジェクト(IPawnAction)</param>
  public bool RegistAction(int i_ActionId, APawnAction i_Action)
  {
    // ID 0 is reserved to mean "no action" (CurrentActionId, pending id and StopAction all use it
    // that way).
    if (i_ActionId == 0 || i_Action == null) {
        Debug.LogError("PawnAction regist failed. ID=" + i_ActionId + ", Action=" + ((i_Action != null) ? i_Action.ToString() : "null"));
        return false;
    }

    // A duplicate ID is rejected and the first registration stays in the table.
    APawnAction NotUseName = GetAction(i_ActionId);
    if (NotUseName != null)
    {
      Debug.LogError("ActionId collided. <" + i_Action.ToString() + ">,<" + NotUseName.ToString() + ">");
      return false;
    }

    // A registered action stays disabled until StartActionLocal enables it.
    i_Action.InitAction(i_ActionId, this);
    i_Action.enabled = false;
    m_ActionTable.Add(i_ActionId, i_Action);
    return true;
  }

  /// <summary>
  /// 指定した行動を取得する
  /// </summary>
  /// <param name="i_ActionId">行動ID</param>
  public APawnAction GetAction( int i_ActionId )
  {
    APawnAction Action = null;
    if (!m_ActionTable.TryGetValue(i_ActionId, out Action)) {
      return null;
    }

    return Action;
  }

  /// <summary>
  /// 指定した行動を実行できるかを判定する
  /// </summary>
  /// <param name="i_ActionId">行動ID</param>
  public bool CanDoAction( int i_ActionId )
  {
    // 行動取得
    APawnAction ChangeAction = GetAction(i_ActionId);
    if (ChangeAction == null) {
      return false;
    }

    // 割り込み実行できるか判定
    bool bOverride = ((m_CurrAction == null) || m_CurrAction.CanOverrideActionWith(i_ActionId) || ChangeAction.CanOverrideAction(m_CurrAction.ActionId));
    // 連続実行できるか判定
    bool bChain = ((m_CurrAction != null) && m_CurrAction.CanChainAction(i_ActionId));

    if (bOverride || bChain) {
      // 行動を実行できなければ実行しない
      if (ChangeAction.CanDoAction(bOverride)) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// ローカルで行動を開始する
  /// </summary>
  /// <param name="i_NewAction">行動</param>
  /// <param name="i_PrevActionId">前回、実行されていた行動</param>
  /// <param name="i_Params">行動の開始引数</param>
  private void StartActionLocal( APawnAction i_NewAction, int i_PrevActionId, APawnAction.IStartParams i_Params )
  {
    // The order is: record the previous id, enable, ActionStarted, notify the controller, start
    // the coroutine. The action's coroutine therefore starts after the controller already knows
    // the new id.
    m_LastActionId = i_PrevActionId;
    m_CurrAction = i_NewAction;
    m_CurrAction.enabled = true;
    m_CurrAction.ActionStarted(i_PrevActionId, i_Params);

    if (m_PawnController != null) {
      m_PawnController.OnPawnActionStarted(m_CurrAction.ActionId, i_PrevActionId);
    }

    m_CurrAction.StartActionCoroutine();
  }

  /// <summary>
  /// ローカルで現在の行動を停止する
  /// </summary>
  /// <param name="i_NextActionId">次に実行される行動</param>
  private void StopCurrentActionLocal( int i_NextActionId )
  {
    if (m_CurrAction == null) {
      return;
    }

    // m_CurrAction is cleared only after the controller has been told, so OnPawnActionEnded still
    // sees the ending action's id.
    m_CurrAction.StopActionCoroutine();
    m_CurrAction.ActionEnded(i_NextActionId);
    m_CurrAction.enabled = false;

    if (m_PawnController != null) {
      m_PawnController.OnPawnActionEnded(m_CurrAction.ActionId, i_NextActionId);
    }

    m_CurrAction = null;
  }

  /// <summary>
  /// 行動を開始する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_ActionId">行動ID</param>
  /// <param name="i_Params">行動の開始引数</param>
  /// <param name="i_bForceStart">強制実行を行うか</param>
  public bool StartAction( ENetTargets i_eNetTargets, int i_ActionId, APawnAction.IStartParams i_Params = null, bool i_bForceStart = false )
  {
    // Starting always runs locally first, so a target set without this machine is refused with an
    // exception.
    if (CNetworkManager.IsLocalTarget(i_eNetTargets) == false)
    {
      throw new ArgumentException("Can not be excluded LocalMachine.");
    }

    // Asking again for the running action returns false and does not restart it, unless the start
    // is forced.
    if (((i_bForceStart == false) && (m_CurrAction != null)) && (m_CurrAction.ActionId == i_ActionId)) {
      return false;
    }

    APawnAction NewAction = GetAction(i_ActionId);
    if (NewAction == null) {
      Debug.LogError("Action not found. ActionId=" + i_ActionId);
      return false;
    }

    // 予約は削除
    if (m_PendingActionId != 0) {
      m_PendingActionId = 0;
      m_PendingActionParams = null;
    }

    if ((!i_bForceStart) && m_CurrAction != null) {
      // With A running and B requested: if A yields to B or B overrides A, B starts at once.
      // Otherwise, if A chains into B, B is reserved until StopAction ends A; if not, B is
      // dropped, and the call still returns true.
      if (m_CurrAction.CanOverrideActionWith(i_ActionId) || NewAction.CanOverrideAction(m_CurrAction.ActionId)) {
        i_bForceStart = true;
      }
      else {
        if (m_CurrAction.CanChainAction(i_ActionId)) {
          // 連続実行できるので、予約として実行する
          m_PendingActionId = i_ActionId;
          m_PendingActionParams = i_Params;
        }

        // 現在の行動を最後まで実行させるため、成功扱い
        return true;
      }
    }

    // 行動をローカルで実行できるか
    if ((!i_bForceStart) && CanDoAction(i_ActionId) == false) {
      return false;
    }

    // ローカル処理
    int PrevActionId = ((m_CurrAction != null) ? m_CurrAction.ActionId : 0);
    StopCurrentActionLocal(i_ActionId);
    StartActionLocal(NewAction, PrevActionId, i_Params);

    // The RPC goes through the new action, and carries the previous id and the force flag so
    // receivers can make the same override or chain choice.
    if ((m_CurrAction != null) && (i_eNetTargets != ENetTargets.Local)) {
      m_CurrAction.CallActionStartRPC(i_eNetTargets, true, i_bForceStart, PrevActionId, i_Params);
    }

    return true;
  }

  /// <summary>
  /// ネットワーク越しに行動を開始する
  /// </summary>
  /// <param name="i_bForceStart">強制実行を行うか</param>
  /// <param name="i_PrevActionId">前位で行われていた行動ID</param>
  /// <param name="i_NewActionId">行動ID</param>
  /// <param name="i_Params">行動の開始引数</param>
  public void StartActionOverNetwork(bool i_bForceStart, int i_PrevActionId, int i_NewActionId, APawnAction.IStartParams i_Params = null)
  {
    APawnAction NewAction = GetAction(i_NewActionId);
    if (NewAction == null) {
      Debug.LogError("Action not found. ActionId=" + i_NewActionId);
      return;
    }

    // The decision uses the previous id the sender had, not the receiver's own current action. If
    // that id is not registered, for example 0, the new action starts directly.
    APawnAction PrevAction = GetAction(i_PrevActionId);
    if ((!i_bForceStart) && (PrevAction != null)) {
      if (PrevAction.CanOverrideActionWith(i_NewActionId) || NewAction.CanOverrideAction(PrevAction.ActionId)) {
        i_bForceStart = true;
      }
      else {
        if (PrevAction.CanChainAction(i_NewActionId)) {
          // 連続実行できるので、予約として実行する
          m_PendingActionId = i_NewActionId;
          m_PendingActionParams = i_Params;
        }

        // 現在の行動を最後まで実行させるため、成功扱い
        return;
      }
    }

    // ローカル処理
    StopCurrentActionLocal(i_NewActionId);
    StartActionLocal(NewAction, i_PrevActionId, i_Params);
  }

  /// <summary>
  /// 行動を停止する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_ActionId">行動ID</param>
  public bool StopAction( ENetTargets i_eNetTargets, int i_ActionId = 0 )
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets) == false)
    {
      throw new ArgumentException("Can not be excluded LocalMachine.");
    }

    if (m_CurrAction != null) {
      // 行動IDが指定されている場合は、一致しなければ停止できない
      if ((i_ActionId != 0) && (m_CurrAction.ActionId != i_ActionId)) {
        return false;
      }

      // The reserved id, 0 if none, is passed to ActionEnded as the action that will follow.
      StopCurrentActionLocal(m_PendingActionId);
    }

    // RPC送信
    if (i_eNetTargets != ENetTargets.Local) {
      // The stop is broadcast even when no action was running here.
      NetworkView.RPC("RPC_StopAction", i_eNetTargets, true, i_ActionId);
    }

    // 予約を開始する
    if (m_PendingActionId != 0) {
      // The reservation starts with the Local target, so it is not rebroadcast. Its params are
      // passed by value before StartAction clears the pending fields.
      StartAction(ENetTargets.Local, m_PendingActionId, m_PendingActionParams);
    }

    return true;
  }

  /// <summary>
  /// [RPC] 行動を停止する
  /// </summary>
  /// <param name="i_ActionId">行動ID</param>
  [PunRPC]
  [RPC]
  protected void RPC_StopAction(int i_ActionId)
  {
    if (m_CurrAction != null) {
      // 行動IDが指定されている場合は、一致しなければ停止できない
      if ((i_ActionId != 0) && (m_CurrAction.ActionId != i_ActionId)) {
        return;
      }

      // Remote peers stop with next id 0 and never start a reservation; they receive the next
      // action through its own start RPC.
      StopCurrentActionLocal(0);
    }
  }

  /// <summary>
  /// 現在の行動へイベントを送信する
  /// </summary>
  /// <param name="i_eNetTargets">ネットワークターゲット</param>
  /// <param name="i_ActionId">行動ID</param>
  /// <param name="i_Params">行動に渡す引数</param>
  public bool NotifyAction( ENetTargets i_eNetTargets, int i_ActionId, APawnAction.INoticeParams i_Params )
  {
    if (CNetworkManager.IsLocalTarget(i_eNetTargets) == false)
    {
      throw new ArgumentException("Can not be excluded LocalMachine.");
    }

    // 実行中の行動IDと、変更する行動IDが異なる場合はだめ
    if ((m_CurrAction == null) || (m_CurrAction.ActionId != i_ActionId))
    {
      Debug.LogError("Can't send action notice. CurrActionId=" + ((m_CurrAction != null) ? m_CurrAction.ActionId : 0));
      return false;
    }

    //ローカル処理
    m_CurrAction.OnReceiveNotice(i_Params);

    // RPC送信
    if (i_eNetTargets != ENetTargets.Local) {
      m_CurrAction.CallActionNoticeRPC(i_eNetTargets, true, i_ActionId, i_Params);
    }

    return true;
  }

  /// <summary>
  /// ネットワーク越しに現在の行動へイベントを送信する
  /// </summary>
  /// <param name="i_ActionId">行動ID</param>
  /// <param name="i_Params">行動に渡す引数</param>
  public void NotifyActionOverNetwork( int i_ActionId, APawnAction.INoticeParams i_Params )
  {
    // 実行中の行動IDと、変更する行動IDが異なる場合はだめ
    if ((m_CurrAction == null) || (m_CurrAction.ActionId != i_ActionId)) {
      // On remote peers a mismatch is ignored silently, with no log.
      return;
    }

    m_CurrAction.OnReceiveNotice(i_Params);
  }

  /// <summary>
  /// メッシュを置き換える
  /// </summary>
  /// <param name="i_Prefab">置き換えたいメッシュのPrefab</param>
  public virtual bool ReplaceMesh(GameObject i_Prefab)
  {
    if (i_Prefab == null) {
      return false;
    }

    var instance = Instantiate(i_Prefab);
    if (instance == null) {
      return false;
    }

    var replacedNum = 0;

    // Renderers are paired with the temporary instance's renderers by GameObject name; the first
    // name match wins and renderers without a match are left unchanged.
    var smrs = GetComponentsInChildren<SkinnedMeshRenderer>();
    var smrSubs = instance.GetComponentsInChildren<SkinnedMeshRenderer>();

    foreach (var smr in smrs) {
      SkinnedMeshRenderer subSmr = null;
      foreach (var smrSub in smrSubs) {
        if (smr.name == smrSub.name) {
          subSmr = smrSub;
          break;
        }
      }

      if (subSmr == null) {
        continue;
      }

      smr.sharedMesh = subSmr.sharedMesh;
      // Mesh and materials are both copied. The materials setter gives this renderer its own
      // material instances.
      smr.materials = subSmr.materials;
      replacedNum++;
    }

    {
      // For plain meshes, a MeshRenderer is only replaced when it has a same-named MeshFilter on
      // this pawn and the instance has both a same-named MeshRenderer and a same-named MeshFilter.
      var mfs = GetComponentsInChildren<MeshFilter>();
      var mrs = GetComponentsInChildren<MeshRenderer>();
      var mfSubs = instance.GetComponentsInChildren<MeshFilter>();
      var mrSubs = instance.GetComponentsInChildren<MeshRenderer>();

      foreach (var mr in mrs) {
        MeshFilter mf = null;
        foreach (var mfSub in mfs) {
          if (mr.name == mfSub.name) {
            mf = mfSub;
            break;
          }
        }

        if (mf == null) {
          continue;
        }

        MeshRenderer mrSub = null;
        foreach (var mrSub2 in mrSubs) {
          if (mr.name == mrSub2.name) {
            mrSub = mrSub2;
            break;
          }
        }

        if (mrSub == null) {
          continue;
        }

        MeshFilter mfSub2 = null;
        foreach (var mfSub3 in mfSubs) {
          if (mf.name == mfSub3.name) {
            mfSub2 = mfSub3;
            break;
          }
        }

        if (mfSub2 == null) {
          continue;
        }

        mr.sharedMaterials = mrSub.sharedMaterials;
        mf.mesh = mfSub2.mesh;
        replacedNum++;
      }
    }

    // The temporary instance is only used as a source and is destroyed. The result is true when at
    // least one renderer was replaced.
    Destroy(instance);
    return (0 < replacedNum);
  }

  /// <summary>
  /// 起動
  /// </summary>
  protected override void Awake()
  {
    UseNetwork = true;
    base.Awake();

    // Runs before the GetComponent lookups below, so components added by a subclass here are found
    // and cached.
    AddEssentialComponents();

    // キャラクター共通コンポーネント初期化
    m_CharaController = GetComponent<CharacterController>();
    m_AnimController = GetComponent<CAnimatorController>();
    m_AudioController = GetComponent<CAdxAudioController>();
    m_EffectController = GetComponent<CEffectController>();
    m_PRI = GetComponent<CPawnReplicationInfo>();

    // 行動テーブルを作成しておく
    m_ActionTable = new Dictionary<int, APawnAction>();

    // 行動を初期化しておく
    m_LastActionId = 0;
    m_CurrAction = null;

    // インスタンス化時のデータでセットアップする
    object[] aData = ((NetworkView != null) ? NetworkView.instantiationData : null);
    SetupByInstantiationData(aData);
  }
  protected abstract void AddEssentialComponents();

  /// <summary>
  /// 開始時の初期化
  /// </summary>
  protected virtual void Start()
  {
    // trans is only set here, so it is null for code that runs before Start.
    trans = transform;
    AGameInfo.RegisterSceneObjectOnCurrentScene(this);
  }

  /// <summary>
  /// FPS処理する
  /// </summary>
  protected virtual void Update()
  {
    // 行動の更新を行う
    if (m_CurrAction != null) {
      // The running action is updated before any state coroutine swap in the same frame.
      m_CurrAction.UpdateAction();
    }

    // ステートコルーチンによるアクションの実行
    if (m_NextStateCoroutine != null)
    {
      // A request for the coroutine that is already running only clears the request. A different
      // one stops the current coroutine, which is kept as the previous state, and starts the new
      // one.
      if (m_NextStateCoroutine != m_CurrentStateCoroutine)
      {
        // ステートコルーチンを入れ替えて実行
        StopStateCoroutine();
        m_CurrentStateCoroutine = m_NextStateCoroutine;
        m_NextStateCoroutine = null;
        StartCoroutine(m_CurrentStateCoroutine);
      }
      else
      {
        // 変更なし
        m_NextStateCoroutine = null;
      }
    }

    // HUD関連の更新
    this.UpdateDamageHud();
  }
  
  /// <summary>
  /// HUDの更新
  /// </summary>
  private void UpdateDamageHud()
  {
    // The countdown stops once it drops below zero. It ends slightly negative, which IsHudView
    // reads as false.
    if (0.0f <= this.m_DamageHudViewRemain) {
      this.m_DamageHudViewRemain -= Time.deltaTime;
    }
  }

  /// <summary>
  /// 終了処理
  /// </summary>
  protected virtual void OnDestroy()
  {
    // Mirrors the registration in Start.
    AGameInfo.UnregisterSceneObjectFromCurrentScene(this);
  }

  /// <summary>
  /// 狙っている相手を障害物が存在しているか
  /// </summary>
  /// <param name="target">比較対象</param>
  /// <param name="checkType">判定結果がどの部位に対してかの種類</param>
  /// <returns>障害物が存在しているか。 true なら存在している, false はなし</returns>
  public bool IsTargetShielding(APawn target, RayCastCheckType checkType)
  {
    APawn pawn = null;
    // The blocking pawn found by the cast is dropped; only the yes or no result is returned.
    return GetTargetShieldingPawn(target, checkType, out pawn);
  }

  /// <summary>
  /// 狙っている相手を障害物が存在しているか 与えたPawnを返す版
  /// </summary>
  /// <param name="target">比較対象</param>
  /// <param name="checkType">判定結果がどの部位に対してかの種類</param>
  /// <param name="pawn">返却用  RayCastCheckTypeごとに理由が異なる。別途切り分けて使用するのが好ましい</param>
  /// <returns>障害物が存在しているか。 true なら存在している, false はなし</returns>
  public bool GetTargetShieldingPawn(APawn target, RayCastCheckType checkType, out APawn pawn ) 
  {
    Vector3 TargetAimHeadPosition = Vector3.zero;
    Vector3 FromAimHeadPosition = Vector3.zero;
    // With no hit the out value stays null.
    pawn = null; // 念のため初期化

    switch (checkType) {
      case RayCastCheckType.Visibility: {
          TargetAimHeadPosition = target.AimHeadShotPosition;
          FromAimHeadPosition = AimHeadShotPosition;
          break;
        }
      case RayCastCheckType.ColorCheckStand: {
          TargetAimHeadPosition = target.BaseStandHeadPosition;
          FromAimHeadPosition = BaseStandHeadPosition;
          break;
        } 
      case RayCastCheckType.ColorCheckCover: {
          TargetAimHeadPosition = target.BaseCoverHeadPosition;
          // For the cover check the cast starts from the caster's standing head but ends at the
          // target's cover head.
          FromAimHeadPosition = BaseStandHeadPosition;  // カバー内だと入り組んでいて触られそうなので一応
          break;
        }
      case RayCastCheckType.CanShotHead: {
          TargetAimHeadPosition = target.AimHeadShotPosition;
          CPlayerPawn player = this as CPlayerPawn;
          // Only a CPlayerPawn with a current weapon casts from its muzzle; every other pawn casts
          // from its aim centre.
          if (player != null && player.CurrentWeapon!=null) {
            FromAimHeadPosition = player.GetCurrentWeaponMuzzlePosition();
          }
          else {
            // プレイヤー以外は
            FromAimHeadPosition = AimCenterPosition;
          }
          break;
      }
      case RayCastCheckType.CanShotBody: {
          TargetAimHeadPosition = target.AimCenterPosition;
          CPlayerPawn player = this as CPlayerPawn;
          if (player != null && player.CurrentWeapon != null) {
            FromAimHeadPosition = player.GetCurrentWeaponMuzzlePosition();
          }
          else {
            // プレイヤー以外は
            FromAimHeadPosition = AimCenterPosition;
          }
          break;
      }
      case RayCastCheckType.CameraVisibility:{
          TargetAimHeadPosition = target.AimCenterPosition;
          FromAimHeadPosition = Camera.main.transform.position;
          break;
        }
      default: {
          TargetAimHeadPosition = target.AimCenterPosition;
          FromAimHeadPosition = AimCenterPosition;
          break;
        }
    }

    // The ray length is this vector's magnitude, so colliders behind the target are never hit.
    Vector3 toPawnDir = TargetAimHeadPosition - FromAimHeadPosition;

    // Only field objects, cover and the Default layer can block; triggers are skipped by the
    // Ignore option below.
    int LayerMask =
        GameDef.LayerMask_FieldObject |
        GameDef.LayerMask_FieldObjectCover |
        GameDef.LayerMask_Default;

    RaycastHit Hit;
    // A clear path returns false with pawn still null.
    if (!Physics.Raycast(FromAimHeadPosition, toPawnDir.normalized, out Hit, toPawnDir.magnitude, LayerMask, QueryTriggerInteraction.Ignore)) {
      return false;
    }

    // 当たったオブジェクトのPawnを取得する
    pawn = Hit.transform.GetComponent<APawn>();
    // 大本にあるPawnコンポーネントを見つける
    if (pawn == null) {
      // Only the direct parent is searched, not ancestors further up.
      pawn = Hit.transform.parent ? Hit.transform.parent.GetComponent<APawn>() : null;
    }

    // APawnクラスに問合せても見つけられなかったので、対応するインターフェイス経由で問い合わせてどうか
    if (pawn == null) {
      ITakeDamageObject targetComponentI = null;
      // After the parent, a CDamageReceiver's DamagedObject is tried, then any ITakeDamageObject
      // component on the hit object; either result counts only if it is an APawn.
      var damageReceiver = Hit.transform.gameObject.GetComponent<CDamageReceiver>();
      if ( damageReceiver != null) {
        targetComponentI = damageReceiver.DamagedObject;
      }

      if (targetComponentI.IsNull() == true) {
        targetComponentI = Hit.transform.gameObject.GetInterfaceComponent<ITakeDamageObject>();
      }

      if (targetComponentI.IsNull() == false) {
        // APawn型になる場合は変換して使う
        pawn = targetComponentI as APawn;
      }
    }

    // 相手自身に当たった場合は障害物なし
    if (pawn != null && ReferenceEquals(pawn, target)) {
      return false;
    }

    // 自分自身に当たった場合は障害物なし
    if (pawn != null && ReferenceEquals(pawn, this)) {
      return false;
    }

    return true;
  }

  /// <summary>
  /// [Rmi] ディスカバリーか
  /// </summary>
  /// <param name="isDiscovery">ディスカバリーか</param>
  public virtual void SetDiscoveryState(ENetTargets i_eNetTargets, bool isDiscovery)
  {
    // Same local-then-RPC pattern as SetTeamId.
    if (CNetworkManager.IsLocalTarget(i_eNetTargets) == true) {
      SetDiscoveryState_Impl(isDiscovery);
    }

    if ((NetworkID != -1) && (i_eNetTargets != ENetTargets.Local)) {
      NetworkView.RPC("RPC_SetDiscoveryState", i_eNetTargets, true, isDiscovery);
    }
  }

  /// <summary>
  /// [RPC] ディスカバリーか
  /// </summary>
  /// <param name="isDiscovery">ディスカバリーか</param>
  [PunRPC]
  [RPC]
  protected void RPC_SetDiscoveryState(bool isDiscovery)
  {
    SetDiscoveryState_Impl(isDiscovery);
  }

  /// <summary>
  /// ディスカバリーか
  /// </summary>
  /// <param name="isDiscovery">ディスカバリーか</param>
  protected virtual void SetDiscoveryState_Impl(bool isDiscovery)
  {
    this.IsDiscovery = isDiscovery;
    // The controller is told after the flag changes, so it reads the new IsDiscovery.
    if (this.PawnController != null) { this.PawnController.OnSetDiscoveryState(isDiscovery); }
  }

  /// <summary>
  /// Waits one frame at a time until both the current game and its local player controller exist,
  /// then applies the state locally only, without an RPC.
  /// </summary>
  public IEnumerator CheckWaitLocalSet( bool isDiscovery )
  {
    // 全部居る世界になったか
    while ((AGameInfo.Current == null) || (AGameInfo.Current.LocalPlayerController == null))
    {
      yield return new WaitForEndOfFrame();
    }

    SetDiscoveryState_Impl(isDiscovery);
  }

  /// <summary>
  /// 相手との距離を取得する
  /// </summary>
  /// <param name="target">近しいかどうかを測る相手</param>
  /// <returns></returns>
  public float GetDistancePawn(APawn target)
  {
    // A null target gives distance 0, which IsInSensingCircle treats as inside whenever
    // SensingCircleRange is positive.
    if (target.IsNull()) {
      return 0.0f;
    }

    return Vector3.Distance(this.CenterPosition, target.CenterPosition);
  }

  /// <summary>
  /// ターゲット検索をする。 Update内で常に監視する動作
  /// </summary>
  /// <param name="isCamera">カメラ視点で検知するか</param>
  /// <returns></returns>
  public IEnumerator SearchEnemy(Vector3 forwardVec, bool isCamera = false) 
  {
    // Nothing runs until the enumerator is advanced, for example by StartCoroutine. The whole scan
    // then completes in that first step, because the method has no yield return.
    if (AGameInfo.Current == null) {
      // そもそもゲーム開始時点から未作成なので無視
      yield break;
    }

    if (this.AliveState == EAliveState.Dead)
    {
      yield break;
    }

    // Every field object pawn outside this pawn's team is a candidate.
    List<APawn> allObjectPawns = this.GameInfoBase.GetAttackFieldObjectPawnsNot(this.TeamId);
    for (int lp = 0; lp < allObjectPawns.Count; ++lp)
    {
      APawn pawn = allObjectPawns[lp];

      // 一度でもディスカバリーになった物は対象から外す
      // カメラでもそれは基本変わらない
      if (pawn.IsDiscovery == true) {
        continue;
      }

      // ステルス型キャラは表示しない
      CPlayerPawn isStealth = pawn as CPlayerPawn;
      // A cloaked CPlayerPawn is skipped this time but is checked again on the next scan.
      if ((isStealth != null) && isStealth.IsCloaking) {
        // ステルス状態なので無視
        continue;
      }

      APawn.RayCastCheckType checkType = isCamera ? RayCastCheckType.CameraVisibility: RayCastCheckType.Visibility;
      // The sensing circle ignores direction and obstacles. Otherwise the target must be inside
      // the view cone and not blocked by the raycast.
      if (IsInSensingCircle(pawn) || (IsInVisibility(pawn, forwardVec) && !IsTargetShielding(pawn, checkType))) {
        bool GameModeBREdit =
          (CGameInfoBase.Current.CurrentGameRuleDef != null) &&
          (CGameInfoBase.Current.CurrentGameRuleDef.GameRuleData.GameMode == EGameMode.BattleRoyal);

        // レーダに発見されたというマークをNet越しで表示する
        if (GameModeBREdit == true)
        {
          // In BattleRoyal the discovery is only applied on this peer. In other modes it is sent
          // to all peers.
          pawn.SetDiscoveryState_Impl(true);
        }
        else
        {
          pawn.SetDiscoveryState(ENetTargets.All, true);
        }
      }

    }
  }

  /// <summary>
  /// 指定したPawnがSensingCircleRange以内に存在しているか
  /// </summary>
  /// <param name="target">比較対象</param>
  /// <returns>存在しているならtrue そうでないならfalse</returns>
  public bool IsInSensingCircle(APawn target)
  {
    // キャラクターの中心からターゲットの中心への距離
    float distance = GetDistancePawn(target);
    // Strictly less than: a target exactly at SensingCircleRange is outside.
    return (distance < SensingCircleRange);
  }
  /// <summary>
  /// 指定したPawnがVisibility範囲内に存在しているか
  /// </summary>
  /// <param name="target">比較対象</param>
  /// <returns>存在しているならtrue そうでないならfalse</returns>
  public bool IsInVisibility(APawn target, Vector3 forward)
  {
    // 距離が最大値を超えているなら false
    float distance = GetDistancePawn(target);
    // Beyond the range the cone test is skipped. Inside, forward must be unit length for the dot
    // product to be a cosine. For forward (0, 0, 1) and a target along (1, 0, 1) the dot is 0.707,
    // giving 45°, which passes when VisibilityAngle is 60.
    if (distance > VisibilityRange) {
      return false;
    }

    // 自身の中心から相手への方向ベクトル
    Vector3 toTargetCenterNormal = Vector3.Normalize(target.CenterPosition - CenterPosition);

    // 内積から角度を算出 (cosθ 単位ベクトルのため)
    float angle = Mathf.Acos(Vector3.Dot(forward, toTargetCenterNormal)) * Mathf.Rad2Deg;

    // ロックオン可能範囲を外れるならfalse
    return (angle < VisibilityAngle);
  }
  #endregion // Function
}
