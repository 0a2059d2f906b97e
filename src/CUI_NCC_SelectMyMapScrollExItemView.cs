/*
 * Scroll item view that fills recycled base map list rows from CUI_NCC_SelectMyMapMenu, which adds
 * this component in its Start and passes itself in through SetSelectMyMapMenu.
 */
using UnityEngine;

public class CUI_NCC_SelectMyMapScrollExItemView : CMonoBehaviour, IScrollExItemView
{
    private CUI_NCC_SelectMyMapMenu m_SelectMyMapMenu;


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
        return m_SelectMyMapMenu.GetNowScrollDataCount();
    }

    public void SetSelectMyMapMenu(CUI_NCC_SelectMyMapMenu i_SelectMyMapMenu)
    {
        m_SelectMyMapMenu = i_SelectMyMapMenu;
    }

    CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

    public void OnUpdateItem(int index, RectTransform item)
    {

        // Rows at or past the list count are left as they were.
        if (index < GetMaxItemLen())
        {
            CNCC_ItemData_Base item_data = m_SelectMyMapMenu.GetScrollItemData(index);

            CUI_NCC_ListItemParent listparent = item.GetComponent<CUI_NCC_ListItemParent>();

            CNCC_ItemData_Base previw_item_data = m_SelectMyMapMenu.GetPreviewItemDate();

            for (int i = 0; i < listparent.Items.Length; i++)
            {
                listparent.Items[i].GetComponent<CUI_NCC_MyMapItem>().Set_ScrollItem(item_data, false);
                int nowResIndex = listparent.ActiveResIndex;
                
                // For the previewed map only the ActiveResIndex child is shown; for every other
                // map all children except that one are shown, so the preview's row looks
                // different.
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
