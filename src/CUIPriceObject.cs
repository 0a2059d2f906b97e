using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 価格表示 (Gold or Medal); a price below 0 means not sold for that currency and hides the object
/// </summary>
public class CUIPriceObject : MonoBehaviour
{
	[SerializeField] private Text m_PriceText = null;

	public void SetPrice( int i_Price )
	{
		gameObject.SetActive( 0 <= i_Price );
		if( m_PriceText == null ) m_PriceText = GetComponentInChildren<Text>();
		if( m_PriceText != null ) m_PriceText.text = ( 0 <= i_Price ) ? i_Price.ToString() : string.Empty;
	}
}
