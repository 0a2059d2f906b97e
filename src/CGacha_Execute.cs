/*
 * Runs a gacha draw from the price check through the result presentation. OnSelectMachine checks
 * the selected machine's price against the player's medals, gold or tickets and, after an optional
 * confirmation window, RequestGachaLottery sends the lottery request. ReceiveGachaLottery turns
 * each returned prize into a Hashtable, deducts the price from local save data and passes the list
 * to CallGachaResultEffect. PlayResultEffect shows one prize at a time, driven by per-frame timers
 * and by the skip flags the buttons set, then shows a summary and waits until OnOneMore or OnBack
 * sets m_ToNext. The result callback either starts another draw through OnSelectMachine or
 * restores the menu; m_Onemore carries that choice, and it also decides whether CheckWinCloseEvent
 * tears down the gacha screen.
 */
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The request coroutine and the common OK and OK/Cancel windows called below are not declared in
/// this class, so they come from CGacha_ServerAccess or a class above it.
/// </summary>
public class CGacha_Execute : CGacha_ServerAccess
{
    /// <summary>
    /// Looked up on every access; ReduceFromUserData reaches it through ValidAction before
    /// refreshing the panel.
    /// </summary>
    CUIFundagePanel m_FundagePanel { get { return CUIFundagePanel.instance; } }
    /// <summary>
    /// Machine being drawn. OnSelectMachine sets it, and it is reused for the local price
    /// deduction, the one-more check in IsEnough and the repeat draw.
    /// </summary>
    protected CGacha_ListUnit m_Machine;
    [SerializeField] GachaRarityMotionController animationController;
    [SerializeField] private RarityStarController rarityStarController;
    /// <summary>
    /// Summary animation names. PlayResultEffect picks m_Result1, m_Result10 or m_Result11 by
    /// result count and falls back to m_Result10 for any other count.
    /// </summary>
    [SerializeField] private string m_Result1;
    [SerializeField] private string m_Result10;
    [SerializeField] private string m_Result11;
    [SerializeField] private Text m_WeaponName;
    [SerializeField] private CGacha_ThumbnailBinder m_Result10Binder;
    /// <summary>
    /// Every non-null entry receives the current prize's icon; null slots are skipped.
    /// </summary>
    [SerializeField] private Image[] m_ItemImage = new Image[2];
    [SerializeField] private Button m_SkipButton;
    [SerializeField] private Button m_OnemoreButton;
    [SerializeField] private Image oneMoreButtonImage;
    [SerializeField] private Text m_OneMoreButtonText;
    [SerializeField] private Image onemoreButtonOverlay;
    [SerializeField] private Image onemoreButtonHightlight;
    [SerializeField] private Image oneMoreButtonCoinIcon;
    [SerializeField] private GameObject m_CategoryRoot;
    [SerializeField] private Sprite itemTitleSprite;
    [SerializeField] private Sprite weaponTitleSprite;
    [SerializeField] private Sprite clothTitleSprite;
    [SerializeField] private GameObject[] m_Buttons = new GameObject[2];
    [SerializeField] private GameObject m_ButtonRoot;
    /// <summary>
    /// Seconds after a prize starts before SE 10040 plays; m_ResultSoundDelay plays the same role
    /// for SE 10042 on the summary screen.
    /// </summary>
    [SerializeField] private float m_GetSoundDelay;
    [SerializeField] private float m_ResultSoundDelay;
    [SerializeField] private Button tapToSkipButton;
    [SerializeField] private Transform attachToModelTransform;
    [SerializeField] private Image attachToSpriteTransform;
    /// <summary>
    /// Seconds into the rarity motion at which the first prize switches from the batch's highest
    /// rarity to its own, and also the point where later prizes start. With the default 6 and a
    /// length of 9, later prizes begin at 6/9 ≈ 0.67.
    /// </summary>
    [SerializeField, Range(0, EFFECT_MOTION_LENGTH)] float delayLoopMotion = 6;
    [SerializeField] private MeshGatchaRewardController meshRewardController;

    /// <summary>
    /// firstShowDelay applies only to the first play of the first prize. Every later prize, and the
    /// replay after a tap skip on the first prize, waits continueShowDelay before the stars and
    /// sprite appear; the model placement also receives this delay.
    /// </summary>
    [SerializeField] private float firstShowDelay = 0.2f, continueShowDelay = 0.5f;
    /// <summary>
    /// Offsets are measured from the start of each prize. The electricity sound plays only for the
    /// first prize. For later prizes the synthetic and get sounds move earlier by delayLoopMotion,
    /// which with the defaults gives 0.2 s and 1 s.
    /// </summary>
    [SerializeField] private float firstElectricitySoundDelay = 2.2f;
    [SerializeField] private float syntheticSoundDelay = 6.2f;
    [SerializeField] private float charagetSoundDelay = 7f;
    [SerializeField] private GameObject newImage;
    [SerializeField] CUIShopProductDetailWin thumbnailWindow;


    /// <summary>
    /// Full length of the rarity motion. It is the divisor that turns times into the fractions
    /// passed to SetRarityMotion, and it caps delayLoopMotion's inspector range.
    /// </summary>
    const float EFFECT_MOTION_LENGTH = 9;

