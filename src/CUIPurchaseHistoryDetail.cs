/*
 * Shows the player's balance history as five tabbed lists taken from one server reply (UseGolds,
 * GetGolds, UseMedals, GetMedals, FreeGolds), plus a gold summary panel. GetDataToSet sends the
 * history request through CWebSocketManager and holds m_IsConneecting true until the reply
 * arrives. On success it copies the five lists into fields and calls SetVisible(true), which opens
 * the USEGOLD tab. Tab clicks go through OnClick_TabButton to SetTabPageActive, which switches
 * m_CurrentTab and refreshes the gold texts and the empty-list message. Scroll views read the
 * stored lists back through GetNowScrollDataCount and the GetScrollItemData_ accessors, and
 * failures open the shared error window.
 */
using Pb;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;


public class CUIPurchaseHistoryDetail : CMonoBehaviour
{
    /// <summary>
    /// ページのゲームオブジェクト
    /// </summary>
    [SerializeField]
    GameObject m_Page = null;

    /// <summary>
    /// 履歴ウィンドウのコンポーネント
    /// </summary>
    CUIPurchaseHistory m_Top = null;

    /// <summary>
    /// True from the moment GetDataToSet sends its request until the reply callback runs; while it
    /// is set, OnClick_TabButton ignores clicks and SetVisible(true) does not open a tab.
    /// </summary>
    bool m_IsConneecting = false;

    /// <summary>
    /// エラー用のウィンドウ
    /// </summary>
    [SerializeField]
    CUICmnMessageWin m_ErrorWindow;

    /// <summary>
    /// ゴールド詳細タブ関連
    /// </summary>
    #region GoldDetaile

        // 背景用の画像
        [Header("GoldDetaile")]
        [SerializeField]
        GameObject m_BGTopImage = null;

        [SerializeField]
        Text m_GiftGoldText = null;
        [SerializeField]
        Text m_BuyGoldText = null;
        [SerializeField]
        Text m_TotalGoldText = null;

        #endregion

    bool m_VisibleFlag = false;

    /// <summary>
    /// 現在開いてるタブのスクリプト
    /// </summary>
    CTab m_CurrentTab;

    /// <summary>
    /// 各タブ
    /// </summary>
    [SerializeField]
    List<CTab> m_TabList = new List<CTab>();



    /// <summary>
    /// エラーメッセージ
    /// </summary>
    readonly string ERROR_MSG_ERROR = "通信中にエラーが発生しました";
    readonly string ERROR_MSG_TIMEOUT = "通信がタイムアウトしました";



    DateTime m_RequestDateTime = new DateTime();



    /// <summary>
    /// The five history lists start empty, so every count is 0 before the first successful reply;
    /// each successful reply replaces them with new copies of the response lists rather than
    /// appending.
    /// </summary>
    List<PBPlayerBalanceHistoryListResp.Gold> m_DataUseGolds = new List<PBPlayerBalanceHistoryListResp.Gold>();
    List<PBPlayerBalanceHistoryListResp.Gold> m_DataGetGolds = new List<PBPlayerBalanceHistoryListResp.Gold>();
    List<PBPlayerBalanceHistoryListResp.Medal> m_DataUseMedals = new List<PBPlayerBalanceHistoryListResp.Medal>();
    List<PBPlayerBalanceHistoryListResp.Medal> m_DataGetMedals = new List<PBPlayerBalanceHistoryListResp.Medal>();
    List<PBPlayerBalanceHistoryListResp.FreeGold> m_DataFreeGolds = new List<PBPlayerBalanceHistoryListResp.FreeGold>();



    //=======================================================
    // 関数
    //=======================================================
    /// <summary>
    /// 自身のコンポーネント
    /// </summary>
    CUIPurchaseHistory TopPage
    {
        get
        {
            // Looks up CUIPurchaseHistory on this same GameObject on first use and caches it;
            // while none is found, the lookup repeats on every access.
            if (m_Top == null)
            {
                m_Top = this.gameObject.GetComponent<CUIPurchaseHistory>();
            }

            return m_Top;
        }
    }





