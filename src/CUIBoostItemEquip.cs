/*
 * Lets the player assign boost items to a row of slots. Clicking a slot records it as the current
 * slot and opens the item list. Clicking an item in the list then toggles it on that slot: the
 * item already there is removed, and any other item is equipped in its place. The change goes to
 * the local user replication info when one exists, otherwise to the network manager. The slot view
 * is updated only when that call returns true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIBoostItemEquip : MonoBehaviour {
    public List<CUIBoostSelectSlot> BoostSelectSlots;
    public CanvasGroup BoostItemListGroup;
    public MatchingBoostItemList matchingBoostItemList;

    public bool AutoShow = false;

    public Transform OnSelectFadeTo;

    /// <summary>
    /// Index into BoostSelectSlots, written by OnClickBoostItemList and read by
    /// OnClickSetBoostItemList; it starts at 0, the same slot that AutoShow opens the list with.
    /// </summary>
    private int currentSelectBoostItemSlot = 0;

    void Start() {
        if( AutoShow ) {
            // ブーストアイテム選択リストを表示
            BackHistoryManager.Instance.AddAction(() => {
                matchingBoostItemList.gameObject.SetActive(false);
            });
            this.matchingBoostItemList.OpenList(BoostSelectSlots, 0);
        }
    }

    public void OnClickSetBoostItemList(MatchingBoostItemListNode node) {
        // Example: if the slot holds item 5, clicking item 5 removes it, while clicking item 7
        // equips 7 over it.
        if (BoostSelectSlots[currentSelectBoostItemSlot].BoostItemID == node.CacheData.Def.Id) {
            if (this.RemoveBoostItem(currentSelectBoostItemSlot)) {
                this.BoostSelectSlots[currentSelectBoostItemSlot].ClearData();
            }
        } else {
            if( EquipBoostItem(node.CacheData.Def, currentSelectBoostItemSlot)) {
                this.BoostSelectSlots[currentSelectBoostItemSlot].SetData(node.CacheData.Def);
            }
        }
    }

    public bool EquipBoostItem(IBoostItemDef def, int slot) {
        // A null definition returns false without any network call, so the slot view stays
        // unchanged.
        if (def == null) return false;

        CUserReplicationInfo urd = CNetworkManager.Instance.GetMyUserReplicationInfo();
        if (urd != null) {
            return urd.EquipBoostItem(def, slot);
        } else {
            return CNetworkManager.Instance.EquipBoostItem( def, slot );
        }
    }

    public bool RemoveBoostItem(int slot) {
        CUserReplicationInfo urd = CNetworkManager.Instance.GetMyUserReplicationInfo();
        if (urd != null) {
            return urd.RemoveBoostItem( slot );
        } else {
            return CNetworkManager.Instance.RemoveBoostItem( slot );
        }
    }

    public void OnClickBoostItemList(int iSlot) {
        this.currentSelectBoostItemSlot = iSlot;

        // ブーストアイテム選択リストを表示
        BackHistoryManager.Instance.AddAction(() => {
            matchingBoostItemList.gameObject.SetActive(false);
        });
        this.matchingBoostItemList.OpenList(BoostSelectSlots, iSlot);

        // The list group fades in only while the fade target is still shown, so later slot clicks
        // skip the fade.
        if (OnSelectFadeTo != null && OnSelectFadeTo.gameObject.activeSelf) {
            OnSelectFadeTo.gameObject.SetActive(false);
            BoostItemListGroup.transform.FadeIn();
        }
    }
}
