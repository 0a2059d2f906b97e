/*
 * Wraps an Animator with an On/Off pair of bool parameters and matching Base Layer states. The
 * hash IDs for those names are static and computed lazily the first time any hash property is
 * read. The PlayAnim methods set the bools as opposites and can jump straight into a state from
 * its start, while the SetStateForce methods jump to a state's end. Awake fetches the Animator
 * from the same GameObject, and every call before that, or without an Animator, changes nothing on
 * the animator.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Category画面のアニメーション用スクリプト
/// </summary>
public class CUIAnim_Category : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake; every method below checks it for null before touching the animator.
    /// </summary>
    private Animator m_Animator = null;

    /// <summary>
    /// 参照キープ
    /// </summary>
    public Animator AnimatorRef { get { return m_Animator; } }

    #region Animator Parameter & StateHash
    /// <summary>
    /// パラメータ「On」のID取得用
    /// </summary>
    public static int _ParamId_ToOn;
    /// <summary>
    /// パラメータ「Off」のID取得用
    /// </summary>
    public static int _ParamId_ToOff;
    /// <summary>
    /// ステート「Base Layer/On」のハッシュ値取得用
    /// </summary>
    public static int _StateHash_BaseLayer_On;
    /// <summary>
    /// ステート「Base Layer/Off」のハッシュ値取得用
    /// </summary>
    public static int _StateHash_BaseLayer_Off;

    /// <summary>
    /// Shared by all instances; the public underscore fields stay 0 until a property below has
    /// triggered InitializeSaticField.
    /// </summary>
    private static bool _StaticFieldIniitalized = false;  // 初期化済みフラグ

    /// <summary>
    /// パラメータ「On」のID取得用(表示用)
    /// </summary>
    public static int ParamId_ToOn { get { if (!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_ToOn; } }
    /// <summary>
    /// パラメータ「Off」のID取得用(表示用)
    /// </summary>
    public static int ParamId_ToOff { get { if (!_StaticFieldIniitalized) { InitializeSaticField(); } return _ParamId_ToOff; } }
    /// <summary>
    /// ステート「Base Layer/On」のハッシュ値取得用(表示用)
    /// </summary>
    public static int StateHash_BaseLayer_On { get { if (!_StaticFieldIniitalized) { InitializeSaticField(); } return _StateHash_BaseLayer_On; } }
    /// <summary>
    /// ステート「Base Layer/Off」のハッシュ値取得用(表示用)
    /// </summary>
    public static int StateHash_BaseLayer_Off { get { if (!_StaticFieldIniitalized) { InitializeSaticField(); } return _StateHash_BaseLayer_Off; } }

    /// <summary>
    /// 初期化
    /// </summary>
    private static void InitializeSaticField()
    {
        // The flag is set first; a repeated run would only recompute the same hashes.
        _StaticFieldIniitalized = true;

        // Parameters hash by bare name, while states use the full "Base Layer.<state>" path that
        // Animator.Play takes.
        _ParamId_ToOn = Animator.StringToHash("On");
        _ParamId_ToOff = Animator.StringToHash("Off");
        _StateHash_BaseLayer_On = Animator.StringToHash("Base Layer.On");
        _StateHash_BaseLayer_Off = Animator.StringToHash("Base Layer.Off");
    }

    #region Common Parameter
    /// <summary>
    /// Without an animator, reads return false and writes are dropped.
    /// </summary>
    protected bool Param_ToOn { get { return m_Animator != null ? m_Animator.GetBool(ParamId_ToOn) : false; } set { if (m_Animator != null) { m_Animator.SetBool(ParamId_ToOn, value); } } }
    protected bool Param_ToOff { get { return m_Animator != null ? m_Animator.GetBool(ParamId_ToOff) : false; } set { if (m_Animator != null) { m_Animator.SetBool(ParamId_ToOff, value); } } }
    #endregion // Common Parameter
    #endregion // Animator Parameter & StateHash

    /// <summary>
    /// アニメーション再生(On)
    /// </summary>
    public void PlayAnim_On(bool i_bForcePlay = true)
    {
        // On and Off are always set as opposites.
        this.Param_ToOn = true;
        this.Param_ToOff = false;

        // With forcing, playback jumps to the On state on layer 0; without it only the bools
        // change.
        if (i_bForcePlay && this.m_Animator != null)
        {
            m_Animator.Play(StateHash_BaseLayer_On, 0);
        }
    }
    /// <summary>
    /// アニメーション再生(Off)
    /// </summary>
    public void PlayAnim_Off(bool i_bForce = true)
    {
        this.Param_ToOn = false;
        this.Param_ToOff = true;

        if (i_bForce && this.m_Animator != null)
        {
            m_Animator.Play(StateHash_BaseLayer_Off, 0);
        }
    }
    /// <summary>
    /// 強制的にOn状態にする
    /// </summary>
    public void SetStateForce_On()
    {
        this.Param_ToOn = true;
        this.Param_ToOff = false;

        if (this.m_Animator != null)
        {
            // A normalized time of 1 starts the state at its end, showing the finished On pose at
            // once.
            m_Animator.Play(StateHash_BaseLayer_On, 0, 1);
        }
    }
    /// <summary>
    /// 強制的にOff状態にする
    /// </summary>
    public void SetStateForce_Off()
    {
        this.Param_ToOn = false;
        this.Param_ToOff = true;

        if (this.m_Animator != null)
        {
            // Same as the On case: the Off state starts at its end.
            m_Animator.Play(StateHash_BaseLayer_Off, 0, 1);
        }
    }




    #region Unity lifecycle
    protected virtual void Awake()
    {
        // Expected on the same GameObject; without one every method only touches nothing on the
        // animator.
        m_Animator = GetComponent<Animator>();
    }
    #endregion
}
