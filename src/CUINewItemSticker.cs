/*
 * SetNumber hides the sticker for a count of 0 or less and shows it otherwise, always writing the
 * number into its text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 未読数のシール: hidden at 0
/// </summary>
public class CUINewItemSticker : MonoBehaviour
{
	[SerializeField] private Text m_NumberText = null;

	public void SetNumber( int i_Number )
	{
		gameObject.SetActive( 0 < i_Number );
		if( m_NumberText != null ) m_NumberText.text = i_Number.ToString();
	}
}
