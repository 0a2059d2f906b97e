/*
 * Weapon repair screen, created once from a prefab and reused. Opening it shows the weapon list
 * with type Unknown, and choosing a weapon fills the status panel and sets the selection that the
 * repair, speed repair, immediate completion and receive buttons act on. Paid actions check the
 * balance (GMoney for normal repair, RMoney for the gold actions), ask for confirmation, send a
 * request under a tap lock and report the result in a shared OK dialog. Replies update local
 * weapon data: repair times when a repair starts, a cleared repair on completion. Dialogs push
 * close actions onto BackHistoryManager, and their buttons invoke them so both paths close alike.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using Pb;
using UnityEngine.Events;

public partial class WeaponRepairWindow : MonoBehaviour
{
    [SerializeField] WeaponRepairStatusPanel statusPanel;
    [SerializeField] Animator statusPanelAnimator;

    // ステータスパネルのデータを修正する用の画面関連
    [SerializeField] private CUICmnMessageWin repairWindow;
    [SerializeField] private CUICmnMessageWin m_CmnMessageWin;
    [SerializeField] private CUICmnMessageWin m_GoldShopWin;
    [SerializeField] private ShopGoldListPanel goldBuyPanel;

    [SerializeField] SelectWeaponList weaponList;
    [SerializeField] Animator weaponListPannelAnimator;// 武器一覧のアニメーメーター

    [SerializeField] GameObject TapLock;

    /// <summary>
    /// Set by OnClickWeaponList, and every repair action dereferences it, so a weapon must be
    /// picked first; cleared by Open and after a finished repair.
    /// </summary>
    private IUserWeaponData nowSelectWeaponData = null;

    /// <summary>
    /// Single reused instance; created only while null, and Close just deactivates it.
    /// </summary>
    private static WeaponRepairWindow m_Instance = null;

    /// <summary>
    /// Seconds waited for the exit animations before deactivating.
    /// </summary>
    [SerializeField] private float closeTime = 0.6f;

    /// <summary>
    /// Records that a pause has been seen, so only a pause followed by a resume triggers a time
    /// sync and a list refresh.
    /// </summary>
    private bool isSuspended;

    public static WeaponRepairWindow GetInstance(Transform i_Parent)
    {
        if (m_Instance == null)
        {
            GameObject obj = GameObject.Instantiate(
            CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/WeaponRepairWindow"),
            new Vector3(0f, 0f, 0f), Quaternion.identity)
            as GameObject;
 
            // If instantiation does not give a GameObject, null is returned and nothing is opened.
            if (obj == null)
            {
                return null;
            }
 
            m_Instance = obj.GetComponent<WeaponRepairWindow>();
        }
 
        if (i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }
        // Reset on each call so a reused window sits at its parent's origin.
        m_Instance.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_Instance.Open();
        return m_Instance;
    }

    public void Open()
    {
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.WeaponRepair);
        gameObject.SetActive(true);
        nowSelectWeaponData = null;
        statusPanel.gameObject.SetActive(false);//ステータスパネルを閉じる
        StartCoroutine(OnClickCategoryButtonCoroutine());
    }

    IEnumerator OnClickCategoryButtonCoroutine()
    {
        weaponList.gameObject.SetActive(true);
        // OpenCommonDialog repeats this same call after each dialog closes, so the list is rebuilt
        // after every result.
        weaponList.OpenWeaponList(EWeaponType.Unknown, null, Vector3.zero);
        yield return new WaitForSeconds(closeTime);
    }
 
    public void OnClickWeaponList(SelectWeaponListNode node)
    {
        weaponList.SelectNodePickUp(node);
        statusPanel.SetCurrentWeapon(node.CacheData);
        nowSelectWeaponData = (IUserWeaponData)node.CacheData;
    }

    #region 修理(無料)
    /// <summary>
    /// 修理ボタンが押されたとき
    /// </summary>
    public void OnClickRepairButton()
    {

        // GMoney is compared with the cost derived from the repair duration; if it is short, an OK
        // dialog shows the required amount and no request is sent.
        uint gmoney = CMonoSingleton<CSaveDataManager>.Instance.UserData.GMoney;
        int minute = CUserData.CalcWeaponRepairDuration(nowSelectWeaponData);
        int GMoneyCost = CUserData.CalcWeaponRepairPriceGMoney(minute);


        if (gmoney < GMoneyCost)//Medalが足りていなかったら中断
        {
            string des = " 必要Medal：" + GMoneyCost;
            OpenCommonDialog("Medalが不足しています", des, () => {});
            return;
        }

        repairWindow.IsVisible = true;//ウインドウを表示
        repairWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        // The duration is read as seconds, so 5400 shows as 01:30:00 in the main text.
        TimeSpan syokon = new TimeSpan(0, 0, minute);

        repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.Header, "必要Medal："+ GMoneyCost.ToString());
        repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.MainText, "修理時間：" + syokon.ToString());
        
        // 装備されているキャラを元に追記説明文を付与する
        ICharacterDef charDef = nowSelectWeaponData.GetWeaponEquipCharacterData() as ICharacterDef;
        // An equipped weapon gets a note that it will be unequipped during repair; otherwise the
        // line is cleared, since the gold confirmation reuses this window.
        if (charDef != null)
        {
            repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.Option01, "※修理中の武器は装備から外れます");
        }
        else
        {
            repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.Option01, string.Empty);
        }

        // バックキーがタップされた場合のイベント処理を登録する
        BackHistoryManager.Instance.AddAction(
            () =>
            {
                repairWindow.Close(
                    () =>
                    {
                        repairWindow.IsVisible = false;
                    }
                );
            }
        );

        // The back entry is pushed before the window opens. The button callback calls InvokeAction
        // for both OK and Cancel, which runs that entry and closes the window; button 0 is OK and
        // starts the request under the tap lock.
        repairWindow.OnButtonClickCallback = (buttonId) => {
            if (buttonId == 0)//Okボタンが押されたとき
            {
                TapLock.SetActive(true);
                WeaponRepair();
            }

            BackHistoryManager.Instance.InvokeAction();
            return;
        };

        repairWindow.Open(null, 0f, null);
    }

    void WeaponRepair()
    {
        TapLock.SetActive(true);

            ICharacterDef charDef = nowSelectWeaponData.GetWeaponEquipCharacterData() as ICharacterDef;
            PBWeaponRepair req = new PBWeaponRepair();
            req.WeaponId = nowSelectWeaponData.BelongingId;
            // The name is read before sending and used in every reply message.
            string wpnName = nowSelectWeaponData.Def.Name;

            CMonoSingleton<CWebRequestManager>.Instance.Send(req, this,delegate (EWebSockResult i_Result, object i_pbRespObj) {
                // Input is unlocked first, so every reply path, errors included, frees it.
                TapLock.SetActive(false);
            //サーバからの返信があったとき
            string mess = string.Empty;
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)//エラーだったら中断
            {
                mess += wpnName + "の修理が開始できませんでした。";
                OpenCommonDialog("サーバエラー", mess);
                return;
            }

            PBWeaponRepairResp resp = i_pbRespObj as PBWeaponRepairResp;

            if(resp.status == PBWeaponRepairResp.Status.SUCCESS)//成功したとき
            {
                //サーバーとの時間同期
                CMonoSingleton<CWebRequestManager>.Instance.SetServerDiff(resp.RepairStartDate);

                // The server's start and end dates are stored, so the status panel countdown
                // follows server time; the clock offset is set from the start date just before.
                SetRepairTime(nowSelectWeaponData, resp.RepairStartDate, resp.RepairEndDate);

                mess += wpnName + "の修理を開始しました";//メッセージを設定
                CMonoSingleton<NotificationManager>.Instance.ReSetNotification();
                // The status panel and fund panel refresh only when this dialog closes; the
                // unequip steps below run at once.
                OpenCommonDialog("修理開始", mess, () =>
                {
                    statusPanel.SetCurrentWeapon(nowSelectWeaponData);
                    CUIFundagePanel.instance.ServerSync(false);
                });

                {
                    // Play character id, compared with the reply's CharacterId to decide whether
                    // the home scene display must change.
                    int playIndex = CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId;


                        // 武器を外しておく
                        if (resp.CharacterId > 0 && 0 < resp.SlotIndex)
                        {
                            // The reply's slot index is 1-based and needs a positive CharacterId,
                            // so SlotIndex 1 becomes slot 0; a SlotIndex of 0 skips this block.
                            int equipSlot = resp.SlotIndex - 1;
                            IUserCharacterData userCharacterData
                                = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(resp.CharacterId);
                            userCharacterData.RemoveEquipWeapoon(equipSlot);
                            if (resp.CharacterId == playIndex)
                            {
                                // 装備情報の更新
                                // メーカー武器情報の作り直し(解除された分)
                                List<IUserWeaponData> weaponDatas = new List<IUserWeaponData>();
                                // Rebuilds the play character's four slots in order, keeping null
                                // placeholders so list positions match slot indices.
                                for (int i = 0; i < 4; ++i)
                                {
                                    IUserWeaponData wpData = userCharacterData.GetWeaponDataFromSlot(i);
                                    if (null != wpData)
                                    {
                                        weaponDatas.Add(wpData);
                                    }
                                    else
                                    {
                                        weaponDatas.Add(null);
                                    }
                                }
                                

                            HomeSceneManager.instance.CharacterController.CharacterPanel.setEquipmentDetails(weaponDatas);

                                // 初期装備に変更して画面を作り直す
                                // ホームシーンの更新
                                if (equipSlot == 0)
                                {
                                    // Emptying slot 0 switches the displayed weapon to the default
                                    // weapon of the Natural maker before the details refresh.
                                    int newWeaponId
                                        = CResourceManager.DefaultWeaponDictionary[(long)EWeaponMaker.Natural];
                                    HomeSceneManager.instance.CharacterController.changeWeapon(newWeaponId);
                                }
                                HomeSceneManager.instance.CharacterController.updateCharacterDetails(playIndex);
                            }
                        }
                }
            }
            else//失敗したら
            {
            // Any status other than SUCCESS leaves local data untouched and shows the same message
            // as a network error.
            mess += wpnName + "の修理が開始できませんでした。";
            OpenCommonDialog("サーバエラー", mess);
            }
        });
    }

    #endregion


    #region 即時完了
    public void OnClickImmediateCompletionButton()
    {
        // Passes true for immediate completion, while OnClickSpeedRepairButton passes false; the
        // flag reaches both the price and the request.
        CheckGoldRepair(true);
    }

    #endregion

    #region Gold修理

    public void OnClickSpeedRepairButton()
    {
        CheckGoldRepair(false);
    }
    /// <summary>
    /// 修理ボタンが押されたとき
    /// </summary>
    private void CheckGoldRepair(bool isImmediate)
    {
        int minute = CUserData.CalcWeaponRepairDuration(nowSelectWeaponData);
        // The price comes from the same duration as a normal repair, together with the flag; if
        // RMoney is below it, the gold shop prompt opens instead.
        int GoldCost = CUserData.CalcWeaponInstantRepairPriceRMoney(minute, isImmediate);

        if (GoldCost > CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney)//Goldが足りていなかったら中断
        {
            OpenNoGoldWindow(GoldCost);
            return;
        }

        repairWindow.IsVisible = true;//ウインドウを表示
        repairWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;

        repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.Header, "必要Gold：" + GoldCost.ToString());
        // The main text is cleared because the shared window may still hold the repair time from a
        // normal repair confirmation.
        repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.MainText, string.Empty);
        
        // 装備されているキャラを元に追記説明文を付与する
        ICharacterDef charDef = nowSelectWeaponData.GetWeaponEquipCharacterData() as ICharacterDef;
        if (charDef != null)
        {
            repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.Option01, "※修理中の武器は装備から外れます");
        }
        else
        {
            repairWindow.SetMessageText((int)CUICmnMessageWin.TextContent.Option01, string.Empty);
        }

        // バックキーがタップされた場合のイベント処理を登録する
        BackHistoryManager.Instance.AddAction(
            () =>
            {
                repairWindow.Close(
                    () =>
                    {
                        repairWindow.IsVisible = false;
                    }
                );
            }
        );

        // Same closing path as the normal repair: the button invokes the back entry pushed above
        // for both OK and Cancel, and the tap lock is set before the request.
        repairWindow.OnButtonClickCallback = (buttonId) => {
            if (buttonId == 0)//Okボタンが押されたとき
            {
				TapLock.SetActive(true);
                WeaponSpeedRepair(isImmediate);
            }
            BackHistoryManager.Instance.InvokeAction();
            return;
        };

        repairWindow.Open(null, 0f, null);
    }

    void WeaponSpeedRepair(bool isImmediate)
    {
            PBWeaponSpeedRepair req = new PBWeaponSpeedRepair();
            req.WeaponId = nowSelectWeaponData.BelongingId;
            // The flag tells the server which of the two gold actions this is.
            req.ImmediateCompletion = isImmediate;
            string wpnName = nowSelectWeaponData.Def.Name;
            var userData = CMonoSingleton<CSaveDataManager>.Instance;

            string mess = string.Empty;

            CMonoSingleton<CWebRequestManager>.Instance.Send(req, this, delegate(EWebSockResult i_Result, object i_pbRespObj) {
            TapLock.SetActive(false);
            //サーバからの返信があったとき
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)//エラーだったら中断
            {
                Debug.Log("Error");
                mess += wpnName + "の即時完了が行えませんでした。";
                OpenCommonDialog("サーバーエラー", mess);
                return;
            }

            PBWeaponSpeedRepairResp resp = i_pbRespObj as PBWeaponSpeedRepairResp;

            // Success finishes the repair locally at once; failure re-syncs server time and leaves
            // local data as it is.
            if (resp.status == PBWeaponSpeedRepairResp.Status.SUCCESS)//成功したとき
            {
                FinishRepair();
                CMonoSingleton<NotificationManager>.Instance.ReSetNotification();
            }
            else//失敗したら
            {
                StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync());

                mess += wpnName + "の即時完了が行えませんでした。";
                OpenCommonDialog("サーバーエラー", mess);
            }
        });
    }

    #endregion


    #region 修理受け取り

    public void OnClickFinishRepairButton()
    {
        WeaponRepairFinish();
    }

    void WeaponRepairFinish()
    {
            PBWeaponRepairReceipt req = new PBWeaponRepairReceipt();
            req.WeaponIds = new List<long>();
            // Only the selected weapon is sent, as a one-item list.
            req.WeaponIds.Add(nowSelectWeaponData.BelongingId);
            string wpnName = nowSelectWeaponData.Def.Name;

            string mess = string.Empty;

        CMonoSingleton<CWebRequestManager>.Instance.Send(req, this, delegate (EWebSockResult i_Result, object i_pbRespObj) {
            //サーバからの返信があったとき
            Debug.Log(i_Result);
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)//エラーだったら中断
            {
                mess += wpnName + "の修理が開始できませんでした。";
                OpenCommonDialog("サーバーエラー", mess);
                return;
            }
            PBWeaponRepairReceiptResp resp = i_pbRespObj as PBWeaponRepairReceiptResp;

            bool isSucceed = true;

            PBWeaponRepairReceiptResp.RepairReceipt repairReceipetResp = null;
            // Only the first receipt is read; a missing reply, an empty list or a non-SUCCESS
            // status all count as failure.
            if (resp != null && resp.RepaireReceipts != null && resp.RepaireReceipts.Count > 0)
            {
                repairReceipetResp = resp.RepaireReceipts[0];
            }

            if (repairReceipetResp == null || repairReceipetResp.status != PBWeaponRepairReceiptResp.RepairReceipt.Status.SUCCESS)
            {
                isSucceed = false;
            }

            if (!isSucceed)//失敗したら
            {
                mess += wpnName + "の修理が開始できませんでした。";
                OpenCommonDialog("サーバーエラー", mess);
                
            // A failed receipt also re-syncs server time.
            StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync());
            }else
                FinishRepair();
            
        });
    }
    #endregion

    public void Close()
    {
        StartCoroutine(closeCoroutine());
    }

    private IEnumerator closeCoroutine()
    {
        //アニメーションを再生
        weaponListPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);//武器一覧パネル
        statusPanelAnimator.Play(GameDef.ExitSubSceneAnimationName);//右側のステータスパネル
        // After closeTime, 0.6 seconds by default, the window is deactivated; the instance is kept
        // for reuse.
        yield return new WaitForSeconds(closeTime);
        gameObject.SetActive(false);//winを閉じる
    }


    /// <summary>
    /// 修理時間をセット
    /// </summary>
    private void SetRepairTime(IUserWeaponData data, long i_BeginTime,long i_EndTime)
    {
        // SetRepair is applied to the passed object, which is then wrapped in a new
        // CUserWeaponData and stored with SetWeaponData.
        data.SetRepair( i_BeginTime, i_EndTime);
        CUserWeaponData newUserWeaponData = new CUserWeaponData(data);
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetWeaponData(newUserWeaponData, false);
    }

    /// <summary>
    /// 武器の修理を完了したのでセット
    /// </summary>
    /// <param name="data"></param>
    private void SetRepairFinish(IUserWeaponData data)
    {
        CUserWeaponData newUserWeaponData = new CUserWeaponData(data);
        // The repair is reset on the new object built from data, and that object is what gets
        // stored.
        newUserWeaponData.ResetRepair();
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetWeaponData(newUserWeaponData, false);
    }

    /// <summary>
    /// Goldが足りません
    /// ショップのWindowを開く
    /// </summary>
    private void OpenNoGoldWindow(int cost)
    {
        m_GoldShopWin.IsVisible = true;
        m_GoldShopWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;

        // The header shows the required RMoney cost.
        m_GoldShopWin.SetMessageText((int)CUICmnMessageWin.TextContent.Header, "必要Gold：" + cost.ToString());

        // バックキーがタップされた場合のイベント処理を登録する
        BackHistoryManager.Instance.AddAction(
            () =>
            {
                m_GoldShopWin.Close(
                    () =>
                    {
                        m_GoldShopWin.IsVisible = false;
                    }
                );
            }
        );

        m_GoldShopWin.OnButtonClickCallback = (buttonId) => {
            // The prompt's own back entry is invoked first, closing it for both buttons; OK then
            // opens the gold list.
            BackHistoryManager.Instance.InvokeAction();
            if (buttonId == 0)
            {
                // Closing the gold list by its own means pops the back entry pushed below.
                goldBuyPanel.SetCloseAction(() =>
                {
                    // バック履歴から自身の閉じ処理を除外する
                    BackHistoryManager.Instance.PopAction();
                }
                );

                goldBuyPanel.OpenList();


                BackHistoryManager.Instance.AddAction(
                    () =>
                    {
                        // The close action is cleared first, so closing through back does not also
                        // run the PopAction attached above.
                        goldBuyPanel.SetCloseAction(null);
                        goldBuyPanel.CloseList();
                    }
                );
            }

            // OKの時はGold画面を開いて、キャンセルを押したらか画面を開閉する
            return;
        };

        m_GoldShopWin.Open(null, 0f, null);
    }

    private void FinishRepair()
    {
        // Stores the cleared repair, then builds the message while the selection is still set.
        SetRepairFinish(nowSelectWeaponData);

        string mess = nowSelectWeaponData.Def.Name + "の修理を完了しました";
        this.OpenCommonDialog("修理完了", mess, () =>
        {
            // The selection is cleared on close, and SetCurrentWeapon(null) hides the status
            // panel.
            nowSelectWeaponData = null;
            statusPanel.SetCurrentWeapon(nowSelectWeaponData);
            CUIFundagePanel.instance.ServerSync(false);
        });
    }


    private void OpenCommonDialog(string title, string message, System.Action callback = null)
    {
        m_CmnMessageWin.IsVisible = true;
        m_CmnMessageWin.TitleText = title;//ウインドウのタイトルを仕えるように
        m_CmnMessageWin.SetMessageText((int)CUICmnMessageWin.TextContent.Header, message);
        m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        // Closing runs the caller's callback and then reopens the weapon list, so every result
        // dialog ends with a fresh list.
        BackHistoryManager.Instance.AddAction(
            () =>
            {
                m_CmnMessageWin.Close(
                    () =>
                    {
                        m_CmnMessageWin.IsVisible = false;
                        if (callback != null)
                        {
                            callback();
                        }
			weaponList.OpenWeaponList(EWeaponType.Unknown, null, Vector3.zero);
                    }
                );
            }
        );

        // The OK button just invokes the back entry above, so the button and the back key close
        // the dialog the same way.
        m_CmnMessageWin.OnButtonClickCallback = (buttonId) => {
              BackHistoryManager.Instance.InvokeAction();
            return;
        };
        m_CmnMessageWin.Open(null,-1f,null);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus){ // ポーズ開始時
            if (isSuspended){
                return;
            }
            isSuspended = true;
        }
        else{ // ポーズ終了時
            if ( ! isSuspended){
                return;
            }
            isSuspended = false;
            StartCoroutine(TimeSyncUpDate());
        }
    }

    IEnumerator TimeSyncUpDate()
    {
        // Yielding the sync coroutine waits for it to finish, so the list refresh uses the synced
        // time.
        yield return CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync();
        weaponList.ForceUpdateWeaponList();
        yield return null;
    }
}
