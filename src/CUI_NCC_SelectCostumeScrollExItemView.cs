/*
 * Scroll item view that fills recycled costume list rows from a CUI_NCC_CostumeMenu.
 * SetSelectCostumeMenu must be called before the scroll asks for counts or rows.
 */
using UnityEngine;

public class CUI_NCC_SelectCostumeScrollExItemView : CMonoBehaviour, IScrollExItemView
{
    private CUI_NCC_CostumeMenu m_UI;


    void Start()
    {

    }

    public int GetReuseItemLen()
    {
        // Sixteen row objects are recycled, however long the list is.
        return 16;
    }

    public int GetMaxItemLen()
    {
        return m_UI.GetNowScrollDataCount();
    }

    public void SetSelectCostumeMenu(CUI_NCC_CostumeMenu i_SelectCostumeMenu)
    {
        m_UI = i_SelectCostumeMenu;
    }

    CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

    public void OnUpdateItem(int index, RectTransform item)
    {

        // Rows at or past the data count are left as they were.
        if (index < GetMaxItemLen())
        {
            CNCC_ItemData_Base item_data = m_UI.GetScrollItemData(index);
            CNCC_ItemData_Base previw_item_data = m_UI.GetPreviewItemDate();

            int main_game_chara_id = 0;
            if(item_data.IsHave())
            {
                // Only owned costumes look up an equipping character; for the others, zero is
                // passed.
                main_game_chara_id = m_UI.GetEquipdCharacterId(item_data.m_DefId);
            }

            CUI_NCC_ListItemParent listparent = item.GetComponent<CUI_NCC_ListItemParent>();
            for (int i = 0; i < listparent.Items.Length; i++)
            {
                listparent.Items[i].GetComponent<CUI_NCC_CostumeItem>().Set_ScrollItem(item_data, false, main_game_chara_id);
                int nowResIndex = listparent.ActiveResIndex;
                
                // Each row holds alternative children. For the previewed costume only the
                // ActiveResIndex child is shown; for any other costume every child except that one
                // is shown, so the previewed entry looks different.
                if (previw_item_data.m_DefId == item_data.m_DefId)
                {
                    listparent.Items[i].gameObject.SetActive(i == nowResIndex);

                }
                else
                {
                    listparent.Items[i].gameObject.SetActive(i != nowResIndex);
                }
            }
        }
    }
}
