/*
 * Awake hooks the first Button in the children so a click opens the AUIMessageWin found under
 * target. Nothing happens if none is found.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// クリックするとメッセージウインドウを開く仕組み
/// </summary>
public class ClickToOpenButton : MonoBehaviour
{
	/// <summary>
	/// ボタン
	/// </summary>
	Button m_Button;

	/// <summary>
	/// ウィンドウを開くメッセージウインドウ
	/// </summary>
	public GameObject target;

	void Awake()
	{
		m_Button = GetComponentInChildren<Button> ();

		m_Button.onClick.AddListener(() => {
			var win = target.GetComponentInChildren<AUIMessageWin> ();
			if(win != null)
			{
				win.Open ();
			}
		});
	}
}
