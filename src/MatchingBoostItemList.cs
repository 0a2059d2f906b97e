/*
 * Opens and fills the boost item picker for one slot. OpenList activates the object. Once the shop
 * data finishes initialising, it builds one row per in-game boost definition, records which slot
 * currently holds each item, and passes the rows to the list controller. Buying from a row runs
 * the shop purchase and refreshes every node afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ブースト効果を選択する為のリスト表示クラス
/// </summary>
public class MatchingBoostItemList : MonoBehaviour
{
    /// <summary>
    /// データリストのコントローラー
    /// </summary>
    [SerializeField] private MatchingBoostItemListController listController;
    /// <summary>
    /// アイテム購入機能
    /// </summary>
    [SerializeField] private ShopBuyController buyController;

	/// <summary>
	/// リストを開く
	/// </summary>
	/// <param name="nowEquipList">ゲーム設定の現在の装備</param>
	/// <param name="nowOpenSlot">選択ボタンを押したスロットID</param>
	public void OpenList(List<CUIBoostSelectSlot> nowEquipList, int nowOpenSlot)
    {
        gameObject.SetActive(true);
        SingletonBase<ShopDataManager>.Instance.InitializeFromLocalDef(() =>
        {
            var defList = new List<MatchingBoostItemListData>();

            CMonoSingleton<CResourceManager>.Instance.DB.ForEachBoostItemDef(def =>
            {
                // 装備出来ないものはリストに入れない
                if (!def.IsInGameItem)
                {
                    // Returning true keeps the iteration going and only skips this definition.
                    return true;
                }

                // 今、スロットに設定されているか
                int nowEquip = -1;
                // If the item appears in several slots, the last matching index wins; -1 means it
                // is equipped nowhere.
                for (int i = 0; i < nowEquipList.Count; i++)
                {
					if (nowEquipList[i] == null)
                    {
						continue;
                    }
                    if (nowEquipList[i].BoostItemID == def.Id)
                    {
                        nowEquip = i;
                    }
                }

                // The third argument is true when the item sits in the slot being edited.
                var data = new MatchingBoostItemListData(def, nowEquip, nowEquip == nowOpenSlot);

                defList.Add(data);

                return true;
            });

            listController.SetDataList(defList, true);
        },
        () =>
        {
            // On failure an error is logged and the list data is not replaced.
            Debug.LogError("ショップデータ更新に失敗");
        });
    }

    /// <summary>
    /// リストを閉じる
    /// </summary>
    public void CloseList()
    {
		BackHistoryManager.Instance.PopAction();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 購入ボタン
    /// </summary>
    public void OnClickBuyItemButton(MatchingBoostItemListNode node)
    {
        // Items without shop data cannot be bought, so the click does nothing.
        var shopDef = node.CacheData.Def.ShopItemData;
        if (shopDef == null)
        {
            return;
        }

        buyController.StartBuyAction(shopDef,  buy =>
        {
            listController.UpdateAllListNode();
        });
    }
}
