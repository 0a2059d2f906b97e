using System;
using UnityEngine.UI;

/// <summary>
/// マイページ戦績欄のテキスト群 (one for story, one for multi battles)
/// </summary>
[Serializable]
public class MyapegeTextList
{
	public Text WinCntText;			// 勝利数・進行度
	public Text DestroyText;		// 施設破壊
	public Text ContinueDestText;	// 連続撃破
	public Text KillText;			// 撃破
	public Text TopText;			// MVP
	public Text HeadShotText;		// ヘッドショット
	public Text firstText;			// 1位
	public Text secondText;			// 2位
	public Text thirdText;			// 3位
}
