/*
 * Runs a weapon-selection window for one slot of one character. A single instance, built from a
 * prefab, lists the weapons of one category: shop offers, owned weapons and default weapons. It
 * previews the selected weapon against the slot's current weapon, checks the total weight, and
 * then equips, swaps, removes, buys or repairs it. GetInstance reconfigures the instance each time
 * the window opens. Start wires the buttons, the sort dropdown and the per-category list views,
 * then calls Init. Init sets m_FinishInit, and most refresh methods return early until it is set.
 * The preview state in m_PreviewItemDate and m_PreviewWeaponEquip is shared by the weight check,
 * the equip button label and the equip flow. Equipment changes are written to the save data, and
 * RemoveItem also sends the character's slots to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Takes m_DispWeaponList, m_SortDrowDown, m_ScrollEx, m_ScrollExViewList, m_SetWeaponCategoryList
/// and m_CUIBuyWindowController from CUI_NCC_WeaponMenu, since none of them is declared in this
/// class. As IUIScrollExCategoryManager it supplies the labels of the category tab scroller through
/// GetCategoryName.
/// </summary>
public class CUI_NCC_SelectWeaponMenu : CUI_NCC_WeaponMenu, IUIScrollExCategoryManager
{
    /// <summary>
    /// Loops over equipment slots and the size of m_EquipSlotTabs use this count. Which slot tabs
    /// are visible depends on the character's WeaponSlotCount.
    /// </summary>
    public static readonly int SLOT_NUM = 4;
    //====================================================================================================
    // インスタンス
    //====================================================================================================
    private static CUI_NCC_SelectWeaponMenu m_Instance;

    //====================================================================================================
    // 表示用項目
    //====================================================================================================
    /// <summary>
    /// 昇順/降順切り替えボタン
    /// </summary>
    [SerializeField]
    private Button m_SortReverseButton;
    /// <summary>
    /// Not serialized: Start takes it from the sort-reverse button's child Text, and only when that
    /// button is assigned.
    /// </summary>
    private Text m_SortReverseButtonText;

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    [SerializeField]
    private Button m_CloseButton;

    /// <summary>
    /// 装備ボタン
    /// </summary>
    [SerializeField]
    private Button m_EquipButton;
    /// <summary>
    /// Label rewritten by SetEquipButtonEnable to the equip, swap or remove wording for the current
    /// preview.
    /// </summary>
    [SerializeField]
    private Text m_EquipButtonText;

    /// <summary>
    /// 装備中武器表示用
    /// </summary>
    [SerializeField]
    private Text m_ActiveSlotText;
    /// <summary>
    /// Shows the weapon in m_CurrentSlot. SetCurrentEquip reads its m_ItemData.m_DefId, and 0 there
    /// counts as an empty slot.
    /// </summary>
    [SerializeField]
    private CUI_NCC_WeaponItem m_EquipWeapon;
    /// <summary>
    /// Stats of the equipped weapon. The preview panel's GetDiff against these values feeds
    /// m_DiffStatusTexts.
    /// </summary>
    [SerializeField]
    private CUI_WeaponStatusTexts m_EquipWeaponStatusTexts;
    [SerializeField]
    private CUI_WeaponStatusTexts m_PreviewWeaponStatusTexts;
    /// <summary>
    /// Filled with the difference GetDiff computes between the preview stats and the equipped
    /// stats, whenever the preview or the equipment changes.
    /// </summary>
    [SerializeField]
    private CUI_WeaponStatusTexts m_DiffStatusTexts;

    /// <summary>
    /// 武器の重量合計
    /// </summary>
    [SerializeField]
    private Text m_WeightText;

    /// <summary>
    /// 選択している装備の重量オーバーチェック
    /// </summary>
    private bool m_PreviewWeaponIsWeightOverFlag;

    //====================================================================================================
    // Tab変更ボタン
    //====================================================================================================
    [SerializeField]
    private CInfiniteScrollEx m_CategoryTabScrollEx;

    /// <summary>
    /// 1回のボタン押下で移動するTab数
    /// </summary>
    private const int MOVE_CATEGORY_COUNT = 3;

    //====================================================================================================
    // データ関連
    //====================================================================================================
    /// <summary>
    /// 現在開いている装備スロット。
    /// </summary>
    private CPlayerPawn.EWeaponSlot m_CurrentSlot;

    /// <summary>
    /// キャラクターデータ
    /// </summary>
    private int m_CharacterId;
    /// <summary>
    /// Set together with m_CharacterDef and m_CharacterPerfParams only by SetSlot when it is given
    /// a character id. GetCurrentEquipWeaponData and the weight check depend on them.
    /// </summary>
    private IUserCharacterData m_UserCharacterData;
    private ICharacterDef m_CharacterDef;
    /// <summary>
    /// Level-dependent parameters. MaxWeaponWeight is the limit compared in SetNowTotalEquipWeight.
    /// </summary>
    private ICharacterPerfParams m_CharacterPerfParams;

    /// <summary>
    /// マッチング中フラグ
    /// </summary>
    protected bool m_IsMatchingFlag;

    /// <summary>
    /// Optional "no items" text. Init hides it, then shows it only when the filtered list is empty.
    /// </summary>
    [SerializeField]
    private Text m_NoneItemText;

    /// <summary>
    /// 現在装備しているその装備スロットの装備ＩＤ
    /// </summary>
    private long m_CurrentBelongingId;

    /// <summary>
    /// カテゴリタブのアイテムをキャッシュしておく配列
    /// </summary>
    private CInfiniteScrollExSimpleItem[] m_ScrollCategoryItems;

    /// <summary>
    /// 初期化完了フラグ
    /// </summary>
    private bool m_FinishInit;

    /// <summary>
    /// ×ボタン押したら呼ばれる
    /// </summary>
    private Action<long> m_ClosedFunc;

    //====================================================================================================
    // 汎用メッセージウィンドウ
    //====================================================================================================
    [SerializeField]
    private CUICmnMessageWin m_CUICmnMessageWinPrefab;
    /// <summary>
    /// Created lazily on first use by CreateMessageWindow or SetCurrentEquip, parented to m_Canvas
    /// and reused for every later message.
    /// </summary>
    private CUICmnMessageWin m_CreatedCmnMessageWin;
    [SerializeField]
    private Canvas m_Canvas;

    //====================================================================================================
    // ソート
    //====================================================================================================
    /// <summary>
    /// ソート種別テーブル
    /// </summary>
    [SerializeField]
    private ESortType[] m_SortTypeList = new ESortType[]
    {
        ESortType.ATTACK_MAN,
        ESortType.ATTACK_OBJ,
        ESortType.WEAIT,
        ESortType.RARITY,
        ESortType.IN_BULLET,
        ESortType.RESERVE_BULLET,
        ESortType.DISTANCE,
        ESortType.SHOT_RATE,
        ESortType.BURST,
        ESortType.BREAK_DEGREE,
    };

    /// <summary>
    /// 昇降順
    /// </summary>
    [SerializeField]
    private bool m_AscendingOrderFlag = true;

    /// <summary>
    /// Records which character and which slot hold the weapon now being previewed. A slot index of
    /// -1 means no holder was found.
    /// </summary>
    private class CPreviewWeaponEquip {
        public IUserCharacterData m_UserCharacterData;
        public int m_SlotIndex = -1;

        public CPreviewWeaponEquip() {
        }

        /// <summary>
        /// True only when a holder's data was loaded and the weapon was found in one of that
        /// holder's first SLOT_NUM slots.
        /// </summary>
        public bool IsEquip() {
            if (m_SlotIndex == -1 || m_UserCharacterData == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called at the start of every SetEquipButtonEnable so that a previous preview's holder
        /// never carries over.
        /// </summary>
        public void Init() {
            m_UserCharacterData = null;
            m_SlotIndex = -1;
        }

    }

    //====================================================================================================
    // 武器プレビュー関係
    //====================================================================================================
    CPreviewWeaponEquip m_PreviewWeaponEquip = new CPreviewWeaponEquip();

    //====================================================================================================
    // 武器スロットタブ
    //====================================================================================================
    [SerializeField]
    private CUI_NCC_SelectRadioChatMenu.CTab[] m_EquipSlotTabs = new CUI_NCC_SelectRadioChatMenu.CTab[SLOT_NUM];

    /// <summary>
    /// 所持武器リスト
    /// </summary>
    private List<CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData> m_HaveWeaponDataList = new List<CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData>();

    /// <summary>
    /// アイテム表示タイプ
    /// </summary>
    private EWeaponType m_CurrentDispWeaponCategoryType = EWeaponType.AssaultRifle;

    /// <summary>
    /// プレビュー表示アイテム
    /// </summary>
    private CNCC_WeaponItemData m_PreviewItemDate = new CNCC_WeaponItemData( 0, -1, -1 );


    //====================================================================================================
    // StaticMethodで使用する関数
    //====================================================================================================
    /// <summary>
    /// インスタンスを取得する。
    /// </summary>
    public static CUI_NCC_SelectWeaponMenu GetInstance(
        bool i_IsMatchingFlag,
        Transform i_Parent,
        int i_CharacterId,
        CPlayerPawn.EWeaponSlot i_Slot,
        long i_BelongingId)
    {
        // Only the first call loads and instantiates the prefab. Later calls reuse the static
        // instance and just reconfigure it.
        if (m_Instance == null)
        {
            // Prefabから生成する。
            var go = Instantiate(
                CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectWeaponWindow"),
                new Vector3(0, 0, 0),
                Quaternion.identity) as GameObject;

            // Returns null when the loaded object cannot be cast to a GameObject, leaving
            // m_Instance unset so the next call tries again.
            if (go == null)
            {
                return null;
            }

            m_Instance = go.GetComponent<CUI_NCC_SelectWeaponMenu>();
        }

        // Reparents only when a parent is given. The local position is reset in either case.
        if (i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }
        m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        // SetSlot must come first, since it loads the character data that the slot tabs and the
        // weight check read. On the first creation m_FinishInit is still false, so the last three
        // calls do nothing and Start does that setup instead.
        m_Instance.SetSlot(i_Slot, i_CharacterId);
        m_Instance.SetIsMatchingFlag(i_IsMatchingFlag);
        m_Instance.SetCurrentEquipDispWeaponType(i_BelongingId);
        m_Instance.Init_WeaponSlotTab(false);
        m_Instance.SetNowTotalEquipWeight();

        return m_Instance;
    }

    /// <summary>
    /// Acts on the static instance rather than on this object. After it runs, the next GetInstance
    /// builds a fresh window from the prefab.
    /// </summary>
    public void Delete()
    {
        if( m_Instance != null )
        {
            Debug.Log( "Delete" );
            Destroy( m_Instance.gameObject );
            m_Instance = null;
        }
    }

    /// <summary>
    /// Recomputes who holds the previewed weapon, disables the button while that weapon is being
    /// repaired, and picks the label. For example, if this character holds the preview in slot 2
    /// while slot 0 is open, the label becomes the swap text. If the preview is in the open slot,
    /// it becomes the remove text. Otherwise it is the plain equip text.
    /// </summary>
    public void SetEquipButtonEnable() {
        bool enabledFlag = true;

        // 装備中武器に変更があるか確認する
        m_PreviewWeaponEquip.Init();

        IWeaponDef weaponDef = null;
        IUserWeaponData userWeaponData = null;
        GetPreviewWeaponData(out weaponDef, out userWeaponData);

        // When a character has this weapon equipped, that character's save data is loaded and its
        // slots are searched for the weapon's belonging id.
        ICharacterDef charDef = CUI_NCC_WeaponItem.GetWeaponEquipCharacterData(userWeaponData);
        if (charDef != null) {
            m_PreviewWeaponEquip.m_UserCharacterData = SaveMan.UserData.GetCharacterData(charDef.Id);
            for (int slotIndex = 0; slotIndex < SLOT_NUM; slotIndex++) {
                // Stops at the first matching slot. If none matches, m_SlotIndex stays -1 and
                // IsEquip reports false.
                if (userWeaponData.BelongingId == m_PreviewWeaponEquip.m_UserCharacterData.GetWeaponBelongingId(slotIndex)) {
                    m_PreviewWeaponEquip.m_SlotIndex = slotIndex;
                    break;
                }
            }
        }

        if (userWeaponData != null) {
            // Uses server time from CWebRequestManager. Any repair state other than None makes the
            // button non-interactable.
            ERepairState state = userWeaponData.CheckRepairState(CMonoSingleton<CWebRequestManager>.Instance.NowTime);
            if (state != ERepairState.None) {
                enabledFlag = false;
            }
        }

        m_EquipButton.interactable = enabledFlag;

        // 装備中に装備しているか確認する
        if (m_PreviewWeaponEquip.IsEquip() && (m_CharacterId == m_PreviewWeaponEquip.m_UserCharacterData.CharacterId)) {
            if( m_CurrentSlot != (CPlayerPawn.EWeaponSlot)m_PreviewWeaponEquip.m_SlotIndex ) {
                m_EquipButtonText.text = "入れ替える";
            } else {
                m_EquipButtonText.text = "外す";
            }
        } else {
            m_EquipButtonText.text = "装備";
        }
    }

    /// <summary>
    /// ソート順の切り替えボタン文字表示
    /// </summary>
    private void SortReverseButtonText( bool i_AscendingOrderFlag ) {
        // Stores the flag as well as drawing the label, so Start can use it to show the serialized
        // initial order.
        m_AscendingOrderFlag = i_AscendingOrderFlag;
        m_SortReverseButtonText.text = (m_AscendingOrderFlag == false ? "↓降順" : "↑昇順");
    }

    /// <summary>
    /// 重量セット
    /// </summary>
    private void SetNowTotalEquipWeight() {
        // Returns until Init has finished, because m_CharacterPerfParams and the list may not be
        // ready. Otherwise it sums the weights the character would carry with the preview
        // equipped. Example: slots weigh 10, 20, 0, 0, slot 1 is open, and an unequipped preview
        // weighs 15. The list becomes 10, 15, 0, 0, for a total of 25.
        if( m_FinishInit == false ) {
            return;
        }
        // 選択中の武器を装備した場合の重量合計をカウント
        int nowTotalWeight = 0;

        IWeaponDef weaponDef = null;
        IUserWeaponData userWeaponData = null;

        int[] calcWeightList = new int[4];

        CNCC_WeaponItemData previewItemData = GetPreviewItemDate();
        int nowSlotIndex = -1;


        for( int i = 0; i < SLOT_NUM; ++i ) {
            GetCurrentEquipWeaponData( (CPlayerPawn.EWeaponSlot)i, out weaponDef, out userWeaponData );

            // 装備リストに選択してある物がある場合は比較対象から除外
            bool diffExists = false;
            // If the preview already sits in slot i, that slot counts as 0 here and the preview's
            // weight is added once below. This way it is neither counted twice nor moved into the
            // open slot.
            if( userWeaponData != null && previewItemData != null && userWeaponData.BelongingId == previewItemData.m_BelongingId ) {
                // 装備リストにあったら
                diffExists = true;
                nowSlotIndex = i;
            }

            if(diffExists == false && weaponDef != null) {
                calcWeightList[i] = weaponDef.Weight;
            }
        }

        GetPreviewWeaponData( out weaponDef, out userWeaponData );

        // Example for the equipped case: the preview weighing 10 is in slot 0 and the other slots
        // are 0, 20, 0, 0. The total is 20 plus 10, which is 30.
        if( nowSlotIndex == -1 ) {
            // 未装備の武器なら現在のスロットの重量と置き換える
            calcWeightList[(int)m_CurrentSlot] = weaponDef.Weight;
        } else {
            // 装備済みの場合は除外した分を加算
            nowTotalWeight += weaponDef.Weight;
        }

        foreach( var weight in calcWeightList ) {
            nowTotalWeight += weight;
        }

        string weightText = nowTotalWeight.ToString();
        m_PreviewWeaponIsWeightOverFlag = false; // 重量オーバー初期化
        // Only a total strictly above MaxWeaponWeight counts as over. It is drawn with a red
        // rich-text tag and sets the flag that OnClick_Equip checks before equipping.
        if( nowTotalWeight > m_CharacterPerfParams.MaxWeaponWeight ) {
            weightText = "<color=red>" + nowTotalWeight.ToString() + "</color>";
            m_PreviewWeaponIsWeightOverFlag = true;
        }
        m_WeightText.text = weightText + " / " + m_CharacterPerfParams.MaxWeaponWeight;
    }

    /// <summary>
    /// Owned previews get their save data. Shop previews get null user data. The definition is
    /// looked up from m_DefId in both cases, and that id can be -1 after Init finds an empty list.
    /// </summary>
    private void GetPreviewWeaponData(out IWeaponDef i_WeaponDef, out IUserWeaponData i_UserWeaponData) {
        if (!m_PreviewItemDate.IsHave()) {
            i_UserWeaponData = null;
        } else {
            i_UserWeaponData = SaveMan.UserData.GetWeaponData(m_PreviewItemDate.m_BelongingId);
        }
        i_WeaponDef = ResMan.DB.GetWeaponDef(m_PreviewItemDate.m_DefId);
    }

    /// <summary>
    /// Tab of the open slot, indexed by the slot's enum value.
    /// </summary>
    CUI_NCC_SelectRadioChatMenu.CTab m_CurrentTab { get { return m_EquipSlotTabs[(int)m_CurrentSlot]; } }

    /// <summary>
    /// Called by the category scroller for each tab index. It maps the index through
    /// m_SetWeaponCategoryList to a weapon type, marks the tab active when that type is the one
    /// displayed, and returns the type's display name.
    /// </summary>
    public string GetCategoryName( int i_ItemIndex, out int i_CategoryId, out bool i_Active ) {
        int itemId = i_ItemIndex;

        i_CategoryId = (int)m_SetWeaponCategoryList[itemId];
        i_Active = (i_CategoryId == (int)m_CurrentDispWeaponCategoryType ? true : false);

        return CUI_NCC_WeaponItem.GetCategoryName( (EWeaponType)i_CategoryId );
    }

    /// <summary>
    /// Changes only the displayed category. The caller is responsible for redrawing the tabs and
    /// rebuilding the list.
    /// </summary>
    private void SetCurrent(int i_EffectId) {
        m_CurrentDispWeaponCategoryType = (EWeaponType)i_EffectId;
    }

    /// <summary>
    /// カテゴリ切り替えタブが押されたときの処理
    /// </summary>
    public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item) {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        // Clicking the category already shown still plays the tab sound but leaves the list as it
        // is.
        if (i_Item.m_DefId == (int)m_CurrentDispWeaponCategoryType) {
            // 現在選択中のカテゴリが押されたら何もしない
            return;
        }

        // The category is stored before UpdateAllItem, so that GetCategoryName reports the new
        // active tab during the redraw. ChangeCategoryTab then rebuilds the weapon list for it.
        SetCurrent(i_Item.m_DefId);
        {
            // タブが中央に合うように位置・色更新
            m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
        }

        m_CategoryTabScrollEx.UpdateAllItem();

        ChangeCategoryTab();
    }

    /// <summary>
    /// 武器カテゴリスクロールボタン次
    /// </summary>
    public void OnClick_MoveNextCategory() {
        // Scrolls the tab strip by MOVE_CATEGORY_COUNT positions without changing the displayed
        // category.
        m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT);
    }

    /// <summary>
    /// 武器カテゴリスクロールボタン前
    /// </summary>
    public void OnClick_MovePrevCategory() {
        m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT);
    }

    //====================================================================================================
    // 装備スロット/カテゴリ関連
    //====================================================================================================
    /// <summary>
    /// 装備中武器スロットタブ設定
    /// </summary>
    private void Init_WeaponSlotTab(bool i_SetOnlyOneFlag) {
        // Passing true registers click handlers on the slot tabs; Start does this once. Passing
        // false, as GetInstance does, only refreshes each tab's weapon name, highlight and
        // visibility.
        if (m_FinishInit == false) {
            return;
        }

        IWeaponDef weaponDef = null;
        IUserWeaponData userWeaponData = null;

        // 初回のインスタンス化時実行
        if (i_SetOnlyOneFlag) {
            for (int i = 0; i < SLOT_NUM; i++) {
                weaponDef = null;
                userWeaponData = null;
                // The slot is copied into a per-iteration local so each handler reads its own
                // slot, not the loop variable.
                var slot = (CPlayerPawn.EWeaponSlot)i;
                m_EquipSlotTabs[i].Init(i, (categoryId) => {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
                    // Passing -1 as the character id keeps the current character and only switches
                    // the slot.
                    SetSlot(((CPlayerPawn.EWeaponSlot)categoryId), -1);

                    GetCurrentEquipWeaponData(slot, out weaponDef, out userWeaponData);
                    // The newly opened slot's weapon decides the category shown. An empty slot
                    // passes belonging id 0 to SetCurrentEquipDispWeaponType.
                    SetCurrentEquipDispWeaponType(userWeaponData == null ? 0 : userWeaponData.BelongingId);
                });
            }
        }

        // 装備中武器メッセージ初期化
        for (int slotIndex = 0; slotIndex < SLOT_NUM; ++slotIndex) {
            weaponDef = null;
            userWeaponData = null;
            GetCurrentEquipWeaponData((CPlayerPawn.EWeaponSlot)slotIndex, out weaponDef, out userWeaponData);

            // Placeholder name for an empty slot.
            string weaponName = "---";
            if(weaponDef != null) {
                weaponName = string.Format("{0}", weaponDef.Name);
            }
            m_EquipSlotTabs[slotIndex].SetMesssageText(weaponName);
            m_EquipSlotTabs[slotIndex].SetOnEnable((slotIndex == (int)m_CurrentSlot) ? true : false);
            // Tabs past the character's WeaponSlotCount are hidden. For example, a count of 2
            // leaves only the tabs for slots 0 and 1 visible.
            m_EquipSlotTabs[slotIndex].SetVisible((slotIndex < m_UserCharacterData.WeaponSlotCount) ? true : false);
        }
    }

    /// <summary>
    /// Refreshes one slot tab's label after an equip change, using "---" when the belonging id has
    /// no weapon data.
    /// </summary>
    private void SetWeaponSlotTabText(int i_SlotIndex, long i_BelongingId) {
        IUserWeaponData userData = SaveMan.UserData.GetWeaponData(i_BelongingId);
        IWeaponDef weaponDef = null;
        if (userData != null) {
            weaponDef = ResMan.DB.GetWeaponDef(userData.WeaponId);
        }

        string weaponName = "---";
        if (weaponDef != null) {
            weaponName = string.Format("{0}", weaponDef.Name);
        }
        m_EquipSlotTabs[i_SlotIndex].SetMesssageText(weaponName);
    }

    /// <summary>
    /// 現在の装備スロットの情報取得
    /// </summary>
    private void GetCurrentEquipWeaponData( CPlayerPawn.EWeaponSlot i_Slot, out IWeaponDef i_WeaponDef, out IUserWeaponData i_UserWeaponData ) 
    {
        // Reads the slot's belonging id from m_UserCharacterData, so SetSlot must have loaded a
        // character first. The definition is looked up only when save data exists for that id.
        var slotIndex = (int)i_Slot;
        long belongingId = m_UserCharacterData.GetWeaponBelongingId( slotIndex );

        i_UserWeaponData = null;
        i_WeaponDef = null;

        i_UserWeaponData = SaveMan.UserData.GetWeaponData( belongingId );
        if( i_UserWeaponData != null )
        {
            i_WeaponDef = ResMan.DB.GetWeaponDef( i_UserWeaponData.WeaponId );
        }
    }

    /// <summary>
    /// ウィンドウを開くたびに呼び出す。パラメータ受け渡し。
    /// </summary>
    public void SetSlot(CPlayerPawn.EWeaponSlot i_CurrentSlot, int i_CharacterId = -1) {
        // Called on every open and on every slot tab click. The label shows the slot number plus
        // one in two digits, so slot 0 reads as "Slot.01".
        m_CurrentSlot = i_CurrentSlot;
        {
            int slotIndex = (int)m_CurrentSlot;
            m_ActiveSlotText.text = string.Format("Slot.{0} 装備中武器", (slotIndex + 1).ToString("D2"));
        }

        // -1 keeps the character already loaded. Any other id reloads the save data and the
        // level-based limits needed for the weight check.
        if (i_CharacterId != -1) {
            m_CharacterId = i_CharacterId;
            m_UserCharacterData = SaveMan.UserData.GetCharacterData(m_CharacterId);

            // 重量更新に必要な値をセットしておく
            m_CharacterDef = ResMan.DB.GetCharacterDef(m_CharacterId);
            // The level comes from the character's experience, and the performance parameters for
            // that level supply MaxWeaponWeight.
            int level = m_CharacterDef.CalcLevel(m_UserCharacterData.Exp);
            m_CharacterPerfParams = m_CharacterDef.GetPerfParams(level);
        }

        IWeaponDef weaponDef = null;
        IUserWeaponData userWeaponData = null;
        GetCurrentEquipWeaponData(m_CurrentSlot, out weaponDef, out userWeaponData);
        m_EquipWeapon.Set_CharacterCustomTop(i_CurrentSlot, weaponDef, userWeaponData);
        m_EquipWeaponStatusTexts.Set(weaponDef, userWeaponData, null);

        // Tab highlighting and the category tab redraw wait until Init has run once.
        if (m_FinishInit) {
            if( m_EquipSlotTabs != null ) {
                for( int i = 0; i < m_EquipSlotTabs.Length; ++i ) {
                    m_EquipSlotTabs[i].SetOnEnable((i== (int)m_CurrentSlot) ? true : false);
                }
            }
            SetWeaponCategoryTab();
        }
    }

    /// <summary>
    /// Makes the clicked list item the preview, then refreshes the new mark, the preview and diff
    /// stats, the equip button, the weight and every list item.
    /// </summary>
    public void OnClick_Weapon(CUI_NCC_WeaponItem i_Item) {
        m_PreviewItemDate.m_BelongingId = i_Item.m_ItemData.m_BelongingId;
        m_PreviewItemDate.m_DefId       = i_Item.m_ItemData.m_DefId;
        m_PreviewItemDate.m_ShopId      = i_Item.m_ItemData.m_ShopId;

        IUserWeaponData userWeaponData = null;
        if( !i_Item.m_ItemData.IsHave() ) {
            userWeaponData = null;
        } else {
            userWeaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);

            // Only weapons still flagged as new go through DispOffNewMarkToSave.
            if (SaveMan.UserData.IsWeaponNew(userWeaponData.BelongingId) == true)
            {
                DispOffNewMarkToSave(userWeaponData, i_Item);
            }
        }

        // Previewing the weapon already in this slot clears the preview panel, so the diff is
        // taken against empty stats.
        if( m_PreviewItemDate.m_BelongingId == m_CurrentBelongingId ) {
            m_PreviewWeaponStatusTexts.Set( null, null, null );
        } else {
            m_PreviewWeaponStatusTexts.Set( ResMan.DB.GetWeaponDef( i_Item.m_ItemData.m_DefId ), userWeaponData, null );
        }

        var diffParam = m_PreviewWeaponStatusTexts.GetStatusParam().GetDiff( m_EquipWeaponStatusTexts.GetStatusParam() );
        m_DiffStatusTexts.Set( diffParam, true );

        SetEquipButtonEnable();

        // 重量更新
        SetNowTotalEquipWeight();
        m_ScrollEx.UpdateAllItem();
    }

    /// <summary>
    /// 装備ボタンが押されたときの処理
    /// </summary>
    private void OnClick_Equip() {
        // Checks run in order: the weight limit, then an unowned shop item (which leads to the
        // limit or buy window), then the confirmation cases, and finally the equip itself.
        if (m_PreviewWeaponIsWeightOverFlag) {
            CreateMessageWindow(EMessageWindowType.WEAIT_OVER);
            return;
        }

        // An unowned item cannot be equipped directly. When the category is below the holding
        // limit, a buy-to-equip window opens and FinishBuy equips the bought weapon.
        if( !m_PreviewItemDate.IsHave() ) {
            if (IsHaveLimitOver()) {
                CreateMessageWindow(EMessageWindowType.HAVE_LIMIT_OVER);
            } else {
                CreateBuyConfWindow(EMessageWindowType.BUY_TO_EQUIP, m_PreviewItemDate.m_DefId, m_PreviewItemDate.m_ShopId);
            }
            return;
        }

        // For a weapon another character holds in the same slot number, this asks first; for this
        // character's own current slot, it offers removal. Either way the window's OK button
        // carries on and the equip call below does not run.
        if(m_PreviewWeaponEquip.IsEquip() && m_CurrentBelongingId != 0) {
            // Reached only when the open slot already holds a weapon, meaning m_CurrentBelongingId
            // is not 0. With an empty slot, or with another character holding the weapon in a
            // different slot number, control falls through to SetCurrentEquip without a window.
            if(this.m_CharacterId != m_PreviewWeaponEquip.m_UserCharacterData.CharacterId ) {
                if( m_CurrentSlot == (CPlayerPawn.EWeaponSlot)m_PreviewWeaponEquip.m_SlotIndex ) {
                    CreateMessageWindow(EMessageWindowType.SELECT_EQUIP);
                    return;
                }
            } else {
                if(m_CurrentSlot == (CPlayerPawn.EWeaponSlot)m_PreviewWeaponEquip.m_SlotIndex) {
                    CreateMessageWindow(EMessageWindowType.REMOVE);
                    return;
                }
            }
        }

        // Turns the button component off while the equip completes asynchronously. The callback
        // turns it back on and recomputes its label and interactable state.
        m_EquipButton.enabled = false;
        SetCurrentEquip(true, -1, (bool res) => {
            m_EquipButton.enabled = true;
            SetEquipButtonEnable();
        });
    }

    /// <summary>
    /// Flips the order, redraws the label and re-sorts with a full redraw. Re-sorting also makes
    /// the new top item the preview.
    /// </summary>
    private void OnClick_SortReverse() {
        m_AscendingOrderFlag = !m_AscendingOrderFlag;
        SortReverseButtonText( m_AscendingOrderFlag );
        OnValueChange_Sort( true );
    }

    public override void OnClick_RepairNowFinishConf( CUI_HaveWeaponItem i_Item ) {
        // Repair-now is refused while matching. Otherwise the base class handles it.
        if (m_IsMatchingFlag )
        {
            CreateMessageWindow( EMessageWindowType.IMPOSSIBLE_ACTION_IS_MATCHING );
            return;
        }

        base.OnClick_RepairNowFinishConf( i_Item );
    }

    /// <summary>
    /// ソート変更時
    /// </summary>
    /// <param name="i_UpdateAllItemFlag"></param>
    void OnValueChange_Sort( bool i_UpdateAllItemFlag ) {
        // The dropdown index maps directly into m_SortTypeList, because Start adds the options in
        // that array's order. SetTopItemActive reads element 0, and Init skips this call when the
        // list is empty.
        int itemIndex = m_SortDrowDown.value;
        SortParamWeapon( m_SortTypeList[itemIndex] );
        SetTopItemActive();

        if( i_UpdateAllItemFlag == true ) {
            m_ScrollEx.UpdateAllItem();
        }
    }

    /// <summary>
    /// Repair is refused while matching. A weapon that some character has in any of its first
    /// SLOT_NUM slots gets the equipped-repair confirmation. On OK, that confirmation first calls
    /// SetEquipDustWeapon for the holder's slot and starts the repair only if that succeeds.
    /// </summary>
    public void OnClick_RepairConf( CUI_NCC_WeaponItem i_Item ) {
        if( m_IsMatchingFlag ) {
            CreateMessageWindow( EMessageWindowType.IMPOSSIBLE_ACTION_IS_MATCHING );
            return;
        }

        // 装備されているかどうかチェック
        bool equipingFlag = false;
        IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData( i_Item.m_ItemData.m_BelongingId );

        ICharacterDef charDef = CUI_NCC_WeaponItem.GetWeaponEquipCharacterData( userWeaponData );
        if( charDef != null ) {
            IUserCharacterData equipCharacterData = SaveMan.UserData.GetCharacterData( charDef.Id );
            for( int slotIndex = 0; slotIndex < SLOT_NUM; slotIndex++ ) {
                if( userWeaponData.BelongingId == equipCharacterData.GetWeaponBelongingId( slotIndex ) ) {
                    equipingFlag = true;
                    break;
                }
            }
        }

        if( equipingFlag ) {
            // 装備中の武器はdust修理を告知
            CreatePayMoneyConfWindow( EMessageWindowType.REPAIR_EQUIPING_TO_DUST, i_Item );
        } else {
            CreatePayMoneyConfWindow( EMessageWindowType.REPAIR, i_Item );
        }
    }

    /// <summary>
    /// Marks every item under the same CUI_NCC_ListItemParent as repairing with the same times and
    /// ratio. It then refreshes the equip button, since a repair state disables it.
    /// </summary>
    protected override void ApplyUI_StartRepair( CUI_HaveWeaponItem i_Item, DateTime i_BeginTime, DateTime i_EndTime, float i_RepairRatio ) {
        var listItemParent = i_Item.transform.parent.GetComponent<CUI_NCC_ListItemParent>();
        for( int i = 0; i < listItemParent.Items.Length; i++ ) {
            listItemParent.Items[i].GetComponent<CUI_NCC_WeaponItem>().SetRepairing( i_BeginTime, i_EndTime, i_RepairRatio );
        }
        SetEquipButtonEnable();
    }

    /// <summary>
    /// Both paths rebuild the list so the bought weapon appears. When equipping, the bought
    /// belonging id is used in place of the preview's, and the diff is refreshed only on success.
    /// </summary>
    private void FinishBuy( long i_BelongingId, bool i_ToEquipFlag ) {
        if( i_ToEquipFlag ) {
            ChangeCategoryTab();
            SetCurrentEquip( false, i_BelongingId, ( bool i_Result ) => {
                if( i_Result ) {
                    var diffParam = m_PreviewWeaponStatusTexts.GetStatusParam().GetDiff( m_EquipWeaponStatusTexts.GetStatusParam() );
                    m_DiffStatusTexts.Set( diffParam, true );
                }
            } );
        }
        else
        {
            ChangeCategoryTab();
        }
    }

    /// <summary>
    /// After the base step, every item under the same parent switches to the waiting-for-collection
    /// display.
    /// </summary>
    protected override void ApplyUI_SetRepairNowFinish( CUI_HaveWeaponItem i_Item ) {
        base.ApplyUI_SetRepairNowFinish( i_Item );
        var listItemParent = i_Item.transform.parent.GetComponent<CUI_NCC_ListItemParent>();
        for( int i = 0; i < listItemParent.Items.Length; i++ ) {
            listItemParent.Items[i].GetComponent<CUI_NCC_WeaponItem>().SetRepairEndGetWaiting();
        }
    }

    /// <summary>
    /// Re-reads the repaired weapon's save data into a CUserWeaponData and redraws every item under
    /// the same parent with it. The equip button is refreshed because the repair state changed.
    /// </summary>
    protected override void Apply_GetRepairEndWeapon( CUI_HaveWeaponItem i_Item ) {
        base.Apply_GetRepairEndWeapon( i_Item );
        IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData( i_Item.m_ItemData.m_BelongingId );
        var weaponData = new CUserWeaponData( userWeaponData );
        IWeaponDef weaponDef = ResMan.DB.GetWeaponDef( weaponData.weaponId );
        var listItemParent = i_Item.transform.parent.GetComponent<CUI_NCC_ListItemParent>();
        for( int i = 0; i < listItemParent.Items.Length; i++ ) {
            listItemParent.Items[i].GetComponent<CUI_NCC_WeaponItem>().Set_Weapon( weaponDef, weaponData, -1, false );
        }
        SetEquipButtonEnable();
    }

    /// <summary>
    /// 購入確認ボタンを押した時の処理
    /// </summary>
    public void OnClick_BuyConf( CUI_NCC_WeaponItem i_Item ) {
        // The holding limit counts only weapons of the displayed category. See IsHaveLimitOver.
        if (IsHaveLimitOver()) {
            CreateMessageWindow(EMessageWindowType.HAVE_LIMIT_OVER, i_Item);
            return;
        }

        var buyInfo = i_Item.m_ItemData;
        CreateBuyConfWindow( EMessageWindowType.BUY, buyInfo.m_DefId, buyInfo.m_ShopId );
    }

    //ここから表示関係の処理

    private void Init_CategoryTabButton(bool i_firstOnlySetFlag) {
        // The first call adds the scroll controller that queries this class for tab labels,
        // creates one tab per entry in m_SetWeaponCategoryList and centres the displayed category.
        // Later calls only redraw the tabs.
        if( m_FinishInit == false ) {
            return;
        }

        if (i_firstOnlySetFlag) {
            var controller = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
            controller.Set( this );

            m_CategoryTabScrollEx.InstantateItemCount = m_SetWeaponCategoryList.Length;
            m_CategoryTabScrollEx.enabled             = true;

            for (int i = 0; i < m_SetWeaponCategoryList.Length; i++) {
                if (m_SetWeaponCategoryList[i] == m_CurrentDispWeaponCategoryType) {
                    m_CategoryTabScrollEx.SetCenterIndex(i);
                    break;
                }
            }
        } else {
            m_CategoryTabScrollEx.UpdateAllItem();
        }
    }

    /// <summary>
    /// マッチング中、もしくはコンティニューでマイルームに戻ったかのフラグ
    /// </summary>
    public void SetIsMatchingFlag(bool i_IsMatchingFlag) {
        // While this flag is set, Init leaves out shop offers and repair actions show a refusal
        // message.
        m_IsMatchingFlag = i_IsMatchingFlag;
    }

    /// <summary>
    /// The list view's data source is the filtered, sorted m_DispWeaponList that Init builds.
    /// </summary>
    public override int GetNowScrollDataCount() {
        return m_DispWeaponList.Count;
    }

    public override CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData GetScrollItemData( int index ) {
        return m_DispWeaponList[index];
    }

    /// <summary>
    /// 最初だけタブを押すのではなく起動時に行う設定
    /// </summary>
    public void SetCurrentEquipDispWeaponType( long i_BelongingId ) {
        // Chooses the category from the weapon in the open slot. When the id has no save data,
        // Handgun is used, or AssaultRifle in tutorial mode. After Init has run, the matching tab
        // is centred and the list is rebuilt.
        m_CurrentBelongingId = i_BelongingId;

        int nowEquipWeaponId = 0;
        IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData( m_CurrentBelongingId );
        if( userWeaponData != null ) {
            nowEquipWeaponId = SaveMan.UserData.GetWeaponData( m_CurrentBelongingId ).WeaponId;
            m_CurrentDispWeaponCategoryType = ResMan.DB.GetWeaponDef( nowEquipWeaponId ).WeaponType;
        } else {

            m_CurrentDispWeaponCategoryType = EWeaponType.Handgun;
            if( AGameInfo.Current.IsTutorialMode ) {
                m_CurrentDispWeaponCategoryType = EWeaponType.AssaultRifle;
            }
        }

        // 初期化済みならカテゴリタブと一覧を更新する
        if( m_FinishInit ) {
            // Category tab items are fetched once and cached. If no cached tab carries the
            // category's id, nothing is centred, but the list is still rebuilt.
            if( m_ScrollCategoryItems == null ) {
                m_ScrollCategoryItems = m_CategoryTabScrollEx.GetComponentsInChildren<CInfiniteScrollExSimpleItem>();
            }

            for( int i = 0; i < m_ScrollCategoryItems.Length; i++ ) {
                if( m_ScrollCategoryItems[i].m_DefId == (int)m_CurrentDispWeaponCategoryType ) {
                    m_CategoryTabScrollEx.SetCenter( m_ScrollCategoryItems[i] );
                    break;
                }
            }

            ChangeCategoryTab();
        }
    }

    /// <summary>
    /// Rebuilds the list for the current category, then switches the list view controller to that
    /// category's view class. A weapon type with no case here keeps the previous controller.
    /// </summary>
    private void ChangeCategoryTab() {
        Init();

        switch( m_CurrentDispWeaponCategoryType ) {
            case EWeaponType.AssaultRifle:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_AssaultRifle>();
                break;
            case EWeaponType.Shotgun:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_Shotgun>();
                break;
            case EWeaponType.Handgun:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_Handgun>();
                break;
            case EWeaponType.RocketLauncher:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_RocketLauncher>();
                break;
            case EWeaponType.GrenadeLauncher:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_GrenadeLauncher>();
                break;
            case EWeaponType.SniperRifle:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_SniperRifle>();
                break;
            case EWeaponType.SubmachineGun:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_SubmachineGun>();
                break;
            case EWeaponType.Etc:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_Etc>();
                break;
        }

        SetWeaponCategoryTab();
    }

    /// <summary>
    /// Redraws the side category tabs so their active state follows
    /// m_CurrentDispWeaponCategoryType.
    /// </summary>
    private void SetWeaponCategoryTab() {
        if( m_FinishInit ) {
            // 画面横のカテゴリ変更タブの表示更新
            m_CategoryTabScrollEx.UpdateAllItem();
        }
    }

    /// <summary>
    /// The list items and the base class read the current preview through this override.
    /// </summary>
    public override CNCC_WeaponItemData GetPreviewItemDate() {
        return m_PreviewItemDate;
    }

    /// <summary>
    /// 現在表示している武器のカテゴリか
    /// </summary>
    /// <param name="i_NowDispWeaponType">現在のdispWeaponCategory</param>
    /// <param name="i_CheckItemWeaponType">チェックしたい武器itemのWeaponType</param>
    private bool IsTargetWeaponType(EWeaponType i_NowDispWeaponType, EWeaponType i_CheckItemWeaponType) {
        // True only when the two weapon types are equal.
        bool isCategory = false;

        if (i_NowDispWeaponType == i_CheckItemWeaponType) {
            isCategory = true;
        }

        return isCategory;
    }

    /// <summary>
    /// Builds m_DispWeaponList in this order: shop offers open at server time (skipped while
    /// matching), all owned weapons, then the default weapons. Entries without a definition or
    /// outside the displayed category are then removed. An empty result resets the preview and
    /// disables the equip button. Otherwise the list is sorted, which also selects the top item.
    /// m_FinishInit is set only in that non-empty case.
    /// </summary>
    public void Init() {
        IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData( m_CurrentBelongingId );

        IWeaponDef weaponDef = null;

        if( userWeaponData != null ) {
            weaponDef = ResMan.DB.GetWeaponDef( userWeaponData.WeaponId );
        }

        // Redraws the equipped weapon from m_CurrentBelongingId before the list is rebuilt.
        m_EquipWeapon.Set_Weapon( weaponDef, userWeaponData, -1 );

        m_DispWeaponList.Clear();

        if( m_IsMatchingFlag == false ) {
            var nowTime = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

            // 購入リスト作成
            ResMan.DB.ForEachShopItemDef( ( itemDef ) => {
                var element = itemDef.GetElement( EShopItemType.Weapon );
                if( element == null ) {
                    return true;
                }

                if ( !itemDef.CheckOpened(nowTime) ) {
                    return true;
                }

                IWeaponDef shopWeaponDef = ResMan.DB.GetWeaponDef( element.ItemId );

                if( shopWeaponDef == null ) {
                    return true;
                }

                if( !IsTargetWeaponType( m_CurrentDispWeaponCategoryType, shopWeaponDef.WeaponType ) ) {
                    return true;
                }

                bool newFlag = itemDef.CheckNew( nowTime );

                // Shop entries carry null user data and their shop item id. Owned entries below
                // carry shop id -1, which is how SetTopItemActive tells them apart.
                m_DispWeaponList.Add( new CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData( shopWeaponDef.Id, null, itemDef.Id, newFlag ) );

                return true;
            } );
        }

        m_HaveWeaponDataList.Clear();

        // 所持リスト作成
        SaveMan.UserData.ForEachWeaponData( ( data ) => {
            bool newFlag = SaveMan.UserData.IsWeaponNew( data.BelongingId );
            m_HaveWeaponDataList.Add( new CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData( data.WeaponId, data, -1, newFlag ) );
            return true;
        } );

        // 初期装備リスト追加
        foreach( var belongingId in CResourceManager.DefaultWeaponBelongingIdList ) {
            var defaultUserWeaponData = SaveMan.UserData.GetWeaponData( (int)belongingId );
            var defaultWeaponDef = ResMan.DB.GetWeaponDef( defaultUserWeaponData.WeaponId );
            m_HaveWeaponDataList.Add( new CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData( defaultWeaponDef.Id, defaultUserWeaponData, -1, false ) );
        }

        m_DispWeaponList.AddRange( m_HaveWeaponDataList );

        // Walks backwards so that RemoveAt does not shift entries that are still to be checked.
        for( int i = m_DispWeaponList.Count -1; i >=0 ; i-- ) {
            IWeaponDef dispWeaponDef = ResMan.DB.GetWeaponDef( m_DispWeaponList[i].m_WeaopnId );
            if( dispWeaponDef == null ) {
                m_DispWeaponList.RemoveAt( i );
                continue;
            }
            var weaponType = dispWeaponDef.WeaponType;

            if( !IsTargetWeaponType( m_CurrentDispWeaponCategoryType, weaponType ) ) {
                m_DispWeaponList.RemoveAt( i );
            }
        }

        if (m_NoneItemText != null)
        {
            m_NoneItemText.gameObject.SetActive(false);
        }

        if ( m_DispWeaponList.Count == 0 )
        {
            if (m_NoneItemText != null)
            {
                m_NoneItemText.gameObject.SetActive(true);
            }

            // Setting every preview id to -1 leaves GetPreviewWeaponData with no user data. The
            // stats, the diff and the equip button are cleared to match the empty list.
            m_PreviewItemDate.m_DefId = -1;
            m_PreviewItemDate.m_BelongingId = -1;
            m_PreviewItemDate.m_ShopId = -1;
            m_PreviewWeaponEquip.Init();

            m_PreviewWeaponStatusTexts.Set(null, null, null);
            m_DiffStatusTexts.Set( null, false );
            m_EquipButton.interactable = false;

            return;
        }

        // Sorts without a redraw, since the list view is enabled and shown right after.
        OnValueChange_Sort( false );

        // Of the eight view components added in Start, only the one for the displayed category
        // stays enabled.
        foreach( var item in m_ScrollExViewList ) {
            item.enabled = (item.GetEWeaponType() == m_CurrentDispWeaponCategoryType ? true : false);
        }
        m_ScrollEx.enabled = true;

        m_FinishInit = true;
    }

    /// <summary>
    /// Makes element 0 of the sorted list the preview, so the list and the preview always start in
    /// step. An owned entry supplies its belonging id and a shop entry its shop id. The list must
    /// not be empty.
    /// </summary>
    private void SetTopItemActive() {
        // リストと同期を取る為にここで設定しておく
        m_PreviewItemDate.m_DefId = m_DispWeaponList[0].m_WeaopnId;
        m_PreviewItemDate.m_BelongingId = -1;
        m_PreviewItemDate.m_ShopId = -1;
        if (m_DispWeaponList[0].m_UserWeaponData != null)
        {
            m_PreviewItemDate.m_BelongingId = m_DispWeaponList[0].m_UserWeaponData.BelongingId;
        }
        else
        {
            m_PreviewItemDate.m_ShopId = m_DispWeaponList[0].m_ShopId;
        }

        m_PreviewWeaponStatusTexts.Set( ResMan.DB.GetWeaponDef( m_PreviewItemDate.m_DefId ), m_DispWeaponList[0].m_UserWeaponData, null );
        var diffParam = m_PreviewWeaponStatusTexts.GetStatusParam().GetDiff( m_EquipWeaponStatusTexts.GetStatusParam() );
        m_DiffStatusTexts.Set( diffParam, true );

        SetEquipButtonEnable();

        // 重量更新
        SetNowTotalEquipWeight();
    }

    public bool FinishInit {
        get {
            return m_FinishInit;
        }
    }

    /// <summary>
    /// ×ボタンを押した時に最終更新する物を返す場合
    /// </summary>
    public void SetClosedFunc( Action<long> i_ClosedFunc ) {
        // The callback receives a belonging id when the close button is pressed. See the close
        // handler in Start.
        m_ClosedFunc = i_ClosedFunc;
    }

    /// <summary>
    /// Start runs once per instance, after the first GetInstance has already applied its settings.
    /// Closing only deactivates the window. It then reports the open slot's belonging id, falling
    /// back to slot 0's weapon, and 0 when both are empty.
    /// </summary>
    private void Start() {
        m_CloseButton.onClick.AddListener( () => {
            gameObject.SetActive( false );

            if( m_ClosedFunc != null ) {
                IWeaponDef weaponDef = null;
                IUserWeaponData userWeaponData = null;
                long belongingId = 0;

                GetCurrentEquipWeaponData( m_CurrentSlot, out weaponDef, out userWeaponData );
                if( userWeaponData != null ) {
                    belongingId = userWeaponData.BelongingId;
                } else {
                    GetCurrentEquipWeaponData( CPlayerPawn.EWeaponSlot.Slot0, out weaponDef, out userWeaponData );
                    if( userWeaponData != null ) {
                        belongingId = userWeaponData.BelongingId;
                    }
                }

                m_ClosedFunc( belongingId );
            }
        } );

        m_EquipButton.onClick.AddListener( () => {
            OnClick_Equip();
        } );

        //ソートドロップダウンリスト初期セット
        m_SortDrowDown.options.Clear();
        m_SortDrowDown.captionText.text = string.Empty;

        for( int i = 0; i < m_SortTypeList.Length; i++ ) {
            m_SortDrowDown.options.Add( new Dropdown.OptionData( GetSortTypeName( m_SortTypeList[i] ) ) );
        }

        m_SortDrowDown.captionText.text = m_SortDrowDown.options[0].text;
        m_SortDrowDown.value = 0;

        m_SortDrowDown.onValueChanged.AddListener( ( i_Index ) => {
            OnValueChange_Sort( true );
        } );

        // The reverse button is optional. Without it, m_SortReverseButtonText stays unset.
        if( m_SortReverseButton != null ) {
            m_SortReverseButton.onClick.AddListener( () => {
                OnClick_SortReverse();
            } );

            m_SortReverseButtonText = m_SortReverseButton.GetComponentInChildren<Text>();

            SortReverseButtonText( m_AscendingOrderFlag );
        }

        // Adds one list view component per weapon category, eight in all, and links each back to
        // this menu. Init enables only the one for the displayed category.
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_AssaultRifle>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_Shotgun>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_Handgun>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_RocketLauncher>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_GrenadeLauncher>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_SniperRifle>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_SubmachineGun>());
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_Etc>());

        foreach( var item in m_ScrollExViewList ) {
            item.SetSelectWeaponMenu( this );
        }

        // Init must run before the slot tab and category tab setup, because both return early
        // until Init has set m_FinishInit. The weight is computed last, once the preview exists.
        Init();

        Init_WeaponSlotTab(true);
        Init_CategoryTabButton(true);
        
        // 重量更新
        SetNowTotalEquipWeight();
    }

    private void Update() {
    }

    /// <summary>
    /// Creates the shared message window on first use. Each case sets the text, the buttons and the
    /// click callback, and the window is then made visible and opened.
    /// </summary>
    private void CreateMessageWindow(EMessageWindowType windowType, CUI_NCC_WeaponItem i_Item = null) {
        if (m_CreatedCmnMessageWin == null) {
            var g = Instantiate(m_CUICmnMessageWinPrefab.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
            if (g != null) {
                m_CreatedCmnMessageWin = g.GetComponent<CUICmnMessageWin>();
                m_CreatedCmnMessageWin.transform.SetParent( m_Canvas.transform, false );
            }
        }

        switch (windowType) {
            case EMessageWindowType.WEAIT_OVER:
                m_CreatedCmnMessageWin.SetMessageText(0, MESSAGE_WEAIT_OVER);
                m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                    m_CreatedCmnMessageWin.Close( () => {
                        m_CreatedCmnMessageWin.IsVisible = false;
                    } );
                };
                break;

            case EMessageWindowType.SELECT_EQUIP:
                // The text is formatted with the other holder's first name. OK (button 0) calls
                // SetCurrentEquip, which takes its other-character path.
                string characterName = string.Format( MESSAGE_SELECT_EQUIP, ResMan.DB.GetCharacterDef( m_PreviewWeaponEquip.m_UserCharacterData.CharacterId).FirstName );

                m_CreatedCmnMessageWin.SetMessageText( 0, characterName);
                m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
                m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                    m_CreatedCmnMessageWin.Close( () => {
                        if( buttonId == 0 ) {
                            SetCurrentEquip( true );
                        }
                        m_CreatedCmnMessageWin.IsVisible = false;
                    } );
                };
                break;

            // OK closes the window and runs RemoveItem as the close callback. Cancel closes with
            // no callback.
            case EMessageWindowType.REMOVE:
                string mainMessage = string.Format( MESSAGE_REMOVE );

                m_CreatedCmnMessageWin.SetMessageText( 0, mainMessage );
                m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
                m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                    if (buttonId == 0) {
                        m_CreatedCmnMessageWin.Close(RemoveItem);
                    }
                    else {
                        m_CreatedCmnMessageWin.Close(null);
                    }
                };
                break;

            case EMessageWindowType.HAVE_LIMIT_OVER:
                m_CreatedCmnMessageWin.SetMessageText(0, MESSAGE_HAVE_LIMIT_OVER);
                m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                    m_CreatedCmnMessageWin.Close( () => {
                        m_CreatedCmnMessageWin.IsVisible = false;
                    } );
                };
                break;

            case EMessageWindowType.IMPOSSIBLE_ACTION_IS_MATCHING:
                m_CreatedCmnMessageWin.SetMessageText( 0, MESSAGE_IMPOSSIBLE_ACTION_IS_MATCHING );
                m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                    m_CreatedCmnMessageWin.Close( () => {
                        m_CreatedCmnMessageWin.IsVisible = false;
                    } );
                };
                break;

            case EMessageWindowType.MULTI_DUSTASSAULT:
                m_CreatedCmnMessageWin.SetMessageText( 0, MESSAGE_MULTI_DUSTASSAULT );
                m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                    m_CreatedCmnMessageWin.Close( () => {
                        m_CreatedCmnMessageWin.IsVisible = false;
                    } );
                };
                break;

            default:
                Debug.Log("確認ウィンドウ：未実装ケースが呼び出されました..." + windowType);
                break;
        }

        m_CreatedCmnMessageWin.IsVisible = true;
        m_CreatedCmnMessageWin.Open( null );
    }


    /// <summary>
    /// Opens the buy controller using the shop item's real-money and in-game-money prices.
    /// BUY_TO_EQUIP adds option text. A returned belonging id of -1 means nothing was bought.
    /// Otherwise FinishBuy runs and equips only for BUY_TO_EQUIP. The controller is hidden
    /// afterwards in both cases.
    /// </summary>
    private void CreateBuyConfWindow( EMessageWindowType i_WindowType, int i_WeaponId, int i_ShopId) {
        m_CUIBuyWindowController.gameObject.SetActive( true );

        string actionString = "購入";
        string option       = string.Empty;

        if( i_WindowType == EMessageWindowType.BUY_TO_EQUIP ) {
            actionString = "購入";
            option       = MESSAGE_BUY_TO_EQUIP_OPTION;
        }

        IWeaponDef weaponDef  = ResMan.DB.GetWeaponDef( i_WeaponId );
        IShopItemDef shopDef = ResMan.DB.GetShopItemDef( i_ShopId );
        int gMoneyPrice = shopDef.CellingPriceGMoney;
        m_CUIBuyWindowController.StartBuyConf( EShopItemType.Weapon, weaponDef.Id, weaponDef.Name, shopDef.Id, shopDef.CellingPriceRMoney, gMoneyPrice, ( long i_BelongingId ) => {
            if( i_BelongingId != -1L ) {
                FinishBuy( i_BelongingId, (i_WindowType == EMessageWindowType.BUY_TO_EQUIP) ? true : false );
            }
            m_CUIBuyWindowController.gameObject.SetActive(false);
        }, actionString, option );
    }

    /// <summary>
    /// Opens the buy controller as a payment confirmation. Normal repair charges in-game money, and
    /// -1 marks the unused currency. Finishing a repair now charges real money. Repairing an
    /// equipped weapon also names its holder.
    /// </summary>
    private void CreatePayMoneyConfWindow( EMessageWindowType i_WindowType, CUI_NCC_WeaponItem i_Item = null ) {
        m_CUIBuyWindowController.gameObject.SetActive( true );

        switch( i_WindowType ) {
            case EMessageWindowType.REPAIR:
                int repairGmoney = GetWeaponRepairPriceGMoney(i_Item.m_ItemData.m_BelongingId);
                IWeaponDef weaponDef = ResMan.DB.GetWeaponDef( i_Item.m_ItemData.m_DefId );
                m_CUIBuyWindowController.StartPayMoneyConf( weaponDef.Name, -1, repairGmoney, "修理",
                    (bool result) => {
                    if (result ) {
                        StartRepair(i_Item);
                    }

                    m_CUIBuyWindowController.gameObject.SetActive( false );
                }
                );
                break;

            case EMessageWindowType.REPAIR_NOW_FINISH:
                int repairRmoney = GetWeaponNowRepairFinishPriceRMoney(i_Item.m_ItemData.m_BelongingId);
                IWeaponDef weaponDef2 = ResMan.DB.GetWeaponDef( i_Item.m_ItemData.m_DefId );
                m_CUIBuyWindowController.StartPayMoneyConf( weaponDef2.Name, repairRmoney, -1, "修理完了",
                    (bool result) => {
                    if( result ) {
                        SetRepairNowFinish( i_Item );
                    }

                    m_CUIBuyWindowController.gameObject.SetActive( false );
                }
                );
                break;

            case EMessageWindowType.REPAIR_EQUIPING_TO_DUST:
                int characterId = 0; int slotIndex = 0;
                // Looks up which character and which slot hold the weapon, so the slot can be
                // refilled before repair.
                GetEquipCharaIdAndSlotIndex(i_Item.m_ItemData.m_BelongingId, out characterId, out slotIndex);

                string characterName = string.Format( MESSAGE_REPAIR_EQUIPING_TO_DUST_OPTION, ResMan.DB.GetCharacterDef( characterId ).FirstName );
                int gMoneyPrice2 = GetWeaponRepairPriceGMoney(i_Item.m_ItemData.m_BelongingId);
                IWeaponDef weaponDef3 = ResMan.DB.GetWeaponDef( i_Item.m_ItemData.m_DefId );
                m_CUIBuyWindowController.StartPayMoneyConf( weaponDef3.Name, -1, gMoneyPrice2, "修理", (bool result) => {
                    if( result ) {
                        // The holder's slot is handled through SetEquipDustWeapon first, and the
                        // repair starts only if that reports success. The buy controller is hidden
                        // without waiting for that result.
                        SetEquipDustWeapon( characterId, slotIndex, this, m_CUIBuyWindowController.GetCmnMessageWin(), (bool i_Result) => {
                            if( i_Result ) {
                                StartRepair( i_Item );
                            }
                        } );
                    }

                    m_CUIBuyWindowController.gameObject.SetActive( false );
                }, characterName );
                break;

            default:
                Debug.Log("CreatePayMoneyConfWindow..." + i_WindowType);
                break;
        }
    }

    /// <summary>
    /// 装備データを保存し、表示中のキャラクターなら装備表示を更新
    /// </summary>
    private void SetEquipWeapon(int i_CharacterId, int i_SlotIndex, long i_WeaponBelongingId, Action<bool> i_FinishAction) {
        // Writes the belonging id into a copy of the character's slot table and saves it. For the
        // displayed character it also updates the slot tab, and when the slot is the open one it
        // updates the equipped display too. The callback is invoked with true before this method
        // returns.
        CUserCharacterData characterData = new CUserCharacterData(SaveMan.UserData.GetCharacterData(i_CharacterId));
        characterData.weaponSlotTable[i_SlotIndex] = i_WeaponBelongingId;
        SaveMan.UserData.SetCharacterData(characterData);
        SaveMan.SaveUserData();

        // 装備中のスロットタブ表示変更
        if (m_CharacterId == i_CharacterId) {
            SetWeaponSlotTabText(i_SlotIndex, i_WeaponBelongingId);
            if ((int)m_CurrentSlot == i_SlotIndex) {
                m_CurrentBelongingId = i_WeaponBelongingId;

                IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData(i_WeaponBelongingId);
                IWeaponDef weaponDef = null;
                if (userWeaponData != null) {
                    weaponDef = ResMan.DB.GetWeaponDef(userWeaponData.WeaponId);
                }
                m_EquipWeapon.Set_Weapon(weaponDef, userWeaponData, -1);
                m_EquipWeaponStatusTexts.Set( weaponDef, userWeaponData, null );
                m_ScrollEx.UpdateAllItem();
            }
        }

        if (i_FinishAction != null)
        {
            i_FinishAction(true);
        }
    }

    /// <summary>
    /// Slot 0 cannot be emptied. The shared message window is reused to say so, and nothing is
    /// saved.
    /// </summary>
    private void RemoveItem() { 
        // スロット1は外せなくする
        if (m_PreviewWeaponEquip.m_SlotIndex == 0)
        {
            m_CreatedCmnMessageWin.SetMessageText(0, "スロット1は武器を外せません");
            m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {

                m_CreatedCmnMessageWin.Close(() => {
                    m_CreatedCmnMessageWin.IsVisible = false;
                });
            };
            m_CreatedCmnMessageWin.IsVisible = true;
            m_CreatedCmnMessageWin.Open(null);

            return;
        }

        // Belonging id 0 marks the holder's slot as empty. After saving, the holder's slots are
        // sent to the server and SetCurrentEquip is called again, with a callback that restores
        // the equip button.
        long BelongingId = 0;
        SetEquipWeapon(m_PreviewWeaponEquip.m_UserCharacterData.CharacterId, m_PreviewWeaponEquip.m_SlotIndex, BelongingId, (bool i_Result) => {
            if (i_Result) {
                SetCurrentEquip(true);
            }
        } );

        // サーバに装備情報を送信する
        StartCoroutine( ServerSetWeapon( m_PreviewWeaponEquip.m_UserCharacterData.CharacterId) );

        m_EquipButton.enabled = false;
        SetCurrentEquip(true, -1, (bool res) => {
            m_EquipButton.enabled = true;
            SetEquipButtonEnable();
        });
    }

    /// <summary>
    /// Equips the preview into the open slot. A preview held by this character in another slot is
    /// swapped: the open slot's weapon moves to the old slot first. A preview already in the open
    /// slot only reports false. A preview held by another character goes through SetEquipDustWeapon
    /// before equipping.
    /// </summary>
    private void SetCurrentEquip(bool i_SetPreviewToCurrentFlag, long i_BuyEquipWeaponBelongingId = -1, Action<bool> i_FinishAction = null) {
        if( m_CreatedCmnMessageWin == null ) {
            var goCmn = Instantiate( m_CUICmnMessageWinPrefab.gameObject, new Vector3( 0, 0, 0 ), Quaternion.identity );
            if( goCmn != null ) {
                m_CreatedCmnMessageWin = goCmn.GetComponent<CUICmnMessageWin>();
                m_CreatedCmnMessageWin.transform.SetParent( m_Canvas.transform, false );
                m_CreatedCmnMessageWin.IsVisible = false;
            }
        }

        if( m_PreviewWeaponEquip.IsEquip() ) {
            if( m_CharacterId == m_PreviewWeaponEquip.m_UserCharacterData.CharacterId ) {
                if( m_CurrentSlot != (CPlayerPawn.EWeaponSlot)m_PreviewWeaponEquip.m_SlotIndex ) {
                    // 何も無い場所との入れ替えは出来ない制御
                    if( m_EquipWeapon.m_ItemData.m_DefId == 0 && m_PreviewWeaponEquip.m_SlotIndex == 0 ) {
                        m_CreatedCmnMessageWin.SetMessageText( 0, "何も装備していない状態でのスロット1との入れ替えはできません。" );
                        m_CreatedCmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                        m_CreatedCmnMessageWin.OnButtonClickCallback = (int buttonId) => {
                            m_CreatedCmnMessageWin.Close( () => {
                                m_CreatedCmnMessageWin.IsVisible = false;
                            } );
                        };
                        m_CreatedCmnMessageWin.IsVisible = true;
                        m_CreatedCmnMessageWin.Open( null );
                        SetEquipButtonEnable(); // 入替ボタンだから、装着ボタンに戻しておく
                        i_FinishAction( false );

                        return;
                    }

                    SetEquipWeapon( m_PreviewWeaponEquip.m_UserCharacterData.CharacterId, m_PreviewWeaponEquip.m_SlotIndex, m_CurrentBelongingId, ( bool i_Result ) => {
                        if( i_Result ) {
                            Apply_SetCurrentEquip( i_SetPreviewToCurrentFlag, i_BuyEquipWeaponBelongingId, i_FinishAction );
                        }
                    } );
                } else {
                    // スロットが一緒の場合は何もしない
                    if( i_FinishAction != null ) {
                        i_FinishAction( false );
                    }
                }
            } else {
                SetEquipDustWeapon( m_PreviewWeaponEquip.m_UserCharacterData.CharacterId, m_PreviewWeaponEquip.m_SlotIndex, this, m_CUIBuyWindowController.GetCmnMessageWin(), ( bool i_Result ) => {
                    if( i_Result ) {
                        Apply_SetCurrentEquip( i_SetPreviewToCurrentFlag, i_BuyEquipWeaponBelongingId, i_FinishAction );
                    }
                } );
            }
        } else {
            bool setDefWeaponFlag = false;

            // DefaultWeaponDictionary maps a default belonging id to its definition id. If another
            // slot of this character already holds a default weapon with the preview's definition,
            // that slot receives the open slot's weapon. Every matching slot except the open one
            // is handled this way.
            if( CResourceManager.DefaultWeaponDictionary.ContainsValue(m_PreviewItemDate.m_DefId) ) {
                var n_CharacterData = SaveMan.UserData.GetCharacterData( m_CharacterId );
                for( int slotIndex = 0; slotIndex < n_CharacterData.WeaponSlotCount; slotIndex++ ) {
                    if( m_CurrentSlot == (CPlayerPawn.EWeaponSlot)slotIndex ) {
                        continue;
                    }
                    
                    var belongingId = n_CharacterData.GetWeaponBelongingId( slotIndex );
                    if( CResourceManager.DefaultWeaponDictionary.ContainsKey( belongingId ) && CResourceManager.DefaultWeaponDictionary[belongingId] == m_PreviewItemDate.m_DefId ) {
                        setDefWeaponFlag = true;
                        SetEquipWeapon( m_CharacterId, slotIndex, m_CurrentBelongingId, ( bool i_Result ) => {
                            if( i_Result ) {
                                Apply_SetCurrentEquip( i_SetPreviewToCurrentFlag, i_BuyEquipWeaponBelongingId, i_FinishAction );
                            }
                        } );
                    }
                }
            }

            // Equips directly when no default weapon swap has taken place.
            if( setDefWeaponFlag == false ) {
                Apply_SetCurrentEquip( i_SetPreviewToCurrentFlag, i_BuyEquipWeaponBelongingId, i_FinishAction );
            }
        }
    }

    /// <summary>
    /// Equips the bought belonging id when one is given, otherwise the preview's, through the base
    /// class's static SetEquipWeapon. On success it updates m_CurrentBelongingId, the equipped
    /// display, the slot tab, the saved slot table and the list. The preview panel is set to the
    /// equipped weapon only when i_SetPreviewToCurrentFlag is true.
    /// </summary>
    private void Apply_SetCurrentEquip(bool i_SetPreviewToCurrentFlag, long i_BuyEquipWeaponBelongingId = -1, Action<bool> i_FinishAction = null) {
        var equipWeaponBelongingId = (i_BuyEquipWeaponBelongingId != -1) ? i_BuyEquipWeaponBelongingId : m_PreviewItemDate.m_BelongingId;
        CUI_NCC_WeaponMenu.SetEquipWeapon( m_CharacterId, (int)m_CurrentSlot, equipWeaponBelongingId, this, m_CUIBuyWindowController.GetCmnMessageWin(), ( bool i_Result ) => {
            if( i_Result ) {
                if( i_BuyEquipWeaponBelongingId == -1 ) {
                    m_CurrentBelongingId = m_PreviewItemDate.m_BelongingId;
                } else {
                    m_CurrentBelongingId = i_BuyEquipWeaponBelongingId;
                }

                IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData( m_CurrentBelongingId );
                IWeaponDef weaponDef = ResMan.DB.GetWeaponDef( userWeaponData.WeaponId );

                m_EquipWeapon.Set_Weapon( weaponDef, userWeaponData, -1 );
                m_EquipWeaponStatusTexts.Set( weaponDef, userWeaponData, null );

                SetWeaponSlotTabText( (int)m_CurrentSlot, m_CurrentBelongingId );

                CUserCharacterData characterData = new CUserCharacterData( m_UserCharacterData );
                characterData.weaponSlotTable[(int)m_CurrentSlot] = m_CurrentBelongingId;
                SaveMan.UserData.SetCharacterData( characterData );
                SaveMan.SaveUserData();

                m_ScrollEx.UpdateAllItem();

                if( i_SetPreviewToCurrentFlag ) {
                    m_PreviewWeaponStatusTexts.Set( weaponDef, userWeaponData, null );
                    var diffParam = m_PreviewWeaponStatusTexts.GetStatusParam().GetDiff( m_EquipWeaponStatusTexts.GetStatusParam() );
                    m_DiffStatusTexts.Set( diffParam, true );
                }

                if( i_FinishAction != null ) {
                    i_FinishAction( i_Result );
                }
            } else {
                if( i_FinishAction != null ) {
                    i_FinishAction( i_Result );
                }
            }
        } );
    }

    /// <summary>
    /// Counts owned weapons whose definition is in the displayed category and skips entries without
    /// data or definition. The result is true when the count reaches MaxWeaponCount. For example,
    /// with a maximum of 20 and 20 rifles owned while rifles are shown, buying another rifle is
    /// refused.
    /// </summary>
    private bool IsHaveLimitOver() {
        int haveNum = 0;
        SaveMan.UserData.ForEachWeaponData( ( userWeaponData ) => {
            if( userWeaponData == null ) {
                return true;
            }

            IWeaponDef weaponDef = ResMan.DB.GetWeaponDef( userWeaponData.WeaponId );
            if( weaponDef == null ) {
                return true;
            }

            if( weaponDef.WeaponType == m_CurrentDispWeaponCategoryType ) {
                haveNum++;
                return true;
            }

            return true;
        } );

        return (haveNum < SaveMan.UserData.MaxWeaponCount ? false : true);
    }

    /// <summary>
    /// Sends the character's slot ids in a PBCustomizeWeapon packet. It stops early when the
    /// character data is null or the id maps to ECharacter.Unknown. Slots the character lacks are
    /// sent as -1, so a WeaponSlotCount of 3 sends Slot4Id as -1. The coroutine reaches Send within
    /// its first step and yields nothing.
    /// </summary>
    private IEnumerator ServerSetWeapon( int i_CharacterID ) {
        var userCharacterData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData( i_CharacterID );
        if( userCharacterData.CheckNull() ) {
            yield break;
        }

        var id = CMonoSingleton<CResourceManager>.Instance.DB.ChatacterIdToType( i_CharacterID );
        if( id == ECharacter.Unknown ) {
            yield break;
        }

        var packet = new Pb.PBCustomizeWeapon();
        packet.CharacterId = (int)id;
        packet.Slot1Id     = userCharacterData.GetWeaponBelongingId( 0 );
        packet.Slot2Id     = userCharacterData.GetWeaponBelongingId( 1 );
        if( userCharacterData.WeaponSlotCount >= 3 ) {
            packet.Slot3Id = userCharacterData.GetWeaponBelongingId( 2 );
        } else {
            packet.Slot3Id = -1;
        }
        if( userCharacterData.WeaponSlotCount >= 4 ) {
            packet.Slot4Id = userCharacterData.GetWeaponBelongingId( 3 );
        } else {
            packet.Slot4Id = -1;
        }

        CMonoSingleton<CWebSocketManager>.Instance.Send( packet, null, null, EWebSockSelect.Request );
    }
}