    /// <summary>
    /// 通信中判定
    /// </summary>
    public bool IsConneecting
    {
        get { return m_IsConneecting; }
    }


    /// <summary>
    /// エラーウィンドウを作成する
    /// </summary>
    void CreateErrorWindow(string i_Message)
    {
        // The one serialized window is reused for every error, so a second error rewrites its
        // message and replaces the click callback set here.
        m_ErrorWindow.IsVisible = true;

        m_ErrorWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        m_ErrorWindow.SetMessageText(0, i_Message);
        m_ErrorWindow.TitleText = "ネットワークエラー";

        // Any button closes the window, and it is hidden only once the close has finished.
        m_ErrorWindow.OnButtonClickCallback = (int buttonId) =>
        {
            m_ErrorWindow.Close(() =>
            {
                m_ErrorWindow.IsVisible = false;
            });
        };
        m_ErrorWindow.Open();
    }



    /// <summary>
    /// エラーチェック
    /// </summary>
    bool IsErrorCheck(EWebSockResult i_Result)
    {
        bool isError = false;

        // Only Success counts as no error. Timeout shows the timeout message, and Error or any
        // other result shows the generic one, so the method returns true whenever it has opened a
        // window.
        switch (i_Result)
        {
            case EWebSockResult.Success: isError = false; break;
            case EWebSockResult.Error: CreateErrorWindow(this.ERROR_MSG_ERROR); isError = true; break;
            case EWebSockResult.Timeout: CreateErrorWindow(this.ERROR_MSG_TIMEOUT); isError = true; break;
            default: CreateErrorWindow(this.ERROR_MSG_ERROR); isError = true; break;
        }

        return isError;
    }



    public void GetDataToSet()
    {
        PBPlayerBalanceHistoryList pbReq = new PBPlayerBalanceHistoryList();

        // Set before Send so that tab clicks made while waiting are ignored.
        m_IsConneecting = true;

        CMonoSingleton<CWebSocketManager>.Instance.Send(pbReq, this, (EWebSockResult i_Result, object i_pbRespObj) =>
        {
            // Cleared before the error check so that a failed request also unlocks the tabs, and
            // before SetVisible below, which opens the USEGOLD tab only when this flag is false.
            m_IsConneecting = false;

            // エラー判定
            if (IsErrorCheck(i_Result) == false)
            {
             
                PBPlayerBalanceHistoryListResp pbRes = i_pbRespObj as PBPlayerBalanceHistoryListResp;
                // The as cast yields null for a missing reply or one of another type, which is
                // reported the same way as a server error.
                if (pbRes == null)
                {
                    CreateErrorWindow(this.ERROR_MSG_ERROR);
                    return;
                }

                if (pbRes.status == PBPlayerBalanceHistoryListResp.Status.SUCCESS)
                {
                    // Each list is copied into a new List, so the scroll accessors index these
                    // copies rather than the response object.
                    m_DataUseGolds = new List<PBPlayerBalanceHistoryListResp.Gold>(pbRes.UseGolds);
                    m_DataGetGolds = new List<PBPlayerBalanceHistoryListResp.Gold>(pbRes.GetGolds);
                    m_DataUseMedals = new List<PBPlayerBalanceHistoryListResp.Medal>(pbRes.UseMedals);
                    m_DataGetMedals = new List<PBPlayerBalanceHistoryListResp.Medal>(pbRes.GetMedals);
                    m_DataFreeGolds = new List<PBPlayerBalanceHistoryListResp.FreeGold>(pbRes.FreeGolds);
                    this.SetVisible(true);
                }
                else
                {
                    this.CreateErrorWindow(this.ERROR_MSG_ERROR);
                    return;
                }
            }
        });
    }



    /// <summary>
    /// 表示状態チェック
    /// </summary>
    public bool IsVisible
    {
        get { return m_VisibleFlag; }
    }



