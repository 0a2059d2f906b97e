using UnityEngine;

/// <summary>
/// マップ詳細の確認ウィンドウ
/// </summary>
public class CUI_MapDetailConf : MonoBehaviour
{
	/// <summary>
	/// 確認の結果 (passed on as an int; 0 is cancel)
	/// </summary>
	public enum EReallyResult
	{
		Cancel = 0,
		Ok = 1,
	}
}
