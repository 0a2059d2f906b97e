using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ガチャ一覧の1台 (simple list); in the tutorial only its button is pressable, with an arrow on it
/// </summary>
public class CGachaSimple_ListNode : MonoBehaviour
{
	[SerializeField] private Button m_Button = null;

	private CUIArrowAnm m_Arrow;
	private Action m_TutorialCallback;

	/// <summary>
	/// The callback runs once, when the arrowed button is pressed.
	/// </summary>
	public void TutorialArrowView( Action i_Callback )
	{
		if( m_Button == null ) m_Button = GetComponentInChildren<Button>( true );
		if( m_Button == null ) return;

		m_TutorialCallback = i_Callback;
		if( m_Arrow == null ) m_Arrow = CUIArrowAnm.Instantiate( m_Button.transform, CUIArrowAnm.ArrowPos.upper, 0 );
		m_Arrow.gameObject.SetActive( true );
		m_Button.interactable = true;
		m_Button.onClick.AddListener( OnTutorialClick );
	}

	private void OnTutorialClick()
	{
		m_Button.onClick.RemoveListener( OnTutorialClick );
		if( m_Arrow != null ) m_Arrow.gameObject.SetActive( false );
		Action callback = m_TutorialCallback;
		m_TutorialCallback = null;
		if( callback != null ) callback();
	}
}
