/*
 * SetTips picks a random tip index and shows that tip's title and image, loading the image through
 * the resource manager from the tip's path. A missing or empty list leaves the display unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロード中のヒント: one tip from the tips list, picked at random
/// </summary>
public class CUITips : MonoBehaviour
{
	[SerializeField] private CSO_TipsImagePathList m_TipsList = null;
	[SerializeField] private Image m_TipsImage = null;
	[SerializeField] private Text m_TitleText = null;

	public void SetTips()
	{
		if( m_TipsList == null || m_TipsList.GetListMax() <= 0 ) return;

		// The int overload of Random.Range excludes its upper bound, so a list of 3 yields 0, 1 or
		// 2.
		int index = Random.Range( 0, m_TipsList.GetListMax() );
		if( m_TitleText != null ) m_TitleText.text = m_TipsList.GetTipsTitle( index );
		if( m_TipsImage != null ) m_TipsImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( m_TipsList.GetTipsImagePath( index ) );
	}
}
