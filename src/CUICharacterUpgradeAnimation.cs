/*
 * Shows an upgrade in progress: SetRemainingTime activates the object, fires the Start trigger,
 * records the callback and total duration, and starts a once-per-second countdown. Each tick
 * updates the remaining-time text, the progress gauge and the speed-up price from the same data
 * object until no time remains. FinishCountDown then fires the Finish trigger and invokes the
 * callback, and CloseAnimation stops any countdown and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクターアップグレードのアニメーション
/// </summary>
public class CUICharacterUpgradeAnimation : MonoBehaviour
{
    /// <summary>
    /// アニメーター
    /// </summary>
    [SerializeField]
    private Animator UpgradeAnimator;

    /// <summary>
    /// 残り時間テキスト
    /// </summary>
    [SerializeField]
    private Text CountDownText;

    /// <summary>
    /// 時間ゲージ
    /// </summary>
    [SerializeField]
    private CUIImageGauge ImageGauge;
    /// <summary>
    /// 時間短縮コスト
    /// </summary>
    [SerializeField]
    private CUIPriceObject SpeedCostText;

    /// <summary>
    /// コールバック
    /// </summary>
    private System.Action m_CallBack;

    /// <summary>
    /// 総時間
    /// </summary>
    private float total_time;

    /// <summary>
    /// カウントダウン開始
    /// </summary>
    public void SetRemainingTime( CUICharacterUpgradeScrollData data, System.Action i_CallBack = null )
    {
        // Activated first so the animator and coroutine can run on this object.
        this.gameObject.SetActive(true);

        UpgradeAnimator.SetTrigger( "Start" );

		m_CallBack = i_CallBack;

		// 総時間を算出
		total_time = CSystemManager.DateTimeToUnixTime( data.ReinforceEndDate ) - CSystemManager.DateTimeToUnixTime( data.ReinforceBeginDate );
		// カウント開始
		StopAllCoroutines();
		// The stop just above keeps only one countdown running when this is called again.
		this.StartCoroutine( this.CountDown( data ) );
	}
    
    /// <summary>
    /// カウントダウン
    /// </summary>
    private IEnumerator CountDown(CUICharacterUpgradeScrollData data)
    {
        // If no time remains on the first check, the countdown finishes at once with no tick
        // shown.
        while (data.UntilReinforceEndSeconds > 0)
        {
            CountDownText.text = "完了まで残り" + CSystemManager.GetTimeSapnText((int)data.UntilReinforceEndSeconds);

			// The gauge gets elapsed and total time. Example: a 600-second upgrade with 150 left
			// is set to 450 of 600.
			ImageGauge.SetValue( (this.total_time - data.UntilReinforceEndSeconds), this.total_time );
			SpeedCostText.SetPrice( data.SpeedReinforceCost );

            yield return new WaitForSeconds(1.0f);
        }
        FinishCountDown();
    }

    /// <summary>
    /// カウント終了
    /// </summary>
    public void FinishCountDown()
    {
        this.gameObject.SetActive(true);

        UpgradeAnimator.SetTrigger("Finish");

        // FinishCountDown is public, so each call, by the countdown or from outside, runs the
        // callback again.
        this.m_CallBack.ValidAction((act) => { act.Invoke(); });
    }

    /// <summary>
    /// アニメーション終了時に呼ばれる
    /// </summary>
    public void CloseAnimation()
    {
        // Closing before the end stops the countdown, so FinishCountDown and its callback do not
        // run from it.
        StopAllCoroutines();
        this.gameObject.SetActive(false);
    }
}
