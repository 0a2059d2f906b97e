/*
 * Fills the materials shop list once, when Start calls SetupList. SetupList reads the database,
 * the server time and the save data's user data, walks the shop item definitions and ends with
 * RemoveAllItem.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/** 物資一覧 */
public class CUIItemList_ShopMaterial : AUIItemList_Shop
{
    //============================================================
    //メソッド
    //============================================================
    /** リスト設定 */
    public void SetupList()
    {
        CDataBase       dataBase = CResourceManager.Instance.DB;
        System.DateTime now      = CWebRequestManager.Instance.NowTime;
        var             itemList = new System.Collections.Generic.List< IShopItemDef >();

        // 現在開発中物資はそもそもData上存在しない。ので、データが作成されるまでのダミー
        dataBase.ForEachShopItemDef( ( itemDef ) =>
        {
            return false;
        }
        );

        CUserData userData = CSaveDataManager.Instance.UserData;

        RemoveAllItem();
    }


    //============================================================
    //MonoBehaviourメソッド
    //============================================================

    virtual protected void Start()
    {
        // SetupList is public, so the list can also be set up again later from outside.
        this.SetupList();
    }
}
