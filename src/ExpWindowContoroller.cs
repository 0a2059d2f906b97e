using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 経験値獲得UI
/// </summary>
public class ExpWindowContoroller : CUICmnMessageWin
{
	[SerializeField]
	private Text playerLevelText;

	[SerializeField]
	private Text getExpText;

	[SerializeField]
	private Text nextLvExpText;

	[SerializeField]
	private RectTransform expGauge;

	/// <summary>
	/// 閉じるボタンのコンポーネント
	/// </summary>
	[SerializeField]
	private Button closeButton;

	private const float gaugeFullTime = 3f;

	/// <summary>
	/// ゲージが全て満たされるまでの時間
	/// </summary>
	public float GaugeFullTime() { return 3.0f; }

	/// <summary>
	/// プレイヤーレベルの再生成
	/// </summary>
	public void SetPlayerLevel(string in_Lv)
	{
		playerLevelText.text = in_Lv;
	}

	/// <summary>
	/// 獲得経験値の再生成
	/// </summary>
	/// <param name="in_getExp"></param>
	public void SetGetExpText(string in_getExp)
	{
		getExpText.text = in_getExp;
	}

	/// <summary>
	/// 現在の経験値/次Lvのために必要な経験値
	/// </summary>
	public void SetNextLevel(string in_NowExp, string in_NextLvExp)
	{
		nextLvExpText.text = string.Format("{0}/{1}", in_NowExp, in_NextLvExp);
	}	

	/// <summary>
	/// ゲージバー
	/// </summary>
	/// <param name="inGaugePercent"></param>
	public void SetGauge(float inGaugePercent)
	{
		// Only x is scaled, so the value is a 0 to 1 fraction, e.g. 0.5 fills half the gauge; y
		// and z are kept.
		expGauge.localScale = new Vector3(inGaugePercent, expGauge.localScale.y, expGauge.localScale.z);
	}

	/// <summary>
	/// 閉じるボタンの制御
	/// </summary>
	/// <param name="inflg"></param>
	public void closeButtonEnable(bool inflg)
	{
		// Toggles the component only; the button object stays visible.
		closeButton.enabled = inflg;
	}
}
