/*
 * Wires the OK and Cancel buttons to the base OnButtonClick with ids 0 and 1, so callers receive
 * BUTTONID_OK or BUTTONID_CANCEL.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 「OK」と「キャンセル」ボタンを持つメッセージウィンドウ
/// </summary>
public class CUIOkCancelMessageWin : AUIMessageWin
{
	// Define
	public const int BUTTONID_OK = 0;
	public const int BUTTONID_CANCEL = 1;


	// Member
	// --------------------------------
	[SerializeField]
	private Button m_OkButton;
	// --------
	[SerializeField]
	private Button m_CancelButton;
	// --------------------------------



	// Member
	// ================================================================
	// Function
	// ================================================================

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// The base Awake runs first, then each assigned button gets its listener. An unassigned
		// button is skipped.
		base.Awake();

		if(null != m_OkButton)
		{
			m_OkButton.onClick.AddListener( () => OnButtonClick(BUTTONID_OK) );;
		}

		if(null != m_CancelButton)
		{
			m_CancelButton.onClick.AddListener( () => OnButtonClick(BUTTONID_CANCEL) );;
		}
	}
}
