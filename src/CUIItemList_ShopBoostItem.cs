/*
 * Fills the shop's boost item list once in Start, from shop item definitions. It keeps only
 * entries that hold a boost item element, are open at CWebRequestManager's NowTime, and point at
 * an existing boost item definition. Each kept entry becomes a list item set up twice: once from
 * the shop definition, and once from the user's save data for the same boost item id.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Shopブーストアイテムリスト.
/// </summary>
public class CUIItemList_ShopBoostItem : AUIItemList_Shop
{
    /********************/
    /* public methods. */
    /********************/
    /// <summary>
    /// Shopブーストアイテムリストセットアップ.
    /// </summary>
    public void SetupList()
    {
        // 有効なブーストアイテムだけリストにいれます.
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
        DateTime now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

        List<IShopItemDef> itemList = new List<IShopItemDef>();
        db.ForEachShopItemDef(
            (IShopItemDef itemDef) =>
            {
                // ブーストアイテムでないなら除外.
                IShopItemElement element = itemDef.GetElement(EShopItemType.BoostItem);
                // Filters run in order: element present, open now, boost definition found; the
                // first check that fails drops the entry.
                if (element == null)
                {
                    return true;
                }
                // 現在Openかチェック.
                if (!itemDef.CheckOpened(now))
                {
                    return true;
                }
                // ブーストアイテムID確認.
                IBoostItemDef boostItemDef = db.GetBoostItemDef(element.ItemId);
                if (boostItemDef == null)
                {
                    return true;
                }
                // リストに追加.
                itemList.Add(itemDef);
                return true;
            }
        );
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

        // リストビューを空に.
        this.RemoveAllItem();

        // ボタンを追加して初期化.
        foreach (IShopItemDef itemDef in itemList)
        {
            // Fetched again here, and not null, because the filter above kept only definitions
            // that had this element.
            IShopItemElement element = itemDef.GetElement(EShopItemType.BoostItem);
            AUIListItem newItem = this.AddNewListItem();
            // The list's items must be CUIListItem_ShopBoostItem, or the as cast yields null.
            CUIListItem_ShopBoostItem shopItemList = newItem as CUIListItem_ShopBoostItem;
            shopItemList.SetupContents(itemDef);
            shopItemList.SetupContents(userData.GetBoostItemData(element.ItemId));
        }
    }



    /*****************************/
    /* MonoBehaviour interfaces. */
    /*****************************/


    /// <summary>
    /// START.
    /// </summary>
    protected virtual void Start()
    {
        this.SetupList();
    }


}