    [SerializeField] GameObject weaponEffectRoot;
    [SerializeField] GameObject clothEffectRoot;
    [SerializeField] GameObject itemEffectRoot;
    /// <summary>
    /// Instance of the current prize's model; it is destroyed before the next prize that has a
    /// model is shown.
    /// </summary>
    GameObject m_RotateModel;

    /// <summary>
    /// m_Skip_All ends the per-prize loop and is set by OnSkip. m_Onemore records the summary
    /// choice that is handed to the callback. m_ToNext releases the summary wait. m_IsEffecting is
    /// true while PlayResultEffect runs.
    /// </summary>
    protected bool m_Skip_All;
    protected bool m_Onemore;
    protected bool m_ToNext;
    protected bool m_IsEffecting;
    /// <summary>
    /// The tap-to-skip button sets m_Skip_Once, and the per-frame loop consumes it. m_skip0_once
    /// marks that the skip hit the first prize, and m_skipped0 marks that the first prize has
    /// already been replayed, so the replay happens only once.
    /// </summary>
    bool m_Skip_Once;
    bool m_skip0_once = false;
    bool m_skipped0 = false;
    int gachaNumbers = 0;
    /// <summary>
    /// HideItem increments this. An async model load finishes only if the version it captured still
    /// matches, so a slow load cannot place a model over a later prize.
    /// </summary>
    int m_ModelLoadVersion = 0;

    /// <summary>
    /// Optional callback from OnSelectMachine, run when the gacha screen closes and returns to the
    /// menu.
    /// </summary>
    System.Action updateAction;
    /// <summary>
    /// Handles of the star coroutine and the delayed-sprite coroutine for the current prize;
    /// HideItem stops both.
    /// </summary>
    Coroutine runningAction;
    Coroutine showingSpriteAction;

    /// <summary>
    /// True from a non-null OnSelectMachine call until the draw is cancelled, fails, or the summary
    /// closes without another draw.
    /// </summary>
    public bool IsExecMachine { get; private set; }

