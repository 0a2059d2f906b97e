using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ホーム画面上部のタイトル帯
/// </summary>
public class HeaderTitle : MonoBehaviour
{
	[SerializeField] private Text m_TitleText = null;
	[SerializeField] private GameObject m_TitleRoot = null;
	[SerializeField] private Button m_BackButton = null;

	public void SetTitle( string i_Title )
	{
		if( m_TitleText != null ) m_TitleText.text = i_Title;
	}

	public void SetTitleVisible( bool i_Visible )
	{
		( ( m_TitleRoot != null ) ? m_TitleRoot : gameObject ).SetActive( i_Visible );
	}

	// the back button runs the back stack, as the screens' own back buttons do
	public void OnClickBackButton()
	{
		BackHistoryManager.Instance.InvokeAction();
	}

	public void SetEnableBackButton( bool i_Enable )
	{
		if( m_BackButton != null ) m_BackButton.gameObject.SetActive( i_Enable );
	}
}
