/*
 * Free-orbit camera mode that turns player input into yaw and pitch around a target pawn, or
 * around the world origin when there is none, once per LateUpdate. Input moves the desired angles.
 * The current angles, FOV and a position offset then ease toward them with Lerp factors scaled by
 * frame time. CalcCameraTransform converts angles into a camera placed ActiveParam.distance behind
 * the look-at point, pulled in by a raycast when geometry blocks the view. OnBecomeActive either
 * snaps everything through ResetCamera or continues from the previous camera, keeping its position
 * as an offset that fades out; settings come from ActiveParam, which falls back to defaults until
 * activation supplies a CActivateParams.
 */
using UnityEngine;

/// <summary>
/// カメラ:自由移動モード.
/// </summary>
public class CCameraMode_Move : ACameraMode {
    /// <summary>
    /// アクティベートパラメータ.
    /// </summary>
    [System.Serializable]
    public class CActivateParams : ACameraMode.IActivateParams {
        /// <summary>
        /// When true, activation takes the ResetCamera path and snaps, instead of easing from where
        /// the previous mode left the camera.
        /// </summary>
        public bool bNoInterp;                  //!< 補間なし.
        public float yawSpeed;                  //!< Yaw速度.
        public float pitchSpeed;                //!< Pitch速度.
        public float distance;                  //!< 距離.
        public float fov;                       //!< FOV.
        /// <summary>
        /// minPitch and maxPitch bound the desired pitch after each frame's input is added in
        /// LateUpdate.
        /// </summary>
        public float minPitch;                  //!< 最低ピッチ.
        public float maxPitch;                  //!< 最高ピッチ.
        public float defaultPitch;              //!< デフォルトピッチ.

        /// <summary>
        /// Used as speed times Time.deltaTime for the Lerp factor, so at 60 fps (dt about 0.0167) a
        /// speed of 30 gives about 0.5, closing half the remaining gap per frame; Mathf.Lerp clamps
        /// the factor at 1, so a long frame snaps straight to the target.
        /// </summary>
        public float yprInterpSpeed;            //!< 回転補間速度.
        public float fovInterpSpeed;            //!< FOV補間速度.

        /// <summary>
        /// Each read builds a new instance, so a caller can change the returned object without
        /// touching any other holder of defaults.
        /// </summary>
        static public CActivateParams  Default
        {
            get
            {
                var param = new CActivateParams();
                {
                    param.bNoInterp    = false;
                    param.yawSpeed     = 2.5f;
                    param.pitchSpeed   = 1.0f;
                    param.distance     = 3.0f;
                    param.fov          = 60.0f;
                    param.minPitch     = -5.0f;
                    param.maxPitch     = 25.0f;
                    param.defaultPitch = 0.0f;
                    param.yprInterpSpeed = 30.0f;
                    param.fovInterpSpeed = 15.0f;
                }
                return param;
            }
        }
    }

    // 初期カメラパラメータ.
    protected CActivateParams m_DefaultParams = CActivateParams.Default;
    
    // リセット用パラメータ.
    protected CActivateParams m_Params;

    // 現在Yaw..
    protected float m_Yaw;

    // 現在Pitch..
    protected float m_Pitch;

    // 現在Roll.
    protected float m_Roll;

    // 現在FOV.
    protected float m_Fov;

    // 目標Yaw.
    protected float m_DesiredYaw;

    // 目標Pitch.
    protected float m_DesiredPitch;

    // 目標Roll.
    protected float m_DesiredRoll;

    // 目標FOV.
    protected float m_DesiredFov;

    // 中心位置からのオフセット位置.
    Vector3 m_vCameraPosOffset;

    // 視点先Pawn.
    APawn m_TargetPawn;

