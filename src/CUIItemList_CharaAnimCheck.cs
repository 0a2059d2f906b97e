/*
 * Adds a back button to CUIItemList. Awake subscribes OnBackButtonClick to the button's onClick. A
 * click then calls whatever callback was last assigned through OnBackButtonClickCallback, or
 * nothing if none was assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CUIItemList_CharaAnimCheck : CUIItemList {
	//***********************************************************************
	// ç°¡æç·æ°´
	//***********************************************************************

	[UnityEngine.SerializeField]
	private Button m_BackButton = null;

	/// <summary>
	/// Only one callback is stored, so assigning the property replaces any earlier one.
	/// </summary>
	private System.Action m_OnBackButtonClickCallback = null;

	//***********************************************************************
	// ãã­ãã£
	//***********************************************************************

	public System.Action OnBackButtonClickCallback{
		set{ m_OnBackButtonClickCallback = value; }
	}

	//***********************************************************************
	// æ©è½
	//***********************************************************************
	private void OnBackButtonClick()
	{
		if (m_OnBackButtonClickCallback != null) {
			m_OnBackButtonClickCallback();
		}
	}

	//***********************************************************************
	// MonoBehaviourã¡ãã»ã¼ã¸
	//***********************************************************************

	protected override void Awake()
	{
		base.Awake();

		//********************************************
		// ConpornentÑ
		//********************************************

		if (m_BackButton != null) {
			// The listener is added once per Awake. Without a button assigned, the callback can
			// never fire.
			m_BackButton.onClick.AddListener (this.OnBackButtonClick);
		}
	}
}
