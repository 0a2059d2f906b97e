/*
 * Holds gacha machine and banner data fetched through the WebSocket manager. InitializeData chains
 * two requests: the ticket list first, which clears and refills the user's ticket data, then the
 * machine list, which rebuilds both dictionaries and groups machines into banners by Priority.
 * Each step calls failEvent on an error, timeout, null or FAILURE response, and the next callback
 * runs only after the data is stored. The lookup methods read these dictionaries and the user's
 * save data to build list units, decide whether a machine can run and report how many tickets are
 * held.
 */
using System;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.Events;

public class GachaDataManager : SingletonBase<GachaDataManager>
{
    public GachaDataManager()
    {
    }

    //--------------------------------------------------------
    // バナーデータ

    /// <summary>
    /// バナーデータ
    /// </summary>
    public Dictionary<int, GachaBannerData> GachaBannerDatas { get; private set; }

    /// <summary>
    /// バナーデータを取得
    /// </summary>
    /// <param name="priority"></param>
    /// <returns></returns>
    public GachaBannerData GetGachaBannerData(int priority)
    {
        // Returns null both before any data is loaded and for an unknown priority.
        if (GachaBannerDatas != null && GachaBannerDatas.ContainsKey(priority))
        {
            return GachaBannerDatas[priority];
        }
        return null;
    }

    //--------------------------------------------------------

    /// <summary>
    /// ガチャマシンデータ
    /// </summary>
    public Dictionary<int, PBGachaMachineResp.GachaMachine> GachaMachineDatas { get; private set; }

    /// <summary>
    /// ガチャマシンデータの取得
    /// </summary>
    /// <param name="machineId"></param>
    /// <returns></returns>
    public PBGachaMachineResp.GachaMachine GetGachaMachineData(int machineId)
    {
        if (GachaMachineDatas != null && GachaMachineDatas.ContainsKey(machineId))
        {
            return GachaMachineDatas[machineId];
        }
        return null;
    }

    //--------------------------------------------------------

    /// <summary>
    /// チケット情報とガチャマシン情報の初期化
    /// </summary>
    public void InitializeData(Action callback, Action failEvent, MonoBehaviour receiveObj)
    {
        // Tickets load before machines. A ticket failure calls failEvent and the machine request
        // is never sent.
        InitializeTicketData(() => 
        {
            InitializGachaMachineData(callback, failEvent, receiveObj);
        },
        failEvent,
        receiveObj);
    }

    /// <summary>
    /// ガチャマシンデータの初期化
    /// </summary>
    public void InitializGachaMachineData(Action callback, Action failEvent, MonoBehaviour receiveObj)
    {
        //==========================================
        // データを初期化して、ガチャマシンのビジュアルデータを取得する
        GachaBannerDatas = new Dictionary<int, GachaBannerData>();
        // Both dictionaries are replaced with empty ones before the request, so lookups return
        // null until the response fills them, and they stay empty on failure.
        GachaMachineDatas = new Dictionary<int, PBGachaMachineResp.GachaMachine>();

        var setData = new PBGachaMachine();

        CMonoSingleton<CWebSocketManager>.Instance.Send(setData, receiveObj, (EWebSockResult i_Result, object i_pbRespObj) =>

        {
            var result = i_pbRespObj as PBGachaMachineResp;
            // Error and Timeout count as failures before the response is examined; a response of
            // another type becomes null through the as cast.
            if(i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || result.CheckNull())
            {
                failEvent();
                return;
            }
            if(result.status == PBGachaMachineResp.Status.FAILURE)
            {
                failEvent();
                return;
            }

            // A null machine list counts as a failure, while an empty list succeeds with no
            // banners.
            if (result.GachaMachines != null)
            {
                foreach (var machine in result.GachaMachines)
                {
                    // Machines with the same Priority share one banner, created the first time
                    // that priority appears. Later machines overwrite BannerPath and infoURL, and
                    // each one registers its id through SetMachineId with two flags: Rotate == 1
                    // and whether it is paid with tickets.
                    if (!GachaBannerDatas.ContainsKey(machine.Priority))
                    {
                        // 存在していないバナー情報の場合、初期化した上でディクショナリーに入れてください
                        var additionData = new GachaBannerData(machine.Priority);
                        GachaBannerDatas.Add(additionData.Prioryty, additionData);
                    }
                    var selectBanner = GachaBannerDatas[machine.Priority];
                    selectBanner.BannerPath = machine.IconResPath;
                    selectBanner.infoURL = machine.ProvisionUrl;

                    selectBanner.SetMachineId(machine.Rotate == 1, machine.PriceType == PBGachaMachineResp.GachaPriceType.TICKET, machine.MachineId);

                    // MachineId must be unique in the response because Dictionary.Add throws on a
                    // repeated key.
                    GachaMachineDatas.Add(machine.MachineId, machine);
                }
            }
            else
            {
                failEvent();
                return;
            }

            if (callback != null)
            {
                callback();
            }
        }
        , EWebSockSelect.Request);
    }

