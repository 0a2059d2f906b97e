/*
 * Shows one reward in a result item slot. Set stores the data and hides the slot for null.
 * Otherwise it fills the name and, when an icon path is given, loads the sprite through
 * CResourceManager. The New marker is hidden on every non-null Set and left for outside code to
 * show through NewObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトの獲得アイテム枠 (null data: empty slot)
/// </summary>
public class CIndivisualResult_GetItem : MonoBehaviour
{
	[SerializeField] private Image m_IconImage = null;
	[SerializeField] private Text m_NameText = null;
	[SerializeField] private GameObject m_NewObject = null;

	public IndivisualResultRewardInterface ItemData { get; private set; }

	public bool IsGet { get { return ItemData != null; } }
	public bool IsNew { get { return ItemData != null && ItemData.IsNew; } }
	public bool IsTreasure { get { return ItemData is CIndivisualResultRewardTreasure; } }
	public GameObject NewObject { get { return m_NewObject; } }

	public void Set( IndivisualResultRewardInterface i_Data )
	{
		ItemData = i_Data;
		gameObject.SetActive( i_Data != null );
		if( i_Data == null ) return;

		if( m_NameText != null ) m_NameText.text = i_Data.Name;
		if( m_IconImage != null && !string.IsNullOrEmpty( i_Data.ItemIconPath ) )
		{
			m_IconImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( i_Data.ItemIconPath );
		}
		if( m_NewObject != null ) m_NewObject.SetActive( false );
	}
}