    /// <summary>
    /// Registers the tap-to-skip handler once. The button only raises m_Skip_Once, which the
    /// per-frame loop in PlayResultEffect polls and clears.
    /// </summary>
    private void Start()
    {
        IsExecMachine = false;
        animationController.LoadData();

        tapToSkipButton.onClick.AddListener(() =>
        {
            m_Skip_Once = true;
        });
        tapToSkipButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Single-argument entry point for callers that want the confirmation window and no close
    /// callback.
    /// </summary>
    public void OnSelectMachine_Simple(CGacha_ListUnit machine)
    {
        OnSelectMachine(machine);
    }

    /// <summary>
    /// Chooses the prompt by price type. With need false the request is sent at once; otherwise an
    /// OK/Cancel window confirms it. A shortfall shows an OK window instead, and every cancel or
    /// shortfall ends in CheckWinCloseEvent. A price of 0 skips the balance check and tells the
    /// player that nothing is consumed.
    /// </summary>
    public void OnSelectMachine(CGacha_ListUnit machine, bool need = true, System.Action i_UpdateAction = null)
    {
        // Stored before the null check, so a null machine still replaces the previous callback.
        updateAction = i_UpdateAction;
        m_Machine = machine;

        if (m_Machine == null)
        {
            return;
        }
        // Set only once a machine exists. CheckWinCloseEvent, the failure path and the summary
        // close clear it again.
        IsExecMachine = true;
        switch ((PBGachaMachineResp.GachaPriceType)m_Machine.PriceType)
        {
            case PBGachaMachineResp.GachaPriceType.MEDAL:
                if (m_Machine.Price > 0)
                {
                    // Example: a price of 300 with 1000 medals shows "1000 → 700" in the
                    // confirmation text.
                    uint hasMedal = CSaveDataManager.Instance.UserData.GMoney;
                    if (m_Machine.Price <= hasMedal)
                    {
                        if (need)
                        {
                            string message = "『" + m_Machine.Name + "』を引きます";

                            string detail = "購入価格：" + m_Machine.Price + "Medal\n"
                                + "よろしいですか？<color=#FF7515FF>\n"
                                + "所持Medal：" + hasMedal + " → " + (hasMedal - m_Machine.Price) + "</color>";

                            OpenCommonWindowOkCancel(message, detail,
                                () => { RequestGachaLottery(m_Machine.MachineID); },
                                () => { CheckWinCloseEvent(); });
                        }
                        else
                        {
                            RequestGachaLottery(m_Machine.MachineID);
                        }
                    }
                    else
                    {
                        //金額不足
                        OpenCommonWindowOk("Medalが足りません。", string.Empty, () => { CheckWinCloseEvent(); });
                    }
                }
                else
                {
                    if (need)
                    {
                        string message = "『" + m_Machine.Name + "』を引きます";
                        string detail = "Medalの消費はありません。";
                        OpenCommonWindowOkCancel(message, detail,
                            () => { RequestGachaLottery(m_Machine.MachineID); },
                            () => { CheckWinCloseEvent(); });
                    }
                    else
                    {
                        RequestGachaLottery(m_Machine.MachineID);
                    }
                }
                break;
            case PBGachaMachineResp.GachaPriceType.GOLD:
                if (m_Machine.Price > 0)
                {
                    uint hasGold = CSaveDataManager.Instance.UserData.RMoney;
                    if (m_Machine.Price <= hasGold)
                    {
                        if (need)
                        {
                            string message = "『" + m_Machine.Name + "』を引きます";
                            string detail = "購入価格：" + m_Machine.Price + "Gold\n"
                                + "よろしいですか？<color=#FF7515FF>\n"
                                + "所持Gold：" + hasGold + " → " + (hasGold - m_Machine.Price) + "</color>";

                            OpenCommonWindowOkCancel(message, detail,
                                () => { RequestGachaLottery(m_Machine.MachineID); },
                                () => { CheckWinCloseEvent(); });
                        }
                        else
                        {
                            RequestGachaLottery(m_Machine.MachineID);
                        }
                    }
                    else
                    {
                        //金額不足
                        OpenCommonWindowOk("Goldが足りません。", string.Empty, () => { CheckWinCloseEvent(); });
                    }
                }
                else
                {
                    if (need)
                    {
                        string message = "『" + m_Machine.Name + "』を引きます";
                        string detail = "Goldの消費はありません。";
                        OpenCommonWindowOkCancel(message, detail,
                            () => { RequestGachaLottery(m_Machine.MachineID); },
                            () => { CheckWinCloseEvent(); });
                    }
                    else
                    {
                        RequestGachaLottery(m_Machine.MachineID);
                    }
                }
                break;
            case PBGachaMachineResp.GachaPriceType.TICKET:
                if (m_Machine.Price > 0)
                {
                    // A missing ticket record counts as a shortfall, the same as too few tickets.
                    IUserGachaTicketData data = CSaveDataManager.Instance.UserData.GetGachaTicketData(m_Machine.TicketID);
                    if (data != null && data.Count >= m_Machine.Price)
                    {
                        if (need)
                        {
                            string message = "『" + m_Machine.Name + "』を引きます";
                            string detail = "消費チケット：" + m_Machine.TicketName + " " + m_Machine.Price.ToString() + "枚" + "<color=#FF7515FF>\n" + "所持数：" + data.Count.ToString() + "枚</color>";

                            OpenCommonWindowOkCancel(message, detail,
                                () => { RequestGachaLottery(m_Machine.MachineID); },
                                () => { CheckWinCloseEvent(); });
                        }
                        else
                        {
                            RequestGachaLottery(m_Machine.MachineID);
                        }
                    }
                    else
                    {
                        //金額不足
                        OpenCommonWindowOk(m_Machine.TicketName + " が足りません。", string.Empty, () => { CheckWinCloseEvent(); });
                    }
                }
                else
                {
                    if (need)
                    {
                        string message = "『" + m_Machine.Name + "』を引きます";
                        string detail = "Ticketの消費はありません。";
                        OpenCommonWindowOkCancel(message, detail,
                            () => { RequestGachaLottery(m_Machine.MachineID); },
                            () => { CheckWinCloseEvent(); });
                    }
                    else
                    {
                        RequestGachaLottery(m_Machine.MachineID);
                    }
                }
                break;
        }
    }

    private void CheckWinCloseEvent()
    {
        // m_Onemore is true when this close follows a one-more request from the summary, or a
        // failed draw. In that case the gacha UI is torn down here, because the result callback
        // has already finished or will not run.
        if (m_Onemore)
        {
            animationController.gameObject.SetActive(false);
            if (m_CategoryRoot != null)
            {
                m_CategoryRoot.SetActive(true);
            }
            for (int i = 0; i < m_Buttons.Length; ++i)
            {
                if (m_Buttons[i] != null)
                {
                    m_Buttons[i].SetActive(true);
                }
            }
            if (updateAction != null)
            { updateAction(); }
            HomeSceneManager.instance.TryChangeStateBack(false);
            m_Onemore = false;
        }
        IsExecMachine = false;
    }

    /// <summary>
    /// Decides whether the summary offers the one-more button. A once-per-day machine always hides
    /// it, and a price of 0 or an unlisted price type allows it. A Gold machine allows it
    /// regardless of balance while the tutorial is unfinished.
    /// </summary>
    protected bool IsEnough()
    {
        if (m_Machine.IsDayOnce())
            return false;

        switch ((PBGachaMachineResp.GachaPriceType)m_Machine.PriceType)
        {
            case PBGachaMachineResp.GachaPriceType.MEDAL:
                if (m_Machine.Price > 0)
                {
                    uint hasMedal = CSaveDataManager.Instance.UserData.GMoney;
                    return m_Machine.Price <= hasMedal;
                }
                break;
            case PBGachaMachineResp.GachaPriceType.GOLD:
                if (m_Machine.Price > 0)
                {
                    if (!CSaveDataManager.Instance.UserData.GetTutorialData().IsFinished(ETutorialStep.Complete))
                    {
                        return true;
                    }
                    uint hasGold = CSaveDataManager.Instance.UserData.RMoney;
                    return m_Machine.Price <= hasGold;
                }
                break;
            case PBGachaMachineResp.GachaPriceType.TICKET:
                if (m_Machine.Price > 0)
                {
                    IUserGachaTicketData data = CSaveDataManager.Instance.UserData.GetGachaTicketData(m_Machine.TicketID);
                    return data != null && data.Count >= m_Machine.Price;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Hides any previous animation and ten-result thumbnails and disables the back key before
    /// sending. The error branch of ReceiveGachaLottery and the summary in PlayResultEffect enable
    /// the key again.
    /// </summary>
    protected void RequestGachaLottery(int machineId)
    {
        animationController.gameObject.SetActive(false);

        if (m_Result10Binder)
            m_Result10Binder.gameObject.SetActive(false);

        BackKeyContoroller.Instance.DisableBackKey();

        PBGachaLottery param = new PBGachaLottery();
        param.MachineId = machineId;
        // ReceiveGachaLottery handles any server reply, and FailedGachaLottery handles an exchange
        // that failed.
        StartCoroutine(
            RequestSeaverAccess(param, ReceiveGachaLottery, FailedGachaLottery)
        );
    }

    /// <summary>
    /// CheckWinCloseEvent tears the screen down only when m_Onemore is set, as it is during a
    /// one-more draw; on a first draw this only clears IsExecMachine.
    /// </summary>
    public void FailedGachaLottery()
    {
        CheckWinCloseEvent();
        IsExecMachine = false;
    }


    /// <summary>
    /// During a one-more draw the scene is already in the gacha state, so the state change is
    /// skipped. The sleep controller is disabled for the whole presentation.
    /// </summary>
    public void ReceiveGachaLottery(object obj)
    {
        PBGachaLotteryResp resp = obj as PBGachaLotteryResp;
        if (!m_Onemore)
        {
            HomeSceneManager.instance.TryChangeState(HomeSceneManager.instance.gacha);
        }
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;

        switch (resp.status)
        {
            case PBGachaLotteryResp.Status.SUCCESS:
                {
                    // Each result becomes one Hashtable holding type, item_id, is_new and num,
                    // plus display keys from the item definition. When the definition is missing
                    // the entry has no rare key, and PlayResultEffect skips it entirely.
                    var result_list = new List<Hashtable>();
                    gachaNumbers = resp.GachaResults.Count;
                    resp.GachaResults.ForEach(result =>
                    {
                        CDataBase DB = CResourceManager.Instance.DB;

                        Hashtable table = new Hashtable();
                        table["type"] = result.ItemType;
                        table["item_id"] = result.ItemId;
                        table["is_new"] = result.IsNew;
                        // Weapons and costumes store a model path in item_model, while boosts,
                        // materials and chips store their icon path there. Whether a model or a
                        // sprite is shown is decided only by the type check in PlayResultEffect.
                        switch ((ERewardItemType)result.ItemType)
                        {
                            case ERewardItemType.BOOST:
                                IBoostItemDef boost = DB.GetBoostItemDef(result.ItemId);
                                if (boost != null)
                                {
                                    table["item_model"] = boost.IconResPath;
                                    table["rare"] = (int)boost.Rarety;
                                }

                                // With no definition, icon, name and rarity all stay unset; only
                                // the warning is logged.
                                if (boost != null) table["item_icon"] = boost.IconResPath;
                                else Debug.LogWarning("not found GetBoostItemDef : " + result.ItemId);
                                if (boost != null) table["item_name"] = (boost.Name);
                                break;

                            case ERewardItemType.MATERIAL:
                                IMaterialDef material = DB.GetMaterialDef(result.ItemId);
                                if (material != null)
                                {
                                    table["item_model"] = material.IconResPath;
                                    table["rare"] = (int)material.Rarety;
                                }

                                if (material != null)
                                {
                                    table["item_icon"] = material.IconResPath;
                                    table["weapon_type"] = material.UsableWeaponType;
                                }
                                else
                                    Debug.LogWarning("not found GetMaterialDef : " + result.ItemId);
                                if (material != null) table["item_name"] = (material.Name);
                                break;

                            case ERewardItemType.CHIP:
                                IChipDef chip = DB.GetChipDef(result.ItemId);
                                if (chip != null)
                                {
                                    table["item_model"] = chip.IconResPath;
                                    table["rare"] = (int)chip.Rarety;
                                }

                                if (chip != null) table["item_icon"] = chip.IconResPath;
                                else Debug.LogWarning("not found GetMaterialDef : " + result.ItemId);
                                if (chip != null) table["item_name"] = (chip.Name);
                                break;

                            case ERewardItemType.WEAPON:
                                IWeaponDef weapon = DB.GetWeaponDef(result.ItemId);
                                if (weapon != null)
                                {
                                    table["item_model"] = weapon.ModelResPath;
                                    table["rare"] = (int)weapon.Rarety;
                                    table["isFemale"] = false;
                                    table["weapon_type"] = weapon.WeaponType;
                                }

                                if (weapon != null) table["item_icon"] = weapon.PicResPath;
                                else Debug.LogWarning("not found GetWeaponDef : " + result.ItemId);
                                if (weapon != null) table["item_name"] = (weapon.Name);

                                break;

                            case ERewardItemType.COSTUME:
                                IClothesDef clothes = DB.GetClothesDef(result.ItemId);
                                if (clothes != null)
                                {
                                    table["item_model"] = clothes.EventModelResPath;
                                    table["rare"] = (int)clothes.Rarety;
                                    table["part"] = (int)clothes.ClothesPosition;
                                    // isFemale is passed on to the mesh placement; weapons always
                                    // store false.
                                    table["isFemale"] = clothes.IsClothForFemale();

                                    Debug.Log("============================================");
                                    Debug.Log($"clothPosition {(int)clothes.ClothesPosition}");
                                }

                                if (clothes != null) table["item_icon"] = clothes.PicResPath;
                                else Debug.LogWarning("not found GetClothesDef : " + result.ItemId);
                                if (clothes != null) table["item_name"] = (clothes.Name);

                                break;
                        }
                        // num is added for every result, whether or not its definition was found.
                        table["num"] = result.Num;
                        result_list.Add(table);
                    });

                    // Deducts the price from local save data using m_Machine's price, not a value
                    // from the response.
                    ReduceFromUserData();

                    // This callback runs after the summary closes. true re-enters OnSelectMachine
                    // with confirmation and the same close callback; false restores the category
                    // root and buttons and leaves the gacha state.
                    CallGachaResultEffect(result_list,
                    (onemore) =>
                    {
                        if (onemore)
                        {
                            OnSelectMachine(m_Machine, true, updateAction);
                        }
                        else
                        {
                            animationController.gameObject.SetActive(false);
                            if (m_CategoryRoot != null)
                            {
                                m_CategoryRoot.SetActive(true);
                            }
                            for (int i = 0; i < m_Buttons.Length; ++i)
                            {
                                if (m_Buttons[i] != null)
                                {
                                    m_Buttons[i].SetActive(true);
                                }
                            }
                            IsExecMachine = false;
                            if (updateAction != null)
                            { updateAction(); }
                            HomeSceneManager.instance.TryChangeStateBack(false);
                        }
                    });
                }
                break;
            // All error statuses share one path. m_Onemore is forced true so that
            // CheckWinCloseEvent tears the screen down even on a first draw. Then an error window
            // is shown whose OK, like the back key, calls OnBack.
            case PBGachaLotteryResp.Status.ERROR_GACHA_MACHINE_NOT_FOUND:
            case PBGachaLotteryResp.Status.ERROR_NOT_ENOUGH_PRICE:
            case PBGachaLotteryResp.Status.ERROR_GACHA_MACHINE_SETTING:
            case PBGachaLotteryResp.Status.FAILURE:
                BackKeyContoroller.Instance.EnableBackKey();

                BackHistoryManager.Instance.AddAction(() => { OnBack(); });

                m_Onemore = true;
                CheckWinCloseEvent();

                OpenCommonWindowOk("通信エラー", "通信状態の良い場所でやり直してください",
                   () => { OnBack(); });
                break;
        }
    }

    /// <summary>
    /// Mirrors the charge locally, refreshes the currency panel and notifies the machine through
    /// OnResult. A null machine changes nothing.
    /// </summary>
    protected void ReduceFromUserData()
    {
        if (m_Machine == null)
        {
            return;
        }
        switch ((PBGachaMachineResp.GachaPriceType)m_Machine.PriceType)
        {
            case PBGachaMachineResp.GachaPriceType.MEDAL:
                CSaveDataManager.Instance.UserData.GMoney -= (uint)m_Machine.Price;
                break;
            case PBGachaMachineResp.GachaPriceType.GOLD:
                // Gold is spent from gifted money first. Example: gift 30 and price 100 give delta
                // -70, so gift becomes 0 and the remaining 70 comes from bought money. Adding the
                // negative delta cast to uint wraps around in unchecked arithmetic, which
                // subtracts 70.
                int delta = (int)CSaveDataManager.Instance.UserData.RGiftMoney - m_Machine.Price;
                if (delta < 0)
                {
                    CSaveDataManager.Instance.UserData.RGiftMoney = 0;
                    CSaveDataManager.Instance.UserData.RBuyMoney += (uint)delta;
                }
                else
                {
                    CSaveDataManager.Instance.UserData.RGiftMoney = (uint)delta;
                }
                break;
            case PBGachaMachineResp.GachaPriceType.TICKET:
                IUserGachaTicketData data = CSaveDataManager.Instance.UserData.GetGachaTicketData(m_Machine.TicketID);
                if (data != null)
                {
                    // Changes a copy and stores it with SetGachaTicketData, rather than editing
                    // the record that GetGachaTicketData returned.
                    CUserGachaTicketData newData = new CUserGachaTicketData(data);
                    newData.count -= m_Machine.Price;
                    CSaveDataManager.Instance.UserData.SetGachaTicketData(newData);
                }
                break;
        }

        m_FundagePanel.ValidAction(panel => panel.RefreshPanel());
        m_Machine.OnResult();
    }

    /// <summary>
    /// ガチャリザルト演出
    /// </summary>
    public void CallGachaResultEffect(List<Hashtable> list, System.Action<bool> callback)
    {
        // A null or empty list reports "no one-more" and returns before touching the UI.
        if (list == null || list.Count <= 0)
        {
            callback(false);
            return;
        }

        if (animationController == null)
        {
            callback(false);
        }

        // The flags are reset here, so an m_Onemore left over from OnOneMore is cleared once the
        // next draw's results arrive.
        m_Skip_All = false;
        m_Onemore = false;
        m_ToNext = false;

        // The skip-all button appears only for 10 or more results.
        if (m_SkipButton)
            m_SkipButton.gameObject.SetActive(list.Count >= 10);
        if (m_CategoryRoot != null)
        {
            m_CategoryRoot.SetActive(false);
        }
        if (m_ButtonRoot != null)
        {
            m_ButtonRoot.SetActive(false);
        }
        for (int i = 0; i < m_Buttons.Length; ++i)
        {
            if (m_Buttons[i] != null)
            {
                m_Buttons[i].SetActive(false);
            }
        }

        StartCoroutine(PlayResultEffect(list, callback));
    }


    /// <summary>
    /// Runs in two phases: a per-prize loop that shows each entry and waits for its motion to end
    /// or for a skip, then a summary that waits for m_ToNext. The callback receives m_Onemore as
    /// OnOneMore or OnBack left it.
    /// </summary>
    protected IEnumerator PlayResultEffect(List<Hashtable> list, System.Action<bool> callback)
    {
        m_IsEffecting = true;

        ParticleSystem active = null;
        bool playse = false, playedElectricitySound = false, playedSyntheticSound = false, playedCharagetSound = false;
        float time = 0;
        attachToSpriteTransform.gameObject.SetActive(false);

        // Presentation BGM; the common menu BGM is restored once the per-prize loop ends.
        CAdxManager.Instance.PlayBGM(25);

        // Tap-to-skip is offered only when there is more than one result.
        tapToSkipButton.gameObject.SetActive(1 < list.Count);

        m_skipped0 = false;
        m_skip0_once = false;
        var cachedID = new List<int>();

        // Highest rarity in the batch, used to open the first prize's motion; entries without rare
        // are ignored. Example: rarities 3, 5 and 4 give 5.
        int maxRank = 0;
        for (int i = 0; i < list.Count && !m_Skip_All; i++)
        {
            if (!list[i].ContainsKey("rare"))
            {
                continue;
            }
            int rare = (int)list[i]["rare"];
            maxRank = Mathf.Max(maxRank, rare);
        }

        for (int i = 0; i < list.Count && !m_Skip_All; i++)
        {
            // Replays the first prize. A tap skip on prize 0 sets m_skip0_once, the loop advances
            // i to 1, and here i returns to 0 with m_skipped0 set. Prize 0 then replays from
            // delayLoopMotion with its own rarity instead of moving on, and m_skipped0 stops this
            // from happening twice.
            if (m_skip0_once && !m_skipped0)
            {
                --i;
                m_skipped0 = true;
            }
            // Entries without rare, whose definition was missing, show nothing.
            if (!list[i].ContainsKey("rare"))
            {
                continue;
            }
            int rare = (int)list[i]["rare"];

            if (list[i].ContainsKey("item_icon"))
            {
                for (int j = 0; j < m_ItemImage.Length; ++j)
                {
                    if (m_ItemImage[j] == null)
                    {
                        continue;
                    }
                    CResourceManager.Instance.SetSpriteAsync(list[i]["item_icon"].ToString(), m_ItemImage[j]);
                }
            }

            newImage.gameObject.SetActive(false);
            // NEW shows only on the first appearance of an item_id in this batch; a second copy of
            // the same item in a ten-draw has its is_new ignored.
            bool isNew = false;
            if (list[i].ContainsKey("is_new"))
            {
                int itemId = 0;
                if (list[i].ContainsKey("item_id"))
                    itemId = (int)list[i]["item_id"];

                isNew = (bool)list[i]["is_new"] && !cachedID.Contains(itemId);
            }

            if (list[i].ContainsKey("item_id"))
                cachedID.Add((int)list[i]["item_id"]);

            newImage.gameObject.SetActive(isNew);

            if (list[i].ContainsKey("item_model"))
            {
                // Only the previous model instance is destroyed here; the mesh controller is
                // cleared by HideItem.
                if (m_RotateModel != null) Destroy(m_RotateModel);
                int type = (int)list[i]["type"];
                // The first play of prize 0 uses firstShowDelay; every other showing uses
                // continueShowDelay.
                float delay = i == 0 && !m_skipped0 ? firstShowDelay : continueShowDelay;
                bool isFemale = false;
                if (list[i].ContainsKey("isFemale")) { isFemale = (bool)list[i]["isFemale"]; }
                attachToSpriteTransform.gameObject.SetActive(false);

                if (type == 4 || type == 5)//ガチャ 4:武器 5:服   
                {
                    attachToModelTransform.gameObject.SetActive(true);
                    attachToSpriteTransform.gameObject.SetActive(false);

                    // The load finishes asynchronously. The callback uses its own copy of the
                    // index and is ignored once this prize has been hidden.
                    int index = i;
                    int loadVersion = m_ModelLoadVersion;
                    CResourceManager.Instance.LoadAsync<GameObject>(list[index]["item_model"].ToString(), (prefab) =>
                    {
                        if (prefab == null || loadVersion != m_ModelLoadVersion)
                            return;
                        m_RotateModel = Instantiate(prefab) as GameObject;
                        int part = 0;
                        if (list[index].ContainsKey("part")) { part = (int)list[index]["part"]; }
                        meshRewardController.PutMeshReward(m_RotateModel, part, delay, isFemale);
                        // Only type 4 models are clamped to the standard bounds size.
                        if (type == 4) { meshRewardController.ClimpStandardBoundsSize(m_RotateModel); }

                        runningAction = StartCoroutine(DelayShowStar(delay, rare));
                    });
                }
                else
                {
                    // Prizes without a model show item_model as a sprite once
                    // showingSpriteCoroutine has waited the delay.
                    void showingSprite()
                    {
                        attachToModelTransform.gameObject.SetActive(false);
                        attachToSpriteTransform.gameObject.SetActive(true);
                        Image sp = attachToSpriteTransform;
                        CResourceManager.Instance.SetSpriteAsync(list[i]["item_model"].ToString(), sp, true);
                    }
                    showingSpriteAction = StartCoroutine(showingSpriteCoroutine(delay, showingSprite));
                    runningAction = StartCoroutine(DelayShowStar(delay, rare));
                }
            }

            if (m_WeaponName != null)
            {
                if (list[i].ContainsKey("item_name"))
                {
                    m_WeaponName.text = list[i]["item_name"].ToString();
                }
                else
                {
                    m_WeaponName.text = string.Empty;
                }
            }

            int itemType = (int)list[i]["type"];
            SetEffectActive(itemType);

            // Deactivating and then activating restarts the controller object's enable cycle for
            // each prize.
            animationController.gameObject.SetActive(false);
            animationController.gameObject.SetActive(true);

            rarityStarController.Exit();
            // Prize 0 opens with the batch's highest rarity from the start of the motion. Later
            // prizes, and the first-prize replay, use their own rarity starting at delayLoopMotion
            // / EFFECT_MOTION_LENGTH.
            animationController.SetRarityMotion(i == 0 ? maxRank : rare, i != 0 || m_skipped0 ? delayLoopMotion / EFFECT_MOTION_LENGTH : 0);

            if (active != null)
            {
                active.gameObject.SetActive(true);
                active.Play();
            }

            // One frame passes before the timing starts.
            yield return null;

            playse = false;
            playedElectricitySound = false;
            playedSyntheticSound = false;
            playedCharagetSound = false;
            bool playedFirstRankAnimation = false;
            time = 0;
            // Later prizes start partway into the motion, so their sound times shift by
            // delayLoopMotion; with the defaults that gives 6.2 − 6 = 0.2 s and 7 − 6 = 1 s.
            float syntheticSoundTime = i != 0 ? syntheticSoundDelay - delayLoopMotion : syntheticSoundDelay;
            float getCharaSoundTime = i != 0 ? charagetSoundDelay - delayLoopMotion : charagetSoundDelay;
            // Per-frame loop for one prize. It ends on OnSkip, on a tap skip, or when the
            // animation reports that it has finished.
            while (!m_Skip_All)
            {
                time += Time.deltaTime;
                if (!playse && time >= m_GetSoundDelay)
                {
                    CAdxManager.Instance.PlaySE(10040);
                    playse = true;
                }
                // For prize 0, once delayLoopMotion seconds have passed, the motion switches from
                // the highest rarity to this prize's own at the matching point: at time 6.01 with
                // a length of 9 that is about 0.67. On the replay the switch happens on the first
                // frame, at 6/9.
                if (!playedFirstRankAnimation && i == 0)
                {
                    if ((delayLoopMotion <= time) || m_skipped0)
                    {
                        var nextSpeed = !m_skipped0 ? time / EFFECT_MOTION_LENGTH : delayLoopMotion / EFFECT_MOTION_LENGTH;
                        animationController.SetRarityMotion(rare, nextSpeed);
                        playedFirstRankAnimation = true;
                    }
                }
                if (!playedElectricitySound)
                {
                    if (firstElectricitySoundDelay <= time && i == 0)
                    {
                        CAdxManager.Instance.PlaySysSE(10043);
                        playedElectricitySound = true;
                    }
                }
                if (!playedSyntheticSound)
                {
                    if (syntheticSoundTime <= time)
                    {
                        CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Synthetic);
                        playedSyntheticSound = true;
                    }
                }
                if (!playedCharagetSound)
                {
                    if (getCharaSoundTime <= time)
                    {
                        CAdxManager.Instance.PlaySysSE(10044);
                        playedCharagetSound = true;
                    }
                }
                // A tap skip stops the first two sounds, hides the prize and records whether it
                // was prize 0, for the replay check at the top of the loop.
                if (m_Skip_Once)
                {
                    CAdxManager.Instance.StopSE(10040);
                    CAdxManager.Instance.StopSE(10043);

                    HideItem();
                    m_skip0_once = (i == 0);
                    m_Skip_Once = false;
                    break;
                }
                if (animationController.IsAnimationFinish())
                {
                    break;
                }
                yield return null;
            }
            // Runs after every exit of the inner loop, so after a tap skip HideItem runs twice. It
            // only turns things off and bumps the load version.
            HideItem();
        }

        CAdxManager.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu);
        tapToSkipButton.gameObject.SetActive(false);

        if (m_SkipButton)
            m_SkipButton.gameObject.SetActive(false);
        if (m_ButtonRoot != null)
        {
            m_ButtonRoot.SetActive(true);
        }
        if (m_OnemoreButton)
        {
            // IsEnough decides whether another draw is offered.
            m_OnemoreButton.gameObject.SetActive(IsEnough());
        }

        // From here a back press runs OnBack, which closes the summary without another draw;
        // OnOneMore pops this action.
        BackKeyContoroller.Instance.EnableBackKey();
        BackHistoryManager.Instance.AddAction(() => { OnBack(); });

        if (active != null)
        {
            active.gameObject.SetActive(false);
        }

        if (m_Result10Binder != null)
        {
            m_Result10Binder.SetThumbnail(list, OnClickedThumbnail);
        }

        string animationName = m_Result10;
        // Counts other than 1, 10 and 11 keep m_Result10.
        switch (list.Count)
        {
            case 10:
                animationName = m_Result10;
                break;
            case 11:
                animationName = m_Result11;
                break;
            case 1:
                animationName = m_Result1;
                break;
        }
        animationController.PlayAnimation(animationName);
        meshRewardController.InactiveAll();
        attachToSpriteTransform.gameObject.SetActive(false);
        rarityStarController.Exit();

        playse = false;
        time = 0;
        // Summary wait. Only OnOneMore or OnBack set m_ToNext, and SE 10042 plays once after
        // m_ResultSoundDelay.
        while (!m_ToNext)
        {
            time += Time.deltaTime;
            if (!playse && time >= m_ResultSoundDelay)
            {
                CAdxManager.Instance.PlaySE(10042);
                playse = true;
            }
            yield return null;
        }

        meshRewardController.InactiveAll();
        HideItem();
        rarityStarController.Exit();

        if (m_SkipButton)
            m_SkipButton.gameObject.SetActive(false);

        if (m_Result10Binder)
            m_Result10Binder.gameObject.SetActive(false);

        if (m_OnemoreButton)
            m_OnemoreButton.gameObject.SetActive(false);

        if (m_ButtonRoot != null)
        {
            m_ButtonRoot.SetActive(false);
        }

        m_IsEffecting = false;

        // m_Onemore is true only if OnOneMore was pressed; the callback from ReceiveGachaLottery
        // then starts the next draw.
        callback(m_Onemore);
    }

    public bool IsEffecting()
    {
        return m_IsEffecting;
    }

    /// <summary>
    /// Ends the per-prize loop and the max-rarity scan; the summary still waits for m_ToNext.
    /// </summary>
    public void OnSkip()
    {
        m_Skip_All = true;
    }

    /// <summary>
    /// Copies the text and sprites of the given GachaButton onto the one-more button so that it
    /// matches that button's look.
    /// </summary>
    public void ChangeOneMoreSprite(GachaButton gachaButton)
    {
        m_OneMoreButtonText.text = gachaButton.ButtonTextMessage;
        m_OnemoreButton.image.sprite = gachaButton.baseImageSprite;

        oneMoreButtonImage.sprite = gachaButton.baseImageSprite;
        onemoreButtonOverlay.sprite = gachaButton.OverlayImageSprite;
        onemoreButtonHightlight.sprite = gachaButton.OverlayImageSprite;
        oneMoreButtonCoinIcon.sprite = gachaButton.CoinIconSprite;
    }

    /// <summary>
    /// Removes the OnBack action added when the summary opened, then ends the summary with a
    /// request for another draw.
    /// </summary>
    public void OnOneMore()
    {
        BackHistoryManager.Instance.PopAction();

        m_Onemore = true;
        m_ToNext = true;
    }

    /// <summary>
    /// Closes the summary without another draw. It is also the OK action of the error window and
    /// the back-key action.
    /// </summary>
    public void OnBack()
    {
        m_Onemore = false;
        m_ToNext = true;
    }

    public void OnClickedThumbnail(int itemType, int itemID)
    {
        thumbnailWindow.OpenWithId(itemType, itemID);
    }

    /// <summary>
    /// Opens the stars after the delay; HideItem stops it if the prize is hidden first.
    /// </summary>
    IEnumerator DelayShowStar(float delay, int rarity)
    {
        yield return new WaitForSeconds(delay);
        rarityStarController.Open(rarity);
    }

    IEnumerator showingSpriteCoroutine(float delay, System.Action callBack)
    {
        yield return new WaitForSeconds(delay);
        callBack();
    }

    /// <summary>
    /// Clears everything shown for a prize. Bumping m_ModelLoadVersion first invalidates pending
    /// model loads; then the coroutines are stopped and the roots hidden.
    /// </summary>
    void HideItem()
    {
        m_ModelLoadVersion++;
        meshRewardController.StopAllCoroutines();
        meshRewardController.InactiveAll();
        rarityStarController.Exit();
        if (runningAction != null)
        {
            StopCoroutine(runningAction);
        }
        if (showingSpriteAction != null)
        {
            StopCoroutine(showingSpriteAction);
        }

        attachToSpriteTransform.gameObject.SetActive(false);
        attachToModelTransform.gameObject.SetActive(false);
        clothEffectRoot.SetActive(false);
        weaponEffectRoot.SetActive(false);
        itemEffectRoot.SetActive(false);
    }

    /// <summary>
    /// Enables one effect root by item type, with any type other than 4 or 5 using the item root;
    /// HideItem disables all three.
    /// </summary>
    void SetEffectActive(int itemType)
    {
        switch (itemType)
        {
            case 4://ガチャ 4:武器 
                weaponEffectRoot.SetActive(true);
                break;
            case 5://ガチャ 5:服  
                clothEffectRoot.SetActive(true);
                break;
            default:
                itemEffectRoot.SetActive(true);
                break;
        }
    }
}
