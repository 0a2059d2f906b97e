/*
 * Sends protobuf requests to the game server one at a time over HTTP POST and turns each reply
 * into a callback result or an error window. Send queues a request, and SendSeriesCoroutine drains
 * the queue in order through SendRequestCoroutine. That method posts a hex-encoded header, the
 * payload, and an HMAC-SHA256 signature keyed by the device id, then waits up to timeOut seconds.
 * A reply whose command number is one more than the request's is passed back as Success; any other
 * number goes to CheckErrorStatus, which may open a message window and load the title or home
 * scene. GameStartCoroutine waits until DispatchCoroutine has succeeded, because a successful
 * dispatch replaces the host URL and fills the server settings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using pb = global::Pb;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

/// <summary>
/// webリクエストを管理するclass
/// </summary>
public class CWebRequestManager : CMonoSingleton<CWebRequestManager>
{
    /// <summary>
    /// Editor-set switch. Any value other than None sends every decoded reply down the error path
    /// with a made-up PBError whose reason is this enum's integer value.
    /// </summary>
    [Header("Network error simulator")]
    [SerializeField]
    NetworkErrorSimulator networkError;

    /// <summary>
    /// コルーチン
    /// </summary>
    Coroutine sendCoroutine;
    /// <summary>
    /// デバイスを識別するためのキーのキャッシュ
    /// </summary>
    string m_uiid;
    /// <summary>
    /// デバッグ用のError表示タイプ
    /// </summary>
    [SerializeField]
    int errorType;
    /// <summary>
    /// 強制画面遷移先
    /// </summary>
    [SerializeField]
    Pb.PBError.ForceTransition forceTransition;



    /// <summary>
    /// ディスパッチが正常に受信できたか
    /// </summary>
    bool dispatchsuccess;
    /// <summary>
    /// ディスパッチ失敗時の再接続フラグ
    /// </summary>
    bool dispatchReconect;

    /// <summary>
    /// 送信したホスト
    /// </summary>
    string sendUrl = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://api.game.example";
    /// <summary>
    /// リクエストが途中で途切れるので対処
    /// </summary>
    [Space]
    public float timeOut = 10f;

    /// <summary>
    /// データ送信順前後防止
    /// </summary>
    Queue<SendEvent> sendEventList = new Queue<SendEvent>();

    /// <summary>
    /// デバッグ表示用のエラーメッセージ詳細
    /// </summary>
    [SerializeField]
    string detail = string.Empty;

    /// <summary>
    /// ネットワークエラーシミュレーター
    /// Editor上でレスポンスのエラーチェックに使用する
    /// </summary>
    enum NetworkErrorSimulator
    {
        None = 0,
        /// <summary>
        /// The value 2 matches reason case 2 in CheckErrorStatus, so choosing it shows the
        /// maintenance window.
        /// </summary>
        MaintenanceError = 2,
    }

    /// <summary>
    /// 送信URL
    /// </summary>
    public string URL { get { return sendUrl; } }
    /// <summary>
    /// 登録済みの判定に使うデータファイル名
    /// </summary>
    public string SaveFileKey { get { return "save_reg.dat"; } }
    /// <summary>
    /// 「info」のURL
    /// </summary>
    public string InfomationUrl { get; set; }
    /// <summary>
    /// 「help」のURL
    /// </summary>
    public string HelpUrl { get; set; }
    /// <summary>
    /// 「terms of service」のURL
    /// </summary>
    public string TermsOfServiceUrl { get; set; }
    /// <summary>
    /// 「contact us」のURL
    /// </summary>
    public string ContactUsUrl { get; set; }
    /// <summary>
    /// PhotonServerのドメイン
    /// </summary>
    public string PhotonServerDomain { get; set; }
    /// <summary>
    /// 待機時間
    /// </summary>
    public int BattleRoyalWaitTime { get; set; }

    /// <summary>
    /// 戦闘開始
    /// </summary>
    public int BattleRoyalRoomCloseTime { get; set; }

    /// <summary>
    /// 他プレイヤーの対戦準備開始待ち時間
    /// </summary>
    public int BattleRoyalWaitMatchReadyTime { get; set; }

    /// <summary>
    /// シーン遷移終了待ち時間
    /// </summary>
    public int BattleRoyalSceneChangeTime { get; set; }

    /// <summary>
    /// フィールド生成終了待ち時間
    /// </summary>
    public int BattleRoyalFieldCreateTime { get; set; }

    /// <summary>
    /// サーバ一時差分
    /// </summary>
    static TimeSpan ServerDiff = TimeSpan.Zero;
    /// <summary>
    /// ENEMYSTAGEかどうか（非公開関数に限定）
    /// </summary>
    public static bool isNonStage = false;

    /// <summary>
    /// データ送信用クラス
    /// 送信順序執行用
    /// </summary>
    private class SendEvent
    {
        /// <summary>
        /// Request message that is serialized as the payload ("send2") for this queue entry.
        /// </summary>
        public Pb.PBBase sendPbBase;
        public UnityAction<EWebSockResult, object> i_Callback;
        public object CallbackObj;
        public bool BackKeyDisable;
        /// <summary>
        /// True when a MonoBehaviour owner was supplied. The callback is then skipped if that owner
        /// has been destroyed before the reply arrives.
        /// </summary>
        public bool CallbackMono;
        public SendEvent(Pb.PBBase sendPbBase, UnityAction<EWebSockResult, object> i_Callback, MonoBehaviour i_CallbackObj, bool backKeyDisable)
        {
            this.sendPbBase = sendPbBase;
            this.i_Callback = i_Callback;
            this.CallbackObj = i_CallbackObj;
            this.BackKeyDisable = backKeyDisable;
            // ReferenceEquals tests the plain C# reference, while != null uses Unity's overloaded
            // equality, which also treats destroyed objects as null. Both checks must pass for the
            // owner to count.
            CallbackMono = i_CallbackObj != null && !ReferenceEquals(i_CallbackObj, null);
        }
    }

    /// <summary>
    /// データ送信メソッド
    /// </summary>
    /// <param name="i_pbSendData">送信データ</param>
    /// <param name="i_CallbackObj">コールバック先の参照</param>
    /// <param name="i_Callback">コールバック</param>
    /// <param name="i_SocketSelect">とりあえず、Requestのみ</param>
    /// <param name="backKeyDisable"></param>
    public void Send(Pb.PBBase i_pbSendData, MonoBehaviour i_CallbackObj = null, UnityAction<EWebSockResult, object> i_Callback = null, EWebSockSelect i_SocketSelect = EWebSockSelect.Request, bool backKeyDisable = true)
    {
        // インスタンス化してなかったらインスタンス化しとく
        if (sendEventList == null)
        {
            // Rebuilds the queue if the field is null. An empty queue means no drain coroutine is
            // running, so the first request both enqueues and starts one. Later calls only
            // enqueue, and the running coroutine picks them up because it removes an entry only
            // after that entry's send has finished.
            sendEventList = new Queue<SendEvent>();
        }

        // 順序実行中かどうか
        if (sendEventList.Count <= 0)
        {
            // 追加して送信開始
            sendEventList.Enqueue(new SendEvent(i_pbSendData, i_Callback, i_CallbackObj, backKeyDisable));

            // 送信コルーチン起動
            StartCoroutine(SendSeriesCoroutine());
        }
        else
        {
            // 追加だけしとく
            sendEventList.Enqueue(new SendEvent(i_pbSendData, i_Callback, i_CallbackObj, backKeyDisable));
        }
    }

    /// <summary>
    /// データ送信メソッド（順序制御付き）
    /// </summary>
    /// <returns>コルーチン</returns>
    IEnumerator SendSeriesCoroutine()
    {
        // Loops until the queue is empty, so requests that Send adds during a transfer are handled
        // by this same coroutine.
        while (sendEventList.Count > 0)
        {
            // Peek rather than Dequeue keeps the entry counted while its request is in flight.
            // Count therefore stays above zero, and Send does not start a second coroutine.
            SendEvent sendEve = sendEventList.Peek();

            // 通信
            yield return SendRequestCoroutine(sendEve.sendPbBase, (i_Result, i_pbRespObj) =>
            {
                // 通信成功時
                if (null != sendEve.i_Callback)
                {
                    // CallbackObj is stored as object, so it is cast back here to get Unity's
                    // destroyed-object null comparison.
                    MonoBehaviour mono = sendEve.CallbackObj as MonoBehaviour;

                    // Runs the callback when no owner was given, or when the owner is still alive.
                    // If the owner was destroyed, the result is dropped.
                    if (!sendEve.CallbackMono || (sendEve.CallbackMono && mono != null))
                    {
                        sendEve.i_Callback(i_Result, i_pbRespObj);
                    }
                }
            });

            // 終わったリストから削除
            SendEvent endEve = sendEventList.Dequeue();
        }
    }

    /// <summary>
    /// HttpRequestを送信するメソッド
    /// </summary>
    /// <param name="i_pbSendData">送信するデータ</param>
    /// <param name="i_Callback">コールバック</param>
    /// <returns>コルーチン</returns>
    private IEnumerator SendRequestCoroutine(Pb.PBBase i_pbSendData, UnityAction<EWebSockResult, object> i_Callback)
    {
        // 送信文字列の作成
        Pb.PBBaseInfo info = CreateBaseInfo();
        // Copies the payload's command number into the header message that is sent alongside it.
        info.commandNo = (int)i_pbSendData.CmdNo;

        WWWForm form = new WWWForm();

        // アプリから変更しないものにする。
        string sendString = CreateSendString(info.Serializer());
        // Both messages are serialized to bytes and sent as uppercase hex with no separators (see
        // CreateSendString). For example, bytes 0x0A 0x1F become "0A1F".
        string send2String = CreateSendString(i_pbSendData.Serializer());
        form.AddField("send", sendString);
        form.AddField("send2", send2String);

        // The signature covers the two hex strings joined in send-then-send2 order, so any change
        // to either string or to their order changes the signature.
        string send3String = sendString + send2String;
        // The HMAC key is the device id placed in the header by CreateBaseInfo.
        string key = info.Uiid;
        // Replaces the joined text with its keyed hash as 64 lowercase hex characters, sent as
        // field "send3".
        send3String = sha256(send3String, key);

        form.AddField("send3", send3String);

        // リクエスト送信
        uint respCmdNo = i_pbSendData.CmdNo + 1;
        // A reply counts as the normal answer only when its command number equals respCmdNo, the
        // request's number plus one. For example, a request with CmdNo 100 expects 101.
        Debug.Log("Send Request = " + i_pbSendData.GetName() + " " + i_pbSendData.GetDesc());
        // The using block disposes the request on every exit, including the yield break after a
        // timeout.
        using (var www = UnityWebRequest.Post(sendUrl, form))
        {
            // The deadline uses realtimeSinceStartup, which Time.timeScale does not affect.
            // Starting at 30.0 s with timeOut 10 gives a deadline of 40.0 s.
            float endTime = Time.realtimeSinceStartup + timeOut;
            // Starts the transfer. The loop below polls once per frame until the request is done
            // or the deadline has passed.
            www.Send();
            while (!www.isDone && Time.realtimeSinceStartup < endTime) yield return 0;

            // タイムアウト
            if (!www.isDone)
            {
                // On timeout the caller gets Timeout with no data. The coroutine then ends, so the
                // queue moves on to its next entry.
                Debug.LogError("Connect TimeOut Cmd : " + i_pbSendData.CmdNo);
                if (i_Callback != null)
                {
                    i_Callback(EWebSockResult.Timeout, null);
                }
                yield break;
            }

            // エラー
            if (www.isError)
            {
                // isError is the transport-level failure flag. The caller gets Error with no data.
                Debug.Log(www.error);
                Debug.LogError("Connect Error Cmd : " + i_pbSendData.CmdNo);
                if (i_Callback != null)
                {
                    i_Callback(EWebSockResult.Error, null);
                }
            }
            else
            {
                // 成功
                
                if (www.downloadHandler != null)
                {
                    object recvObj;
                    uint cmdNo;
                    // ReadBytes splits the body into a command number and a decoded object. A
                    // false result means the body could not be decoded.
                    if (CProtoBufUtility.ReadBytes(www.downloadHandler.data, out cmdNo, out recvObj))
                    {
                        // Any command number other than the expected one, or any active simulator
                        // setting, is handed to CheckErrorStatus as an error code.
                        if (cmdNo != respCmdNo || networkError != NetworkErrorSimulator.None)
                        {
                            if (networkError != NetworkErrorSimulator.None)
                            {
                                // Forces the general PBError case, so CheckErrorStatus builds its
                                // made-up error from networkError instead of reading recvObj.
                                cmdNo = 990000;
                            }

                            // エラー判定処理
                            CheckErrorStatus(cmdNo, recvObj, i_Callback, isSimulator: networkError != NetworkErrorSimulator.None);

                        }
                        else
                        {
                            if (null != i_Callback)
                            {
                                // Normal reply: the decoded object is passed on unchanged.
                                i_Callback(EWebSockResult.Success, recvObj);
                            }
                        }
                    }
                    else
                    {
                        // ProtoBuf変換エラー
                        Debug.LogError("ReadBytes Error Cmd : " + i_pbSendData.CmdNo);
                        // Undecodable body: reported as Error with no data.
                        if (i_Callback != null)
                        {
                            i_Callback(EWebSockResult.Error, null);
                        }
                    }
                }
                else
                {
                    // No download handler: treated like a failed read.
                    if (i_Callback != null)
                    {
                        i_Callback(EWebSockResult.Error, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps an unexpected reply command to an outcome. The four specific codes pass Error or
    /// Maintenance straight back. The general code reads a PBError, or builds one when isSimulator
    /// is set, and shows a window; in that case the callback is deferred until the window closes.
    /// Unknown codes are logged and reported as Error.
    /// </summary>
    void CheckErrorStatus(uint commandNo, object recvObj, UnityAction<EWebSockResult, object> i_Callback, bool isSimulator = false)
    {
        switch (commandNo)
        {
            // サーバエラー
            case 990101:
                {
                    Pb.PBErrorOnServer serverError = recvObj as Pb.PBErrorOnServer;
                    // Server-side error: Error is returned without a payload.
                    i_Callback.ValidAction(act => act.Invoke(EWebSockResult.Error, null));
                }
                break;

            // 認証エラー
            case 990201:
                {
                    Pb.PBErrorSessionInvalid authError = recvObj as Pb.PBErrorSessionInvalid;
                    i_Callback.ValidAction(act => act.Invoke(EWebSockResult.Error, null));
                }
                break;

            // アカウントの停止
            case 990301:
                {
                    Pb.PBErrorAuthDisabled authError = recvObj as Pb.PBErrorAuthDisabled;
                    i_Callback.ValidAction(act => act.Invoke(EWebSockResult.Error, null));
                }
                break;

            // サーバメンテナンス
            case 990401:
                {
                    Pb.PBErrorMaintenance maintenance = recvObj as Pb.PBErrorMaintenance;
                    // Maintenance is the only specific code with its own result value, so callers
                    // can tell it apart from Error.
                    i_Callback.ValidAction(act => act.Invoke(EWebSockResult.Maintenance, null));
                }
                break;

            // エラー
            case 990000:
                {
                    Pb.PBError er;
                    int reason;
                    // Simulated maintenance window: it starts at the current local time and ends
                    // one day later, both as ticks.
                    if (isSimulator)
                    {
                        er = new Pb.PBError();
                        er.MaintenanceInfo = new pb.PBError.Maintenance
                        {
                            StartDate = DateTime.Now.Ticks,
                            EndDate = DateTime.Now.AddDays(1).Ticks
                        };
                        er.JumpUrl = "http://www.studio.example/";

                        reason = (int)networkError;
                    }
                    else
                    {
                        // Real path: the reason comes from the PBError that the server sent.
                        er = recvObj as Pb.PBError;
                        reason = er.Reason;
                    }

                    // The title stays empty for any reason without a case below.
                    string msgTtl = string.Empty;

                    // Reason 2 with maintenance info, and reason 8, show their own windows and
                    // return. Every other reason, including ones with no case, falls through to
                    // the common window with the error's Detail text.
                    switch (reason)
                    {
                        // サーバエラー
                        case 0:
                            msgTtl = "サーバエラー";
                            break;

                        // 認証エラー
                        case 1:
                            msgTtl = "認証エラー";
                            break;

                        // メンテナンス
                        case 2:
                            msgTtl = "メンテナンスのお知らせ";

                            // If maintenance info is missing, reason 2 falls through to the common
                            // window with only the title set.
                            if (er.MaintenanceInfo != null)
                            {
                                CUICmnMessageWin maintenanceMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.MaintenanceWinRef;
                                maintenanceMsgWin.TitleText = msgTtl;

                                string message = string.Empty;
                                // The maintenance type picks the first line of the message:
                                // periodic, emergency, or a general wording for any other type.
                                if (er.MaintenanceInfo.Type == (int)pb.PBError.Maintenance.EMaintenaceType.PERIODIC)
                                {
                                    message = "ただいま定期メンテナンス実施中です。\n";
                                }
                                else if (er.MaintenanceInfo.Type == (int)pb.PBError.Maintenance.EMaintenaceType.EMERGENCY)
                                {
                                    message = "ただいま緊急メンテナンス実施中です。\n";
                                }
                                else
                                {
                                    message = "ただいまメンテナンス実施中です。\n";
                                }
                                message += "メンテナンス中は「無人戦争2099」をご利用いただくことができません。";

                                // Tick values are read as UTC and then shifted by the device's
                                // current UTC offset. For example, with a +9 h offset, a 01:00 UTC
                                // start is shown as 10:00.
                                DateTime stDate = new DateTime(er.MaintenanceInfo.StartDate, System.DateTimeKind.Utc);
                                DateTime endDate = new DateTime(er.MaintenanceInfo.EndDate, System.DateTimeKind.Utc);
                                TimeZone localZone = TimeZone.CurrentTimeZone;
                                TimeSpan currentOffset = localZone.GetUtcOffset(System.DateTime.Now);

                                stDate += currentOffset;
                                endDate += currentOffset;

                                string stDateStr = stDate.ToString("yyyy/MM/dd HH:mm");
                                // An EndDate of 0 shows a fixed "end time undecided" label instead
                                // of a formatted date.
                                string endDateStr = er.MaintenanceInfo.EndDate == 0
                                                        ? "終了時刻未定"
                                                        : endDate.ToString("yyyy/MM/dd HH:mm");
                                string stEndDateStr = stDateStr + " 〜 " + endDateStr;

                                maintenanceMsgWin.SetMessageText(0, message);
                                maintenanceMsgWin.SetMessageText(1, stEndDateStr);
                                // OkCancel: button 0 opens JumpUrl and loads the title scene, and
                                // any other button quits the application.
                                maintenanceMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
                                maintenanceMsgWin.OnButtonClickCallback = (buttonId) =>
                                {
                                    maintenanceMsgWin.Close(() =>
                                    {
                                        maintenanceMsgWin.IsVisible = false;
                                        if (buttonId == 0)
                                        {
                                            Application.OpenURL(er.JumpUrl);
                                            // ゲームのトップに戻る
                                            CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "title" });
                                        }
                                        else
                                        {
                                            Application.Quit();
                                        }
                                    });
                                };
                                maintenanceMsgWin.Open();

                                // Returns without calling i_Callback. The queue still advances,
                                // because SendSeriesCoroutine waits on the request coroutine, not
                                // on the callback.
                                return;
                            }
                            break;

                        // リソース更新
                        case 3:
                            msgTtl = "リソース更新";
                            break;

                        // 戦闘時間外
                        case 4:
                            msgTtl = "戦闘時間外";
                            break;
                        // アカウントエラー
                        case 5:
                            msgTtl = "アカウントエラー";
                            break;

                        // 引き継ぎ済みアカウント
                        case 6:
                            msgTtl = "引き継ぎ済みアカウント";
                            break;

                        // 認証エラー
                        case 7:
                            msgTtl = "認証エラー";
                            break;

                        // 更新情報
                        case 8:
                            msgTtl = "更新情報";

                            // Update notice reuses the common window with a single OK button.
                            // Closing it opens JumpUrl and loads the title scene, and i_Callback
                            // is not called.
                            CUICmnMessageWin UpdateWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
                            UpdateWin.TitleText = msgTtl;

                            UpdateWin.SetMessageText(0, "最新版にアップデートしてご利用ください");
                            UpdateWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                            UpdateWin.OnButtonClickCallback = (buttonId) =>
                            {
                                UpdateWin.Close(() =>
                                {
                                    UpdateWin.IsVisible = false;
                                    Application.OpenURL(er.JumpUrl);
                                    // ゲームのトップに戻る
                                    CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "title" });
                                });
                            };
                            UpdateWin.Open();

                            return;
                    }

                    // The window body is the error's Detail text as sent.
                    string msgSrc = er.Detail;

                    CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
                    cmnMsgWin.TitleText = msgTtl;
                    cmnMsgWin.SetMessageText(0, msgSrc);
                    cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                    cmnMsgWin.OnButtonClickCallback = (buttonId) =>
                    {
                        cmnMsgWin.Close(() =>
                        {
                            cmnMsgWin.IsVisible = false;
                            // GameTop and Home load a scene and do not call the callback. None and
                            // any unlisted value report Error only after the user closes the
                            // window.
                            switch (er.ForceTransiton)
                            {
                                case Pb.PBError.ForceTransition.GameTop:
                                    // ゲームのトップに戻る
                                    CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "title" });
                                    break;

                                case Pb.PBError.ForceTransition.Home:
                                    // ホームに戻る
                                    CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "home" });
                                    break;

                                case Pb.PBError.ForceTransition.None:
                                default:
                                    i_Callback.ValidAction(act => act.Invoke(EWebSockResult.Error, null));
                                    break;
                            }
                        });
                    };
                    cmnMsgWin.Open();
                }
                break;

            default:
                // Unknown command numbers are logged and reported as Error with no window.
                Debug.LogError("不明なエラー CmdNo == " + commandNo);

                i_Callback.ValidAction(act => act.Invoke(EWebSockResult.Error, null));

                break;
        }
    }

    /// <summary>
    /// Editor context-menu preview of the error windows. It is driven by the inspector fields
    /// errorType, detail and forceTransition instead of a server reply, and it calls no request
    /// callback. Only reasons 0 to 4 have titles here. The maintenance buttons open the URL or quit
    /// but never load the title scene.
    /// </summary>
    [ContextMenu("TestError")]
    public void TestError()
    {
        Pb.PBError er = new Pb.PBError();
        er.MaintenanceInfo = new pb.PBError.Maintenance
        {
            StartDate = DateTime.Now.Ticks,
            EndDate = DateTime.Now.AddDays(1).Ticks
        };
        er.JumpUrl = "http://www.studio.example/";

        string msgTtl = string.Empty;

        switch (errorType)
        {
            // サーバーエラー
            case 0:
                msgTtl = "サーバエラー";
                break;

            // 認証エラー
            case 1:
                msgTtl = "認証エラー";
                break;

            // メンテナンス
            case 2:
                msgTtl = "メンテナンスのお知らせ";

                if (er.MaintenanceInfo != null)
                {
                    CUICmnMessageWin maintenanceMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.MaintenanceWinRef;
                    maintenanceMsgWin.TitleText = msgTtl;
                    DateTime stDate = new DateTime(er.MaintenanceInfo.StartDate, System.DateTimeKind.Utc);
                    DateTime endDate = new DateTime(er.MaintenanceInfo.EndDate, System.DateTimeKind.Utc);
                    // The "g" format uses the current culture's short date and time, and no local
                    // offset is added here, so the shown times are the raw tick values.
                    string stEndDateStr = stDate.ToString("g") + " 〜 " + endDate.ToString("g");
                    maintenanceMsgWin.SetMessageText(0, stEndDateStr);
                    maintenanceMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
                    maintenanceMsgWin.OnButtonClickCallback = (buttonId) =>
                    {
                        maintenanceMsgWin.Close(() =>
                        {
                            maintenanceMsgWin.IsVisible = false;
                            if (buttonId == 0)
                            {
                                Application.OpenURL(er.JumpUrl);
                            }
                            else
                            {
                                Application.Quit();
                            }
                        });
                    };
                    maintenanceMsgWin.Open();
                    return;
                }
                break;

            // リソース更新
            case 3:
                msgTtl = "リソース更新";
                break;

            // 戦闘時間外
            case 4:
                msgTtl = "戦闘時間外";
                break;
        }

        // The body comes from the inspector field detail.
        string msgSrc = detail;

        CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        cmnMsgWin.TitleText = msgTtl;
        cmnMsgWin.SetMessageText(0, msgSrc);
        cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        cmnMsgWin.OnButtonClickCallback = (buttonId) =>
        {
            cmnMsgWin.Close(() =>
            {
                switch (forceTransition)
                {
                    case Pb.PBError.ForceTransition.GameTop:
                        // ゲームのトップに戻る
                        CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "title" });
                        break;

                    case Pb.PBError.ForceTransition.Home:
                        // ホームに戻る
                        CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "home" });
                        break;

                    case Pb.PBError.ForceTransition.None:
                        break;
                }
            });
        };
        cmnMsgWin.Open();
    }

    /// <summary>
    /// data列からstring列にして返す
    /// </summary>
    /// <param name="data">送信データ</param>
    /// <returns>送信文字列</returns>
    private string CreateSendString(byte[] data)
    {
        // BitConverter yields "0A-1F" for bytes 0x0A 0x1F; removing the dashes gives "0A1F". The
        // result is uppercase, two characters per byte, and an empty array gives an empty string.
        return BitConverter.ToString(data).Replace("-", string.Empty);
    }

    /// <summary>
    /// 送信データを作成する関数
    /// </summary>
    /// <returns>送信データ</returns>
    private Pb.PBBaseInfo CreateBaseInfo()
    {
        // Builds the header sent with every request: device id, player id, app version and
        // resource version.
        Pb.PBBaseInfo i_sendBase = new Pb.PBBaseInfo();
        i_sendBase.Uiid = GetUIID();
        CUserData m_userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        // Player id is 0 when no user data is loaded yet.
        i_sendBase.PlayerId = m_userData == null ? 0 : (int)CNetworkManager.GetLongUserId(m_userData.UserId);
        i_sendBase.Version = Application.version;
        i_sendBase.ResourceVersion = CMonoSingleton<CResourceManager>.Instance.ResourceVersion;
        return i_sendBase;
    }

    /// <summary>
    /// UIIDを返す
    /// </summary>
    /// <returns>UIID</returns>
    public string GetUIID()
    {
        // A non-empty id is cached after the first read. An empty result is stored but fails this
        // check, so the save file is read again on each call until it holds an id.
        if (!string.IsNullOrEmpty(m_uiid))
        {
            return m_uiid;
        }
        string arr = string.Empty;

        FileManager.Read<string>(SaveFileKey, out arr);
        // A null read result is turned into an empty string.
        if (arr == null)
            arr = string.Empty;

        m_uiid = arr;
        return m_uiid;
    }

    public Pb.PBGameStart.Platform GetPlatform()
    {
        // Always reports ANDROID, whatever platform the app is running on.
        return Pb.PBGameStart.Platform.ANDROID;
    }

    /// <summary>
    /// 契機判定　を送信
    /// </summary>
    /// <param name="callback">コールバック</param>
    /// <returns>コルーチン</returns>
    public IEnumerator DispatchCoroutine(Action callback = null)
    {
        // Both flags are reset so a new dispatch run starts from scratch. Each pass sends
        // PBDispatch and then waits.
        dispatchsuccess = false;
        dispatchReconect = false;
        while (!dispatchsuccess)
        {
            Pb.PBDispatch sendPb = new Pb.PBDispatch();
            yield return PBBaseHelper.requestCoroutine(sendPb, this,
                obj =>
                {
                    DispatchSuccess(obj, callback);
                },
                () =>
                {
                    DispatchFail();
                }
            );

            // Waits in 3-second steps until the dispatch succeeded or the user confirmed the
            // failure window, which sets dispatchReconect and starts another attempt.
            while (!dispatchReconect && !dispatchsuccess)
            {
                yield return new WaitForSeconds(3);
            }
            // Cleared so that the next failure waits for a fresh confirmation.
            dispatchReconect = false;
        }
    }

    /// <summary>
    /// 契機判定成功時にはここに来る
    /// </summary>
    /// <param name="recvObj"></​param>
	private void DispatchSuccess(object recvObj, Action callback)
    {
        // A reply of any other type is handled like a failed dispatch.
        Pb.PBDispatchResp pb = recvObj as Pb.PBDispatchResp;
        if (pb == null)
        {
            DispatchFail();
            return;
        }
        // Setting this flag ends the retry loop and releases GameStartCoroutine.
        dispatchsuccess = true;
        // Every POST sent after this uses the dispatched host instead of the starting URL.
        sendUrl = pb.WebRequestHostDomain;
        CMonoSingleton<CResourceManager>.Instance.SetAssetBundleIP(pb.AssetBundleDomain);
        SingletonBase<ShopDataManager>.Instance.SettlementLawUrl = pb.SettlementLawUrl;
        SingletonBase<ShopDataManager>.Instance.TransactionLawUrl = pb.TransactionLawUrl;
        InfomationUrl = pb.InfomationUrl;
        HelpUrl = pb.HelpUrl;
        TermsOfServiceUrl = pb.TermsOfServiceUrl;
        ContactUsUrl = pb.ContactUsUrl;
        // The Photon server domain from the reply is used with the fixed port 5055.
        PhotonNetwork.PhotonServerSettings.UseMyServer(pb.PhotonServerDomain, 5055, string.Empty);
        BattleRoyalWaitTime = pb.BattleRoyalWaitTime;
        BattleRoyalRoomCloseTime = pb.BattleRoyalRoomCloseTime;
        BattleRoyalSceneChangeTime = pb.BattleRoyalSceneChangeTime;
        BattleRoyalFieldCreateTime = pb.BattleRoyalFieldCreateTime;
        CMonoSingleton<CResourceManager>.Instance.DB.RankRatingDataList = pb.RankRatingDataList;

        // The wait for match readiness is always 5. Scene change and field creation fall back to 5
        // and 20 when the server sends zero or a negative value.
        BattleRoyalWaitMatchReadyTime = 5;
        if (BattleRoyalSceneChangeTime <= 0)
            BattleRoyalSceneChangeTime = 5;

        if (BattleRoyalFieldCreateTime <= 0)
            BattleRoyalFieldCreateTime = 20;

        // The callback runs only after every setting above has been applied.
        if (callback != null)
            callback();
    }

    /// <summary>
    /// ディスパッチ失敗時
    /// </summary>
    private void DispatchFail()
    {
        // Shows the retry window only if it is not already open, so repeated failures do not
        // overwrite it. Pressing OK sets dispatchReconect, which releases the wait loop in
        // DispatchCoroutine.
        string msgBody = "通信に失敗しました。\n通信状態の良いところでやり直してください。";
        CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        if (!cmnMsgWin.IsVisible)
        {
            cmnMsgWin.TitleText = "通信エラー";
            cmnMsgWin.SetMessageText(0, msgBody);
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMsgWin.OnButtonClickCallback = (buttonId) =>
            {
                cmnMsgWin.Close(() =>
                {
                    cmnMsgWin.IsVisible = false;
                    dispatchReconect = true;
                });
            };
            cmnMsgWin.Open();
        }
    }

    /// <summary>
    /// ゲーム開始を送信
    /// </summary>
    /// <param name="callback">コールバック</param>
    /// <returns>コルーチン</returns>
    public IEnumerator GameStartCoroutine(Action<Pb.PBGameStartResp.Status> callback)
    {
        // Polls every frame until a dispatch has succeeded, so GameStart is always sent to the
        // dispatched host.
        while (!dispatchsuccess)
        {
            yield return null;
        }

        Pb.PBGameStart sendPb = new Pb.PBGameStart();
        // The id comes from GetUIID. When the reply status is UNREGISTERED, GameStartSuccess wipes
        // the save data and writes the reply's Uiid to the save file.
        sendPb.Uiid = GetUIID();
        sendPb.platform = GetPlatform();
        sendPb.Devicetoken = string.Empty;
        yield return PBBaseHelper.requestCoroutine(sendPb, this,
            obj =>
            {
                GameStartSuccess(obj, callback);
            },
            () =>
            {
                GameStartFail(callback);
            }
        );
    }

    /// <summary>
    /// ゲーム開始成功時
    /// </summary>
    /// <param name="recvObj">受信オブジェクト</​param>
	void GameStartSuccess(object recvObj, Action<Pb.PBGameStartResp.Status> callback)
    {
        // A reply of any other type is handled like a failed game start.
        Pb.PBGameStartResp pb = recvObj as Pb.PBGameStartResp;
        if (pb == null)
        {
            GameStartFail(callback);
            return;
        }

        if (pb.status == Pb.PBGameStartResp.Status.UNREGISTERED)
        {
            //データの初期化
            CMonoSingleton<CSaveDataManager>.Instance.DeleteAllData();
            // The new id is written after the data wipe; writing it before would have the wipe
            // clear it.
            FileManager.Write(SaveFileKey, pb.Uiid);
        }

        CSaveDataManager saveDataManager = CMonoSingleton<CSaveDataManager>.Instance;
        saveDataManager.UserData.UserId = CNetworkManager.CreateUserId(pb.PlayerId);
        // An empty name from the server falls back to the localized "no name" text.
        saveDataManager.UserData.UserName = !string.IsNullOrEmpty(pb.Name) ? pb.Name : GameData.Common.GetText("COMMON_NO_NAME");
        saveDataManager.SaveUserData();

        // The notification user id is sent in a separate coroutine that is not awaited.
        StartCoroutine(CMonoSingleton<NotificationManager>.Instance.SetUserID(saveDataManager.UserData.UserId.ToString()));

        if (callback != null)
            callback(pb.status);
    }

    /// <summary>
    /// ゲーム開始時の失敗時
    /// </summary>
    void GameStartFail(Action<Pb.PBGameStartResp.Status> callback)
    {
        // Same guard as DispatchFail. Here OK restarts the whole GameStartCoroutine with the same
        // callback. If the window is already open, nothing is retried.
        string msgBody = "通信に失敗しました。\n通信状態の良いところでやり直してください。";
        CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        if (!cmnMsgWin.IsVisible)
        {
            cmnMsgWin.TitleText = "通信エラー";
            cmnMsgWin.SetMessageText(0, msgBody);
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMsgWin.OnButtonClickCallback = (buttonId) =>
            {
                cmnMsgWin.Close(() =>
                {
                    cmnMsgWin.IsVisible = false;
                    StartCoroutine(GameStartCoroutine(callback));
                });
            };
            cmnMsgWin.Open();
        }
    }

    /// <summary>
    /// サーバ時刻取得
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator ServerTimeSync()
    {
        // Offset = server UTC minus local UTC. If the server reports 12:00:05 and the device
        // 12:00:00, the offset is +5 s. A failed request keeps the previous offset.
        Pb.PBTimeSync sendPb = new Pb.PBTimeSync();
        yield return PBBaseHelper.requestCoroutine(sendPb, this,
            obj =>
            {
                Pb.PBTimeSyncResp pb = obj as Pb.PBTimeSyncResp;
                if (pb != null)
                {
                    DateTime serverTime = new DateTime(pb.NowTime, DateTimeKind.Utc);
                    ServerDiff = serverTime - DateTime.UtcNow;
                }
            },
            () =>
            {
            }
        );
    }

    /// <summary>
    /// Local UTC plus the stored offset. The offset is static, so every instance and caller shares
    /// it.
    /// </summary>
    public DateTime NowTime
    {
        get
        {
            return DateTime.UtcNow + ServerDiff;
        }
    }

    /// <summary>
    /// 適応測定，ver0.4だとホーム・対戦準備のどちらか
    /// </summary>
    /// <param name="inTime"></param>
    public void SetServerDiff(long inTime)
    {
        // Same offset calculation as ServerTimeSync, but from a tick value supplied by the caller.
        DateTime serverTime = new DateTime(inTime, DateTimeKind.Utc);
        ServerDiff = serverTime - DateTime.UtcNow;
    }

    /// <summary>
    /// SHA256暗号化
    /// </summary>
    public static string sha256(string planeStr, string key)
    {
        // Computes an HMAC-SHA256 of planeStr, using key as the secret. Both strings are UTF-8
        // encoded.
        var encoding = new UTF8Encoding();
        byte[] bs = encoding.GetBytes(planeStr);
        byte[] keyBs = encoding.GetBytes(key);

        var hmac = new HMACSHA256(keyBs);
        byte[] cipherBs = hmac.ComputeHash(bs);

        string cipher = string.Empty;
        foreach (byte cipherB in cipherBs)
        {
            // Two lowercase hex digits per byte, so 0x0A becomes "0a". This is lower case, unlike
            // the uppercase output of CreateSendString.
            cipher += string.Format("{0,0:x2}", cipherB);
        }

        return cipher;
    }
}
