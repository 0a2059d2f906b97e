using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクターレベルアップのアニメーション
/// </summary>
public class CUICharacterLevelUpAnimation : MonoBehaviour
{
    /// <summary>
    /// アニメーター
    /// </summary>
    [SerializeField]
    private Animator m_Animator;

	Color normal = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	Color transparent = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

    /// <summary>
    /// コールバック
    /// </summary>
    private System.Action m_Callback;

    /// <summary>
    /// アニメーション開始
    /// </summary>
    public void StartAnimation( string trigger, System.Action i_Callback = null)
    {
        this.gameObject.SetActive(true);

        this.m_Animator.SetTrigger( trigger );

		// Stored for the caller; invoked when the animation finishes.
		this.m_Callback = i_Callback;
    }

    /// <summary>
    /// 終了時に呼ばれる
    /// </summary>
    public void AnimationFinish()
    {
        // Intended to be called from an animation event at the end of the clip.
        this.gameObject.SetActive( false );
        if( this.m_Callback != null ) this.m_Callback();
    }
}
