using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクター選択スクロールの1キャラ: its def, whether the player owns it, and the selected look
/// </summary>
public class CharaScrollItem : MonoBehaviour
{
	[SerializeField] private Image m_CharaImage = null;
	[SerializeField] private Text m_NameText = null;
	[SerializeField] private GameObject m_SelectFrame = null;
	[SerializeField] private GameObject m_LockObject = null;
	[SerializeField] private Button m_Button = null;

	private ICharacterDef m_Def;
	private GameObject m_Target;
	private int m_Index;
	private Canvas m_Canvas;

	/// <summary>
	/// The item's own canvas, for drawing the centred item in front.
	/// </summary>
	public Canvas GetCanvas
	{
		get
		{
			if( m_Canvas == null ) m_Canvas = gameObject.GetOrAddComponent<Canvas>();
			return m_Canvas;
		}
	}

	/// <summary>
	/// The list order is the creation order.
	/// </summary>
	public void SetCharacterData( ICharacterDef i_Def )
	{
		m_Def = i_Def;
		m_Index = transform.GetSiblingIndex();
		if( m_NameText != null ) m_NameText.text = ( i_Def == null ) ? string.Empty : i_Def.Name;
		if( m_CharaImage != null && i_Def != null ) m_CharaImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( i_Def.IconResPath );
		if( m_LockObject != null ) m_LockObject.SetActive( !IsSelectable() );
		UnSelectThisItem();
	}

	public void SetTarget( GameObject i_Target )
	{
		m_Target = i_Target;
	}

	public void SetAction( Action i_Action )
	{
		if( m_Button == null ) m_Button = GetComponent<Button>();
		if( m_Button == null ) return;
		m_Button.onClick.RemoveAllListeners();
		if( i_Action != null ) m_Button.onClick.AddListener( () => i_Action() );
	}

	public int CharacterId()
	{
		return ( m_Def == null ) ? 0 : m_Def.Id;
	}

	public int GetIndex()
	{
		return m_Index;
	}

	/// <summary>
	/// The player's data of this character, null when not owned.
	/// </summary>
	public IUserCharacterData GetUserCharacterData()
	{
		return CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData( CharacterId() );
	}

	public bool IsSelectable()
	{
		return GetUserCharacterData() != null;
	}

	public void SelectThisItem()
	{
		if( m_SelectFrame != null ) m_SelectFrame.SetActive( true );
	}

	public void UnSelectThisItem()
	{
		if( m_SelectFrame != null ) m_SelectFrame.SetActive( false );
	}
}