    /// <summary>
    /// 表示状態変更
    /// </summary>
    public void SetVisible(bool i_VisibleFlag)
    {
        // Showing resets the screen to the USEGOLD tab each time, except while a request is in
        // flight; hiding only deactivates the page and leaves m_CurrentTab as it was.
        if (i_VisibleFlag && !IsConneecting)
        {
            SetTabPageActive(ETabTypes.USEGOLD);
        }

        m_Page.gameObject.SetActive(i_VisibleFlag);

        m_VisibleFlag = i_VisibleFlag;
    }

    /// <summary>
    /// ページ遷移
    /// </summary>
   public void OnClicKBackButton()
    { 
        // Back navigation is handed to BackHistoryManager.InvokeAction; this method does not
        // change this page's visibility itself.
        BackHistoryManager.Instance.InvokeAction();
    }



    // 現在開かれているタブ
    public CTab CurrentTab
    {
        get { return m_CurrentTab; }
    }

    void SetTabPageActive(ETabTypes i_TabType)
    {
        // タブ関係
        if (m_BGTopImage != null)
        {
            // The top background shows on every tab except FREEGOLD; OnClickGoldDetaileTab also
            // hides it.
            m_BGTopImage.SetActive(i_TabType != ETabTypes.FREEGOLD);
        }

        // The previous tab is switched off before the search, so it stays off even if the search
        // below finds no match.
        if (m_CurrentTab != null)
            m_CurrentTab.SetOnEnable(false);

        // 一致するタブを探し、アクティブにする
        foreach (CTab tab in m_TabList)
        {
            // The first tab whose TabType equals the enum value wins; with no match, m_CurrentTab
            // keeps its previous tab.
            if (tab.TabType == (int)i_TabType)
            {
                m_CurrentTab = tab;
                break;
            }
        }

        // ゴールド情報をUIに反映
        m_GiftGoldText.text = CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney.ToString();
        m_BuyGoldText.text = CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney.ToString();
        // The total is the uint sum of the two saved balances, e.g. gift 120 and bought 30 show
        // 150.
        uint total = CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney + CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney;
        m_TotalGoldText.text = total.ToString();

        m_CurrentTab.SetOnEnable(true);

        // Noneメッセージの更新
        m_CurrentTab.SetNoneText(GetNowScrollDataCount(i_TabType) == 0); // true or false
    }




    /// <summary>
    /// ゴールド関連
    /// ==========================================================
    /// </summary>

    /// <summary>
    /// ゴールド詳細タブに切り替わるとき
    /// </summary>
    public void OnClickGoldDetaileTab()
    {
        // タブ関係
        if (m_CurrentTab != null)
        {
            // Leaving the list tabs clears m_CurrentTab, so the same-tab check in
            // OnClick_TabButton lets the user return to whichever tab was open before.
            m_CurrentTab.SetOnEnable(false);
            m_CurrentTab.SetNoneText(false);
            m_CurrentTab = null;
        }
        m_BGTopImage.SetActive(false);

        m_GiftGoldText.text = CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney.ToString();
        m_BuyGoldText.text = CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney.ToString();
        uint total = CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney + CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney;
        m_TotalGoldText.text = total.ToString();
    }



    /// <summary>
    /// サーバーから今持ってるタブのリスト数を取る
    /// </summary>
    public int GetNowScrollDataCount(ETabTypes i_TabType)
    {
        int itemCount = 0;

        // Maps each tab type to its stored list; a value outside the enum returns 0.
        switch (i_TabType)
        {
            case ETabTypes.USEGOLD: itemCount = m_DataUseGolds.Count; break;
            case ETabTypes.USEMEDAL: itemCount = m_DataUseMedals.Count; break;
            case ETabTypes.GETGOLD: itemCount = m_DataGetGolds.Count; break;
            case ETabTypes.GETMEDAL: itemCount = m_DataGetMedals.Count; break;
            case ETabTypes.FREEGOLD: itemCount = m_DataFreeGolds.Count; break;
        }
        return itemCount;
    }




    /// <summary>
    /// 一つの取得したアイテム情報を渡す
    /// </summary>
    public PBPlayerBalanceHistoryListResp.Gold GetScrollItemData_Gold(int i_Index)
    {
        // Reads the UseGolds copy. Like the accessors below, the index must be 0 to Count-1 of
        // that list, or List throws ArgumentOutOfRangeException.
        return m_DataUseGolds[i_Index];
    }

