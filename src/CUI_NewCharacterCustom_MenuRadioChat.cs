/*
 * Shows a character's equipped chat messages. For each serialized item, Init reads the item's slot
 * index, gets the character's message id for that slot, and passes that message's definition to
 * the item. A call before Start only stores the id, and Start replays it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラ編集する機能各パラメータ
/// </summary>
public class CUI_NewCharacterCustom_MenuRadioChat : CMonoBehaviour
{
	private bool m_InitFinishFlag = false;

	[SerializeField]
	private List<CUI_NCC_RadioChatItem> m_ItemList = new List<CUI_NCC_RadioChatItem>();

	private int m_Characterid = -1;

	private CSaveDataManager SaveMan
	{
		get { return CSaveDataManager.Instance; }
	}

	private CResourceManager ResMan
	{
		get { return CResourceManager.Instance; }
	}

	public void Init( int i_Characterid )
	{
		m_Characterid = i_Characterid;

		if( m_InitFinishFlag )
		{
			IUserCharacterData chData = SaveMan.UserData.GetCharacterData( i_Characterid );
			foreach( CUI_NCC_RadioChatItem item in m_ItemList )
			{
				int sot = item.GetSotIndex();
				int chatMessageId = chData.GetChatMessageId( sot );

				item.Set_SlotEquip( sot, ResMan.DB.GetChatMessageDef( chatMessageId ), true );
			}
		}
	}

	void Start()
	{
		m_InitFinishFlag = true;
		if( m_Characterid != -1 )
		{
			Init( m_Characterid );
		}
	}

	void Update()
	{

	}
}
