/*
 * Drives the gacha main screen. Start hides the single and multi buttons behind a communication
 * message window and asks GachaDataManager to load data. On success BannerInit clones one banner
 * per entry in key order; on failure FailAction shows an error whose OK invokes the back history
 * action. Each frame Update reads the scroll's index, and when it changes SetSelectIndex passes
 * the selected banner's single and multi machine ids to the buttons and refreshes the ticket
 * count. Button handlers start a machine through CGacha_Execute, open the info web view or the
 * gold panel, and register matching back actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GachaMainPanel : MonoBehaviour
{
    //==========================================================
    // serialize

    [SerializeField]
    GameObject content       = default;
    [SerializeField]
    GameObject baseItem      = default;
    [SerializeField]
    CustomForcusScrollRect scroll = default;
    [SerializeField]
    ForcusScrollMarkerList scrollMarkerList 
                             = default;

    [SerializeField]
    GachaButton SingleGachaButton = default;
    [SerializeField]
    GachaButton MultiGachaButton  = default;

    [SerializeField]
    CUICmnMessageWin cmnMessageWin = default;

    [SerializeField]
    CEventInformationParts m_EventInformation = default;
    [SerializeField]
    ShopGoldListPanel goldListPanel = default;

    //==========================================================

    [SerializeField]
    CGacha_Execute execute = default;

    //==========================================================
    // ticket

    // チケットのオブジェクト
    [SerializeField]
    GameObject TicketCount     = default;
    // チケットの数
    [SerializeField]
    Text       TicketCountText = default;

    //==========================================================

    private List<GachaBannerNode> bannerNodes;

    /// <summary>
    /// Always reads the current GachaDataManager singleton.
    /// </summary>
    private GachaDataManager gachaDataBase
    {
        get
        {
            return GachaDataManager.Instance;
        }
    }

    /// <summary>
    /// Index into bannerNodes, kept in step with the scroll's CurrentIndex.
    /// </summary>
    private int nowSelectIndex = 0;

    private GachaBannerData NowSelectData
    {
        get
        {
            // Indexes bannerNodes directly, so this is only usable after BannerInit; a null node
            // yields null.
            var node = bannerNodes[nowSelectIndex];
            if(node == null)
            {
                return null;
            }
            return gachaDataBase.GetGachaBannerData(node.Priority);
        }
    }

    private void Start()
    {
        // 取得するまでは隠しておく
        SingleGachaButton.gameObject.SetActive(false);
        MultiGachaButton.gameObject.SetActive(false);

        // メッセージボタンを出して、取得が終わるまで表示する
        cmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.None;
        cmnMessageWin.TitleText = "通信中";
        cmnMessageWin.SetMessageText(0, "情報の取得をしています");
        cmnMessageWin.Open(null);

        // This panel is passed as the receiving object for both requests; BannerInit runs only
        // after tickets and machines have both loaded.
        gachaDataBase.InitializeData(BannerInit, FailAction, this);

        // Hides the info panel and pops the back action that OnClickInfoButton pushed.
        m_EventInformation.m_CloseButton.onClick.AddListener(() =>
        {
            // はい
            m_EventInformation.m_Root.SetActive(false);

            // 戻る履歴をポップ
            BackHistoryManager.Instance.PopAction();
        });
    }

    /// <summary>
    /// バナーの初期化
    /// </summary>
    public void BannerInit()
    {
        bannerNodes = new List<GachaBannerNode>();

        // 情報が来たら、子要素をdestroyした上で構成する
        content.transform.DestroyChildren();
        // Closes the communication window opened in Start, now that data has arrived.
        cmnMessageWin.Close(null);

        // Priorityで昇順に並び替える
        var orderData = gachaDataBase.GachaBannerDatas.OrderBy(i => i.Key);

        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.Gacha);

        // Banners are cloned in ascending key order. For example, priorities 3, 1, 2 become nodes
        // in the order 1, 2, 3, so index 0 is the lowest priority. Each clone is named after its
        // key.
        foreach (var banner in orderData)
        {
            // 複製
            var clone = GameObject.Instantiate(baseItem);
            clone.name = banner.Key.ToString();

            // Parerntは事前に用意したScroll
            clone.transform.SetParent(content.transform);

            // 大き目のボタンとかがくるかもしれない
            clone.transform.localScale = new Vector3(1f, 1f, 1f);

            // 座標情報の初期化
            clone.transform.localPosition = Vector3.zero;

            // 表示する
            clone.gameObject.SetActive(true);

            //==============================================
            // 各要素はBannerNodeに銘打って登録とデータのセット
            var bannerNode = clone.GetComponent<GachaBannerNode>();
            bannerNode.SetData(banner.Value);
            bannerNodes.Add(bannerNode);
        }

        // データがそろったので表示する
        SingleGachaButton.gameObject.SetActive(true);
        MultiGachaButton.gameObject.SetActive(true);

        // マーカーリストにカウントを設定
        scrollMarkerList.SetCount(bannerNodes.Count);
        // Shows one scroll marker per banner and selects the first.
        SetSelectIndex(0);
    }

    /// <summary>
    /// 毎フレーム呼ばれる
    /// </summary>
    private void Update()
    {
        // カレント番号
        var currentIndex = scroll.CurrentIndex;
        // 表示情報を更新する
        scrollMarkerList.Select(currentIndex);
        UpdateSetData(currentIndex);
    }

    /// <summary>
    /// 現在選択しているデータがあるかどうか
    /// なければUpdataDataとして登録
    /// </summary>
    private void UpdateSetData(int index)
    {
        // 現在選択しているIndexと一緒の場合は何もしない
        if (nowSelectIndex == index || index < 0 || index >= bannerNodes.Count)
        {
            // Reached when the index is unchanged or outside 0 to Count-1, for example -1 or
            // Count; skipping those keeps NowSelectData from indexing past bannerNodes.
            return;
        }
        // Indexが違う場合は変更する
        SetSelectIndex(index);
    }

    /// <summary>
    /// Also called again with the same index after a machine run or the gold panel closes, to
    /// refresh the buttons and the ticket count.
    /// </summary>
    public void SetSelectIndex(int index)
    {
        // 登録
        nowSelectIndex = index;

        // 現在選択しているIndexと異なる場合は、データの登録を代替わりさせる
        SingleGachaButton.SetData(this.NowSelectData.GetMachineId(true));
        // true selects the banner's single-run machine id and false the multi-run id, matching the
        // two click handlers.
        MultiGachaButton.SetData(this.NowSelectData.GetMachineId(false));

        // チケット所持数の取得
        // 所持数が0以上のとき、表示する
        if (NowSelectData.GetNeedTicketCount() > 0)
        {
            // The counter shows only when the selected banner reports at least one held ticket;
            // otherwise it is hidden and its text cleared.
            TicketCount.gameObject.SetActive(true);
            TicketCountText.text = NowSelectData.GetNeedTicketCount().ToString();
        }
        else
        {
            TicketCount.gameObject.SetActive(false);
            TicketCountText.text = string.Empty;
        }
    }

    /// <summary>
    /// 単発の下が押された
    /// </summary>
    public void OnClickSingleGachaButton()
    {
        // 指定したマシンIdで開始
        OnSelectMachine(NowSelectData.GetMachineId(true));
    }

    /// <summary>
    /// 複数起動の下が押された
    /// </summary>
    public void OnClickMultiGachaButton()
    {
        // 指定したマシンIdで開始
        OnSelectMachine(NowSelectData.GetMachineId(false));
    }

    /// <summary>
    /// マシンの起動
    /// </summary>
    void OnSelectMachine(int machineId)
    {
        // Presses are ignored while a machine is still executing.
        if(execute.IsExecMachine)
        {
            // 実行中は何もしない
            return;
        }

        var data = gachaDataBase.CreateGachaListUnit(machineId, this);
        // After the run the current selection is reapplied so the buttons and ticket count reflect
        // the new balance.
        execute.OnSelectMachine(data, true, () => 
        {
            SetSelectIndex(nowSelectIndex);
            return;
        });
    }

    /// <summary>
    /// infoボタン
    /// </summary>
    public void OnClickInfoButton()
    {
        //説明書きを配置します。
        //ディレクターの要望により、WebViewを導入

        if (m_EventInformation == null || m_EventInformation.m_WebView == null)
        {
            return;
        }
        // Opens the web view on the selected banner's infoURL; the back action below hides it
        // again.
        m_EventInformation.m_WebView.URL = NowSelectData.infoURL;
        m_EventInformation.m_Root.SetActive(true);

        // 戻るボタンでevent_information_partsを閉じる
        BackHistoryManager.Instance.AddAction(() =>
        {
            m_EventInformation.m_Root.SetActive(false);
        });
    }

    /// <summary>
    /// ゴールドの画面を開く
    /// </summary>
    public void OnClickGoldPanelButton()
    {
        if (goldListPanel == null)
        {
            return;
        }

        // Closing normally pops the back action pushed below and refreshes the selection.
        goldListPanel.SetCloseAction(() => 
        {
            BackHistoryManager.Instance.PopAction();
            // 戻ってきたので再設定
            SetSelectIndex(nowSelectIndex);
        });
        goldListPanel.OpenList();

        // 戻るボタンで閉じる
        BackHistoryManager.Instance.AddAction(() => 
        {
            // Going back clears the close action first, so CloseList does not run the
            // pop-and-refresh above; this action refreshes on its own instead.
            goldListPanel.SetCloseAction(null);
            goldListPanel.CloseList();
            // 戻ってきたので再設定
            SetSelectIndex(nowSelectIndex);
        });
    }

    /// <summary>
    /// 通信失敗時のアクションを起こす
    /// </summary>
    private void FailAction()
    {
        cmnMessageWin.Close(null);
        // On OK, the back history action is invoked to leave the screen.
        execute.OpenCommonWindowOk("通信エラー", "通信状態の良い場所でやり直してください", () =>
        {
            // OKが来たら戻る
            BackHistoryManager.Instance.InvokeAction();
        });
    }
}