    public PBPlayerBalanceHistoryListResp.Medal GetScrollItemData_Medal(int i_Index)
    {
        return m_DataUseMedals[i_Index];
    }

    public PBPlayerBalanceHistoryListResp.Gold GetScrollItemData_GetGold(int i_Index)
    {
        return m_DataGetGolds[i_Index];
    }

    public PBPlayerBalanceHistoryListResp.Medal GetScrollItemData_GetMedal(int i_Index)
    {
        return m_DataGetMedals[i_Index];
    }

    public PBPlayerBalanceHistoryListResp.FreeGold GetScrollItemData_FreeGold(int i_Index)
    {
        return m_DataFreeGolds[i_Index];
    }



    /// <summary>
    /// 各カテゴリーボタンが押されたとき
    /// </summary>
    public void OnClick_TabButton(int i_CategoryIndex)
    {
        // Clicks during a request are dropped, so the tab cannot switch before the lists are
        // replaced.
        if (this.IsConneecting)
        {
            return;
        }

        if (m_CurrentTab != null)
        {
            // Clicking the tab that is already open does nothing, not even the tab sound.
            if (m_CurrentTab.TabType == i_CategoryIndex)
                return;
        }

        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        // The loop below selects again, this time by GetTabType, which reads each tab's serialized
        // m_Kind; whichever tab it finds becomes m_CurrentTab and gets the enable and
        // empty-message update.
        SetTabPageActive((ETabTypes)i_CategoryIndex);

        // カテゴリIDと一致するタブを探し、現在のタブに設定する
        foreach (var tab in m_TabList)
        {
            if (tab.GetTabType() == i_CategoryIndex)
            {
                m_CurrentTab = tab;
                break;
            }
        }

        if (m_CurrentTab == null)
            return;

        // 現在もってるレコード数を取得
        m_CurrentTab.SetOnEnable(true);
        m_CurrentTab.SetNoneText(GetNowScrollDataCount((ETabTypes)i_CategoryIndex) == 0); // true or false
    }





    /// <summary>
    /// 初回の処理
    /// </summary>
    // Use this for initialization
    void Start()
    {
        // タブの初期化
        for (int i = 0; i < m_TabList.Count; i++)
        {
            // Each tab receives its list position and a callback that forwards the category id it
            // reports to OnClick_TabButton.
            m_TabList[i].Init(i, (int categoryId) =>
            {
                OnClick_TabButton(categoryId);
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    //=======================================================
    // 型
    //=======================================================
    /// <summary>
    /// タブの列挙
    /// </summary>
    public enum ETabTypes
    {
        /// <summary>
        /// Values 0 to 4 are the category ints passed to OnClick_TabButton and compared with each
        /// tab's type, so reordering them changes which list a tab shows.
        /// </summary>
        USEGOLD = 0,
        USEMEDAL,
        GETGOLD,
        GETMEDAL,
        FREEGOLD,
    }



    /// <summary>
    /// タブ
    /// </summary>
    [Serializable]
    public class CTab : CUI_NewItemBox.CTabBasic
    {
        /// <summary>
        /// メッセージが次に行くかの確認
        /// データが1以上ならオフ、データが無いならオン
        /// </summary>
        [SerializeField]
        GameObject m_NoneItemText;


        /// <summary>
        /// 履歴のタイプ
        /// </summary>
        [SerializeField]
        ETabTypes m_Kind;

        /// <summary>
        /// ヌルのテキストをセットする処理
        /// </summary>
        public void SetNoneText(bool i_VisibleFlag)
        {
            // Turns the empty-list message object on or off; callers pass true when the tab's list
            // count is 0.
            m_NoneItemText.gameObject.SetActive(i_VisibleFlag);
        }

        /// <summary>
        /// 自身のタブタイプを渡す
        /// </summary>
        public int GetTabType()
        {
            // Returns the inspector-set m_Kind as an int, which OnClick_TabButton compares with
            // category ids.
            return (int)m_Kind;
        }

   

    }
}