    /// <summary>
    /// ガチャチケットの一覧を取得
    /// </summary>
    public void InitializeTicketData(Action callback, Action failEvent, MonoBehaviour receiveObj)
    {
        //==========================================
        // 一度チケット情報を初期化する 
        CMonoSingleton<CSaveDataManager>.Instance.UserData.RemoveAllGachaTicketData();

        // Ticket data was cleared just above, before the request is sent, so after a failed
        // request the user has no ticket entries until a later call succeeds.
        var setData = new PBGachaTickets();

        CMonoSingleton<CWebSocketManager>.Instance.Send(setData, receiveObj, (EWebSockResult i_Result, object i_pbRespObj) =>

        {
            var result = i_pbRespObj as PBGachaTicketsResp;
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || result.CheckNull())
            {
                failEvent();
                return;
            }
            // Unlike the machine request, a null ticket list is caught here together with FAILURE.
            if (result.status == PBGachaTicketsResp.Status.FAILURE || result.GachaTickets == null)
            {
                failEvent();
                return;
            }

            foreach (var gachaTicket in result.GachaTickets)
            {
                CMonoSingleton<CSaveDataManager>.Instance.UserData.SetGachaTicketData(new CUserGachaTicketData(gachaTicket));
            }
            callback();
        }
        , EWebSockSelect.Request);
    }

    /// <summary>
    /// ガチャリストユニットの作成
    /// </summary>
    public CGacha_ListUnit CreateGachaListUnit(int machineId, MonoBehaviour mono)
    {
        var getMachine = GetGachaMachineData(machineId);
        if (getMachine == null)
        {
            // 不明な情報
            return null;
        }

        //==================================================
        // ListUnitを作成

        var listUnit = mono.GetOrAddComponent<CGacha_ListUnit>();
        // The unit is taken from the passed MonoBehaviour's object and filled with the machine
        // data; an unknown id returned null above.
        listUnit.SetData(getMachine);

        return listUnit;
    }

    /// <summary>
    /// 指定したマシンを回すことができるかどうか
    /// </summary>
    /// <param name="machineId"></param>
    /// <returns></returns>
    public bool HaveNeedRunMachine(int machineId)
    {
        var fullData = GetGachaMachineData(machineId);
        if (fullData == null)
        {
            // データがない場合は、回せない
            return false;
        }

        // A machine in service can run whatever the price or balance.
        if (fullData.ServiceFlag)
        {
            // サービス中は必ずできるのでtrue
            return true;
        }

        switch (fullData.PriceType)
        {
            // GOLD is checked against RMoney and MEDAL against GMoney. For example, Price 300 with
            // RMoney 250 gives false.
            case PBGachaMachineResp.GachaPriceType.GOLD:
                // ゴールドで支払う
                return CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney >= fullData.Price;

            case PBGachaMachineResp.GachaPriceType.MEDAL:
                // メダルで支払う
                return CMonoSingleton<CSaveDataManager>.Instance.UserData.GMoney >= fullData.Price;

            case PBGachaMachineResp.GachaPriceType.TICKET:
                // チケットで支払う
                IUserGachaTicketData ticketData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetGachaTicketData(fullData.TicketId);
                if (ticketData == null)
                {
                    // チケットがない時点で回すことができない
                    return false;
                }
                // Needs at least Price tickets: Count 10 against Price 10 gives true, and 9 gives
                // false.
                return (ticketData.Count >= fullData.Price);
        }

        // Any other price type cannot run.
        return false;
    }

    /// <summary>
    /// ガチャチケットの所持数の取得
    /// </summary>
    public int GetNeedTicketCount(int machineId)
    {
        // Returns the held count of the machine's ticket, not the price. It gives 0 for an unknown
        // machine, a machine in service, a non-ticket price or a missing ticket entry.
        var fullData = GetGachaMachineData(machineId);
        if (fullData == null)
        {
            // データがない場合は、0
            return 0;
        }

        if(fullData.ServiceFlag)
        {
            // サービス中は無料なので0
            return 0;
        }

        if (fullData.PriceType != PBGachaMachineResp.GachaPriceType.TICKET)
        {
            // チケット支払いでない場合は取得する必要がない
            return 0;
        }

        // 指定した所持数を取得
        IUserGachaTicketData ticketData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetGachaTicketData(fullData.TicketId);
        if (ticketData != null)
        {
            return ticketData.Count;
        }
        return 0;
    }
}
