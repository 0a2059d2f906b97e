/*
 * Fills an owned-weapon slot from a Hashtable. A null table hides the slot, "icon" names a sprite
 * to load, and "after" is the durability percent, defaulting to 100. The mere presence of "broken"
 * shows the broken marker.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトの所持武器枠: icon, durability before → after ("icon", "before", "after", "broken"); null: empty
/// </summary>
public class CIndivisualResult_HaveItem : MonoBehaviour
{
	[SerializeField] private Image m_IconImage = null;
	[SerializeField] private Image m_DurabilityGauge = null;
	[SerializeField] private Text m_DurabilityText = null;
	[SerializeField] private GameObject m_BrokenObject = null;

	public bool IsHave { get; private set; }

	public void Set( Hashtable i_Data )
	{
		IsHave = ( i_Data != null );
		gameObject.SetActive( IsHave );
		if( !IsHave ) return;

		string icon = i_Data.ContainsKey( "icon" ) ? i_Data["icon"].ToString() : string.Empty;
		int after = i_Data.ContainsKey( "after" ) ? (int)i_Data["after"] : 100;
		if( m_IconImage != null && !string.IsNullOrEmpty( icon ) ) m_IconImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( icon );
		// The percent becomes a 0 to 1 fill: 75 gives 0.75 and the text "75%". Values outside 0 to
		// 100 are clamped for the gauge only, not the text.
		if( m_DurabilityGauge != null ) m_DurabilityGauge.fillAmount = Mathf.Clamp01( after / 100.0f );
		if( m_DurabilityText != null ) m_DurabilityText.text = after + "%";
		if( m_BrokenObject != null ) m_BrokenObject.SetActive( i_Data.ContainsKey( "broken" ) );
	}
}
