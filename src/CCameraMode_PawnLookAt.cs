/*
 * Orbit camera that follows a target pawn. Each LateUpdate turns stick input, plus a one-frame
 * aim-assist nudge, into desired yaw and pitch, eases the current angles and FOV toward them, and
 * places the camera distance units behind a focus point built from the pawn's look-at position and
 * offsets. GetTargetPawnLookAt is the virtual hook that supplies that focus point, so subclasses
 * can change what is looked at. OnBecomeActive copies settings into this mode's own parameter
 * object, then either snaps through ResetCamera or continues from the previous mode, fading out
 * the position gap over transitionDuration seconds.
 */
using UnityEngine;

/// <summary>
/// カメラ:Pawnを見る.
/// </summary>
public class CCameraMode_PawnLookAt : ACameraMode {
    /// <summary>
    /// アクティベートパラメータ.
    /// </summary>
    [System.Serializable]
    public class CActivateParams : ACameraMode.IActivateParams {
        /// <summary>
        /// Excluded from serialization and set from code; ResetToDefault makes it true, so
        /// activation resets unless a caller clears it.
        /// </summary>
        [System.NonSerialized] public bool bResetOnActive;  //!< アクティブ時にリセットを行うか.
        public float yawControlSpeed;           //!< プレイヤー操作の Yaw 速度.
        public float pitchControlSpeed;         //!< プレイヤー操作の Pitch 速度.
        public float distance;                  //!< 距離.
        public Vector3 vLookAtOffset;           //!< 注視位置オフセット.
        public float fov;                       //!< FOV.
        public float minPitch;                  //!< 最低ピッチ.
        public float maxPitch;                  //!< 最高ピッチ.
        public float defaultPitch;              //!< デフォルトピッチ.

        public float yawInterpSpeed;            //!< Yaw補間速度.
        public float pitchInterpSpeed;          //!< Pitch補間速度.
        public float fovInterpSpeed;            //!< FOV補間速度.

        /// <summary>
        /// Seconds over which the activation offset fades; at 0 the first LateUpdate takes the else
        /// branch and zeroes the offset at once.
        /// </summary>
        public float transitionDuration;        //!< 遷移補間時間.

