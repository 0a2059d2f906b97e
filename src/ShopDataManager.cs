/*
 * Caches shop data on a single shared instance, filled by server requests over the web socket or
 * from local item definitions. Paid gold items and pass items are kept as raw response lists.
 * Other shop entries are wrapped in scroll data and grouped by item type in a dictionary that the
 * getters read. Each request method replaces its target collection before sending and fills it
 * inside the response callback. It calls failEvent on an error, timeout or unusable response, and
 * calls callback once filling succeeds. The gold and pass loaders return at once when their list
 * already has entries, unless a pass refresh is forced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pb;
public class ShopDataManager : SingletonBase<ShopDataManager>
{
    /// <summary>
    /// データ管理用
    /// </summary>
    private Dictionary<EShopItemType, List<CUIShopScrollData>> productsData = null;
    /// <summary>
    /// Raw paid gold items from the last gold or IAP request. The gold loader treats a non-empty
    /// list as already loaded.
    /// </summary>
    private List<PBShopListResp.PaidItem> paidItemList = null;
    /// <summary>
    /// Raw pass items from the last pass or IAP request. The pass loader treats a non-empty list as
    /// already loaded unless forced.
    /// </summary>
    private List<PBShopListResp.PassItem> passItemList = null;

    private int count = 0;

    public string SettlementLawUrl
    {
        get;
        set;
    }
    public string TransactionLawUrl
    {
        get;
        set;
    }
    /// <summary>
    /// Replacing both lists with empty ones makes the next gold and pass loader calls go back to
    /// the server instead of returning cached items.
    /// </summary>
    public void ResetGoldList()
    {
        paidItemList = new List<PBShopListResp.PaidItem>();
        passItemList = new List<PBShopListResp.PassItem>();
    }

    /// <summary>
    /// Requests gold and pass items together, refills both lists, and gives callback the distinct
    /// product ids across both in response order. For example, paid ids A and B plus pass id A give
    /// [A, B]. A null PaidItems or PassItems is skipped rather than treated as failure, so callback
    /// can receive an empty list.
    /// </summary>
    public void InitializeIAPManager(Action<List<string>> callback, Action failEvent, MonoBehaviour receiveObj)
    {
        ResetGoldList();
        PBShopList pbQuest = new PBShopList { CategoryTypes = new List<int> { (int)EShopItemType.GOLD, (int)EShopItemType.PASS } };
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbQuest, receiveObj,
            (EWebSockResult i_Result, object i_pbRespObj) =>
            {
                var resp = i_pbRespObj as PBShopListResp;
                // The error check runs before any field of resp is read, and on that path
                // failEvent is the only callback run.
                if (resp.CheckNull() || i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                {
                    failEvent();
                    return;
                }

                List<string> reData = new List<string>();
                if (resp.PaidItems != null)
                {
                    foreach (var item in resp.PaidItems)
                    {
                        paidItemList.Add(item);
                        if (!reData.Contains(item.ProductId))
                        {
                            reData.Add(item.ProductId);
                        }
                    }
                }

                if (resp.PassItems != null)
                {
                    foreach (var item in resp.PassItems)
                    {
                        passItemList.Add(item);
                        // A product id already collected from the paid items is not added a second
                        // time for a pass item.
                        if (!reData.Contains(item.ProductId))
                        {
                            reData.Add(item.ProductId);
                        }
                    }
                }

                

                callback(reData);
            }, EWebSockSelect.Request);
    }
    public void InitializeGoldShopList(Action callback, Action failEvent, MonoBehaviour receiveObj)
    {
        // Only a non-empty cached list short-circuits the request. A list left empty by an earlier
        // response still triggers a new request.
        if (paidItemList!=null && paidItemList.Count > 0)
        {
            callback();
            return;
        }
        PBShopList pbQuest = new PBShopList { CategoryTypes = new List<int> { (int)EShopItemType.GOLD } };
        // The list is replaced before the send, so GetPaidItemList returns an empty list until the
        // response arrives, and it stays empty if the request fails.
        paidItemList = new List<PBShopListResp.PaidItem>();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbQuest, receiveObj,
            (EWebSockResult i_Result, object i_pbRespObj) =>
            {
                var resp = i_pbRespObj as PBShopListResp;
                if (resp.CheckNull() || i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                {
                    failEvent();
                    return;
                }

                if (resp.PaidItems!=null)
                {
                    foreach (var item in resp.PaidItems)
                    {
                        paidItemList.Add(item);
                    }
                }
                else
                {
                    // Unlike InitializeIAPManager, a missing PaidItems array counts as failure
                    // here.
                    failEvent();
                    return;
                }

                callback();
            }, EWebSockSelect.Request);
    }

    public void InitializePassShopList(Action callback, Action failEvent, MonoBehaviour receiveObj, int buyDay = 0,bool forceUpdage = false)
    {
        // forceUpdage skips the cache check, so the pass list is cleared and fetched again even
        // when it already has entries.
        if (!forceUpdage && passItemList!=null && passItemList.Count > 0)
        {
            callback();
            return;
        }
        PBShopList pbQuest = new PBShopList { CategoryTypes = new List<int> { (int)EShopItemType.PASS } };
        passItemList = new List<PBShopListResp.PassItem>();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbQuest, receiveObj,
            (EWebSockResult i_Result, object i_pbRespObj) =>
            {
                var resp = i_pbRespObj as PBShopListResp;
                if (resp.CheckNull() || i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                {
                    failEvent();
                    return;
                }

                if (resp.PassItems != null)
                {
                    foreach (var item in resp.PassItems)
                    {
                        passItemList.Add(item);
                    }
                }
                else
                {
                    failEvent();
                    return;
                }

                callback();
            }, EWebSockSelect.Request);
    }

    /// <summary>
    /// Builds productsData from the local item definitions instead of the server, wrapping each
    /// definition in scroll data. It returns at once without rebuilding when productsData already
    /// has entries, whichever initializer filled it.
    /// </summary>
    public void InitializeFromLocalDef(Action callback, Action failEvent)
    {
        //データがすでにあったらコールバック重要
        if (IsIniteShopData)
        {
            callback();
            return;
        }
        // データ構造を参照型で作ります。
        productsData = new Dictionary<EShopItemType, List<CUIShopScrollData>>();

        var cddb = CMonoSingleton<CResourceManager>.Instance.DB;
        DateTime nowTime = DateTime.Now;

        // Returns true for every definition. SetDictionary does the grouping and drops a
        // definition whose Id is already stored under the same type.
        Func<IShopItemDef, bool> converterMethod = (IShopItemDef itemDef) => {

                    CUIShopScrollData res = new CUIShopScrollData(itemDef);
                    SetDictionary(res);
                return true;
            };

    cddb.ForEachShopItemDef(converterMethod);

        callback();
    }

    /// <summary>
    /// Rebuilds productsData from the server's Shops entries for categories 1, 2 and 4 plus gold
    /// and pass. Unlike InitializeFromLocalDef, it always sends the request. The dictionary is
    /// emptied before the send, so IsIniteShopData is false until the response is processed.
    /// </summary>
    public void InitializShopData(Action callback, Action failEvent, MonoBehaviour receiveObj)
    {
        var req = new PBShopList { CategoryTypes = new List<int> { 1, 2, 4, (int)EShopItemType.GOLD, (int)EShopItemType.PASS } };

        // データ構造を参照型で作ります。
        productsData = new Dictionary<EShopItemType, List<CUIShopScrollData>>();

        CMonoSingleton<CWebSocketManager>.Instance.Send(req, receiveObj,
            (EWebSockResult i_Result, object i_pbRespObj) =>
            {
                var resp = i_pbRespObj as PBShopListResp;

                if (resp.CheckNull() || i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                {
                    failEvent();
                    return;
                }

                if (resp.Shops!=null)
                {
                    foreach (var item in resp.Shops)
                    {
                        CUIShopScrollData data = new CUIShopScrollData(item);

                        //データ追加
                        SetDictionary(data);
                    }
                }
                else
                {
                    failEvent();
                    return;
                }

                callback();
            }, EWebSockSelect.Request);
    }

    /// <summary>
    /// データのセット
    /// </summary>
    /// <param name="data"></param>
    private void SetDictionary(CUIShopScrollData data)
    {
        if (productsData == null)
        {
            productsData = new Dictionary<EShopItemType, List<CUIShopScrollData>>();
        }

        if (!productsData.ContainsKey(data.ShopItemType) ||
            productsData[data.ShopItemType] == null)
        {
            productsData[data.ShopItemType] = new List<CUIShopScrollData>();
        }

        var scrollDatas = productsData[data.ShopItemType];
        var hasKey = false;
        for (int i = 0; i < scrollDatas.Count; i++)
        {
            if (scrollDatas[i].Id == data.Id)
            {
                hasKey = true;
                break;
            }
        }
        if (!hasKey)
        {
            productsData[data.ShopItemType].Add(data);
        }
    }
    /// <summary>
    /// Returns the stored list itself, so changes by the caller affect the cache. An unknown type
    /// yields a new empty list that is not stored.
    /// </summary>
    public List<CUIShopScrollData> GetScrollDataList(EShopItemType type)
    {
        if (!productsData.ContainsKey(type))
        {
            return new List<CUIShopScrollData>();
        }

        return productsData[type];
    }

    /// <summary>
    /// Filters the boost entries to those whose boost definition exists and is flagged as in-game,
    /// keeping stored order. The result is always a new list.
    /// </summary>
    public List<CUIShopScrollData> GetInGameBoostData()
    {
        if (!productsData.ContainsKey(EShopItemType.BoostItem))
        {
            return new List<CUIShopScrollData>();
        }

        List<CUIShopScrollData> res = new List<CUIShopScrollData>();
        foreach (var data in productsData[EShopItemType.BoostItem])
        {
            var itemDef = data.GetBoostItemDef();
            if(itemDef!=null && itemDef.IsInGameItem)
            {
                res.Add(data);
            }
        }
        return res;
    }

    /// <summary>
    /// Returns the live list. It is null before any gold or IAP request and is replaced on each
    /// refetch, so a reference held earlier won't see later items.
    /// </summary>
    public List<PBShopListResp.PaidItem> GetPaidItemList()
    {
        return paidItemList;
    }

    public List<PBShopListResp.PassItem> GetPassItemList()
    {
        return passItemList;
    }

    /// <summary>
    /// データがセットされているか
    /// </summary>
    public bool IsIniteShopData
    {
        get
        {
            return productsData != null && productsData.Count > 0;
        }
    }

    /// <summary>
    /// Compares defId with the ItemId of each entry's first element and returns the first match in
    /// stored order, or null when the type or id is absent.
    /// </summary>
    public CUIShopScrollData GetShopItemData(EShopItemType type,int defId)
    {
        if (!productsData.ContainsKey(type))
        {
            return null;
        }

        foreach (var item in productsData[type])
        {
            if(item.GetElement(0).ItemId == defId)
            {
                return item;
            }
        }

        return null;
    }
}
