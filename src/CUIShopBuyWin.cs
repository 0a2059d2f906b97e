/*
 * Purchase-method window built on AUIMessageWin. Awake wires each of the three buttons to report
 * its fixed id through OnButtonClick, and the write-only properties show or hide each button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップの購入方法選択ウィンドウ: button 0 pays Gold, 1 pays Medal, 2 cancels
/// </summary>
public class CUIShopBuyWin : AUIMessageWin
{
	/// <summary>
	/// These are the ids OnButtonClick receives from the listeners added in Awake.
	/// </summary>
	public const int BUTTONID_RMONEY = 0;
	public const int BUTTONID_GMONEY = 1;
	public const int BUTTONID_CANCEL = 2;

	[SerializeField] private Button m_RMoneyButton = null;
	[SerializeField] private Button m_GMoneyButton = null;
	[SerializeField] private Button m_CancelButton = null;

	public bool RMoneyButtonState { set { SetButtonState( m_RMoneyButton, value ); } }
	public bool GMoneyButtonState { set { SetButtonState( m_GMoneyButton, value ); } }
	public bool CancelButtonState { set { SetButtonState( m_CancelButton, value ); } }

	protected override void Awake()
	{
		base.Awake();
		// Each lambda captures a constant id, so every button always reports the same id whatever
		// else changes.
		if( m_RMoneyButton != null ) m_RMoneyButton.onClick.AddListener( () => OnButtonClick( BUTTONID_RMONEY ) );
		if( m_GMoneyButton != null ) m_GMoneyButton.onClick.AddListener( () => OnButtonClick( BUTTONID_GMONEY ) );
		if( m_CancelButton != null ) m_CancelButton.onClick.AddListener( () => OnButtonClick( BUTTONID_CANCEL ) );
	}

	/// <summary>
	/// False deactivates the button's whole GameObject, so it disappears rather than greying out;
	/// an unassigned button is ignored.
	/// </summary>
	private static void SetButtonState( Button i_Button, bool i_State )
	{
		if( i_Button != null ) i_Button.gameObject.SetActive( i_State );
	}
}
