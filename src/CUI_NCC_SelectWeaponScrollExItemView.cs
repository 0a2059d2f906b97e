/*
 * Fills the rows of a recycled scroll list with weapon entries taken from a CUI_NCC_WeaponMenu,
 * which must be handed in through SetSelectWeaponMenu before the list asks for counts or row
 * updates. In single-item mode a row writes one weapon into every child of its
 * CUI_NCC_ListItemParent and then switches which children are visible by whether that weapon
 * matches the menu's preview item. In two-item mode the row fetches a pair of entries and passes
 * them to a CUI_WeaponTwoScrollItem.
 */
using UnityEngine;

public class CUI_NCC_SelectWeaponScrollExItemView : CMonoBehaviour
	, IScrollExItemView
{
	private CUI_NCC_WeaponMenu m_ItemManager;
	/// <summary>
	/// Weapon type of this list; each typed subclass fixes it through the constructor.
	/// </summary>
	[SerializeField]
	private EWeaponType m_EWeaponType = EWeaponType.AssaultRifle;


//==================================================
//公開メンバ
//
    /// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView(EWeaponType i_EWeaponType)
	{
		m_EWeaponType = i_EWeaponType;
	}
	
	/// <summary>武器種.</summary>
	public EWeaponType GetEWeaponType()
	{
		return m_EWeaponType;
	}



//==================================================
//Unityコールバック
//
	 // Use this for initialization
	void Start()
	{
    }
    
//==================================================
//IScrollExItemView
//
	public int GetReuseItemLen()
	{
		// Fixed count of row objects the scroll list recycles, whatever the number of entries.
		return 16;
	}

	public int GetMaxItemLen()
	{
		return m_ItemManager.GetNowScrollDataCount();
	}

	public void SetSelectWeaponMenu(CUI_NCC_WeaponMenu i_SelectWeaponMenu)
	{
		m_ItemManager = i_SelectWeaponMenu;
	}

    private CResourceManager ResMan
    {
        get{
            return CMonoSingleton<CResourceManager>.Instance;
        }
    }
    
	/// <summary>動的スクロールの各Itemの更新.</summary>
	public void OnUpdateItem(int index, RectTransform item)
	{
        // Rows whose index is at or past the menu's entry count are left untouched.
        if( index < GetMaxItemLen() ){
            bool Activated = false;
            var previewitemdata = m_ItemManager.GetPreviewItemDate();

            //２つ並びのアイテム以外（画面に一つのアイテム)
            if( m_ItemManager.IsScrollTwoItem() == false )
            {
                CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData ItemData
                    = m_ItemManager.GetScrollItemData( index );

                var adapter = item.GetComponent<CUI_NCC_ListItemParent>();

                // 武器デフィニションの取得
                IWeaponDef weapondef = ResMan.DB.GetWeaponDef( ItemData.m_WeaopnId );

                // The same weapon data is written into every child; only their visibility differs
                // below.
                for (int i = 0; i < adapter.Items.Length; i++)
                {
                    // Item の取得
                    CUI_NCC_WeaponItem item_script = adapter.Items[i].GetComponent<CUI_NCC_WeaponItem>();

                    //  表示データの設定
                    if (ItemData.IsUserHaveWeapon()) {
                        // Owned weapons pass their user data and -1 as shop id; unowned ones pass
                        // null user data and their shop id.
                        item_script.Set_Weapon(
                            weapondef, ItemData.m_UserWeaponData,
                            -1, ItemData.m_NewFlag
                        );
                        
                    } else {
                        item_script.Set_Weapon(
                            weapondef, null,
                            ItemData.m_ShopId, ItemData.m_NewFlag
                        );
                    }
                    
                    //　プレビュー表示中のアイテムと一致するかを調べる
                    if (previewitemdata != null) {
                        //　プレビュー表示しているのが未所有アイテムの場合、武器定義IDで照合
                        if (!previewitemdata.IsHave()) {
                            // An unowned preview matches by definition id, while an owned preview
                            // matches by belonging id, so two owned copies of one weapon are told
                            // apart.
                            if(
                                ! item_script.m_ItemData.IsHave()
                                && previewitemdata.m_DefId == item_script.m_ItemData.m_DefId
                                ){
                                Activated = true;
                                }

                        //　プレビュー表示しているのが所有アイテムの場合
                            }else{
                            if( item_script.m_ItemData.IsHave()
                                && previewitemdata.m_BelongingId == item_script.m_ItemData.m_BelongingId
                                ){
                                Activated = true;
                            }
                        }
                    }



                    //　一致した場合とそうでない場合で表示するオブジェクトを切り替える
                    var index1 = adapter.ActiveResIndex;
                    // Activated is declared outside the loop, so once a child matches it stays
                    // true for the rest of this call. Example with ActiveResIndex 1 and two
                    // children: matched shows only child 1, unmatched shows only child 0.
                    if (Activated)
                    {
                        adapter.Items[i].gameObject.SetActive(index1 == i ? true : false);
                    }
                    else
                    {
                        adapter.Items[i].gameObject.SetActive(index1 == i ? false : true);
                    }
                }
            }else{
                CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData[] ItemData
                    = new CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData[2];

                var weapontwoobj = item.GetComponent<CUI_WeaponTwoScrollItem>();

                // Gets the two entries for this row index and hands both to the two-item row in
                // one call.
                m_ItemManager.GetScrollItemData(index, out ItemData[0], out ItemData[1]);

                weapontwoobj.Set_ScrollItem(ItemData);
            }
        }
    }
}
