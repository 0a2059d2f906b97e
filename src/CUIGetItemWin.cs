/*
 * Shows the window for one acquired reward and, for a treasure box whose drop overflowed, lets the
 * player destroy it or open it with gold. SetItem chooses one of three effect panels by reward
 * type and stores an overflowed treasure in setData, which both the destruction handler and the
 * gold-open handler read. Both flows reuse the one m_CmnMessageWin, reassigning its texts and
 * callback at each step, and send a request through CWebSocketManager whose response callback
 * drives the next dialog. isChecking blocks a second flow while one runs and is cleared when a
 * flow ends by cancel, failure or closing its last dialog. A successful destroy or open ends by
 * closing this window with BUTTONID_CLOSE. The two reward classes at the end supply the data, the
 * treasure one forwarding its fields to a treasure drop record.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Pb;
using UnityEngine.Events;

/// <summary>
/// 入手アイテム表示
/// </summary>
public class CUIGetItemWin : AUIMessageWin
{
    /// <summary>
    /// Button id passed to OnButtonClick to close this window; the success paths of destruction and
    /// opening also close through it.
    /// </summary>
    public const int BUTTONID_CLOSE = 0;         //!< 閉じる
    //
    [SerializeField]
    private Button m_Button_CloseButton;         //!< 閉じるボタン
    [SerializeField]
    private Button m_Button_DestructionButton;
    [SerializeField]
    private Button m_Button_GoldOpenButton;
    [SerializeField]
    private Button m_Button_ItemOpenButton;
    [SerializeField]
    private CColorSet m_ColorSet;
    /// <summary>
    /// Default button group, shown by Awake; SetItem hides it when an overflowed treasure is set.
    /// </summary>
    public GameObject ButtonSet1;
    /// <summary>
    /// Shown in place of ButtonSet1 for an overflowed treasure.
    /// </summary>
    public GameObject ButtonSet2;
    [SerializeField]
    private CUICmnMessageWin m_CmnMessageWin;
    [SerializeField]
    private CGetEffect m_WeaponGet;
    [SerializeField]
    private CGetEffect m_CharacterGet;
    [SerializeField]
    private CGetEffect m_OtherGet;
    [SerializeField]
    private TreasureOpenResultWin treasureOpenResult;
    [SerializeField]
    private TreasureOpenKeySelectWin treasureOpenKeySelect;

    /// <summary>
    /// Overflowed treasure stored by SetItem; while it is null the destruction and gold-open
    /// handlers return at once.
    /// </summary>
    private CIndivisualResultRewardTreasure setData;
    /// <summary>
    /// True while a destroy or open flow is running, so further clicks start no second dialog or
    /// request.
    /// </summary>
    bool isChecking = false;
    /// <summary>
    /// 入手アイテム情報設定
    /// </summary>
    public void SetItem(IndivisualResultRewardInterface data)
    {
        // Each branch activates exactly one of the three effect roots and keeps that panel as
        // effect, so the text and images below go to the visible panel. Treasure rewards reach the
        // last branch because CIndivisualResultRewardTreasure reports TREASURE.
        CGetEffect effect=null;
        if(data.RewardType == ERewardItemType.WEAPON){
            m_WeaponGet.m_Root.SetActive(true);
            m_CharacterGet.m_Root.SetActive(false);
            m_OtherGet.m_Root.SetActive(false);
            effect = m_WeaponGet;
        }else if(data.RewardType == ERewardItemType.CHARACTER){
            m_WeaponGet.m_Root.SetActive(false);
            m_CharacterGet.m_Root.SetActive(true);
            m_OtherGet.m_Root.SetActive(false);
            effect = m_CharacterGet;
        }else{
            // The cast succeeds only for treasure data; other rewards in this branch show the
            // other panel with the button groups left as they are.
            CIndivisualResultRewardTreasure chk = data as CIndivisualResultRewardTreasure;
            if (chk!=null)
            {
                // Only an overflowed drop enables destroy and open: setData is kept and ButtonSet2
                // replaces ButtonSet1.
                if (chk.treasureDrop.IsOverflow)
                {
                    setData = chk;
                    ButtonSet1.ValidAction((obj) => { obj.SetActive(false); });
                    ButtonSet2.ValidAction((obj) => { obj.SetActive(true); });
                }
            }
            m_WeaponGet.m_Root.SetActive(false);
            m_CharacterGet.m_Root.SetActive(false);
            m_OtherGet.m_Root.SetActive(true);
            effect = m_OtherGet;
        }

        effect.m_Text.text = data.Name + "を獲得しました。";

        // Every non-null image in the chosen panel gets the same sprite loaded from ItemImagePath;
        // null slots are skipped.
        for(int i = 0; i < effect.m_Images.Count; i++)
        {
            if(effect.m_Images[i] != null)
                effect.m_Images[i].sprite = CResourceManager.Instance.Load<Sprite>(data.ItemImagePath);
        }
    }

    /// <summary>
    /// Flow: confirmation, then on OK a PBTreasureDestruction request, then a result dialog; only
    /// success also closes this reward window.
    /// </summary>
    public void OnClickDestructionButton()
    {
        if (isChecking || setData == null)
        {
            return;
        }
        isChecking = true;
        m_CmnMessageWin.IsVisible = true;
        m_CmnMessageWin.TitleText = "宝箱破棄";
        m_CmnMessageWin.SetMessageText(0, setData.Name + "を破棄します\nよろしいですか？");
        m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        m_CmnMessageWin.OnButtonClickCallback =
            (int buttonId) =>
            {
                // メッセージの選択肢で選んだボタンを渡す
                m_CmnMessageWin.Close(() =>
                {
                    // 非表示にしないと次は開かない
                    m_CmnMessageWin.IsVisible = false;

                    //OKが押されたら
                    if (buttonId == CUICmnMessageWin.BUTTONID_OK)
                    {
                        PBTreasureDestruction Send = new PBTreasureDestruction();
                        // The treasure id is cast to int for the request.
                        Send.Id = (int)setData.treasureDrop.Id;

                        PBTreasureDestructionResp pbResp = null;

                        EWebSockResult eResult = EWebSockResult.Connecting;
                        CWebSocketManager.Instance.Send(Send, this, (EWebSockResult i_Result, object i_pbRespObj) =>
                        {
                            eResult = i_Result;
                            pbResp = i_pbRespObj as Pb.PBTreasureDestructionResp;
                            // A missing response and a FAILURE status both show the failure
                            // dialog, whose close only clears isChecking and leaves this window
                            // open.
                            if (pbResp.CheckNull() || pbResp.status == Pb.PBTreasureDestructionResp.Status.FAILURE)
                            {
                                m_CmnMessageWin.IsVisible = true;
                                m_CmnMessageWin.TitleText = "破棄失敗";
                                m_CmnMessageWin.SetMessageText(0, setData.Name + "を破棄に失敗しました。\n電波状態の良い場所で再度お試しください。(仮実装で閉じます）");
                                m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                                m_CmnMessageWin.OnButtonClickCallback = (int bid) =>
                                {
                                    m_CmnMessageWin.Close(() =>
                                    {
                                        m_CmnMessageWin.IsVisible = false;
                                        isChecking = false;
                                    });
                                };
                                m_CmnMessageWin.Open();
                            }
                            else
                            {
                                // Any other non-null status counts as success.
                                m_CmnMessageWin.IsVisible = true;
                                m_CmnMessageWin.TitleText = "宝箱破棄完了";
                                m_CmnMessageWin.SetMessageText(0, setData.Name + "を破棄しました。");
                                m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                                m_CmnMessageWin.OnButtonClickCallback = (int bid) =>
                                {
                                    m_CmnMessageWin.Close(() =>
                                    {
                                        // The dialog is hidden and the guard cleared before
                                        // OnButtonClick closes this reward window.
                                        m_CmnMessageWin.IsVisible = false;
                                        isChecking = false;

                                        //リワードウインドウ閉じる
                                        OnButtonClick(BUTTONID_CLOSE);

                                    });
                                };
                                m_CmnMessageWin.Open();
                            }
                        });

                    }
                    else
                    {
                        // Cancel ends the flow without a request, so the guard is released here.
                        isChecking = false;
                    }
                });
            };
        m_CmnMessageWin.Open();
    }

    /// <summary>
    /// Flow: balance check, then either a shortage notice or a confirmation showing the balance
    /// before and after; OK continues in SendSpeedOpen with key id 0.
    /// </summary>
    public void OnClickGoldOpenButton()
    {
        if (isChecking || setData == null)
        {
            return;
        }
        isChecking = true;

        // 開封するか確認する
        CUserData ud = CSaveDataManager.Instance.UserData;

        // 金が足りているかチェック
        int needmoney = setData.treasureDrop.OpenCost;
        uint currentmoney = ud.RMoney;
        // The int cost and uint balance are compared as long. Example: cost 120 with RMoney 100
        // shows the shortage dialog and returns before the shared callback below is assigned.
        if (needmoney > currentmoney)
        {
            m_CmnMessageWin.IsVisible = true;

            string column1 = "Goldが足りないため開封できません。";
            string column2 = "開封に必要なGold：" + needmoney + " ｜ 所持Gold：" + currentmoney;

            m_CmnMessageWin.SetMessageText(0, column1 + "\n\n" + m_ColorSet.GetColorTag("PriceText", column2));
            m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_CmnMessageWin.OnButtonClickCallback =
                (int buttonId) =>
                {
                    m_CmnMessageWin.Close(() =>
                    {
                        // 開封ウインドウ閉じる
                        m_CmnMessageWin.IsVisible = false;
                        isChecking = false;
                    });
                };
            m_CmnMessageWin.Open(null, -1);
            return;
        }
        else
        {
            // Balance preview for the confirmation, e.g. RMoney 500 and cost 120 give "500 → 380".
            uint gift_old = currentmoney;
            uint gift_new = gift_old - (uint)needmoney;
            string tmp1 = "所持Gold：";
            string text = tmp1 + gift_old + " → " + gift_new;

            m_CmnMessageWin.IsVisible = true;
            m_CmnMessageWin.TitleText = "購入確認";
            m_CmnMessageWin.SetMessageText(0, setData.Name + "を開封します。\nよろしいですか？\n\n" + m_ColorSet.GetColorTag("PriceText", text));
            m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        }
        // Reached only when gold suffices; OK passes key id 0, which SendSpeedOpen reads as paying
        // with gold.
        m_CmnMessageWin.OnButtonClickCallback =
            (int buttonId) =>
            {
                // メッセージの選択肢で選んだボタンを渡す
                m_CmnMessageWin.Close(() =>
                {
                    // 非表示にしないと次は開かない
                    m_CmnMessageWin.IsVisible = false;

                    //OKが押されたら
                    if (buttonId == CUICmnMessageWin.BUTTONID_OK)
                    {
                        SendSpeedOpen(0);
                    }
                    else
                    {
                        isChecking = false;
                    }
                });
            };
        m_CmnMessageWin.Open(null, -1);
    }

    public void OnClickItemOpenButton()
    {
        Debug.LogError("TreasureOpenWindowControllerをつかってください");
    }

    /// <summary>
    /// Turns each received item into a list row and opens treasureOpenResult; closing that window
    /// clears the guard and then closes this reward window too.
    /// </summary>
    private void ShowTreasureOpenResult(Pb.PBTreasureSpeedOpenResp pbResp)
    {

        List<TreasureOpenResultListData> rewards = new List<TreasureOpenResultListData>();
        foreach (Pb.PBTreasureSpeedOpenResp.ReceiveItem item in pbResp.ReceiveItems)
        {
            rewards.Add(new TreasureOpenResultListData(item.RewardType, item.RewardId, item.Num));
        }

        // 報酬ウインドウ
        treasureOpenResult.TitleText = "開封結果";
        treasureOpenResult.OnButtonClickCallback =
            (int bid) =>
            {
                // 開封結果ウインドウを閉じる
                treasureOpenResult.Close(() =>
                {
                    treasureOpenResult.IsVisible = false;
                    isChecking = false;

                    //リワードウインドウ閉じる
                    OnButtonClick(BUTTONID_CLOSE);
                });
            };
        treasureOpenResult.OpenWithData(rewards);
    }

    /// <summary>
    /// Sends a speed-open request for setData; useKeyId 0 sets UseGold, any other value names the
    /// boost item to spend as a key.
    /// </summary>
    private void SendSpeedOpen(int useKeyId)
    {
        Pb.PBTreasureSpeedOpen Send = new Pb.PBTreasureSpeedOpen();
        Send.Id = (int)setData.treasureDrop.Id;
        Send.UseGold = useKeyId == 0;
        Send.KeyId = useKeyId;

        PBTreasureSpeedOpenResp pbResp = null;

        EWebSockResult eResult = EWebSockResult.Connecting;
        CWebSocketManager.Instance.Send(Send, this, (EWebSockResult i_Result, object i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBTreasureSpeedOpenResp;
            // A null response shows the failure dialog; closing it clears the guard and this
            // window stays open.
            if (pbResp.CheckNull())
            {
                // 失敗（通信エラー系）
                m_CmnMessageWin.IsVisible = true;
                m_CmnMessageWin.TitleText = "開封失敗";
                m_CmnMessageWin.SetMessageText(0, setData.Name + "の開封通信に失敗しました。\n電波状態の良い場所で再度お試しください。");
                m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                m_CmnMessageWin.OnButtonClickCallback = (int bid) =>
                {
                    m_CmnMessageWin.Close(() =>
                    {
                        m_CmnMessageWin.IsVisible = false;
                        isChecking = false;
                    });
                };
                m_CmnMessageWin.Open();
                return;
            }
            else
            {
                // 結果をチェック
                switch (pbResp.status)
                {
                    // Every listed error status shares one failure dialog with the same behavior
                    // as a null response.
                    case Pb.PBTreasureSpeedOpenResp.Status.ERROR_BOX_IS_NOT_FOUND:
                    case Pb.PBTreasureSpeedOpenResp.Status.ERROR_DONT_HAVE_ENOUGH_GOLD:
                    case Pb.PBTreasureSpeedOpenResp.Status.ERROR_DONT_HAVE_KEY:
                    case Pb.PBTreasureSpeedOpenResp.Status.ERROR_NOT_VALID_KEY:
                    case Pb.PBTreasureSpeedOpenResp.Status.ERROR_BOX_OPEND:
                    case Pb.PBTreasureSpeedOpenResp.Status.FAILURE:
                        {
                            // 失敗（通信エラー系）
                            m_CmnMessageWin.IsVisible = true;
                            m_CmnMessageWin.TitleText = "開封失敗";
                            m_CmnMessageWin.SetMessageText(0, setData.Name + "の開封通信に失敗しました。\n電波状態の良い場所で再度お試しください。");
                            m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                            m_CmnMessageWin.OnButtonClickCallback = (int bid) =>
                            {
                                m_CmnMessageWin.Close(() =>
                                {
                                    m_CmnMessageWin.IsVisible = false;
                                    isChecking = false;
                                });
                            };
                            m_CmnMessageWin.Open();
                            break;
                        }
                    // On success the local save data is brought in line with the spent gold or key
                    // before the result window opens.
                    case Pb.PBTreasureSpeedOpenResp.Status.SUCCESS:
                        {
                            // 入手報酬を更新する
                            if (useKeyId > 0)
                            {
                                // Copies the stored boost item, lowers its count by one and writes
                                // the copy back.
                                CUserBoostItemData boostData = new CUserBoostItemData(CSaveDataManager.Instance.UserData.GetBoostItemData(useKeyId));
                                boostData.count--;
                                CSaveDataManager.Instance.UserData.SetBoostItemData(boostData);
                            }
                            else
                            {
                                // Gift gold is used first and any shortfall is counted against
                                // RBuyMoney; e.g. gift 80, cost 120 gives gift 0 and takes 40 from
                                // RBuyMoney.
                                int money = (int)CSaveDataManager.Instance.UserData.RGiftMoney - (int)setData.treasureDrop.OpenCost;
                                if (money < 0)
                                {
                                    CSaveDataManager.Instance.UserData.RGiftMoney = 0;
                                    money = money * -1;
                                    CSaveDataManager.Instance.UserData.RBuyMoney = CSaveDataManager.Instance.UserData.RBuyMoney - (uint)money;
                                }
                                else
                                {
                                    CSaveDataManager.Instance.UserData.RGiftMoney = (uint)money;
                                }
                            }

                            ShowTreasureOpenResult(pbResp);
                            break;
                        }
                }
            }
        });
    }

    protected override void OnButtonClickedOrTimeouted(int i_ButtonId)
    {

    }

    // メソッド
    protected override void Awake()
    {
        // base.Awake runs before the title and listeners are set.
        base.Awake();

        TitleText = "リワード報酬";   
        
        // Each button gets its click listener here, so the click handlers above are reached
        // through these listeners.
        m_Button_CloseButton.ValidAction<Button>((btn) => {
            btn.onClick.AddListener(() => { 
                OnButtonClick(BUTTONID_CLOSE);
            });
        });

        m_Button_DestructionButton.ValidAction<Button>((btn) => {
            btn.onClick.AddListener(() => {
                OnClickDestructionButton();
            });
        });

        m_Button_GoldOpenButton.ValidAction<Button>((btn) => {
            btn.onClick.AddListener(() => {
                OnClickGoldOpenButton();
            });
        });

        m_Button_ItemOpenButton.ValidAction<Button>((btn) => {
            btn.onClick.AddListener(() => {
                OnClickItemOpenButton();
            });
        });

        // All effect panels start hidden; SetItem shows the one that matches the reward.
        m_WeaponGet.m_Root.ValidAction((root) => { root.SetActive(false); });
        m_CharacterGet.m_Root.ValidAction((root) => { root.SetActive(false); });
        m_OtherGet.m_Root.ValidAction((root) => { root.SetActive(false); });

        // Default button layout; SetItem swaps it only for an overflowed treasure.
        ButtonSet1.ValidAction((obj) => { obj.SetActive(true); });
        ButtonSet2.ValidAction((obj) => { obj.SetActive(false); });
    }


    //
    [System.Serializable]
    private class CGetEffect
    {
        /// 演出用ルート
        public GameObject m_Root;
        /// 複数存在する可能性ある画像
        public List<Image> m_Images;
        /// <summary>
        /// Receives the item name plus the acquisition suffix from SetItem.
        /// </summary>
        public Text m_Text;
    }

}

/// <summary>
/// 個別アイテム登録用
/// </summary>
public class CIndivisualResultReward : IndivisualResultRewardInterface
{ 
    /// <summary>
    /// Plain reward data for non-treasure rewards; each property just stores its own value.
    /// </summary>
    public string ItemIconPath{ get; set; }
    public bool IsNew{ get; set; }
    public ERewardItemType RewardType{ get; set; }
    public string Name{ get; set; }
    public string ItemImagePath { get; set; }
    public int RewardID { get; set; }
}

public class CIndivisualResultRewardTreasure : IndivisualResultRewardInterface
{
    /// <summary>
    /// Must be set before ItemIconPath, Name or ItemImagePath are read, as those forward to it.
    /// </summary>
    public CUserReplicationData.TreasureDropResult treasureDrop { get; set; }
    public string ItemIconPath { get { return treasureDrop.IconPath; } set { treasureDrop.IconPath = value; } }
    public bool IsNew { get; set; }
    /// <summary>
    /// Fixed to TREASURE; assignments are ignored and only logged as errors.
    /// </summary>
    public ERewardItemType RewardType { get { return ERewardItemType.TREASURE; } set { Debug.LogError("ERROR REWRD TYPE CHANGE"); } }
    public string Name { get { return treasureDrop.Name; } set { treasureDrop.Name = value; } }
    /// <summary>
    /// Shares treasureDrop.IconPath with ItemIconPath, so setting either one changes both.
    /// </summary>
    public string ItemImagePath { get { return treasureDrop.IconPath; } set { treasureDrop.IconPath = value; } }
    public int RewardID { get; set; }
}
