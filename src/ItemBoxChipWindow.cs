/*
 * Sell screen for chips. InitList makes one entry per chip definition, using a zero-count entry
 * for chips the user lacks, sorts the entries by id and binds them to a fixed list of nodes. The
 * add, decrease and remove handlers change one entry's picked count, after which UpdateList
 * redraws every node and recomputes the total trade-in price and whether the buy button works.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxChipWindow : MonoBehaviour
{

    public List<ItemBoxChipListData> listData { get; private set; }

    [SerializeField]
    private TemplateButtonController BuyButton;
    [SerializeField]
    private Text PriceText;
    [SerializeField]
    private List<ItemBoxChipListNode> nodeList;

    public void Open() {
        this.gameObject.SetActive(true);
        this.DelayAction(0.01f, () => {
            InitList();
        });
    }

    /// <summary>
    /// チップ一覧を初期化する
    /// </summary>
    public void InitList() {
        listData = new List<ItemBoxChipListData>();
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachChipDef((IChipDef def) => {
            IUserChipData data = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetChipData(def.Id);
            if (data != null) {
                listData.Add(new ItemBoxChipListData(data));
            }
            else {
                CUserChipData d = new CUserChipData();
                d.chipId = def.Id;
                d.count = 0;
                listData.Add(new ItemBoxChipListData(d));
            }
            return true;
        });
        // Entries are sorted by ascending ChipId and node i shows entry i, so node order follows
        // chip id.
        listData.Sort((a,b)=>a.ChipId - b.ChipId);
        for (int i = 0; i < listData.Count; ++i) {
            nodeList[i].ChangeData(i, listData[i]);
        }
        var ret = listData.Where(d => d.NowSelectCount > 0).ToList();
        // A freshly built list has no picks, so the price starts at 0 and buying is off.
        BuyButton.interactable = false;
        PriceText.text = "0 Medal";
    }
    

    /// <summary>
    /// 加算ボタンが押された時の処理
    /// </summary>
    /// <param name="node"></param>
    public void OnClickAddButton(ItemBoxChipListNode node) {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
        node.CacheData.NowSelectCount += 1;
        UpdateList();
    }

    /// <summary>
    /// 減算ボタンが押されたときの処理
    /// </summary>
    /// <param name="node"></param>
    public void OnClickDecButton(ItemBoxChipListNode node) {
        node.CacheData.NowSelectCount -= 1;
        UpdateList();
    }

    /// <summary>
    /// 外すボタンが押された時の処理
    /// </summary>
    /// <param name="node"></param>
    public void OnClickRemoveButton(ItemBoxChipSelectListNode node) {
        // Removing clears all picks of that chip at once, unlike the one-step decrease.
        node.CacheData.NowSelectCount = 0;
        UpdateList();
    }

    /// <summary>
    /// リストと売却金額表現の更新を行う
    /// </summary>
    private void UpdateList() {
        foreach (var n in nodeList) {
            n.UpdateData();
        }
        var ret = listData.Where(d => d.NowSelectCount > 0).ToList();
        int tradeInPriceSum = 0;
        // Picking 3 of a chip worth 100 and 2 of one worth 50 gives 400, shown as "400 Medal";
        // entries with no picks add nothing.
        foreach( var d in listData) {
            if(d.NowSelectCount > 0) {
                tradeInPriceSum += (d.Def.TradeInPriceGMoney * d.NowSelectCount) ;
            }
        }
        PriceText.text = tradeInPriceSum.ToString() + " Medal";
        // Buying is enabled as soon as any entry has at least one pick.
        BuyButton.interactable = ret.Count > 0;
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }
}
