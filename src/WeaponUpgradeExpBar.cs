/*
 * Animates an experience gauge by setting an Image's fill amount and reports the x position of a
 * marker that follows the fill. SetImmediate sets the fill at once. SetDetails stops any running
 * animation and interpolates from the current rate to the target over sameLevelPeriod seconds.
 * GetNowAllowPosX maps the current rate onto a span of Targetwidth starting at FirstAllowPos.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WeaponUpgradeExpBar : MonoBehaviour 
{
	[SerializeField] Image percentage;
	//基準Objから何ｐｘ伸ばすか
	[SerializeField] int Targetwidth = 0;
	//初期状態（0％）になっているときのゲージ位置
	[SerializeField] float FirstAllowPos = 0;
	//現在の値によって変動するゲージの位置
	private float NowAllowPos = 0;

	[SerializeField] float sameLevelPeriod = 1.0f;
	float currentRate = 0.0f;
	float saveInitPosition =0.0f;

	public void SetImmediate( float rate)
	{
		updateCurrentRate( rate);
	}

	public void SetInitAllowPos(float pos)
	{
		FirstAllowPos = pos;
	}

	public void SetDetails(float rate)
	{
		currentRate = currentRate < 0 ? 0 : currentRate;
		currentRate = currentRate > 1 ? 1 : currentRate;

		StopAllCoroutines ();
		StartCoroutine( GaugeAnimationCoroutine( rate));
	}
	IEnumerator GaugeAnimationCoroutine(float targetRate)
	{
		yield return SameLevelCoroutine( targetRate);

		// The loop can stop short of the full period, so the exact target is stored at the end.
		currentRate = targetRate;
	}
	IEnumerator SameLevelCoroutine( float targetAmount)
	{
		for( float t = 0; t <= sameLevelPeriod; t += Time.deltaTime)
		{
			// currentRate is overwritten every frame, so each step starts from the previous
			// frame's value and the fill slows as it nears the target.
			float lerp = Mathf.Lerp( currentRate, targetAmount, t / sameLevelPeriod);
			updateCurrentRate(lerp);
			
			yield return null;
		}
	}

	void updateCurrentRate( float rate)
	{
		currentRate = rate;
		percentage.fillAmount = rate;
		return ;
	}


	//スプライトの移動場所の計算文と値の取得
	public float GetNowAllowPosX() {
		// For example, Targetwidth 200, rate 0.25 and FirstAllowPos 10 give 10 + 50 = 60.
		float TargetAllowPos = Targetwidth * currentRate;
		float NowAllowPos = FirstAllowPos + TargetAllowPos;
		return NowAllowPos;
	}
}
