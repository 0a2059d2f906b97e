/*
 * Shop character list that is filled once in Start: SetupList clears the list view and adds one
 * item per entry in itemList, each set up from its shop definition.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
///  Shopキャラクターリスト.
/// </summary>
public class CUIItemList_ShopCharacter : AUIItemList_Shop
{
    /********************/
    /* public methods. */
    /********************/
    /// <summary>
    /// Shopキャラクターリストセットアップ.
    /// </summary>
    public void SetupList()
    {
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
        DateTime now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

        List<IShopItemDef> itemList = new List<IShopItemDef>();
        db.ForEachShopItemDef((IShopItemDef itemDef) =>
        {
            return (false);
        });
        // リストビューを空に.
        this.RemoveAllItem();
        // ボタンを追加して初期化.
        foreach (IShopItemDef itemDef in itemList)
        {
            AUIListItem newItem = this.AddNewListItem();
            // The list's items must implement IUIListItem_Shop, or the as cast yields null.
            IUIListItem_Shop shopItemList = newItem as IUIListItem_Shop;
            shopItemList.SetupContents(itemDef);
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
