/*
 * Shows the elapsed matching time in the timeOut text as whole seconds and hundredths, each padded
 * to two digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIMatchingWaitWin : CUICmnMessageWin
{
	//時間表示
	[SerializeField] private Text timeOut;
    [SerializeField] private Image image;

    /// <summary>
    /// 経過時間タイマー
    /// </summary>
    /// <param name="in_time">経過時間</param>
	public void SetTimeOut(float in_time)
	{
		//表示用に成形
		//小数点
		int sho = (int)((in_time % 1) * 100);

		//整数
		int sel = (int)(in_time);

		//表示時間が1桁なら0を掛ける
		string sel_Time = sel < 10? "0" + sel.ToString(): sel.ToString();
		string sho_Time = sho < 10? "0" + sho.ToString(): sho.ToString();

		//0じゃなければ代入
		sel_Time = sel > 0? sel_Time: "00";
		sho_Time = sho > 0? sho_Time: "00";

		// For example, 7.456 gives "07：45". Whole seconds of 100 or more print all their digits.
		timeOut.text = string.Format("{0}：{1}", sel_Time, sho_Time);
	}
}