    //--------------------------------------------------------------------------
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public CCameraMode_Move() {
        // 初期設定.
        m_DesiredYaw = 0.0f;
        // Current values start equal to desired ones, so the first LateUpdate has nothing to ease.
        m_DesiredPitch = m_DefaultParams.defaultPitch;
        m_DesiredRoll = 0.0f;
        m_DesiredFov = m_DefaultParams.fov;

        m_Yaw = m_DesiredYaw;
        m_Pitch = m_DesiredPitch;
        m_Roll = m_DesiredRoll;
        m_Fov = m_DesiredFov;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 視点先Pawn設定.
    /// </summary>
    public APawn LookAtTargetPawn {
        // Write-only; ResetCamera uses it for the reset yaw, CalcCameraTransform uses it for the
        // look-at point, and null means the world origin.
        set { m_TargetPawn = value; }
    }

    /// <summary>
    /// Yaw取得.
    /// </summary>
    public float Yaw { get { return m_Yaw; } }
    
    /// <summary>
    /// Pitch取得.
    /// </summary>
    public float Pitch { get { return m_Pitch; } }
    
    /// <summary>
    /// Roll取得.
    /// </summary>
    public float Roll { get { return m_Roll; } }
    
    /// <summary>
    /// FOV取得.
    /// </summary>
    public float Fov { get { return m_Fov; } }
    
    /// <summary>
    /// 目標Yaw取得.
    /// </summary>
    public float DesiredYaw { get { return m_DesiredYaw; } }
    
    /// <summary>
    /// 目標Pitch取得.
    /// </summary>
    public float DesiredPitch { get { return m_DesiredPitch; } }
    
    /// <summary>
    /// 目標Roll取得.
    /// </summary>
    public float DesiredRoll { get { return m_DesiredRoll; } }
    
    /// <summary>
    /// 目標FOV取得.
    /// </summary>
    public float DesiredFov { get { return m_DesiredFov; } }

    /// <summary>
    /// 現在のアクティベートパラメータ取得.
    /// </summary>
    public CActivateParams ActiveParam {
        // Falls back to the defaults only while no activation has supplied parameters.
        get { return ( m_Params == null ) ? m_DefaultParams : m_Params; }
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// カメラリセット.
    /// </summary>
    public void ResetCamera() {
        var activeParam = ActiveParam;
        if( m_TargetPawn != null ) {
            // The reset yaw comes from the pawn's transform through the base class's GetResetYaw.
            m_DesiredYaw = GetResetYaw( m_TargetPawn.transform );
        }
        else {
            m_DesiredYaw = 0.0f;
        }
        m_DesiredPitch = activeParam.defaultPitch;
        m_DesiredRoll = 0.0f;
        m_DesiredFov = activeParam.fov;

        // Copying desired into current makes the reset take effect without any easing.
        m_Yaw = m_DesiredYaw;
        m_Pitch = m_DesiredPitch;
        m_Roll = m_DesiredRoll;
        m_Fov = m_DesiredFov;

        m_vCameraPosOffset = Vector3.zero;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 有効化.
    /// </summary>
    public override void OnBecomeActive( ACameraMode i_PrevMode, ACameraMode.IActivateParams i_Params ) {
        // 前モードのカメラ Transform を設定.
        if( i_PrevMode != null ) {
            // Starting from the previous mode's transform lets the non-reset path below measure
            // how far the camera must travel; with no previous mode CameraRef is the source.
            CameraTransform.CopyFrom( i_PrevMode.CameraTransform );
        }
        else {
            CameraTransform.CopyFrom( CameraRef );
        }

        // パラメータ受信.
        if( i_Params is CActivateParams ) {
            m_Params = i_Params as CActivateParams;
        }

        // リセットするか?.
        bool bReset = (
            ( i_PrevMode == null )
            || ( ( m_Params != null ) && ( m_Params.bNoInterp ) )
        );

        // リセット.
        if( bReset ) {
            // The reset path also clears m_vCameraPosOffset, so no transition fade follows.
            ResetCamera();
        }
        else if( i_PrevMode is CCameraMode_Move ) {
            // Only another free-move mode hands over its angles; other mode types leave this
            // instance's angles from its last use. FOV is not copied here but read from the camera
            // transform below.
            var prevMove = i_PrevMode as CCameraMode_Move;
            m_DesiredYaw = prevMove.DesiredYaw;
            m_DesiredPitch = prevMove.DesiredPitch;
            m_DesiredRoll = prevMove.DesiredRoll;
            m_DesiredFov = prevMove.DesiredFov;

            m_Yaw = prevMove.Yaw;
            m_Pitch = prevMove.Pitch;
            m_Roll = prevMove.Roll;
        }

        // リセットしない場合、今位置から補間.
        if(  ! bReset ) {
            if( i_PrevMode != null ) {
                // Easing then starts from the FOV the previous mode was actually showing.
                m_Fov = CameraTransform.FieldOfView;
            }
            m_DesiredFov = ActiveParam.fov;

            Vector3 vCamPos;
            Quaternion qCamRot;
            CalcCameraTransform( m_DesiredYaw, m_DesiredPitch, m_DesiredRoll, out vCamPos, out qCamRot );
            // The offset is where the camera is now minus where the desired angles would put it;
            // for example, a camera at (0,2,-5) and a computed (0,1.5,-3) give (0,0.5,-2).
            // LateUpdate adds it and lets it decay, so the view slides over instead of jumping.
            m_vCameraPosOffset = CameraTransform.Position - vCamPos;
        }
    }

    /// <summary>
    /// 無効化.
    /// </summary>
    public override void OnBecomeInActive( ACameraMode i_NextMode ) {
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// カメラ位置姿勢計算.
    /// </summary>
    void CalcCameraTransform( float i_Yaw, float i_Pitch, float i_Roll, out Vector3 o_vCamPos, out Quaternion o_qCamRot ) {
        var vCamFwd = new Vector3();
        var vCamPos = new Vector3();
        var vCamRot = new Vector3();
        // In the product the rightmost rotation acts first, so pitch about X is applied, then yaw
        // about Y, then roll about Z.
        var qCamYaw = Quaternion.AngleAxis( i_Roll, Vector3.forward )
                    * Quaternion.AngleAxis( i_Yaw, Vector3.up )
                    * Quaternion.AngleAxis( i_Pitch, Vector3.right );

        vCamFwd = qCamYaw * Vector3.forward;
        // Dropping the vertical part makes the look-at offset follow yaw but not pitch.
        vCamFwd.y = 0.0f;
        vCamFwd.Normalize();
        // Cross(up, forward) gives the camera's right in Unity's left-handed axes; forward (0,0,1)
        // yields (1,0,0).
        var vCamRight = Vector3.Cross( Vector3.up, vCamFwd );

        // キャラ位置からカメラへのベクトル.
        Vector3 vLookAtOffset;
        Vector3 vBasePos;        
        if( m_TargetPawn != null ) {
            vLookAtOffset = m_TargetPawn.CameraLookAtOffset;
            vBasePos = m_TargetPawn.transform.position;
        }
        else {
            vLookAtOffset = Vector3.zero;
            vBasePos = Vector3.zero;
        }

        // The offset's x and z are taken along the camera's horizontal right and forward, and its
        // y along world up.
        vBasePos = vBasePos
                 + ( vCamFwd * vLookAtOffset.z )
                 + ( vCamRight * vLookAtOffset.x )
                 + ( Vector3.up * vLookAtOffset.y );

        // カメラの座標.
        vCamRot = qCamYaw * Vector3.forward;
        // The camera sits distance units back along its full, pitched view direction from the
        // look-at point.
        vCamPos = vBasePos - ( vCamRot * ActiveParam.distance );

        // 視線チェック.
        {
            RaycastHit hit;
            var layerMask = GameDef.LayerMask_Default | GameDef.LayerMask_FieldObject;
            var vDir = vCamPos - vBasePos;
            // A ray from the look-at point toward the camera; the first hit on the default or
            // field-object layers becomes the camera position, so a wall between them pulls the
            // camera in front of it.
            if( Physics.Raycast( vBasePos, vDir.normalized, out hit, vDir.magnitude, layerMask ) ) {
                vCamPos = hit.point;
            }
        }

        o_vCamPos = vCamPos;
        // The raycast changes only the position; the rotation is returned as built.
        o_qCamRot = qCamYaw;
    }


    //--------------------------------------------------------------------------
    /// <summary>
    /// 後フレーム更新.
    /// </summary>
    public override void LateUpdate() {
        var inputMgr = CInputManager.Instance;

        // 目標角度更新.
        var vMoveDelta = inputMgr.PlayerControlDevice.CameraMoveDelta * 100.0f;
        // Desired yaw accumulates without wrapping; only pitch is clamped.
        m_DesiredYaw += vMoveDelta.x * ActiveParam.yawSpeed;
        m_DesiredPitch -= vMoveDelta.y * ActiveParam.pitchSpeed;
        m_DesiredPitch = Mathf.Clamp( m_DesiredPitch, ActiveParam.minPitch, ActiveParam.maxPitch );

        // 角度補間.
        float fRR = Time.deltaTime * ActiveParam.yprInterpSpeed;
        float fRF = Time.deltaTime * ActiveParam.fovInterpSpeed;
        // Factors are speed times Time.deltaTime; at 60 fps with yprInterpSpeed 30 each frame
        // removes about half of the remaining angle gap.
        m_Yaw = Mathf.Lerp( m_Yaw, m_DesiredYaw, fRR );
        m_Pitch = Mathf.Lerp( m_Pitch, m_DesiredPitch, fRR );
        m_Roll = Mathf.Lerp( m_Roll, m_DesiredRoll, fRR );
        m_Fov = Mathf.Lerp( m_Fov, m_DesiredFov, fRF );
        // The activation offset decays at the rotation rate, so the slide from the previous camera
        // ends as the angles settle.
        m_vCameraPosOffset = Vector3.Lerp( m_vCameraPosOffset, Vector3.zero, fRR );

        var vCamPos = new Vector3();
        var vCamRot = new Quaternion();
        CalcCameraTransform( m_Yaw, m_Pitch, m_Roll, out vCamPos, out vCamRot );
        // The offset is added after CalcCameraTransform, so the raycast pull-in applies only to
        // the base position.
        vCamPos += m_vCameraPosOffset;

        CameraTransform.Position = vCamPos;
        CameraTransform.Rotation = vCamRot;
        CameraTransform.FieldOfView = m_Fov;
    }
    //--------------------------------------------------------------------------
}
