/*
 * Drives the local player's pawn from the input device each frame. Update counts down timers and
 * refreshes the rocket alert, then UpdateControlDevice turns input into pawn actions: path-move
 * steps, turning, manual aim with firing, reload, weapon switch and class skills. Longer actions
 * run as state coroutines that wait until the pawn's current action changes. Camera modes are
 * registered in Start and switched as states change: move, aim, then the killer view after death.
 * A static instance points at the live controller.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ローカルのプレイヤー操作クラス
/// カメラモード（移動・エイム・カバー・キル視点）、カメラ中央への射撃、クラスアクションとクールタイム、ダウン・死亡
/// シングルゲーム・チュートリアルの操作クラスの基底
/// </summary>
public class CPlayerController : APlayerPawnController
{
    /// <summary>
    /// IDs are computed once from names. SetupCameraMode registers modes under them, and the state
    /// code switches modes by them.
    /// </summary>
    public static readonly int CamModeId_Move = CCameraController.NameToId("Move");
    public static readonly int CamModeId_ManualAim = CCameraController.NameToId("ManualAim");
    public static readonly int CamModeId_Cover = CCameraController.NameToId("Cover");
    public static readonly int CamModeId_KilledView = CCameraController.NameToId("KilledView");

    /// <summary>
    /// このクライアントのプレイヤー操作（無ければnull）
    /// </summary>
    public static CPlayerController instance { get; private set; }

    /// <summary>
    /// カメラが注目点を自動更新するかどうか（しない時は移動ボタンを隠す）
    /// </summary>
    public static bool AutoUpdateInterest = true;

    /// <summary>
    /// 今エイムしている対象（チーム問わず、HUDが表示する）
    /// </summary>
    public static ITakeDamageObject m_AimTargetIgnoreTeam = null;

    /// <summary>
    /// Stays null when no CCameraController is in the scene, so every camera step checks it first.
    /// </summary>
    protected CCameraController m_CameraCtrl = null;

    /// <summary>
    /// クラスアクションの残りクールタイム（0の時のみ実行可）
    /// </summary>
    public float m_ClassActionIntervalRemain = 0f;
    /// <summary>
    /// The full cooldown, set from ClassCoolTime on restart and copied into the remaining time by
    /// OnClassActionExecuted.
    /// </summary>
    protected float m_ClassActionInterval = 0f;

    /// <summary>
    /// SetRespawnWaitTime sets it and Update counts it down to zero.
    /// </summary>
    protected float m_RespawnWaitTime = 0f;

    /// <summary>
    /// Last value sent to the HUD, so ShowGrenadeAlert is called only when the state changes.
    /// </summary>
    private bool m_bRocketAlertShown = false;
    /// <summary>
    /// Set on a Fire press and consumed once by CheckFire, so a tap that is released before the aim
    /// action polls still fires one shot.
    /// </summary>
    private bool m_bFireRequested = false;

    /// <summary>
    /// 移動ボタン・旋回での移動中か、移動先に着いたか
    /// </summary>
    private bool m_bMoving = false;
    /// <summary>
    /// Set by the PathMoveTo end callback, so the next step can start while the action ID is still
    /// PathMoveTo.
    /// </summary>
    private bool m_bMoveArrived = false;
    /// <summary>
    /// Whether the previous frame turned; used to spot the frame in which turning stops.
    /// </summary>
    private bool m_bTurning = false;

    /// <summary>
    /// 一度に向かう移動先までの距離、視点移動量あたりの旋回角度（移動カメラと同じ倍率：100×Yaw速度2.5）
    /// </summary>
    private const float MoveStep = 1f;
    /// <summary>
    /// A camera x-delta of 0.02 gives 0.02 × 250 = 5 degrees of turn.
    /// </summary>
    private const float TurnDegreesPerDelta = 250f;

    /// <summary>
    /// ダッシュ（経路移動）中のカメラアニメーション
    /// </summary>
    private const string DashCameraAnimationPath = "Prefabs/Camera/DashCameraAnimation";

    /// <summary>
    /// Null until SetupCameraMode runs, and it stays null when there is no camera.
    /// </summary>
    public CCameraModifier_Animation CameraModifier_DashAnim { get; protected set; }

    /// <summary>
    /// 敵のロケットのレーザーに狙われている（毎フレーム設定される）
    /// UpdateでHUDの警告を表示し、クリアする
    /// </summary>
    public bool IsNeedShowRocketAlert { get; set; }

    protected override void Awake()
    {
        base.Awake();
        // Whichever controller wakes last becomes the instance.
        instance = this;
    }

    protected virtual void OnDestroy()
    {
        // Clears the instance only if it still points here, so destroying an older controller
        // never removes a newer one.
        if (instance == this)
        {
            instance = null;
        }
    }

    protected override void Start()
    {
        base.Start();

        m_CameraCtrl = FindObjectOfType<CCameraController>();
        if (m_CameraCtrl != null)
        {
            // Modes must be registered before ChangeCameraMode_Move, which looks up the Move mode
            // by ID.
            SetupCameraMode();
            // 最初のリスポーンがカメラモードの登録より先の時
            if (PlayerPawn != null && PlayerPawn.AliveState == EAliveState.Alive)
            {
                // OnPawnRestarted skipped the camera switch while m_CameraCtrl was still null, so
                // it is done here instead.
                ChangeCameraMode_Move();
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (0f < m_ClassActionIntervalRemain)
        {
            // The countdown clamps at zero: 0.01 left with a 0.016 frame gives 0.
            m_ClassActionIntervalRemain = Mathf.Max(0f, m_ClassActionIntervalRemain - Time.deltaTime);
        }
        if (0f < m_RespawnWaitTime)
        {
            m_RespawnWaitTime = Mathf.Max(0f, m_RespawnWaitTime - Time.deltaTime);
        }
        // If the HUD is missing, m_bRocketAlertShown is not updated, so the change is sent once a
        // HUD exists.
        if (IsNeedShowRocketAlert != m_bRocketAlertShown && CUIInGameHud.Current != null)
        {
            CUIInGameHud.Current.ShowGrenadeAlert(IsNeedShowRocketAlert);
            m_bRocketAlertShown = IsNeedShowRocketAlert;
        }
        // Cleared every frame, so the alert stays up only while something sets it again each
        // frame.
        IsNeedShowRocketAlert = false;
        UpdateControlDevice();
    }

    /// <summary>
    /// HUDの操作（コントロールデバイス）：移動と旋回、射撃ボタンでエイムして撃つ、リロード、武器の持ち替え、クラスアクション
    /// </summary>
    private void UpdateControlDevice()
    {
        APlayerControlDevice device = CMonoSingleton<CInputManager>.Instance.PlayerControlDevice;
        // Input is ignored with no device, no pawn, or a pawn that is not alive.
        if (device == null || PlayerPawn == null || PlayerPawn.AliveState != EAliveState.Alive)
        {
            return;
        }
        // Action ID 0 means no action, so the pawn is put into Idle, which aiming and moving start
        // from.
        if (PlayerPawn.CurrentActionId == 0)
        {
            StartIdle();
        }
        UpdateMove(device);
        if (device.IsPressed(APlayerControlDevice.EButton.Fire))
        {
            // Pressing Fire enters aim unless the pawn is already aiming. The request flag lets
            // the aim state fire on its first poll.
            m_bFireRequested = true;
            if (PlayerPawn.CurrentActionId != CPlayerPawn.ActionId_ManualAim)
            {
                ChangeState_Aim();
            }
        }
        IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;
        if (device.IsPressed(APlayerControlDevice.EButton.Reload) && ammoWeapon != null && ammoWeapon.CanReloadAmmo())
        {
            StartStateCoroutine(State_Reload());
        }
        for (int i = 0; i < CUIHudWeaponList.SlotCount; i++)
        {
            // Slot buttons are taken as consecutive enum values from SwitchToWeapon0, so the i-th
            // button maps to slot i.
            if (device.IsPressed(APlayerControlDevice.EButton.SwitchToWeapon0 + i))
            {
                ChangeState_ChangeWeapon((CPlayerPawn.EWeaponSlot)i);
            }
        }
        if (device.IsPressed(APlayerControlDevice.EButton.ChangeWeapon))
        {
            ChangeState_ChangeWeapon(PlayerPawn.GetNextValidWeaponSlot(PlayerPawn.CurrentWeaponSlot, false));
        }
        // The cooldown is not started here; it begins when OnClassActionExecuted is called.
        if (device.IsPressed(APlayerControlDevice.EButton.DoClassAction) && m_ClassActionIntervalRemain <= 0f && PlayerPawn.CharacterDef != null)
        {
            ActiveSkill(PlayerPawn.CharacterDef.Class, PlayerPawn.ClassPower);
        }
    }

    /// <summary>
    /// 立ち止まったポーンの待機アクション（エイムはその構えから始まる）
    /// </summary>
    private void StartIdle()
    {
        CPPA_Idle.CStartParams startParams = new CPPA_Idle.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Idle, startParams);
    }

    /// <summary>
    /// 移動と旋回（他のアクション中は行わない、エイム中はエイムをやめる）：移動量（アナログ、移動ボタン）の向きへポーンの向きを基準に経路移動し、
    /// 視点移動の横の量だけ向きを変える。止まった時に位置と向きをログに出す
    /// </summary>
    private void UpdateMove(APlayerControlDevice i_Device)
    {
        int actionId = PlayerPawn.CurrentActionId;
        Vector2 vMove = i_Device.PlayerMoveDelta;
        // Digital buttons add to the analog delta and opposite buttons cancel out: analog (0.5, 0)
        // plus MoveF gives (0.5, 1). Only the direction is used later.
        vMove.y += (i_Device.IsOn(APlayerControlDevice.EButton.MoveF) ? 1f : 0f) - (i_Device.IsOn(APlayerControlDevice.EButton.MoveB) ? 1f : 0f);
        vMove.x += (i_Device.IsOn(APlayerControlDevice.EButton.MoveR) ? 1f : 0f) - (i_Device.IsOn(APlayerControlDevice.EButton.MoveL) ? 1f : 0f);
        float fTurn = i_Device.CameraMoveDelta.x * TurnDegreesPerDelta;
        // Any move or turn while aiming sends a stop notice with an invalid target. This is sent
        // even though the return below then skips moving this frame.
        if (actionId == CPlayerPawn.ActionId_ManualAim && (vMove != Vector2.zero || fTurn != 0f))
        {
            // 移動・旋回でエイムをやめる（撃ち終わってから待機へ戻る）
            CPPA_ManualAim.CNoticeParams noticeParams = new CPPA_ManualAim.CNoticeParams();
            noticeParams.vForward = PlayerPawn.transform.forward;
            noticeParams.vTargetPos = CVectorExtension.InvalidVector3;
            noticeParams.bStopAim = true;
            PlayerPawn.NotifyAction(ENetTargets.All, CPlayerPawn.ActionId_ManualAim, noticeParams);
        }
        // Moving and turning happen only with no action, Idle, or PathMoveTo; reload, weapon
        // change, aim and others block them.
        if (actionId != 0 && actionId != CPlayerPawn.ActionId_Idle && actionId != CPlayerPawn.ActionId_PathMoveTo)
        {
            return;
        }
        // Worked out before m_bTurning is updated, so it is true only on the first frame after
        // turning ends.
        bool bStopped = m_bTurning && fTurn == 0f;

        m_bTurning = fTurn != 0f;
        if (m_bTurning || bStopped)
        {
            // 視点の向き（このフレームの視点移動を足す）へ向く
            PlayerPawn.transform.rotation = GetCameraXZRotation() * Quaternion.AngleAxis(fTurn, Vector3.up);
        }
        // A new step starts only when not already path-moving or when the last step has arrived,
        // so steps of MoveStep chain one after another.
        if (vMove != Vector2.zero && (actionId != CPlayerPawn.ActionId_PathMoveTo || m_bMoveArrived))
        {
            CPPA_PathMoveTo.CStartParams startParams = new CPPA_PathMoveTo.CStartParams();
            startParams.vStartPos = PlayerPawn.transform.position;
            startParams.qStartRot = PlayerPawn.transform.rotation;
            // The target is one unit along the input direction in pawn space. Facing yaw 0 with
            // input (1, 1), it is about (0.71, 0, 0.71) from the pawn.
            startParams.vEndPos = PlayerPawn.transform.position + PlayerPawn.transform.rotation * new Vector3(vMove.x, 0f, vMove.y).normalized * MoveStep;
            startParams.agent = PlayerPawn.Agent;
            startParams.actionEndNotify = delegate() { m_bMoveArrived = true; };
            // Reset before starting, so the end callback of this step is what allows the next one.
            m_bMoveArrived = false;
            // If StartAction is refused, m_bMoving stays false and releasing the input does not
            // call StopAction.
            m_bMoving = PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_PathMoveTo, startParams, true);
        }
        else if (vMove == Vector2.zero && m_bMoving)
        {
            // Releasing the input mid-step stops the action at once and marks the frame for the
            // stop log.
            m_bMoving = false;
            bStopped = true;
            PlayerPawn.StopAction(ENetTargets.All);
        }
        if (bStopped)
        {
            // Yaw is formatted to one decimal place.
            Debug.Log("PlayerMove position " + PlayerPawn.transform.position + " facing " + PlayerPawn.transform.eulerAngles.y.ToString("0.#"));
        }
    }

    /// <summary>
    /// 射撃するか（押された射撃は一度撃つ、押している間は撃ち続ける）
    /// </summary>
    private bool CheckFire(bool i_bFirst)
    {
        // Returns true for a pending press or a held button; the pending press is cleared either
        // way.
        bool bFire = m_bFireRequested || CMonoSingleton<CInputManager>.Instance.PlayerControlDevice.IsOn(APlayerControlDevice.EButton.Fire);
        m_bFireRequested = false;
        return bFire;
    }

    /// <summary>
    /// カメラモードとダッシュのカメラアニメーションの登録
    /// </summary>
    protected virtual void SetupCameraMode()
    {
        m_CameraCtrl.AddCameraMode(CamModeId_Move, new CCameraMode_Move(), null);
        // The manual-aim ID is backed by the AutoAim camera mode.
        m_CameraCtrl.AddCameraMode(CamModeId_ManualAim, new CCameraMode_AutoAim(), null);
        m_CameraCtrl.AddCameraMode(CamModeId_Cover, new CCameraMode_PawnLookAt(), null);
        // Created with no killer; State_Die sets the killer through ResetCamera before switching
        // to it.
        m_CameraCtrl.AddCameraMode(CamModeId_KilledView, new CCameraMode_KillerLookAt(null), null);

        CameraModifier_DashAnim = new CCameraModifier_Animation();
        // The dash animation is loaded from Resources-style path DashCameraAnimationPath and added
        // as a camera modifier.
        CameraModifier_DashAnim.CameraAnimation = CCameraAnimation.InstantiateCameraAnimation(DashCameraAnimationPath);
        m_CameraCtrl.AddModifier(CameraModifier_DashAnim);
    }

    /// <summary>
    /// 移動カメラへ（ポーンを注目し、ポーンの向きから）
    /// </summary>
    private void ChangeCameraMode_Move()
    {
        CCameraMode_Move camMode = MoveCameraMode;
        camMode.LookAtTargetPawn = PlayerPawn;
        // Reset so the camera starts again from the pawn's facing.
        camMode.ResetCamera();
        m_CameraCtrl.ChangeCameraMode(CamModeId_Move);
    }

    /// <summary>
    /// 移動カメラ（カメラが無ければnull）
    /// </summary>
    private CCameraMode_Move MoveCameraMode
    {
        // The as cast gives null if the registered mode is not a CCameraMode_Move.
        get { return (m_CameraCtrl != null) ? m_CameraCtrl.GetCameraMode(CamModeId_Move) as CCameraMode_Move : null; }
    }

    /// <summary>
    /// 視点の水平回転（ヨーのみ）：移動カメラの目標Yaw（カメラが無ければポーンの向き）
    /// </summary>
    public Quaternion GetCameraXZRotation()
    {
        CCameraMode_Move camMode = MoveCameraMode;
        if (camMode != null)
        {
            // Uses the move camera's desired yaw only, ignoring pitch and the current interpolated
            // angle.
            return Quaternion.Euler(0f, camMode.DesiredYaw, 0f);
        }
        return (PlayerPawn != null) ? Quaternion.Euler(0f, PlayerPawn.transform.eulerAngles.y, 0f) : Quaternion.identity;
    }

    /// <summary>
    /// エイム中のカメラ位置（ポーンの胸の後ろ、移動カメラと同じ距離）
    /// </summary>
    private Vector3 GetAimCameraPos()
    {
        // Yaw 0 and distance 3 put the camera 3 units along -z from AimCenterPosition.
        return PlayerPawn.AimCenterPosition - GetCameraXZRotation() * Vector3.forward * MoveCameraMode.ActiveParam.distance;
    }

    /// <summary>
    /// 射撃目標位置（武器の射程内で視点の正面が捉える位置）
    /// </summary>
    protected override Vector3 GetFireWeaponTargetPos()
    {
        AWeapon weapon = PlayerPawn.CurrentWeapon;
        // Falls back to 100 when there is no weapon or no strength parameters.
        float fRange = (weapon != null && weapon.CurrentStrengthParams != null) ? weapon.CurrentStrengthParams.MaxRange : 100f;
        Ray ray = new Ray(PlayerPawn.AimCenterPosition, GetCameraXZRotation() * Vector3.forward);
        RaycastHit hitInfo;
        int layerMask = GameDef.LayerMask_FieldObject | GameDef.LayerMask_Character | GameDef.LayerMask_Default;
        // The ray is horizontal along the camera yaw and takes the first hit on field objects,
        // characters or default layers. With no hit it returns the point at full range, such as 50
        // units ahead.
        if (Physics.Raycast(ray, out hitInfo, fRange, layerMask))
        {
            return hitInfo.point;
        }
        return ray.GetPoint(fRange);
    }

    public void LookBehind()
    {
        if (m_CameraCtrl != null && m_CameraCtrl.currentCameraMode != null)
        {
            m_CameraCtrl.currentCameraMode.LookBehind();
        }
    }

    #region Class action
    public override void OnPawnRestarted()
    {
        base.OnPawnRestarted();

        // The cooldown is clamped to zero or more, and the remaining time is cleared, so the skill
        // is ready right after a respawn.
        m_ClassActionInterval = (PlayerPawn != null && PlayerPawn.CharacterDef != null) ? Mathf.Max(0f, PlayerPawn.ClassCoolTime) : 0f;
        m_ClassActionIntervalRemain = 0f;
        m_RespawnWaitTime = 0f;
        if (m_CameraCtrl != null)
        {
            ChangeCameraMode_Move();
        }
    }

    public override void OnClassActionExecuted()
    {
        m_ClassActionIntervalRemain = m_ClassActionInterval;
    }

    /// <summary>
    /// クラスアクション実行
    /// ステルス（アタッカー）、シールド（ディフェンダー）、メディックキット・リペアシステム設置（メディック・エンジニア）
    /// </summary>
    /// <param name="i_eClass">クラス</param>
    /// <param name="i_Power">効果量</param>
    public void ActiveSkill(EClass i_eClass, float i_Power)
    {
        if (PlayerPawn == null)
        {
            return;
        }
        // Classes not listed here do nothing.
        switch (i_eClass)
        {
        case EClass.Attacker:
            PlayerPawn.StartCloaking(i_Power);
            break;
        case EClass.Defender:
            PlayerPawn.StartShielding(i_Power);
            break;
        case EClass.Medic:
            // Medic and Engineer place an item through the put-action state, using the pawn's
            // ClassRange as the range.
            StartStateCoroutine(State_PutAction(CPPA_PutAction.EPutItem.MedicKit, i_Power, PlayerPawn.ClassRange));
            break;
        case EClass.Engineer:
            StartStateCoroutine(State_PutAction(CPPA_PutAction.EPutItem.RepairSystem, i_Power, PlayerPawn.ClassRange));
            break;
        }
    }

    /// <summary>
    /// ステルスが途中で終了した時（すぐにクラスアクションを使える）
    /// </summary>
    public void OnStopCloakingStop()
    {
        // Clears the remaining cooldown so the skill is usable at once.
        m_ClassActionIntervalRemain = 0f;
    }

    private IEnumerator State_PutAction(CPPA_PutAction.EPutItem i_eItem, float i_Power, float i_Range)
    {
        CPPA_PutAction.CStartParams startParams = new CPPA_PutAction.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        startParams.qRot = PlayerPawn.transform.rotation;
        startParams.eItem = i_eItem;
        startParams.power = i_Power;
        startParams.range = i_Range;

        // If StartAction fails, the coroutine ends at once; otherwise it lasts as long as the put
        // action is current.
        if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_PutAction, startParams))
        {
            while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_PutAction)
            {
                yield return null;
            }
        }
    }
    #endregion

    #region States
    /// <summary>
    /// 手動エイム開始（グレネードボタン）
    /// </summary>
    public void ChangeState_Aim()
    {
        StartStateCoroutine(State_Aim());
    }

    private IEnumerator State_Aim()
    {
        CPPA_ManualAim.CStartParams startParams = new CPPA_ManualAim.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        startParams.vForward = GetCameraXZRotation() * Vector3.forward;
        // The aim action polls these delegates: the target point, and CheckFire for each shot.
        startParams.getAimTargetPos = GetFireWeaponTargetPos;
        startParams.checkFire = CheckFire;

        if (m_CameraCtrl != null)
        {
            // エイムの目標を見る
            CCameraMode_AutoAim.CActivateParams camParams = CCameraMode_AutoAim.CActivateParams.Default;
            // The camera looks at the same point the weapon aims at, from behind the chest.
            camParams.getLookAtTargetPos = GetFireWeaponTargetPos;
            camParams.getCameraPos = GetAimCameraPos;
            camParams.ownerPawn = PlayerPawn;
            m_CameraCtrl.ChangeCameraMode(CamModeId_ManualAim, camParams);
        }
        if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_ManualAim, startParams))
        {
            while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim)
            {
                yield return null;
            }
        }
        // Runs whether aiming ended or never started, so the move camera always returns.
        if (m_CameraCtrl != null)
        {
            ChangeCameraMode_Move();
        }
    }

    private IEnumerator State_Reload()
    {
        CPPA_Reload.CStartParams startParams = new CPPA_Reload.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        // There is no yield here, so the parameters are built when the method is called, while the
        // action starts on the first iteration of State_Action.
        return State_Action(CPlayerPawn.ActionId_Reload, startParams);
    }

    /// <summary>
    /// アクションを始め、終わるまで待つ
    /// </summary>
    private IEnumerator State_Action(int i_ActionId, APawnAction.IStartParams i_Params)
    {
        if (PlayerPawn.StartAction(ENetTargets.All, i_ActionId, i_Params))
        {
            while (PlayerPawn.CurrentActionId == i_ActionId)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 武器の持ち替え（武器の無いスロット、今のスロットへは替えない）
    /// </summary>
    private void ChangeState_ChangeWeapon(CPlayerPawn.EWeaponSlot i_eSlot)
    {
        // Choosing the current slot or an empty slot does nothing.
        if (i_eSlot != PlayerPawn.CurrentWeaponSlot && PlayerPawn.GetWeapon(i_eSlot) != null)
        {
            StartStateCoroutine(State_ChangeWeapon(i_eSlot));
        }
    }

    private IEnumerator State_ChangeWeapon(CPlayerPawn.EWeaponSlot i_eSlot)
    {
        CPPA_ChangeWeapon.CStartParams startParams = new CPPA_ChangeWeapon.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        startParams.eSlot = i_eSlot;
        return State_Action(CPlayerPawn.ActionId_ChangeWeapon, startParams);
    }

    public override void OnPawnDowned(ref SDamageInfo i_Info)
    {
        // Iterators cannot take ref parameters, so the damage info is passed to State_Downed by
        // value.
        StartStateCoroutine(State_Downed(i_Info));
    }

    public override void OnPawnDie(ref SDamageInfo i_Info)
    {
        StartStateCoroutine(State_Die(i_Info.eDamageAttrs, i_Info.instigatorPawn, i_Info.damageCauser));
    }

    private IEnumerator State_Downed(SDamageInfo i_DamageInfo)
    {
        CPPA_Down.CStartParams startParams = new CPPA_Down.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        startParams.qRot = PlayerPawn.transform.rotation;
        startParams.damageInfo = i_DamageInfo;
        startParams.onLoopAnimBegin =
            delegate()
            {
            };
        return State_Action(CPlayerPawn.ActionId_Down, startParams);
    }

    /// <summary>
    /// 死亡アクション後、ゲーム情報へ伝え、キル視点へ切り替えてリスポーンを待つ（Pawnの再開はゲーム情報が行う）
    /// </summary>
    protected virtual IEnumerator State_Die(EDamageAttr i_eDamageAttrs, APawn i_KillerPawn, GameObject i_DamageCauser)
    {
        // Captured by the end callback; the loop waits for that notice, not for the action ID to
        // change, and then stops the action explicitly.
        bool bActionEnd = false;
        CPPA_Die.CStartParams startParams = new CPPA_Die.CStartParams();
        startParams.vPos = PlayerPawn.transform.position;
        startParams.qRot = PlayerPawn.transform.rotation;
        startParams.eDamageAttrs = i_eDamageAttrs;
        startParams.actionEndNotify =
            delegate()
            {
                bActionEnd = true;
            };
        if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Die, startParams))
        {
            while (!bActionEnd)
            {
                yield return null;
            }
            PlayerPawn.StopAction(ENetTargets.All);
        }

        // Only a CGameInfoDefaultInGame is told that the animation has ended.
        CGameInfoDefaultInGame gameInfo = GameInfoBase as CGameInfoDefaultInGame;
        if (gameInfo != null)
        {
            gameInfo.InformDownAnimationEnd(this);
        }

        if (m_CameraCtrl != null)
        {
            CCameraMode_KillerLookAt camMode = m_CameraCtrl.GetCameraMode(CamModeId_KilledView) as CCameraMode_KillerLookAt;
            // The killer view follows the killer and also records the victim pawn.
            camMode.ResetCamera(i_KillerPawn);
            camMode.victimPawn = PlayerPawn;
            m_CameraCtrl.ChangeCameraMode(CamModeId_KilledView);
        }

        // The loop never ends by itself, so the death state lasts until this coroutine is stopped
        // from outside.
        while (true)
        {
            yield return null;
        }
    }
    #endregion

    /// <summary>
    /// リスポーンまでの秒数を設定（ゲーム情報がカウントダウンする）
    /// </summary>
    public void SetRespawnWaitTime(float i_Time)
    {
        // Negative values clamp to zero; Update counts it down.
        m_RespawnWaitTime = Mathf.Max(0f, i_Time);
    }
}
