/*
 * Fills one owned-item plate from a CHaveBasicItemData: its name, held count, icon loaded by path
 * and the get-item NEW mark; null data hides the plate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所持アイテム(素材・ブースト・ラジオチャット等)のプレート: id, name, icon and count
/// </summary>
public class CUI_HaveBasicItem : CUI_NewDispItem
{
	[SerializeField]
	protected Text m_NameText;
	[SerializeField]
	protected Text m_NumText;
	[SerializeField]
	protected Image m_IconImage;

	public int Id { get { return ( Data == null ) ? 0 : Data.Id; } }

	public CHaveBasicItemData Data { get; private set; }

	public void Set( CHaveBasicItemData i_Data )
	{
		// Data is stored before the null check, so Id reads 0 for a hidden plate.
		Data = i_Data;
		if( i_Data == null )
		{
			gameObject.SetActive( false );
			return;
		}
		gameObject.SetActive( true );
		if( m_NameText != null ) m_NameText.text = i_Data.Name;
		if( m_NumText != null ) m_NumText.text = i_Data.HaveNum.ToString();
		// An empty icon path keeps whatever sprite the plate already shows.
		if( m_IconImage != null && !string.IsNullOrEmpty( i_Data.IconPath ) )
		{
			m_IconImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( i_Data.IconPath );
		}
		SetActiveNewIcon( i_Data.NewFlag, NEW_MARK_TYPES.GET_ITEM );
	}
}
