/*
 * Row of two weapon slots in the two-per-row weapon list: Set_ScrollItem fills slot i from entry
 * i, looking up the weapon definition by its id. A slot whose entry is null is hidden, as happens
 * to the second slot when the list length is odd.
 */
using UnityEngine;

public class CUI_WeaponTwoScrollItem : CMonoBehaviour{
    public CUI_HaveWeaponItem[] m_Items = new CUI_HaveWeaponItem[2];

    private CResourceManager ResMan
    {
        get
        {
            return CMonoSingleton<CResourceManager>.Instance;
        }
    }

    void Start()
    {

    }

    public void Set_ScrollItem(CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData[] i_ItemDatas)
    {
        for (int i = 0; i < i_ItemDatas.Length; ++i){
            if (i_ItemDatas[i] != null)
            {
                IWeaponDef l_WeaponDef = ResMan.DB.GetWeaponDef(i_ItemDatas[i].m_WeaopnId);

                // Passes the entry's saved weapon data, shop id and NEW flag through to the slot
                // unchanged.
                m_Items[i].Set_Weapon(l_WeaponDef, i_ItemDatas[i].m_UserWeaponData, i_ItemDatas[i].m_ShopId, i_ItemDatas[i].m_NewFlag);
            }
            else
            {
                //nullのときは非表示にしておく。
                m_Items[i].gameObject.SetActive(false);
            }
        }

    }
}