        //----------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public CActivateParams() {
            // A fresh instance always starts from the default values.
            ResetToDefault();
        }
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public CActivateParams( ACameraMode.IActivateParams i_Params ) {
            // A null source, or one of any other parameter type, yields the defaults through
            // CopyFrom.
            CopyFrom( i_Params );
        }
        /// <summary>
        /// デフォルト設定.
        /// </summary>
        public void ResetToDefault() {
            bResetOnActive = true;
            yawControlSpeed = 10.0f;
            pitchControlSpeed = 1.0f;
            distance = 3.0f;
            vLookAtOffset = Vector3.zero;
            fov = 60.0f;
            minPitch = -20.0f;
            maxPitch = 45.0f;
            defaultPitch = 0.0f;

            yawInterpSpeed = 180.0f;
            pitchInterpSpeed = 30.0f;
            fovInterpSpeed = 15.0f;

            transitionDuration = 0.5f;
        }
        /// <summary>
        /// 値コピー.
        /// </summary>
        public void CopyFrom( ACameraMode.IActivateParams i_Params ) {
            // Any type other than this class's parameters resets every field to the defaults
            // rather than leaving the current values.
            var param = i_Params as CCameraMode_PawnLookAt.CActivateParams;
            if( param != null ) {
                bResetOnActive      = param.bResetOnActive;
                yawControlSpeed     = param.yawControlSpeed;
                pitchControlSpeed   = param.pitchControlSpeed;
                distance            = param.distance;
                vLookAtOffset       = param.vLookAtOffset;
                fov                 = param.fov;
                minPitch            = param.minPitch;
                maxPitch            = param.maxPitch;
                defaultPitch        = param.defaultPitch;

                yawInterpSpeed      = param.yawInterpSpeed;
                pitchInterpSpeed    = param.pitchInterpSpeed;
                fovInterpSpeed      = param.fovInterpSpeed;

                transitionDuration  = param.transitionDuration;
            }
            else {
                ResetToDefault();
            }
        }
    }

    // カメラ用パラメータ.
    protected CActivateParams m_Params;

    // 現在Yaw..
    protected float m_CurrentYaw;

    // 現在Pitch..
    protected float m_CurrentPitch;

    // 現在Roll.
    protected float m_CurrentRoll;

    // 現在FOV.
    protected float m_CurrentFov;

    // 目標Yaw.
    protected float m_DesiredYaw;

    // 目標Pitch.
    protected float m_DesiredPitch;

    // 目標Roll.
    protected float m_DesiredRoll;

    // 目標FOV.
    protected float m_DesiredFov;

    // 補間オフセット.
    Vector3 m_vTransitionPosOffset;

    // 補間時間カウンタ.
    float m_TransitionTime;

    // 視点先Pawn.
    protected APawn m_TargetPawn;

    // レイキャストによるカメラ位置変更を無効にするかどうかのフラグ.
    bool m_bDisableDentCheck;

    /// <summary>
    /// 視点Pawn取得.
    /// </summary>
    public APawn TargetPawn { get { return m_TargetPawn; } }

    /// <summary>
    /// レイキャストによるカメラ位置変更を無効にするかどうかのフラグをセットする.
    /// </summary>
    public bool DisableDentCheck {
        get { return m_bDisableDentCheck; }
        set { m_bDisableDentCheck = value; }
    }
    public float AimAssistAdjustYaw { get; set; }
    public float AimAssitAdjustPitch { get; set; }

    //--------------------------------------------------------------------------
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public CCameraMode_PawnLookAt() {
        // m_Params is created before its defaults are read just below, and it stays owned by this
        // mode; activation copies values into it.
        m_Params = new CActivateParams();
        m_DesiredYaw = 0.0f;
        m_DesiredPitch = m_Params.defaultPitch;
        m_DesiredRoll = 0.0f;
        m_DesiredFov = m_Params.fov;

        m_CurrentYaw = m_DesiredYaw;
        m_CurrentPitch = m_DesiredPitch;
        m_CurrentRoll = m_DesiredRoll;
        m_CurrentFov = m_DesiredFov;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// カメラリセット.
    /// </summary>
    public void ResetCamera( APawn i_TargetPawn ) {
        // The target pawn is assigned here, so every reset also retargets; null leaves the camera
        // aimed around the origin with yaw 0.
        m_TargetPawn = i_TargetPawn;
        if( m_TargetPawn != null ) {
            m_DesiredYaw = GetResetYaw( m_TargetPawn.transform );
        }
        else {
            m_DesiredYaw = 0.0f;
        }
        m_DesiredPitch = m_Params.defaultPitch;
        m_DesiredRoll = 0.0f;
        m_DesiredFov = m_Params.fov;

        // Copying desired into current makes the reset immediate; m_TransitionTime is left alone
        // because the offset it fades is zeroed below.
        m_CurrentYaw = m_DesiredYaw;
        m_CurrentPitch = m_DesiredPitch;
        m_CurrentRoll = m_DesiredRoll;
        m_CurrentFov = m_DesiredFov;

        m_vTransitionPosOffset = Vector3.zero;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 有効化.
    /// </summary>
    public override void OnBecomeActive( ACameraMode i_PrevMode, ACameraMode.IActivateParams i_Params ) {
        // 前モードのカメラ Transform を設定.
        if( i_PrevMode != null ) {
            CameraTransform.CopyFrom( i_PrevMode.CameraTransform );
        }
        else {
            CameraTransform.CopyFrom( CameraRef );
        }

        // パラメータ受信.
        if( i_Params != null ) {
            // Null parameters keep the settings from earlier activations; non-null ones of another
            // type reset them through CopyFrom.
            m_Params.CopyFrom( i_Params );
        }

        // リセットするか?.
        bool bReset = (
            ( i_PrevMode == null )
            || m_Params.bResetOnActive
        );

        // リセット.
        if( bReset ) {
            // The current target is kept, and only the angles, FOV and offset snap.
            ResetCamera( m_TargetPawn );
        }
        else if( i_PrevMode is CCameraMode_PawnLookAt ) {
            // Reading the protected fields of another instance is allowed because the static type
            // is this class.
            var prevMove = i_PrevMode as CCameraMode_PawnLookAt;
            m_DesiredYaw = prevMove.m_DesiredYaw;
            m_DesiredPitch = prevMove.m_DesiredPitch;
            m_DesiredRoll = prevMove.m_DesiredRoll;
            m_DesiredFov = prevMove.m_DesiredFov;

            m_CurrentYaw = prevMove.m_CurrentYaw;
            m_CurrentPitch = prevMove.m_CurrentPitch;
            m_CurrentRoll = prevMove.m_CurrentRoll;
            m_CurrentFov = prevMove.m_CurrentFov;
        }

        // リセットしない場合、今位置から補間.
        if(  ! bReset ) {
            if( i_PrevMode != null ) {
                // FOV eases from what the previous mode was showing.
                m_CurrentFov = CameraTransform.FieldOfView;
            }
            m_DesiredFov = m_Params.fov;

            Vector3 vCamPos;
            Quaternion qCamRot;
            CalcCameraTransform( m_DesiredYaw, m_DesiredPitch, m_DesiredRoll, out vCamPos, out qCamRot );
            // The gap between the copied camera position and the one the desired angles would give
            // is faded out by LateUpdate, starting from time 0.
            m_vTransitionPosOffset = CameraTransform.Position - vCamPos;
            m_TransitionTime = 0.0f;
        }
    }

    /// <summary>
    /// 無効化.
    /// </summary>
    public override void OnBecomeInActive( ACameraMode i_NextMode ) {
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 注視対象の基準位置とオフセット取得.
    /// </summary>
    protected virtual void GetTargetPawnLookAt( out Vector3 o_vBasePos, out Vector3 o_vOffset ) {
        // With no target the focus is the world origin with no offset.
        if( m_TargetPawn.IsNull() ) {
            o_vBasePos = Vector3.zero;
            o_vOffset  = Vector3.zero;
        }
        else {
            o_vBasePos = m_TargetPawn.BasePosition;
            o_vOffset  = m_TargetPawn.CameraLookAtOffset;
        }
    }

    /// <summary>
    /// カメラ位置姿勢計算.
    /// </summary>
    void CalcCameraTransform( float i_Yaw, float i_Pitch, float i_Roll, out Vector3 o_vCamPos, out Quaternion o_qCamRot ) {
        var vCamFwd = new Vector3();
        // In the product the rightmost rotation acts first: pitch about X, then yaw about Y, then
        // roll about Z.
        var qCamYaw = Quaternion.AngleAxis( i_Roll, Vector3.forward )
                    * Quaternion.AngleAxis( i_Yaw, Vector3.up )
                    * Quaternion.AngleAxis( i_Pitch, Vector3.right );
        o_qCamRot = qCamYaw;

        vCamFwd = qCamYaw * Vector3.forward;
        // Flattening keeps the look-at offset tied to yaw only.
        vCamFwd.y = 0.0f;
        vCamFwd.Normalize();
        var vCamRight = Vector3.Cross( Vector3.up, vCamFwd );

        // キャラ位置からカメラへのベクトル.
        Vector3 vLookAtOffset;
        Vector3 vBasePos;
        // The virtual call lets a subclass substitute its own base position and offset; the
        // configured vLookAtOffset is added on top of either.
        GetTargetPawnLookAt( out vBasePos, out vLookAtOffset );

        // カメラ調整に使われるパラメータ.
        vLookAtOffset += m_Params.vLookAtOffset;

        // カメラを注視する位置.
        Vector3 vFocusPos = vBasePos
                            + ( vCamFwd * vLookAtOffset.z )
                            + ( vCamRight * vLookAtOffset.x )
                            + ( Vector3.up * vLookAtOffset.y );

        // カメラの座標.
        Vector3 rot = qCamYaw * Vector3.forward;
        // For example, a pawn offset (0,1.5,0), zero configured offset, yaw and pitch 0 and
        // distance 3 give a focus at base plus (0,1.5,0) and a camera at base plus (0,1.5,-3).
        o_vCamPos = vFocusPos - ( rot * m_Params.distance );

        // 視線チェック.
        if( !m_bDisableDentCheck ) {
            RaycastHit hit;
            int layerMask = GameDef.LayerMask_Default | GameDef.LayerMask_FieldObject;
            Vector3 vDir = o_vCamPos - vFocusPos;
            // A ray from the focus toward the camera moves it to the first hit on the default or
            // field-object layers, unless DisableDentCheck turned this off.
            if( Physics.Raycast( vFocusPos, vDir.normalized, out hit, vDir.magnitude, layerMask ) ) {
                o_vCamPos = hit.point;
            }
        }
    }

    /// <summary>
    /// 後フレーム更新.
    /// </summary>
    public override void LateUpdate() {
        CInputManager inputMgr = CInputManager.Instance;

        // 目標角度更新.
        Vector2 vMoveDelta = inputMgr.PlayerControlDevice.CameraMoveDelta * 100.0f;

        // Desired yaw accumulates without wrapping; pitch is clamped further down.
        m_DesiredYaw   += vMoveDelta.x * m_Params.yawControlSpeed;
        m_DesiredPitch -= vMoveDelta.y * m_Params.pitchControlSpeed;

        Vector2 vRightStick = inputMgr.PlayerControlDevice.CameraMoveDelta;
        // Aim assist is added only when the stick reports exactly zero, and both nudges are
        // cleared every frame, so each lasts at most one frame and never builds up.
        if( vRightStick.sqrMagnitude == 0.0f ) {
            m_DesiredYaw   += AimAssistAdjustYaw;
            m_DesiredPitch -= AimAssitAdjustPitch;
        }
        AimAssistAdjustYaw  = 0.0f;
        AimAssitAdjustPitch = 0.0f;

        // Clamping after aim assist keeps assisted pitch inside minPitch and maxPitch as well.
        m_DesiredPitch = Mathf.Clamp( m_DesiredPitch, m_Params.minPitch, m_Params.maxPitch );

        // 角度補間.
        float fRF = Time.deltaTime * m_Params.fovInterpSpeed;

        // 角度補間(quaternion を使う).
        var quaternion = Quaternion.Euler( m_CurrentRoll, m_CurrentPitch, m_CurrentYaw );
        var desiredq   = Quaternion.Euler( m_DesiredRoll,  m_DesiredPitch, m_DesiredYaw );
        // A fixed factor of 0.4 moves the current rotation 40 percent of the way to the desired
        // one on each call.
        quaternion = Quaternion.Lerp( quaternion, desiredq, 0.4f );

        // Each angle is read back from the same Euler slot it was packed into, and eulerAngles
        // reports it in the 0 to 360 range.
        m_CurrentRoll  = quaternion.eulerAngles.x;
        // m_CameraExtraPitch is applied when the camera transform is calculated, not stored in
        // the current pitch.
        m_CurrentPitch = quaternion.eulerAngles.y;
        m_CurrentYaw   = quaternion.eulerAngles.z;

        // FOV uses fovInterpSpeed times frame time; at 60 fps a speed of 15 closes about a quarter
        // of the gap per frame.
        m_CurrentFov   = Mathf.Lerp( m_CurrentFov, m_DesiredFov, fRF );

        if( m_TransitionTime < m_Params.transitionDuration ) {
            m_TransitionTime += Time.deltaTime;

            // The squared factor starts gentle and grows; with transitionDuration 0.5, at 0.25 s
            // the factor is 0.25, so a quarter of the remaining offset goes that frame.
            float postion_lerp_factor = Mathf.Clamp01( m_TransitionTime / m_Params.transitionDuration );
            m_vTransitionPosOffset = Vector3.Lerp( m_vTransitionPosOffset, Vector3.zero, postion_lerp_factor * postion_lerp_factor );
        }
        else {
            // Once the duration has passed, any leftover offset is dropped.
            m_vTransitionPosOffset = Vector3.zero;
        }

        var vCamPos = new Vector3();
        var vCamRot = new Quaternion();
        CalcCameraTransform( m_CurrentYaw, m_CurrentPitch + m_CameraExtraPitch, m_CurrentRoll, out vCamPos, out vCamRot );
        vCamPos += m_vTransitionPosOffset;

        CameraTransform.Position = vCamPos;
        CameraTransform.Rotation = vCamRot;
        CameraTransform.FieldOfView = m_CurrentFov;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 後姿を見る.
    /// </summary>
    public override void LookBehind() {
        // Only the desired yaw turns, so the camera swings round over the following frames.
        m_DesiredYaw += 180.0f;
    }
}
