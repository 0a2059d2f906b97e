/*
 * Builds a story-select screen whose pages come from the story page settings and whose per-story
 * clear state comes from the server. Initialize loads the seen-character and seen-story lists from
 * PlayerPrefs, builds the page list and opens the last played page. GetPageClerInfo sends the
 * page's story IDs, caches the returned histories, turns them into rows and can chain onward past
 * fully cleared main-story pages. SetupPage then draws the rows from a pool, and CheckOpenEffect
 * shows the new-story or new-character banner and saves the seen lists. Page and row selection
 * live in m_CurrentIndex, which GetSelectedStory reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class CUIStorySelect : MonoBehaviour
{
    [SerializeField]
    private CGameInfo_StorySelect m_GameInfo;

    [SerializeField]
    private CStoryModeParts m_StoryModeParts;

    [SerializeField]
    private CListViewParts m_ListViewParts;

    [SerializeField]
    private CStoryDetailViewParts m_DetailViewParts;

    [SerializeField]
    private CNewEffectParts m_NewEffectParts;

    [SerializeField]
    private GameObject m_CharaDetailParent;

    [SerializeField]
    private Text m_CharaNameText;

    [SerializeField]
    private Text m_CharaInfoText;

    [SerializeField]
    private Image m_CharaImage;

    [SerializeField]
    private Button m_CloseCharaDetailButton;

    /// <summary>
    /// Clear history per story ID, filled from server replies. It also holds prerequisite stories
    /// fetched only so isUnlockStory can check them. PageReload replaces it.
    /// </summary>
    private Dictionary<int, Pb.PBStoryClearDataResp.StoryHistory> storyHistorys;

    /// <summary>
    /// Character IDs already seen, saved under NEW_CHARACTER_EFFECT_KEY. In character mode it also
    /// decides which pages exist.
    /// </summary>
    private List<int> alreadyGetCharaList;

    /// <summary>
    /// Story IDs whose new mark has been shown once, saved under NEW_STORY_EFFECT_KEY when the
    /// new-story banner appears.
    /// </summary>
    private List<int> alreadyNewEffectStoryList;

    private ListItemManager m_ListItemManager = new ListItemManager();
    private List<CPageData> m_PageList = new List<CPageData>();
    private CCurrentIndex m_CurrentIndex = new CCurrentIndex();

    /// <summary>
    /// PlayerPrefs keys. The two last-clear keys are only read here, to choose the opening page for
    /// each mode.
    /// </summary>
    private readonly string LAST_STORY_ID_KEY = "LAST_CLEAR_STORY_ID";

    private readonly string LAST_CHARA_STORY_ID_KEY = "LAST_CLEAR_CHARA_STORY_ID";

    private readonly string NEW_CHARACTER_EFFECT_KEY = "NEW_CHARACTER_EFFECT_KEY";

    private readonly string NEW_STORY_EFFECT_KEY = "NEW_STORY_EFFECT_KEY";

    private EStoryType pageType;

    /// <summary>
    /// Queue of newly found character IDs. CheckOpenEffect shows them front first and removes each
    /// one as its detail view closes.
    /// </summary>
    private List<int> isOpenChara;

    private CSpriteFactory spriteFactory;

    void Start()
    {
        // Hides both row templates. ListItemManager hands out the template itself as the first
        // row, so they stay hidden until SetupPage asks for a row.
        m_ListViewParts.m_ListItemUnlockFirst.ValidAction(item => item.gameObject.SetActive(false));
        m_ListViewParts.m_ListItemLockFirst.ValidAction(item => item.gameObject.SetActive(false));
    }

    public void Initialize()
    {
        spriteFactory = new CSpriteFactory();
        storyHistorys = new Dictionary<int, Pb.PBStoryClearDataResp.StoryHistory>();
        isOpenChara = new List<int>();


        // Falls back to an empty JSON object when nothing is saved, and a null parse result
        // becomes an empty list.
        string newCharacterEffectKey = PlayerPrefs.GetString(NEW_CHARACTER_EFFECT_KEY, "{}");
        var readCharacter = JsonUtility.FromJson<Serialization<int>>(newCharacterEffectKey);
        if (readCharacter != null)
        {
            alreadyGetCharaList = readCharacter.ToList();
        }
        else
        {
            alreadyGetCharaList = new List<int>();
        }

        //新しくキャラクターが解放された場合、新しくキャラクターが解放されましたという
        // View を出してキャラクターの詳細ビューを出す
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData(arg =>
        {
            // Characters in the save data but not yet in the seen list are queued for the banner
            // and marked seen at once. The list is only written back in CheckOpenEffect.
            if (!alreadyGetCharaList.Contains(arg.CharacterId))
            {
                isOpenChara.Add(arg.CharacterId);
                alreadyGetCharaList.Add(arg.CharacterId);
            }
            return true;
        });

        string newStoryEffectKey = PlayerPrefs.GetString(NEW_STORY_EFFECT_KEY, "{}");
        var readStory = JsonUtility.FromJson<Serialization<int>>(newStoryEffectKey);

        if (readStory  != null)
        {
            alreadyNewEffectStoryList = readStory.ToList();
        }
        else
        {
            alreadyNewEffectStoryList =  new List<int>();
        }

        int lastPlayStoryId = 0;
        // Any mode other than CharacterStory falls through to main-story handling.
        switch (CGameInfo_StorySelect.m_SelectMode)
        {
            case SelectStoryMode.MainStory:
            default:
                lastPlayStoryId = PlayerPrefs.GetInt(LAST_STORY_ID_KEY, 0);
                m_StoryModeParts.m_MainStoryText.ValidAction(obj => obj.SetActive(true));
                m_StoryModeParts.m_CharacterStoryText.ValidAction(obj => obj.SetActive(false));
                pageType = EStoryType.Main;
                break;
            case SelectStoryMode.CharacterStory:
                lastPlayStoryId = PlayerPrefs.GetInt(LAST_CHARA_STORY_ID_KEY, 0);
                m_StoryModeParts.m_MainStoryText.ValidAction(obj => obj.SetActive(false));
                m_StoryModeParts.m_CharacterStoryText.ValidAction(obj => obj.SetActive(true));
                pageType = EStoryType.Character;
                break;
        }

        CStoryPageSettings.CPageSetting pageSetting = null;
        // The first page setting whose StoryType matches the mode is used, and later matches are
        // ignored.
        foreach (var setting in CMonoSingleton<CResourceManager>.Instance.SO_StoryPageSettings.m_Def.PageSettings)
        {
            if (setting.StoryType == pageType)
            {
                pageSetting = setting;
                break;
            }
        }

        if (pageSetting != null)
        {
            for (int i = 0; i < pageSetting.PageInfos.Length; i++)
            {
                var info = pageSetting.PageInfos[i];

                // In character mode a page is left out until its character is owned. m_PageNo
                // keeps the position in PageInfos, so numbers can skip; if the second of three
                // characters is missing, the pages are 1 and 3.
                if (pageType == EStoryType.Character)
                {
                    if (!alreadyGetCharaList.Contains(info.CharacterId))
                    {
                        continue;
                    }
                }

                var pageData = new CPageData();
                pageData.m_PageNo = i + 1;
                pageData.m_TitleTexts = new string[2];
                pageData.m_TitleTexts[0] = info.MainTitle;
                pageData.m_TitleTexts[1] = info.SubTitle;
                pageData.m_ImageSprite = spriteFactory.ReceiveSprite(info.ImageResPath);
                m_PageList.Add(pageData);
            }
        }

        // With no pages, SetupPage(-1) hides the titles, and the prev/next buttons are never
        // wired.
        if (m_PageList.Count == 0)
        {
            SetupPage(-1);
            return;
        }

        // Orders pages by page number so that list index and PageNo order agree for FindIndex and
        // the prev/next bounds.
        m_PageList.Sort((a, b) => a.m_PageNo - b.m_PageNo);

        int lastPlayPageIndex = 0;
        CStoryDef lastPlayDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(lastPlayStoryId);
        // If the saved story's page is no longer listed, FindIndex returns -1 and the first page
        // is shown instead.
        if (lastPlayDef != null && lastPlayDef.Id != 0)
        {
            lastPlayPageIndex = m_PageList.FindIndex(p => p.m_PageNo == lastPlayDef.PageNo);
            if (lastPlayPageIndex < 0)
            {
                lastPlayPageIndex = 0;
            }

        }

        m_ListViewParts.m_PrevButton.ValidAction(btn =>
        {
            btn.onClick.AddListener(() =>
            {

                // Bounds checks in the listeners keep m_PageList indexing inside range.
                if (m_CurrentIndex.m_Page > 0)
                {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
                    StartCoroutine(GetPageClerInfo(m_CurrentIndex.m_Page - 1));
                }
            });
        });
        m_ListViewParts.m_NextButton.ValidAction(btn =>
        {
            btn.onClick.AddListener(() =>
            {
                if (m_CurrentIndex.m_Page < m_PageList.Count - 1)
                {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
                    StartCoroutine(GetPageClerInfo(m_CurrentIndex.m_Page + 1));
                }
            });
        });
        StartCoroutine(GetPageClerInfo(lastPlayPageIndex));
    }

    /// <summary>
    /// Reloads the current page from the server, which clears that page's cached rows and the whole
    /// history cache.
    /// </summary>
    public void PageReload()
    {
        StartCoroutine(GetPageClerInfo(m_CurrentIndex.m_Page, true));
    }
    /// <summary>
    /// The fetch and parsing all run before the first yield, and the server reply is handled in the
    /// Send callback, so the coroutine ends at once. A page whose rows are already built is redrawn
    /// from cache with the first row preselected, and no banner check runs.
    /// </summary>
    private IEnumerator GetPageClerInfo(int pageIndex, bool isReload = false)
    {
        //全ストーリー情報取得
        int selectIndex = 0;
        CPageData pageData = m_PageList[pageIndex];
        if (pageData.m_StoryList.Count > 0 && !isReload)
        {
            SetupPage(pageIndex);
        }
        else
        {
            if (isReload)
            {
                // A reload drops the cached rows and histories so that every story on the page is
                // sent again.
                pageData.m_StoryList = new List<CPageData.CStoryData>();
                storyHistorys = new Dictionary<int, Pb.PBStoryClearDataResp.StoryHistory>();
            }
            List<int> sendIdList = new List<int>();
            List<int> checkSendIdList = new List<int>();
            CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
            db.ForEachDef<CStoryDef>(def =>
            {
                // Collects this page's stories of the current type that have no cached history.
                // PrevStory prerequisites go into a second list, so their clear state is known to
                // isUnlockStory.
                if (def.PageNo == pageData.m_PageNo && def.StoryType == pageType)
                {
                    if (!storyHistorys.ContainsKey(def.Id) && !sendIdList.Contains(def.Id))
                    {
                        sendIdList.Add(def.Id);
                    }
                    if (def.UnlockParamList != null && def.UnlockParamList.Count > 0)
                    {
                        foreach (var unlock in def.UnlockParamList)
                        {
                            if (unlock.Condition == EUnlockCondition.PrevStory
                                && !sendIdList.Contains(unlock.Value)
                                && !checkSendIdList.Contains(unlock.Value)
                                && !storyHistorys.ContainsKey(def.Id))
                            {
                                //このIDがストーリーのアンロック状態チェックに必要だから、
                                //クリアしているかどうか判定するために送る
                                checkSendIdList.Add(unlock.Value);
                            }
                        }
                    }
                }
                return true;
            });

            //Protoへの送信
            var pbInfo = new Pb.PBStoryClearData();
            // Shown stories come first and prerequisites after. Only IDs from sendIdList become
            // rows in the reply.
            pbInfo.StoryId = new List<int>();
            pbInfo.StoryId.AddRange(sendIdList);
            pbInfo.StoryId.AddRange(checkSendIdList);
            CMonoSingleton<CWebSocketManager>.Instance.Send(pbInfo, this, (i_Result, i_RespPBObj) =>
            {
                Pb.PBStoryClearDataResp resp = i_RespPBObj as Pb.PBStoryClearDataResp;
                // On error, timeout or a null reply the callback returns, so the page is neither
                // drawn nor marked.
                if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || resp.CheckNull())
                {
                    return;
                }

                int clearStoryCount = 0;
                int lastUnlockStoryId = 0;
                bool isCheckEffect = false;

                if (resp.StoryHistories != null)
                {
                    //サーバから取ってきた情報をローカルDBに格納
                    CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
                    foreach (var history in resp.StoryHistories)
                    {

                        // The first history cached for an ID wins, and later duplicates are
                        // ignored.
                        if (!storyHistorys.ContainsKey(history.StoryId))
                        {
                            storyHistorys.Add(history.StoryId, history);
                        }

                        if (!sendIdList.Contains(history.StoryId))
                        {
                            //前のストーリーのクリア状態情報のみ(更新する必要ない)
                            continue;
                        }

                        bool addDataList = true;
                        CStoryDef storyDef = db.GetDef<CStoryDef>(history.StoryId);
                        CPageData.CStoryData storyData = new CPageData.CStoryData();
                        // A positive ClearTime means cleared. Cleared stories count toward the
                        // all-clear check, lose the new mark and skip the unlock check, so they
                        // are always shown unlocked.
                        if (history.ClearTime > 0)
                        {
                            storyData.m_ClearTime = history.ClearTime;
                            storyData.m_IsNew = false;
                            clearStoryCount++;
                        }
                        else
                        {
                            // float.MinValue marks an uncleared story, and the detail view shows
                            // it as "--.--".
                            storyData.m_ClearTime = float.MinValue;
                            //未クリアならIsNewオブジェクトを有効化するが、まだアンロックされていない場合、これはfalseになる
                            if (!alreadyNewEffectStoryList.Contains(history.StoryId))
                            {
                                storyData.m_IsNew = true;
                                alreadyNewEffectStoryList.Add(history.StoryId);
                            }
                            else
                            {
                                storyData.m_IsNew = false;
                            }
                            // Among unlocked uncleared stories, the last one in reply order
                            // decides both the preselected row and whether the banner shows. If
                            // story A is new and story B after it is not, isCheckEffect ends
                            // false.
                            addDataList = isUnlockStory(storyDef);
                            if (addDataList)
                            {
                                lastUnlockStoryId = storyDef.Id;
                                isCheckEffect = storyData.m_IsNew;
                            }
                        }
                        if (addDataList)
                        {
                            // Game mode and clear condition come from the story's game rule.
                            // Without a rule, both keep their defaults.
                            IGameRuleDef gameRuleDef = db.GetGameRuleDef(storyDef.InGameSettings.GameRuleId);
                            if (gameRuleDef != null)
                            {
                                storyData.m_GameMode = gameRuleDef.GameRuleData.GameMode;
                                storyData.m_Condition = gameRuleDef.Description;
                            }
                            if (history.Rewards != null && history.Rewards.Count > 0)
                            {
                                // Reward entries map one to one onto history.Rewards, in the same
                                // order.
                                storyData.m_RewardDatas = new CPageData.CStoryData.CRewardData[history.Rewards.Count];
                                for (int i = 0; i < history.Rewards.Count; i++)
                                {
                                    var reward = new CPageData.CStoryData.CRewardData();
                                    var pbReward = history.Rewards[i];
                                    reward.m_Name = RewardUtility.GetRewardItemName((ERewardItemType)pbReward.ItemType, pbReward.ItemId);
                                    reward.m_IconPath = RewardUtility.GetSpritIconPath((ERewardItemType)pbReward.ItemType, pbReward.ItemId);
                                    storyData.m_RewardDatas[i] = reward;
                                }
                            }
                            storyData.m_Unlock = true;
                        }
                        else
                        {
                            storyData.m_Unlock = false;
                        }
                        storyData.m_Def = storyDef;
                        // Rows keep the order of the server reply, and that order becomes their
                        // sibling order in SetupPage.
                        pageData.m_StoryList.Add(storyData);
                    }
                }

                // In main mode, a page whose rows are all cleared is marked and skipped: the next
                // page loads without drawing this one. A reply with no rows counts as all cleared
                // (0 == 0). The Next button depends on this mark.
                if (clearStoryCount == pageData.m_StoryList.Count && pageIndex < m_PageList.Count - 1 && pageType == EStoryType.Main)
                {
                    pageData.m_AllClearPage = true;
                    StartCoroutine(GetPageClerInfo(pageIndex + 1));
                }
                else
                {
                    pageData.m_AllClearPage = false;
                    // Returns -1 when no unlocked uncleared story was found, so no row index
                    // matches and no row is preselected.
                    selectIndex = pageData.m_StoryList.FindIndex(story => story.m_Def.Id == lastUnlockStoryId);
                    SetupPage(pageIndex, selectIndex);
                    CheckOpenEffect(isCheckEffect);
                }
            }, EWebSockSelect.Request);
        }
        yield break;
    }

    /// <summary>
    /// The new-story banner takes priority over the character banner. The isOpenCharaDetail flag,
    /// local to this call, lets a later close open a character detail view and not just hide the
    /// banner.
    /// </summary>
    private void CheckOpenEffect(bool isNewEffect)
    {
        bool isOpenCharaDetail = false;
        m_NewEffectParts.ValidAction(parts =>
        {
            parts.m_Root.ValidAction(root =>
            {
                if (isNewEffect)
                {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(10037);
                    parts.m_Text.text = "新しいストーリーが開放されました";
                    root.SetActive(true);

                    // The seen-story list is saved only here, when the banner actually appears.
                    string effectStoryKey = JsonUtility.ToJson(new Serialization<int>(alreadyNewEffectStoryList));
                    PlayerPrefs.SetString(NEW_STORY_EFFECT_KEY, effectStoryKey);
                    PlayerPrefs.Save();

                }
                else if (isOpenChara != null && isOpenChara.Count > 0)
                {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(10037);
                    parts.m_Text.text = "新しいキャラクターが開放されました";
                    root.SetActive(true);
                    isOpenCharaDetail = true;
                }
                else
                {
                    root.SetActive(false);
                }

                // Example: one new story and two new characters. The first close shows the
                // character banner. The second opens character A; closing A removes it and shows
                // the banner again. The next close opens B, and closing B empties the queue.
                parts.m_CloseButton.ValidAction(btn => btn.onClick.AddListener(() =>
                {
                    root.SetActive(false);
                    //新しく解放されたキャラがいる場合は、キャラ詳細ページに遷移して、ユーザが詳細ページを閉じた際に、それを削除する
                    if (isOpenChara != null)
                    {
                        if (isOpenChara.Count > 0)
                        {
                            if (isOpenCharaDetail)
                            {
                                OnClick_OpenCharacterDetail(isOpenChara[0],
                                    () =>
                                    {
                                        isOpenChara.RemoveAt(0);
                                        if (isOpenChara.Count > 0)
                                        {
                                            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(10037);
                                            parts.m_Text.text = "新しいキャラクターが開放されました";
                                            root.SetActive(true);
                                            isOpenCharaDetail = true;
                                        }
                                    });
                            }
                            else
                            {
                                CMonoSingleton<CAdxManager>.Instance.PlaySysSE(10037);
                                parts.m_Text.text = "新しいキャラクターが開放されました";
                                root.SetActive(true);
                                isOpenCharaDetail = true;
                            }
                        }
                    }
                }));

                // Saves the seen-character list whenever characters are still queued, including
                // those added in Initialize.
                if (isOpenChara.Count > 0)
                {
                    string characterKey = JsonUtility.ToJson(new Serialization<int>(alreadyGetCharaList));
                    PlayerPrefs.SetString(NEW_CHARACTER_EFFECT_KEY, characterKey);
                    PlayerPrefs.Save();
                }
            });
        });
    }

    /// <summary>
    /// Redraws the page from cached rows. It returns every pooled row, hides the detail texts,
    /// disables Enter and clears the row selection. A selection is only made again when a row is
    /// chosen.
    /// </summary>
    private void SetupPage(int pageIndex, int selectIndex = 0)
    {
        m_ListItemManager.Dispose();
        VisibleTexts(false);
        m_GameInfo.SetEnableEnterButton(false);

        m_CurrentIndex.m_Page = pageIndex;
        m_CurrentIndex.m_Story = -1;

        // An out-of-range index, such as -1 for an empty page list, leaves only the titles and
        // character image hidden.
        if (pageIndex < 0 || pageIndex >= m_PageList.Count)
        {
            m_ListViewParts.m_PageTitleText.ValidAction(text => text.gameObject.SetActive(false));
            m_ListViewParts.m_PageSubTitleText.ValidAction(text => text.gameObject.SetActive(false));
            m_StoryModeParts.m_CharacterStoryImage.ValidAction(image => image.gameObject.SetActive(false));
            return;
        }

        CPageData pageData = m_PageList[pageIndex];

        m_ListViewParts.m_PrevButton.ValidAction(btn => btn.interactable = (pageIndex > 0));

        // In main mode, Next only works on a page marked all clear. In character mode it works on
        // every page except the last.
        if (pageType == EStoryType.Main)
        {
            m_ListViewParts.m_NextButton.ValidAction(btn => btn.interactable = pageData.m_AllClearPage);
        }
        else
        {
            m_ListViewParts.m_NextButton.ValidAction(btn => btn.interactable = (pageIndex < m_PageList.Count - 1));
        }

        m_ListViewParts.m_PageTitleText.ValidAction(text =>
        {
            text.gameObject.SetActive(true);
            text.text = pageData.m_TitleTexts[0];
        });
        m_ListViewParts.m_PageSubTitleText.ValidAction(text =>
        {
            text.gameObject.SetActive(true);
            text.text = pageData.m_TitleTexts[1];
        });
        m_StoryModeParts.m_CharacterStoryImage.ValidAction(image =>
        {
            image.gameObject.SetActive(pageData.m_ImageSprite != null);
            image.sprite = pageData.m_ImageSprite;
        });
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        // Captured by each row's toggle action: selections made while SetupPage is still running
        // leave the detail texts hidden, and once it ends any selection shows them.
        bool isPageOpen = true;
        Transform autoScrollItem = null;
        for (int i = 0; i < pageData.m_StoryList.Count; i++)
        {
            Transform item = null;

            CPageData.CStoryData storyData = pageData.m_StoryList[i];
            if (storyData.m_Unlock)
            {
                item = m_ListItemManager.RecieveObject(m_ListViewParts.m_ListItemUnlockFirst.gameObject).GetComponent<Transform>();
                var uiItem = item.GetComponent<CUIListItem_StorySelect>();

                uiItem.SetupListItem(storyData.m_GameMode, storyData.m_Def.Name, storyData.m_IsNew);

                // Copies the loop index because a C# for-loop variable is shared by every closure
                // made in the loop.
                int storyIndex = i;
                uiItem.SetToggleNewAction(() =>
                {
                    if (!isPageOpen)
                    {
                        VisibleTexts();
                    }
                    m_GameInfo.SetEnableEnterButton(true);
                    // Clear times of zero or more show two decimals, so 12.5 becomes "12.50". The
                    // float.MinValue default shows "--.--".
                    m_DetailViewParts.SetTexts(
                        storyData.m_Def.Name,
                        storyData.m_Def.DetailText,
                        storyData.m_Condition,
                        storyData.m_ClearTime >= 0f? $"{storyData.m_ClearTime:0.00}" : "--.--",
                        storyData.m_Def.Stamina.ToString()
                        );
                    for (int j = 0; j < m_DetailViewParts.m_Rewards.Length; j++)
                    {
                        var partsReward = m_DetailViewParts.m_Rewards[j];
                        // Detail slots past the story's reward count are hidden, so the previous
                        // story's rewards are not shown again.
                        if (storyData.m_RewardDatas != null && j < storyData.m_RewardDatas.Length)
                        {
                            var rewardData = storyData.m_RewardDatas[j];
                            m_DetailViewParts.SetReward(j, rewardData.m_IconPath, rewardData.m_Name);
                        }
                        else
                        {
                            partsReward.m_Icon.gameObject.SetActive(false);
                            partsReward.m_Text.gameObject.SetActive(false);
                        }
                    }
                    m_CurrentIndex.m_Story = storyIndex;
                });
            }
            else
            {
                item = m_ListItemManager.RecieveObject(m_ListViewParts.m_ListItemLockFirst.gameObject).GetComponent<Transform>();
                item.GetComponent<CUIListItem_StorySelect_Lock>().ValidAction(
                    lockItem =>
                    {
                        IUnlock unlock = storyData.m_Def.UnlockParam;
                        // Only a CharacterLevel condition gets a lock text, and any other
                        // condition passes null.
                        string unlockText = unlock.Condition == EUnlockCondition.CharacterLevel ? $"解放条件 キャラクターレベル {unlock.Value}" : null;
                        lockItem.SetupListItem(unlockText);
                    });
            }

            // Pooled rows can come back in any order, so each one is moved to its row position.
            item.SetSiblingIndex(i);

            if (i == selectIndex)
            {
                autoScrollItem = item;
            }
        }

        // Clears the previous selection in the rows' toggle group before the preselected row is
        // switched on.
        m_ListViewParts.m_ListItemUnlockFirst.ValidAction(item => item.GetComponentInParent<ToggleGroup>().SetAllTogglesOff());

        autoScrollItem.ValidAction(item =>
        {
            item.GetComponent<Toggle>().ValidAction(toggle => toggle.isOn = true);
            StartCoroutine(AutoScrollCoroutine(item));
        });

        isPageOpen = false;
    }

    private IEnumerator AutoScrollCoroutine(Transform listItem)
    {
        // Waits one frame so the layout has sized the content and row rects before they are read.
        yield return null;


        var contentRtf = listItem.parent as RectTransform;
        var scrollViewRtf = contentRtf.parent as RectTransform;

        float contentHeight = contentRtf.rect.height;
        float scrollViewHeight = scrollViewRtf.rect.height;
        // Nothing to scroll when the viewport is as tall as the content.
        if (scrollViewHeight >= contentHeight)
        {
            yield break;
        }

        float scrollY = contentHeight - scrollViewHeight;
        var itemRtf = listItem as RectTransform;
        // Example: content 1000, viewport 400, so scrollY is 600. A row of height 100 at anchored
        // y -500 gives targetY 50+500-200 = 350, and the position becomes 1-350/600 ≈ 0.42. This
        // centres the row, with 1 as the top.
        float targetY = itemRtf.rect.height / 2f - itemRtf.anchoredPosition.y - scrollViewHeight / 2f;
        scrollViewRtf.GetComponent<ScrollRect>().verticalNormalizedPosition = Mathf.Clamp01(1f - targetY / scrollY);
    }

    private void VisibleTexts(bool visible = true)
    {
        m_DetailViewParts.m_TitleText.ValidAction(text => text.gameObject.SetActive(visible));
        m_DetailViewParts.m_DetailText.ValidAction(text => text.gameObject.SetActive(visible));
        m_DetailViewParts.m_StaminaValueText.ValidAction(text => text.gameObject.SetActive(visible));
        m_DetailViewParts.m_ClearTermText.ValidAction(text => text.gameObject.SetActive(visible));
        m_DetailViewParts.m_ClearTimeText.ValidAction(text => text.gameObject.SetActive(visible));
        foreach (var reward in m_DetailViewParts.m_Rewards)
        {
            reward.m_Icon.ValidAction(image => image.gameObject.SetActive(visible));
            reward.m_Text.ValidAction(image => image.gameObject.SetActive(visible));
        }
    }

    /// <summary>
    /// Returns null until a row is selected, because SetupPage resets m_Story to -1. It also
    /// returns null when the page index is out of range.
    /// </summary>
    public IStoryDef GetSelectedStory()
    {
        if (m_CurrentIndex.m_Page >= 0 && m_CurrentIndex.m_Page < m_PageList.Count)
        {
            CPageData page = m_PageList[m_CurrentIndex.m_Page];
            if (m_CurrentIndex.m_Story >= 0 && m_CurrentIndex.m_Story < page.m_StoryList.Count)
            {
                return page.m_StoryList[m_CurrentIndex.m_Story].m_Def;
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces the close listeners each time, so only the latest callback runs. When the sprite
    /// fails to load, the previous image stays.
    /// </summary>
    public void OnClick_OpenCharacterDetail(int i_CharacterId, Action closeCallback = null)
    {
        var charaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_CharacterId);

        m_CharaNameText.text = charaDef.Name;
        m_CharaInfoText.text = charaDef.Description;

        var sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(charaDef.PicResPath);
        if (sprite != null)
            m_CharaImage.sprite = sprite;

        if (m_CloseCharaDetailButton != null)
        {
            m_CloseCharaDetailButton.onClick.RemoveAllListeners();
            m_CloseCharaDetailButton.onClick.AddListener(() =>
            {
                m_CharaDetailParent.SetActive(false);
                closeCallback.ValidAction((act )=>  act.Invoke());
            });
        }

        m_CharaDetailParent.SetActive(true);
    }

    /// <summary>
    /// Every listed condition must pass, and the loop stops at the first failure. An empty or null
    /// list counts as unlocked. Conditions other than the two handled leave the result unchanged.
    /// </summary>
    public bool isUnlockStory(CStoryDef def)
    {
        bool isUnlocked = true;
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        CDataBase dataBase = CMonoSingleton<CResourceManager>.Instance.DB;

        if (def.UnlockParamList == null || def.UnlockParamList.Count == 0)
        {
            Debug.Log("UnLock NULL ");

            return isUnlocked;
        }

        foreach (var unLock in def.UnlockParamList)
        {
            switch (unLock.Condition)
            {
                case EUnlockCondition.PrevStory:
                    // Works only from the history cache, so the prerequisite must already be
                    // fetched, as GetPageClerInfo does with checkSendIdList.
                    if (storyHistorys.ContainsKey(unLock.Value))
                    {
                        var pbStoryClearData = storyHistorys[unLock.Value];
                        isUnlocked = pbStoryClearData.ClearTime > 0;
                    }
                    else
                    {
                        isUnlocked = false;
                    }
                    break;
                case EUnlockCondition.CharacterLevel:
                    IUserCharacterData charaData = null;
                    charaData = userData.GetCharacterData(unLock.Value);
                    // Value names the character and Value2 the required level. The computed level
                    // plus one must reach Value2: CalcLevel 4 gives 5, which passes for 5 and
                    // fails for 6.
                    if (charaData == null ||
                        dataBase.GetCharacterDef(charaData.CharacterId).CalcLevel(charaData.Exp) + 1 < unLock.Value2)
                    {
                        isUnlocked = false;
                    }
                    break;
            }

            if (!isUnlocked)
            {
                break;
            }
        }

        return isUnlocked;
    }

    [Serializable]
    private class CStoryModeParts
    {
        public GameObject m_MainStoryText;
        public GameObject m_CharacterStoryText;
        public Image m_CharacterStoryImage;
    }

    [Serializable]
    private class CListViewParts
    {
        public Button m_PrevButton;
        public Button m_NextButton;
        public Text m_PageTitleText;
        public Text m_PageSubTitleText;
        public CUIListItem_StorySelect m_ListItemUnlockFirst;
        public CUIListItem_StorySelect_Lock m_ListItemLockFirst;
    }

    [Serializable]
    public class CStoryDetailViewParts
    {
        public Text m_TitleText;
        public Text m_DetailText;
        public Text m_ClearTermText;
        public Text m_ClearTimeText;
        public Text m_StaminaValueText;
        public CRewardParts[] m_Rewards;

        public void SetTexts(string title, string detail, string term, string time, string stamina = "")
        {
            m_TitleText.text = title;
            m_DetailText.text = detail;
            m_ClearTermText.text = term;
            m_ClearTimeText.text = time;
            m_StaminaValueText.ValidAction(txt => txt.text = "エナジー " + stamina);
        }

        public void SetReward(int index, string iconPath, string name)
        {
            if (index < 0 || index >= m_Rewards.Length)
            {
                return;
            }

            var reward = m_Rewards[index];
            reward.m_Icon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(iconPath);
            reward.m_Text.text = name;
        }

        [Serializable]
        public class CRewardParts
        {
            public Image m_Icon;
            public Text m_Text;
        }
    }

    [Serializable]
    private class CNewEffectParts
    {
        public GameObject m_Root;
        public Button m_CloseButton;
        public Text m_Text;
    }

    /// <summary>
    /// Row pool keyed by template. The first request returns the template itself, and later ones
    /// reuse an inactive row or clone the template under its parent. Dispose only deactivates rows,
    /// so they can be reused.
    /// </summary>
    private class ListItemManager
    {
        private Dictionary<GameObject, List<GameObject>> m_ListItemDictionary = new Dictionary<GameObject, List<GameObject>>();

        public void Dispose()
        {
            foreach (var pair in m_ListItemDictionary)
            {
                foreach (var item in pair.Value)
                {
                    item.SetActive(false);
                }
            }
        }

        public GameObject RecieveObject(GameObject basePrefub)
        {
            GameObject obj = null;
            if (m_ListItemDictionary.ContainsKey(basePrefub))
            {
                foreach (var item in m_ListItemDictionary[basePrefub])
                {
                    if (item.activeSelf == false)
                    {
                        obj = item;
                        break;
                    }
                }
                if (obj == null)
                {
                    obj = GameObject.Instantiate(basePrefub);
                    // Clones are placed under the template's parent, with position and scale reset
                    // so the layout can place them.
                    obj.transform.SetParent(basePrefub.transform.parent);
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    m_ListItemDictionary[basePrefub].Add(obj);
                }
            }
            else
            {
                m_ListItemDictionary[basePrefub] = new List<GameObject>();
                obj = basePrefub;
                m_ListItemDictionary[basePrefub].Add(obj);
            }
            obj.SetActive(true);
            return obj;
        }
    }

    /// <summary>
    /// Caches sprites by path. Failed loads are not cached, so they are tried again on the next
    /// request. Empty paths give null.
    /// </summary>
    private class CSpriteFactory
    {
        private Dictionary<string, Sprite> m_SpriteDictionary = new Dictionary<string, Sprite>();

        public Sprite ReceiveSprite(string keyPath)
        {
            if (string.IsNullOrEmpty(keyPath))
            {
                return null;
            }

            if (!m_SpriteDictionary.ContainsKey(keyPath))
            {
                Sprite loadSprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(keyPath);
                if (loadSprite == null)
                {
                    return null;
                }
                m_SpriteDictionary[keyPath] = loadSprite;
            }

            return m_SpriteDictionary[keyPath];
        }
    }

    /// <summary>
    /// m_PageNo is the 1-based position in the page settings. An empty m_StoryList means the page
    /// has not been fetched yet.
    /// </summary>
    private class CPageData
    {
        public int m_PageNo;
        public string[] m_TitleTexts;
        public Sprite m_ImageSprite;
        public bool m_AllClearPage;
        public List<CStoryData> m_StoryList = new List<CStoryData>();

        public class CStoryData
        {
            public EGameMode m_GameMode;
            public string m_Condition;
            public CRewardData[] m_RewardDatas;
            public float m_ClearTime = float.MinValue;
            public IStoryDef m_Def;
            public bool m_IsNew = true;
            public bool m_Unlock;

            public class CRewardData
            {
                public string m_Name;
                public string m_IconPath;
            }
        }
    }

    /// <summary>
    /// -1 means no page or no row is selected.
    /// </summary>
    private class CCurrentIndex
    {
        public int m_Page = -1;
        public int m_Story = -1;
    }

    private class CLastUnlock
    {
        public int m_Page;
        public int m_Index;
    }
}
