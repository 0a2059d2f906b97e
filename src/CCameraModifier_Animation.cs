/*
 * Camera modifier that layers a camera animation on top of the transform from the active mode,
 * weighted by an apply ratio. SetApplyRatio either sets the ratio at once or starts a timed fade
 * from the current ratio. OnModifyCameraTransform advances that fade by frame time, then adds the
 * animation's position as an offset and its rotation as an extra rotation, both scaled by the
 * ratio. A negative m_ApplyRatioFadeTime means no fade is running. A ratio of zero or less skips
 * the modification and, with the stop flag set, stops a playing animation.
 */
using UnityEngine;

/// <summary>
/// カメラ修正:アニメーション.
/// </summary>
public class CCameraModifier_Animation : ACameraModifier {
    CCameraAnimation m_Animation;           //!< カメラアニメーション.
    float m_ApplyRatio;                     //!< 適用率.
    float m_ApplyRatioFadeBgn;              //!< 適用率:フェード開始値.
    float m_ApplyRatioFadeEnd;              //!< 適用率:フェード最終値.
    float m_ApplyRatioFadeDuration;         //!< 適用率:フェード時間.
    float m_ApplyRatioFadeTime;             //!< 適用率:フェード経過時間.
    bool m_bStopAnimOnApplyRatioZero;       //!< 適用率:ゼロ時にアニメ停止.

    public CCameraAnimation CameraAnimation {
        get { return m_Animation; }
        set { m_Animation = value; }
    }

    public Animation AnimationRef {
        get {
            if( m_Animation != null ) {
                return m_Animation.AnimationRef;
            }
            return null;
        }
    }

    private bool StopAnimOnApplyRatioZero {
        get { return m_bStopAnimOnApplyRatioZero; }
        set { m_bStopAnimOnApplyRatioZero = value; }
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public CCameraModifier_Animation() {
        m_ApplyRatio = 0.0f;
        m_ApplyRatioFadeBgn = 0.0f;
        m_ApplyRatioFadeEnd = 0.0f;
        m_ApplyRatioFadeDuration = 0.0f;
        // -1 marks that no fade is running; OnModifyCameraTransform advances the fade only while
        // this is 0 or more.
        m_ApplyRatioFadeTime = -1.0f;
        m_bStopAnimOnApplyRatioZero = true;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 適用率設定.
    /// </summary>
    public void SetApplyRatio( float i_Ratio ) {
        SetApplyRatio( i_Ratio, 0.0f );
    }

    /// <summary>
    /// 適用率設定(フェード付き).
    /// </summary>
    public void SetApplyRatio( float i_TargetRatio, float i_Duration ) {
        // Negative targets become 0; there is no upper clamp, so ratios above 1 exaggerate the
        // animation.
        if( i_TargetRatio < 0.0f ) {
            i_TargetRatio = 0.0f;
        }
        if( i_Duration < 0.0f ) {
            i_Duration = 0.0f;
        }

        // No fade for zero duration or an already reached target, which also keeps the fade's
        // division by duration away from zero.
        bool i_bNonFade = (
            ( i_Duration == 0.0f )
            || Mathf.Approximately( m_ApplyRatio - i_TargetRatio, 0.0f )
        );

        // 演出を使わない.
        if( i_bNonFade ) {
            m_ApplyRatio             = i_TargetRatio;
            m_ApplyRatioFadeBgn      = i_TargetRatio;
            m_ApplyRatioFadeEnd      = i_TargetRatio;
            m_ApplyRatioFadeDuration = 0.0f;
            m_ApplyRatioFadeTime     = -1.0f;
        }
        else {
            // The fade starts from the current ratio, so retargeting mid-fade continues smoothly;
            // from 0.3 to 1 over 2 s, the ratio after 1 s is 0.65.
            m_ApplyRatioFadeBgn      = m_ApplyRatio;
            m_ApplyRatioFadeEnd      = i_TargetRatio;
            m_ApplyRatioFadeDuration = i_Duration;
            m_ApplyRatioFadeTime     = 0.0f;
        }
    }

    /// <summary>
    /// カメラ位置・姿勢修正.
    /// </summary>
    public override void OnModifyCameraTransform( CCameraTransform io_Transform ) {
        // 適用率フェード更新.
        if( 0.0f <= m_ApplyRatioFadeTime ) {
            // The fade advances before the null-animation check, so the ratio keeps changing even
            // with no animation attached.
            m_ApplyRatioFadeTime += Time.deltaTime;
            float lerp = Mathf.Clamp01( m_ApplyRatioFadeTime / m_ApplyRatioFadeDuration );
            m_ApplyRatio = Mathf.Lerp( m_ApplyRatioFadeBgn, m_ApplyRatioFadeEnd, lerp );
            if( 1.0f <= lerp ) {
                // The fade is marked finished once the end value is reached.
                m_ApplyRatioFadeTime = -1.0f;
            }
        }

        // カメラアニメーション無し.
        if( m_Animation == null ) {
            return;
        }

        // ゼロの場合は、修正ナシで返す.
        if( m_ApplyRatio <= 0.0f ) {
            // The stop happens only with the flag set and the animation still playing, and nothing
            // is applied at this ratio.
            if( m_bStopAnimOnApplyRatioZero && m_Animation.AnimationRef.isPlaying ) {
                m_Animation.AnimationRef.Stop();
            }
            return;
        }

        Vector3 vCamPos = m_Animation.CameraPosition;
        Quaternion vCamRot = m_Animation.CameraRotation;

        // ウェイト分補間.
        vCamPos *= m_ApplyRatio;
        // The ratio scales the offset linearly and blends the rotation from identity, so 0.5 gives
        // half the offset and roughly half the turn.
        vCamRot = Quaternion.Lerp( Quaternion.identity, vCamRot, m_ApplyRatio );
        io_Transform.Position += vCamPos;
        // The rotation is multiplied on the right, so it acts in the camera's own frame, while the
        // position offset is added in world axes.
        io_Transform.Rotation *= vCamRot;
    }
}
