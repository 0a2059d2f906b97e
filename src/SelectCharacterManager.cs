/*
 * Drives a character-selection carousel: it builds one scroll item per defined character, keeps
 * the focus frame, buttons and detail panel in step with the centred item every frame, and handles
 * choosing or buying characters. GetInstance creates or reuses the window and calls Init, which
 * fills UserCharaList sorted by each item's index, so list positions match scroll indices.
 * Choosing sends a request over the web socket, and the reply updates the highlighted item, the
 * saved play character and the home scene. Unlocking checks story progress against
 * charaReleaseList and a matching shop item, then opens the buy window and re-runs Init after a
 * successful purchase. Most methods read UserCharaList[scroll.CurrentIndex], so the list must be
 * filled before Update runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class SelectCharacterManager : MonoBehaviour {
    [SerializeField]
    private GameObject content;
    [SerializeField]
    private GameObject baseItem;
    [SerializeField]
    private GameObject centerTarget;
    [SerializeField]
    private CustomForcusScrollRect scroll;
    [SerializeField]
    private Button decideButton;
    [SerializeField]
    private Button unlockButton;
    [SerializeField]
    private CUICmnMessageWin cmnMessageWin;
    [SerializeField]
    private CUICmnMessageWin characterBuyWin;
    [SerializeField]
    private Text unlockPrice;
    [SerializeField]
    private Canvas cmnMessageCanvas;
    [SerializeField]
    private TemplateButtonController leftButton;
    [SerializeField]
    private TemplateButtonController rightButton;
    [SerializeField]
    private Image forcusImage1;
    [SerializeField]
    private Image forcusImage2;
    [SerializeField]
    private Image forcusImage3;
    [SerializeField]
    private Image forcusImage4;
    [SerializeField]
    private GameObject focuParent;
    [SerializeField]
    private CharacterUnlockPanel characterUnlockPanel;
    [SerializeField]
    private CUIBuyWindowController m_CUIBuyWindowController;
    [SerializeField]
    private StoryUnlockPanel storyUnlockPanel;
    /// <summary>
    /// Focus-frame state: isForcus is true while the scroll is at rest, and forcusAlpha and
    /// forcusScale are eased toward its targets each frame.
    /// </summary>
    private bool isForcus;
    private float forcusAlpha;
    private float forcusScale;
    /// <summary>
    /// The character that is currently in use. Update compares it with the centred item to decide
    /// which button to show.
    /// </summary>
    private ICharacterDef selectCaracterDef;
    private CharaScrollItem selectItem;
    /// <summary>
    /// Sort index of the item whose character matches the saved PlayCharacterId. Init keeps the
    /// previous value, starting at 0, when no item matches.
    /// </summary>
    private int nowUseCharacterSortID;
    private GridLayoutGroup grid;
    /// <summary>
    /// The single shared window. It is created lazily by GetInstance and reused on later calls.
    /// </summary>
    private static SelectCharacterManager m_Instance;
    [SerializeField]
    private List<CharaSelectVoice> charaSelectVoiceList;
    [SerializeField]
    private List<CharaReleaseData> charaReleaseList;
    /// <summary>
    /// Canvas sorting order given to the centred item. All other items get 0.
    /// </summary>
    [SerializeField]
    private int frontDepth = 10;
    private List<CharaScrollItem> UserCharaList = new List<CharaScrollItem>();
    /// <summary>
    /// Shop items that carry a Character element. Init refills it, and the unlock flow searches it
    /// by item id.
    /// </summary>
    private List<IShopItemDef> unlockCharaList = new List<IShopItemDef>();
    private System.Random rnd = new System.Random();

    private CSaveDataManager SaveMan {
        get { return CMonoSingleton<CSaveDataManager>.Instance; }
    }

    private CWebSocketManager WebSockMan {
        get { return CMonoSingleton<CWebSocketManager>.Instance; }
    }

    public static SelectCharacterManager GetInstance(Transform i_Parent) {
        // The prefab is loaded and instantiated only on the first call. If instantiation fails,
        // null is returned and nothing else is set up.
        if (m_Instance == null) {
            GameObject window = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectCharacterWindow"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            if (window == null) {
                return null;
            }
            m_Instance = window.GetComponent<SelectCharacterManager>();
        }
        // Every call rebuilds the item list. Listeners are removed before being added, so repeated
        // calls do not stack duplicate handlers.
        m_Instance.Init(-1);
        m_Instance.decideButton.onClick.RemoveAllListeners();
        m_Instance.decideButton.onClick.AddListener(() => m_Instance.SetCharacter());
        m_Instance.unlockButton.onClick.RemoveAllListeners();
        m_Instance.unlockButton.onClick.AddListener(() => m_Instance.CreateUnLockItemBuyConfWindow());
        m_Instance.leftButton.onClick.RemoveAllListeners();
        m_Instance.leftButton.onClick.AddListener(() => m_Instance.OnClickLeftButton());
        m_Instance.rightButton.onClick.RemoveAllListeners();
        m_Instance.rightButton.onClick.AddListener(() => m_Instance.OnClickRightButton());
        // A null parent leaves the window where it was instantiated. Either way it is reset to the
        // local origin and shown.
        if (i_Parent != null) {
            m_Instance.gameObject.transform.parent = i_Parent;
        }
        m_Instance.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_Instance.gameObject.SetActive(true);
        return m_Instance;
    }

    public void SetCharacter() {
        // The back key stays disabled until OnWSResp_UpgradeCharacter re-enables it, whatever the
        // result.
        BackKeyContoroller.Instance.DisableBackKey();
        Pb.PBLastCharacter info = new Pb.PBLastCharacter();
        info.CharacterId = UserCharaList[m_Instance.scroll.CurrentIndex].CharacterId();
        // List.Find returns a default struct when nothing matches. Its CharaID is then 0, so the
        // check skips voice playback.
        CharaSelectVoice selectVoice = charaSelectVoiceList.Find(x => x.CharaID == info.CharacterId);
        if (selectVoice.CharaID != 0) {
            int voiceCount = selectVoice.VoiceList.Count;
            // Next(0, voiceCount) yields an index from 0 to voiceCount − 1. For example, with 3
            // voices it gives 0, 1 or 2.
            int voiceIndex = rnd.Next(0, voiceCount);
            CMonoSingleton<CAdxManager>.Instance.StopVOICE_All(false);
            CMonoSingleton<CAdxManager>.Instance.PlayVOICE(selectVoice.VoiceList[voiceIndex], null, null, null);
        }
        WebSockMan.Send(info, this, OnWSResp_UpgradeCharacter, EWebSockSelect.Request);
    }

    private void OnWSResp_UpgradeCharacter(EWebSockResult i_Result, object i_pbRespObj) {
        BackKeyContoroller.Instance.EnableBackKey();
        // Error and timeout show a dialog whose close action is pushed onto the back history. The
        // OK button invokes that same action.
        if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout) {
            cmnMessageWin.IsVisible = true;
            cmnMessageWin.TitleText = "通信エラー";
            cmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMessageWin.SetMessageText(0, "通信エラーが発生しました\n通信状態の良い場所で再度お試しください");
            BackHistoryManager.Instance.AddAction(() => cmnMessageWin.Close(null));
            cmnMessageWin.OnButtonClickCallback = (int buttonId) => BackHistoryManager.Instance.InvokeAction();
            cmnMessageWin.Open(null, -1f, null);
            return;
        }
        Pb.PBLastCharacterResp resp = i_pbRespObj as Pb.PBLastCharacterResp;
        // On success, the highlight moves from the previous item to the centred one. The new id is
        // saved, and the home pawn, panel and transparency effect are reset for the new character.
        if (resp.status == Pb.PBLastCharacterResp.Status.SUCCESS) {
            int characterId = CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId((ECharacter)m_Instance.UserCharaList[m_Instance.scroll.CurrentIndex].CharacterId());
            m_Instance.selectCaracterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(characterId);
            m_Instance.selectItem.UnSelectThisItem();
            m_Instance.selectItem = m_Instance.UserCharaList[m_Instance.scroll.CurrentIndex];
            m_Instance.selectItem.SelectThisItem();
            m_Instance.SaveMan.UserData.PlayCharacterId = m_Instance.UserCharaList[m_Instance.scroll.CurrentIndex].CharacterId();
            m_Instance.SaveMan.SaveUserData();
            IUserCharacterData characterData = m_Instance.SaveMan.UserData.GetCharacterData(m_Instance.selectCaracterDef.Id);
            HomeSceneManager.instance.CharacterController.InstantiateEventPlayerPawn(m_Instance.selectCaracterDef.Id);
            HomeSceneManager.instance.CharacterController.CharacterPanel.setCharacterDetails(characterData.Def, characterData.Def.CalcLevel(characterData.Exp));
            CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId = m_Instance.selectCaracterDef.Id;
            HomeSceneManager.instance.CharacterController.Transparent.InitTranspareent();
            HomeSceneManager.instance.CharacterController.Transparent.DisappearImmediate();
            HomeSceneManager.instance.CharacterController.Transparent.stopTransparent();
            // Invokes the most recent back-history action after the selection is applied.
            BackHistoryManager.Instance.InvokeAction();
            return;
        }
        // Any other status is logged and reported through the data-error dialog.
        Debug.Log("status == " + resp.status);
        cmnMessageWin.IsVisible = true;
        cmnMessageWin.TitleText = "データエラー";
        cmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        cmnMessageWin.SetMessageText(0, "データエラーが発生しました。\nもう一度やり直してください");
        BackHistoryManager.Instance.AddAction(() => cmnMessageWin.Close(null));
        cmnMessageWin.OnButtonClickCallback = (int buttonId) => BackHistoryManager.Instance.InvokeAction();
        cmnMessageWin.Open(null, -1f, null);
    }

    public void Init(int inIndex = -1) {
        int itemCount = 0;
        // The tutorial is opened the first time only.
        bool viewed = CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirstCheckOnly(ETutorialFirstView.CharacterSelect);
        if (!viewed) {
            CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.CharacterSelect, null, null);
        }
        grid = content.GetComponent<GridLayoutGroup>();
        // The centre target sits half a cell to the right, at the middle of the first cell.
        centerTarget.transform.localPosition = new Vector3(grid.cellSize.x / 2f, 0f, 0f);
        UserCharaList.Clear();
        // Old items are destroyed so that repeated Init calls do not duplicate the list.
        foreach (Transform child in content.transform) {
            Destroy(child.gameObject);
        }
        foreach (ECharacter characterType in Enum.GetValues(typeof(ECharacter))) {
            ICharacterDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId(characterType));
            // Enum values with no definition, and PC_Seri, get no item.
            if (def != null && characterType != ECharacter.PC_Seri) {
                GameObject itemObject = Instantiate<GameObject>(baseItem);
                itemObject.name = itemCount.ToString();
                itemObject.transform.SetParent(content.transform);
                itemObject.transform.localScale = new Vector3(1f, 1f, 1f);
                CharaScrollItem item = itemObject.GetComponent<CharaScrollItem>();
                item.gameObject.SetActive(true);
                item.SetCharacterData(def);
                item.SetTarget(centerTarget);
                item.SetAction(() => TouchCharacter(item));
                UserCharaList.Add(item);
                itemCount++;
            }
        }
        // Sorting by GetIndex and then setting sibling order makes list position, layout position
        // and scroll index agree. Init indexes UserCharaList by sort id on that basis.
        UserCharaList.Sort((a, b) => a.GetIndex() - b.GetIndex());
        for (int i = 0; i < UserCharaList.Count; i++) {
            UserCharaList[i].transform.SetSiblingIndex(UserCharaList[i].GetIndex());
            if (UserCharaList[i].CharacterId() == CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId) {
                nowUseCharacterSortID = UserCharaList[i].GetIndex();
            }
        }
        selectItem = UserCharaList[nowUseCharacterSortID];
        selectItem.SelectThisItem();
        // With inIndex at -1, the selected definition is taken from the saved item. With a given
        // index, the existing selectCaracterDef is kept and only the scroll position follows
        // inIndex.
        if (inIndex < 0) {
            selectCaracterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId((ECharacter)selectItem.GetUserCharacterData().CharacterId));
        }
        int targetIndex = inIndex >= 0 ? inIndex : selectItem.GetIndex();
        // Content is shifted left by whole cells to centre the target. For example, with a 200
        // cell width and index 3, posX is -600.
        float posX = -grid.cellSize.x * targetIndex;
        content.transform.localPosition = new Vector3(posX, content.transform.localPosition.y, content.transform.localPosition.z);
        Debug.Log("content.transform.localPosition::" + content.transform.localPosition.x);
        scroll.SetInitPosition(content.transform.localPosition);
        unlockCharaList.Clear();
        // The shop items are rescanned on every Init. Only items whose Character element is
        // present are kept.
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachShopItemDef((IShopItemDef itemDef) => {
            IShopItemElement element = itemDef.GetElement(EShopItemType.Character);
            if (element == null) {
                return true;
            }
            unlockCharaList.Add(itemDef);
            return true;
        });
    }

    public void OnClickLeftButton() {
        // Moves the scroll one item toward the start. Whether the step is allowed is reflected by
        // IsLeftSlidable in Update.
        scroll.SetTargetIndex(scroll.CurrentIndex - 1, false);
    }

    public void OnClickRightButton() {
        scroll.SetTargetIndex(scroll.CurrentIndex + 1, false);
    }

    private void Update() {
        // The centred item's enum value is converted to a database id so it can be compared with
        // selectCaracterDef.Id.
        int currentId = CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId((ECharacter)UserCharaList[scroll.CurrentIndex].CharacterId());
        // The decide button appears only for a selectable item that is not the current character.
        // The unlock button appears only for an unselectable item that is not the current one.
        // Neither appears for the current character.
        if (!UserCharaList[scroll.CurrentIndex].IsSelectable() || selectCaracterDef.Id == currentId) {
            decideButton.gameObject.SetActive(false);
            unlockButton.gameObject.SetActive(selectCaracterDef.Id != currentId);
        } else {
            decideButton.gameObject.SetActive(true);
            unlockButton.gameObject.SetActive(false);
        }
        UpdateCharacterDetail();
        leftButton.interactable = scroll.IsLeftSlidable;
        rightButton.interactable = scroll.IsRightSlidable;
        isForcus = !scroll.IsScrollMoving;
        float targetAlpha = isForcus ? 1f : 0f;
        // This is exponential easing. At 60 fps the factor is about 0.25, so each frame closes
        // about a quarter of the remaining gap.
        forcusAlpha = Mathf.Lerp(forcusAlpha, targetAlpha, Time.deltaTime * 15f);
        forcusImage1.color = new Color(1f, 1f, 1f, forcusAlpha);
        forcusImage2.color = new Color(1f, 1f, 1f, forcusAlpha);
        forcusImage3.color = new Color(1f, 1f, 1f, forcusAlpha);
        forcusImage4.color = new Color(1f, 1f, 1f, forcusAlpha);
        // At rest, the focus frame fades in at scale 1. While scrolling it fades out and grows to
        // 1.5.
        float targetScale = isForcus ? 1f : 1.5f;
        forcusScale = Mathf.Lerp(forcusScale, targetScale, Time.deltaTime * 15f);
        focuParent.transform.localScale = new Vector3(forcusScale, forcusScale, 1f);
        updateZOrder();
    }

    private void updateZOrder() {
        int currentIndex = scroll.CurrentIndex;
        for (int i = 0; i < UserCharaList.Count; i++) {
            // Only the centred item is raised to frontDepth, so it draws above its neighbours.
            UserCharaList[i].GetCanvas.sortingOrder = i == currentIndex ? frontDepth : 0;
        }
    }

    private void UpdateCharacterDetail() {
        int characterId = CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId((ECharacter)UserCharaList[scroll.CurrentIndex].CharacterId());
        ICharacterDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(characterId);
        HomeSceneManager.instance.CharacterController.CharacterPanel.EnableProfileStateButton(true);
        IUserCharacterData characterData = SaveMan.UserData.GetCharacterData(def.Id);
        // Characters without user data show the hidden-details view with the profile button
        // disabled.
        if (characterData == null) {
            HomeSceneManager.instance.CharacterController.CharacterPanel.secretCharacterDetails();
            HomeSceneManager.instance.CharacterController.CharacterPanel.EnableProfileStateButton(false);
            return;
        }
        HomeSceneManager.instance.CharacterController.CharacterPanel.setCharacterDetails(characterData.Def, characterData.Def.CalcLevel(characterData.Exp));
    }

    public void Close() {
        // Restores the detail panel to the selected character, because browsing in Update may have
        // left another character shown.
        HomeSceneManager.instance.CharacterController.CharacterPanel.setCharacterDetails(selectItem.GetUserCharacterData().Def, selectItem.GetUserCharacterData().Def.CalcLevel(selectItem.GetUserCharacterData().Exp));
        gameObject.SetActive(false);
    }

    public void TouchCharacter(CharaScrollItem inItem) {
        GridLayoutGroup itemGrid = m_Instance.content.GetComponent<GridLayoutGroup>();
        // Unlike Init, this offset includes grid spacing. For example, with a 300 cell width, 20
        // spacing and index 2, the target x is -640.
        float posX = -(itemGrid.cellSize.x + itemGrid.spacing.x) * inItem.GetIndex();
        Vector3 target = new Vector3(posX, m_Instance.content.transform.localPosition.y, m_Instance.content.transform.localPosition.z);
        scroll.SetTargetLerpPosition(target);
        updateZOrder();
        UpdateCharacterDetail();
    }

    private void CreateUnLockItemBuyConfWindow() {
        IShopItemDef unlockDef = null;
        IShopItemElement itemElem = null;
        // The search finds the shop entry whose Character element matches the centred character.
        // unlockDef stays null if none does.
        for (int i = 0; i < unlockCharaList.Count; i++) {
            IShopItemDef def = unlockCharaList[i];
            itemElem = def.GetElement(EShopItemType.Character);
            if (UserCharaList[scroll.CurrentIndex].CharacterId() == itemElem.ItemId) {
                unlockDef = def;
                break;
            }
        }
        bool isPageReached = false;
        bool isIndexReached = false;
        bool isReleased = false;
        int storyPage = CMonoSingleton<CSaveDataManager>.Instance.UserData.StoryPage;
        int storyIndex = CMonoSingleton<CSaveDataManager>.Instance.UserData.StoryIndex;
        int sortIndex = UserCharaList[scroll.CurrentIndex].GetIndex();
        int releasePage = charaReleaseList[sortIndex].PageNo;
        int releaseIndex = charaReleaseList[sortIndex].IndexNo;
        isPageReached = storyPage >= releasePage;
        isIndexReached = storyIndex >= releaseIndex;
        Debug.Log("page:" + storyPage);
        Debug.Log("index:" + storyIndex);
        Debug.Log("-page:" + releasePage);
        Debug.Log("-index:" + releaseIndex);
        // A character counts as released when the saved story page is past the release page, or
        // the page is equal and the saved index is at least the release index. For example, page 3
        // index 1 against release page 3 index 2 is not released, while page 4 index 0 is
        // released.
        if (isPageReached) {
            if (storyPage > releasePage) {
                isReleased = true;
            }
            if (!isReleased && isIndexReached) {
                isReleased = true;
            }
        }
        if (unlockDef == null || !isReleased) {
            cmnMessageWin.IsVisible = true;
            cmnMessageWin.TitleText = string.Empty;
            cmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            string notReleasedMessage = "このキャラクターは現在解放出来ません。\nメインストーリーを進めることで解放できるようになります。";
            string noShopItemMessage = "このキャラクターはメインストーリーを進めると\n選択できるようになります。";
            // A missing shop entry takes precedence over the story check when choosing the
            // message.
            string message = unlockDef == null ? noShopItemMessage : notReleasedMessage;
            cmnMessageWin.SetMessageText(0, message);
            BackHistoryManager.Instance.AddAction(() => cmnMessageWin.Close(null));
            cmnMessageWin.OnButtonClickCallback = (int buttonId) => BackHistoryManager.Instance.InvokeAction();
            cmnMessageWin.Open(null, -1f, null);
            return;
        }
        m_CUIBuyWindowController.gameObject.SetActive(true);
        BackHistoryManager.Instance.AddAction(() => m_CUIBuyWindowController.ClosedWindow());
        // Closing the buy window pops the back-history action pushed just above.
        Action onClose = () => BackHistoryManager.Instance.PopAction();
        m_CUIBuyWindowController.StartBuyConf(EShopItemType.LimitIncreaser, itemElem.ItemId, unlockDef.Name, unlockDef.Id, unlockDef.CellingPriceRMoney, unlockDef.CellingPriceGMoney, new CUIBuyWindowController.FinishFunc((long i_BelongingId) => {
            // A belonging id of -1 skips the unlock steps. The buy window is hidden in both cases.
            if (i_BelongingId != -1L) {
                List<ICharacterDef> defList = new List<ICharacterDef>();
                ICharacterDef unlockedDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(itemElem.ItemId);
                defList.Add(unlockedDef);
                // The current index is captured so that Init, run after the server sync finishes,
                // re-centres on the same item instead of the saved character.
                int localIndex = scroll.CurrentIndex;
                StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update, () => Init(localIndex)));
                if (defList.Count > 0) {
                    List<string> unlockList = new List<string>();
                    unlockList.Add(GameDef.UnlockCharacter);
                    // The story unlock panel opens first, and its close callback opens the
                    // character unlock panel for the bought character.
                    storyUnlockPanel.Open(unlockList, () => {
                        characterUnlockPanel.Open(() => { }, defList);
                    });
                }
                CUIFundagePanel.instance.ServerSync(false);
            }
            m_CUIBuyWindowController.gameObject.SetActive(false);
        }), "購入", string.Empty, (int)CMonoSingleton<CResourceManager>.Instance.DB.ChatacterIdToType(UserCharaList[scroll.CurrentIndex].CharacterId()), onClose);
    }

    [Serializable]
    private struct CharaSelectVoice {
        [SerializeField]
        private ECharacter charaDef;
        [SerializeField]
        private List<int> voiceList;

        public int CharaID {
            get { return (int)charaDef; }
        }

        public List<int> VoiceList {
            get { return voiceList; }
        }
    }

    [Serializable]
    private struct CharaReleaseData {
        [SerializeField]
        private string name;
        [SerializeField]
        private int pageNo;
        [SerializeField]
        private int indexNo;

        public int PageNo {
            get { return pageNo; }
        }

        public int IndexNo {
            get { return indexNo; }
        }
    }
}
