/*
 * Lists the player's boost items, leaving out stamina recovery items, in a two-per-row scroll
 * list, and opens a detail window for a tapped item. Start calls Init to build m_HaveItemList,
 * then attaches the row view, which reads rows through GetNowScrollDataCount and
 * GetScrollItemData. Large stacks are split across several list entries of at most
 * ONE_PLATE_DISP_NUM_MAX each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUI_NewItemBoxBooster : CMonoBehaviour, IUI_ScrollExTwoItemManager
{
    [SerializeField] private CScrollEx m_ScrollEx;
    [SerializeField] private GameObject m_NoneItemText;

    /// <summary>
    /// Largest quantity one list entry shows; larger holdings are split into more entries.
    /// </summary>
    private const int ONE_PLATE_DISP_NUM_MAX = 999;
    private List<CHaveBasicItemData> m_HaveItemList = new List<CHaveBasicItemData>();

    [SerializeField] private CUI_EtcDataWindow m_DataWindow;

    // サーバデータ管理
    CSaveDataManager SaveMan
    {
        get { return CMonoSingleton<CSaveDataManager>.Instance; }
    }

    // リソースデータマネージャー
    CResourceManager ResMan
    {
        get { return CMonoSingleton<CResourceManager>.Instance; }
    }

    public int GetNowScrollDataCount()
    {
        // Rounds up so an odd last entry gets its own row: 3 entries give 2 rows.
        return (int)Math.Ceiling(m_HaveItemList.Count / 2f);
    }

    public void GetScrollItemData(int index, out CHaveBasicItemData o_Data1, out CHaveBasicItemData o_Data2)
    {
        // Row index reads entries index*2 and index*2+1; the second is null past the end of the
        // list.
        int dataIndex = index * 2;
        o_Data1 = m_HaveItemList[dataIndex];
        o_Data2 = null;

        if (dataIndex + 1 < m_HaveItemList.Count)
        {
            o_Data2 = m_HaveItemList[dataIndex + 1];
        }
    }

    public void Init()
    {
        m_HaveItemList.Clear();

        SaveMan.UserData.ForEachBoostItemData((IUserBoostItemData userBoostItemData) =>
        {
            if (userBoostItemData == null)
            {
                return true;
            }

            if (userBoostItemData.Count < 1)
            {
                return true;
            }

            if (CResourceManager.IsStaminaRecoverItem(userBoostItemData.BoostItemId)) return true;

            IBoostItemDef boostItemDef = ResMan.DB.GetBoostItemDef(userBoostItemData.BoostItemId);
            // Example: 2000 held gives ceil(2000/999) = 3 entries showing 999, 999 and 2, as
            // residueItemNum drops by 999 after each.
            int showItemNum = (int)Math.Ceiling((float)userBoostItemData.Count / (float)ONE_PLATE_DISP_NUM_MAX);
            int residueItemNum = userBoostItemData.Count;

            for (int i = 0; i < showItemNum; i++)
            {
                int disitemNum = residueItemNum;
                if (disitemNum > ONE_PLATE_DISP_NUM_MAX)
                {
                    disitemNum = ONE_PLATE_DISP_NUM_MAX;
                }
                m_HaveItemList.Add(new CHaveBasicItemData(boostItemDef.Id, boostItemDef.Name, boostItemDef.IconResPath, disitemNum));
                residueItemNum -= ONE_PLATE_DISP_NUM_MAX;
            }

            return true;
        });

        if (m_NoneItemText != null)
        {
            m_NoneItemText.gameObject.SetActive(false);
        }

        // The empty-list text is hidden first and shown again only when no item qualified.
        if (m_HaveItemList.Count == 0)
        {
            if (m_NoneItemText != null)
            {
                m_NoneItemText.gameObject.SetActive(true);
            }
        }
    }

    void Start()
    {
        Init();

        CUI_HaveTwoItemScrollExItemView itemController = m_ScrollEx.gameObject.AddComponent<CUI_HaveTwoItemScrollExItemView>();
        itemController.SetMenu(this);
        m_ScrollEx.enabled = true;
    }

    public void OnClick_OpenDetailWindow(CUI_HaveBasicItem i_Item)
    {
        IBoostItemDef boostItemDef = ResMan.DB.GetBoostItemDef(i_Item.Id);
        var userBoostItemData = SaveMan.UserData.GetBoostItemData(i_Item.Id);

        // Shows the total count from save data, not the split quantity of the tapped entry.
        m_DataWindow.Set(boostItemDef.IconResPath, 0, boostItemDef.Name, userBoostItemData.Count, boostItemDef.Description);
        m_DataWindow.Open();
    }

}
