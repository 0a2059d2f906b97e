/*
 * Builds the list of boost items the user owns, hands it to the scroll list and shows an empty
 * marker when there are none. Clicking a row plays a sound, moves the highlight to that row and
 * opens the status panel for its item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemBoxBoostItemWindow : MonoBehaviour {

    [SerializeField]
    private ItemBoxBoostItemListController listController;

    [SerializeField]
    private ItemBoxBoostItemStatusPanel statusPanel;

    [SerializeField]
    private GameObject EmptyObject;

    public void Open() {
        this.gameObject.SetActive(true);
        // The status panel stays hidden until a row is clicked.
        statusPanel.gameObject.SetActive(false);
        UpdateBoostItemList();
    }

    /// <summary>
    /// 所持しているブーストアイテム情報を表示する
    /// </summary>
    public void UpdateBoostItemList() {
        List<ItemBoxBoostItemListData> list = new List<ItemBoxBoostItemListData>();

        // ユーザーデータからブーストアイテムを取得
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachBoostItemData((IUserBoostItemData data) => {
            // Items with a count of zero or less are left out, so they never appear or get picked.
            if (data.Count <= 0) return true;
            list.Add(new ItemBoxBoostItemListData(data));
            return true;
        });
        listController.SetDataList(list);
        EmptyObject.SetActive(list.Count <= 0);
    }

    public void OnClickBoostItemNode(ItemBoxBoostItemListNode node) {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
        listController.PickUp(node);
        statusPanel.Open(node.CacheData);
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }
}
