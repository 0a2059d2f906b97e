/*
 * Drives the matching room screen before a game starts. Awake lays out either a co-op story room
 * or a versus room, and it queues setup that depends on permissions in m_InitializeActions;
 * UpdatePlayerPanel replays that queue whenever the local player's team slot changes, and then
 * refreshes the friend panels from network replication data. GetMemberEmptyStateFunc is the shared
 * rule for how an empty slot is drawn, and it is overwritten by the init actions, by opening the
 * room and by locking for start. Character picks flow from the select list through
 * ReflectSelectedChara into EntryBotAction. Boost item slots, the stamina display and the start
 * flag go through the current matching-room game info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class CUIMatchingRoom : CMonoBehaviour
{
    /// <summary>
    /// Null whenever AGameInfo.Current is not an AGameInfo_MatchingRoomBase. The boost item
    /// handlers and the start paths dereference it directly, so they depend on the room scene
    /// having set that game info.
    /// </summary>
    public AGameInfo_MatchingRoomBase MatchingRoom
    {
        get { return AGameInfo.Current as AGameInfo_MatchingRoomBase; }
    }

    // ============================================================
    //  Insepector
    // ============================================================
    public List<CUIBoostSelectSlot> BoostSelectSlots;
    [SerializeField] CanvasGroup itemSlotGridCanvas;

    [SerializeField] private CColorSet m_ColorSet;

    [SerializeField] GameObject m_FundatePanelPrefab;
    [SerializeField] GameObject m_CmnMatchingWinPrefab;

    [SerializeField] Text TeamCountTxt;
    [SerializeField] Text RoomIdTxt;
    [SerializeField] Text UseStaminaTxt;

    public Text StoryMapName;
    public Text StoryMapClear;
    public Text StoryMapTime;

    public MatchingBoostItemList BoostItemListPanel;
    public CUIMR_SelectMap SelectMap;

    [SerializeField] CUIMatchingRoom.CTitleParts m_UITitle;

    // ============================================================
    //  コンポーネントアクセストリック用キャッシュ
    // ============================================================
    private int currentSelectBoostItemSlot = -1;

    CUIFundagePanel m_UIFundagePanel;
    /// <summary>
    /// Created lazily. The first access instantiates the prefab, loads the player rank and parents
    /// the panel under the "FundageRoot" child of the first Canvas found in children, keeping its
    /// local layout. Later accesses reuse the same instance, and a destroyed instance compares
    /// equal to null in Unity, so it would be rebuilt.
    /// </summary>
    public CUIFundagePanel FundagePanel
    {
        get
        {
            if (m_UIFundagePanel == null)
            {
                GameObject result = Instantiate(m_FundatePanelPrefab);

                m_UIFundagePanel = result.GetComponent<CUIFundagePanel>();
                m_UIFundagePanel.ReadPlayerRankFromUserData();
                m_UIFundagePanel.transform.SetParent(GetComponentInChildren<Canvas>().FindInChildren("FundageRoot").transform, false);
            }
            return m_UIFundagePanel;
        }
    }

    public Text m_UITimeRemainVal;
    public Text m_UITimeRemainLabel;

    public Text m_TXTPartyCode;
    public Text m_TXTPartyCodeEnemy;
    
    CUIMatchingWaitWin m_MatchingWin;
    /// <summary>
    /// Created lazily under the first child Canvas on first access. Setup touches this getter and
    /// then hides the window, so the window exists from start-up.
    /// </summary>
    public CUIMatchingWaitWin MatchingWin
    {
        get
        {
            if (m_MatchingWin == null)
            {
                GameObject result = Instantiate(m_CmnMatchingWinPrefab);

                m_MatchingWin = result.GetComponent<CUIMatchingWaitWin>();
                m_MatchingWin.transform.SetParent(transform.GetComponentInChildren<Canvas>().transform, false);
            }
            return m_MatchingWin;
        }
    }
    CUICmnMessageWin m_UIMessageWin;
    /// <summary>
    /// Loaded from Resources on first access. If the load returns null, the field stays null and
    /// the getter tries the load again on the next access.
    /// </summary>
    public CUICmnMessageWin UIMessageWin
    {
        get
        {
            if (m_UIMessageWin == null)
            {
                GameObject obj = CResourceManager.Instance.Load<GameObject>("Prefabs/UI/Common/CmnMessageWinNew");
                if (obj != null)
                {
                    GameObject result = GameObject.Instantiate(obj);

                    m_UIMessageWin = result.GetComponent<CUICmnMessageWin>();
                    m_UIMessageWin.transform.SetParent(transform.GetComponentInChildren<Canvas>().transform, false);
                }
            }
            return m_UIMessageWin;
        }
    }

    public CUIMR_ChatWindow m_UIChatWindow;
    public CUIMR_ChatWindow ChatWindow
    {
        get { return m_UIChatWindow; }
    }

    [SerializeField]
    private CUIMatchingRoom.Buttons m_Buttons;
    [SerializeField]
    private CUIMatchingRoom.SubWindows m_SubWindows;

    // ============================================================
    //  プレイヤーパネルマネージャー
    // ============================================================

    CUIMatchingRoom.CPlayerPanelManager m_PanelManager = new CUIMatchingRoom.CPlayerPanelManager();

    [SerializeField]
    private List<CPlayerPanelBase> m_FriendPanels_Coop;
    [SerializeField]
    private List<CPlayerPanelBase> m_FriendPanels_Match;

    // ============================================================

    private List<IUserCharacterData> m_UserCharacters = new List<IUserCharacterData>();
    private List<IUserBoostItemData> m_UserBoostItems = new List<IUserBoostItemData>();

    /// <summary>
    /// 表示順を決めるリスト
    /// </summary>
    [SerializeField]
    private List<ECharacter> SortList = new List<ECharacter>();

    /// <summary>
    /// ソートするリスト
    /// </summary>
    private List<MutchingCharaListData> SortIdList = new List<MutchingCharaListData>();

    public CUIMatchingRoom.CStoryModePanel m_StoryModePane;

    /// <summary>
    /// ローカルプレイヤーデータ
    /// </summary>
    CUIMatchingRoom.CLocalPlayerData m_LocalPlayer = new CUIMatchingRoom.CLocalPlayerData();

    /// <summary>
    /// パーティコード反映待ち処理
    /// </summary>
    List<System.Action> m_InitializeActions = new List<System.Action>();

    /// <summary>
    /// Indexed by team player index. UpdatePlayerPanel replaces both arrays on every refresh, and
    /// OpenUserInfo reads them using the panel frame number.
    /// </summary>
    private IUserReplicationData[] m_SetFriendData = new IUserReplicationData[4];
    private IUserReplicationData[] m_SetEnemyData = new IUserReplicationData[4];

    private readonly Color m_myAccountTextColor = new Color(97/255f, 178/255f, 214/255f);
    private readonly Color m_myAccountWindowColor = new Color(0, 158/255f, 236/255f);
    private readonly Color m_myTeamFriendTextColor = new Color(110/255f, 110/255f, 110/255f);
    private readonly Color m_myTeamFriendImageColor = new Color(150/255f, 150/255f, 150/255f);

    private EMatchingRoomState m_NowRoomState;

    /// <summary>
    /// The exit button listener calls this without a null check, so it must be assigned before the
    /// player can press exit.
    /// </summary>
    public System.Action OnExitButtonClick;
    /// <summary>
    /// ReflectSelectedChara calls this with the arguments team id, slot within that team, bot
    /// definition id and entry data. The ids are 0 when the slot is being cleared.
    /// </summary>
    public System.Action<int, int, int, CUserBotEntryData> EntryBotAction;

    /// <summary>
    /// The panel frame number that OpenSelectChara records. The list selection, the remove button
    /// and the close button act on this frame after the window has closed.
    /// </summary>
    private int m_ChangeCharaFrameNo;

    /// <summary>
    /// While this flag is true, one press of the sortie button only clears the flag and does
    /// nothing else.
    /// </summary>
    public bool PreQuickMatchLayout = false;

    public GameObject StoryMap;
    public GameObject WaitGroup;
    public GameObject MainGroup;
    public GameObject FriendsGroup;
    public GameObject MapGroup;
    public GameObject ButtonsGroup;

    private List<CUIMatchingRoom_SelectCharaNode> selectCharaNodeList;

    CNetworkManager NetMan { get { return CMonoSingleton<CNetworkManager>.Instance; } }
    CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
    CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

    // ============================================================
    //  メソッド
    // ============================================================
    public void SetPartyCode(string playerCodeStr, string enemyCodeStr)
    {
        // The party code is wrapped in a rich-text color tag built from the "Yellow" set color,
        // with each channel written as two lowercase hex digits. For example, opaque white gives
        // <color=#ffffffff>. Without a color set, white is used.
        Color codeColor = (m_ColorSet != null) ? m_ColorSet.GetColor("Yellow") : Color.white;
        string formatString = string.Format("ルームコード:<color=#{0,0:x2}{1,0:x2}{2,0:x2}{3,0:x2}>",
            (int)(codeColor.r * 255f), (int)(codeColor.g * 255f), (int)(codeColor.b * 255f), (int)(codeColor.a * 255f));

        System.Action<Text, string> setCode = (txtCode, strPartyCode) =>
        {
            // A null text or an empty code leaves the text unchanged. This is why Awake passes
            // "-----" as a visible placeholder instead of an empty string.
            if (txtCode != null && !string.IsNullOrEmpty(strPartyCode))
            {
                txtCode.color = Color.white;
                txtCode.text = formatString + strPartyCode + "</color>";
            }
        };

        setCode(m_TXTPartyCode, playerCodeStr);
        setCode(m_TXTPartyCodeEnemy, enemyCodeStr);
    }

    public void SetTimeRemain(float timeRemain, string label = "")
    {
        // The value is rounded to a whole number with no decimals, so 12.6 seconds shows as "13".
        m_UITimeRemainVal.text = string.Format("{0:f0}", timeRemain);
        m_UITimeRemainLabel.text = label;
    }

    private void fundagePanelUpdate(EMatchingRoomState matchingRoomState)
    {
        // The stamina recovery button is enabled only when all of these hold: this user is the
        // valid team leader, the room state is WaitEntryPlayer, and the game is co-op. In every
        // other case it is disabled.
        CUserReplicationInfo repInfo = NetMan.GetMyUserReplicationInfo();
        if (repInfo.IsValid() && repInfo.URD.IsTeamLeader && m_NowRoomState == EMatchingRoomState.WaitEntryPlayer && AGameInfo.Current.IsCoopGame)
        {
            FundagePanel.SetButtonEnable(CUIFundagePanel.EButton.RecoverStamina, true);
        }
        else
        {
            FundagePanel.SetButtonEnable(CUIFundagePanel.EButton.RecoverStamina, false);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        
        // Hidden until ShowBoostItemsAndMap or ShowButtons fades it in.
        ButtonsGroup.gameObject.SetActive(false);

        m_Buttons.m_CancelButton.onClick.AddListener(OnClickCancelStandbyButton);

        if (AGameInfo.Current.IsCoopGame)
        {
            // Both definitions come from the game settings, so the room shows the story and rule
            // that were chosen before this scene.
            CStoryDef storyDef = ResMan.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
            CGameRuleDef gameRuleDef = ResMan.DB.GetGameRuleDef(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId) as CGameRuleDef;

            StoryMap.gameObject.SetActive(true);
            SelectMap.gameObject.SetActive(false);

            StoryMapName.text = storyDef.Name;
            StoryMapClear.text = gameRuleDef.Description;
            
            // The rule's time limit in seconds is shown as minutes:seconds. For example, 125
            // becomes 2 minutes 5 seconds and shows as "2:05".
            var time = new TimeSpan(0, 0, (int)gameRuleDef.gameRuleData.TimeLimit);
            var timeValue = $"{(int)time.TotalMinutes}:{time.Seconds:00}";
            StoryMapTime.text = string.Empty + timeValue;

            m_UITitle.SetVisible(CUIMatchingRoom.CTitleParts.ETitleType.COOP);
            // ストーリーデータセットアップ.
            SetupStoryData(storyDef);

            // The panel list must be chosen before the PlayerPanelInit loop below, because that
            // loop reaches the panels through m_PanelManager.
            m_PanelManager.m_FriendPanels = m_FriendPanels_Coop;

            // Co-op rooms have no room-open action.
            m_WaitStateRoomOpenButtonAction = null;

            // This is deferred rather than run now. UpdatePlayerPanel runs it once the local team
            // slot is known, so IsRoomMaster and the story team are read at that point.
            m_InitializeActions.Add(() =>
            {
                if (NetMan.IsRoomMaster)
                {
                    // For the room master, an empty slot is Lock when the story's player team
                    // claims the panel's character (or the slot index when the panel is missing),
                    // and MasterAuth (the master may fill it) otherwise.
                    GetMemberEmptyStateFunc = (index) =>
                    {
                        if (m_PanelManager.m_FriendPanels != null && 0 <= index && index < m_PanelManager.m_FriendPanels.Count)
                        {
                            CPlayerPanelBase panel = m_PanelManager.m_FriendPanels[index];
                            if (panel != null)
                            {
                                int charaId = panel.m_CharaID;
                                return (!storyDef.InGameSettings.ContainPlayerTeam(charaId)) ? CPlayerPanelBase.EPanelState.MasterAuth : CPlayerPanelBase.EPanelState.Lock;
                            }
                            else
                            {
                                return (storyDef.InGameSettings.PlayerTeam(index) != null) ? CPlayerPanelBase.EPanelState.Lock : CPlayerPanelBase.EPanelState.MasterAuth;
                            }
                        }
                        else
                        {
                            return (storyDef.InGameSettings.PlayerTeam(index) != null) ? CPlayerPanelBase.EPanelState.Lock : CPlayerPanelBase.EPanelState.MasterAuth;
                        }
                    };
                }
                else
                {
                    // Non-masters never fill slots, so every empty slot is locked for them.
                    GetMemberEmptyStateFunc = (index) =>
                    {
                        return CPlayerPanelBase.EPanelState.Lock;
                    };
                }
            });
        }
        else
        {
            StoryMap.gameObject.SetActive(false);
            SelectMap.gameObject.SetActive(true);

            m_UITitle.SetVisible(CUIMatchingRoom.CTitleParts.ETitleType.MATCH);

            SelectMap.PopulateMultiplay();

            m_StoryModePane.m_Root.SetActive(false);

            m_PanelManager.m_FriendPanels = m_FriendPanels_Match;

            // The first call disables the recruit button and locks empty slots. After that, the
            // button is no longer interactable, so later calls change nothing.
            m_WaitStateRoomOpenButtonAction = () =>
            {
                if (m_Buttons.m_PartyRecruit.interactable)
                {
                    m_Buttons.m_PartyRecruit.interactable = false;
                    GetMemberEmptyStateFunc = (index) =>
                    {
                        return CPlayerPanelBase.EPanelState.Lock;
                    };
                }
            };

            m_InitializeActions.Add(() =>
            {
                // パーティを開示する権限があるかチェック.
                IUserReplicationData ucd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
                // A team leader can fill empty slots (MasterAuth) only while the room is still
                // BeforeAutoOpen. In every other case empty slots show as locked.
                if (ucd.IsValid() && ucd.IsTeamLeader && m_NowRoomState == EMatchingRoomState.BeforeAutoOpen)
                {
                    GetMemberEmptyStateFunc = (index) =>
                    {
                        return CPlayerPanelBase.EPanelState.MasterAuth;
                    };
                }
                else
                {
                    GetMemberEmptyStateFunc = (index) =>
                    {
                        return CPlayerPanelBase.EPanelState.Lock;
                    };
                }
            });
        }

        // The recruit button stays off until the shared init action finds that this client is the
        // room master.
        m_Buttons.m_PartyRecruit.interactable = false;

        SetTimeRemain(0f, string.Empty);
        SetPartyCode("-----", "-----");

        // UIの初期化を先に行い、他処理より先にコールバックが上書きされないようにする.
        System.Action<CPlayerPanelBase, int> PlayerPanelInit = (panel, frameNo) =>
        {
            panel.m_BtnUserInfo.onClick.AddListener(() =>
                {
                    this.OpenUserInfo(frameNo);
                });

            panel.AddListenerSelectCom(() =>
                {
                    OpenSelectChara(frameNo,false,panel.m_CharaID);
                });

            // Every panel starts locked until the first UpdatePlayerPanel assigns its real state.
            panel.SetPanelState(CPlayerPanelBase.EPanelState.Lock);
        };

        // FriendPanelAction calls back synchronously, so PlayerPanelInit receives the current i.
        // The listeners capture the frameNo parameter, not i, so each panel keeps its own index
        // even though i keeps changing.
        for (int i = 0; i < CNetworkManager.MAX_TEAM_MEMBER_COUNT; ++i)
        {
            m_PanelManager.FriendPanelAction(i, (panel) =>
                {
                    PlayerPanelInit(panel, i);
                });
        }

        m_InitializeActions.Add(() =>
        {
            // パーティを開示する権限があるかチェック.
            IUserReplicationData ucd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
            if (ucd.IsValid() && ucd.IsTeamLeader)
            {
                // 招待機能解放チェック.
                CMonoSingleton<CWebSocketManager>.Instance.Send(
                new Pb.PBClanRoomLog(),
                this,
                (i_Result, i_pbRespObj) =>
                {
                    if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                    {
                        return;
                    }
                    Pb.PBClanRoomLogResp pbResp = (Pb.PBClanRoomLogResp)i_pbRespObj;
                    if (pbResp.status == Pb.PBClanRoomLogResp.Status.ERROR_NO_CLAN_JOINED)
                    {
                        return;
                    }
                });
            }

            // マスター権限.
            if (NetMan.IsRoomMaster)
            {
                m_Buttons.m_PartyRecruit.interactable = true;
            }
            m_Buttons.m_SortieButton.interactable = AGameInfo.Current.IsCoopGame;
            FundagePanel.SetButtonEnable(CUIFundagePanel.EButton.Home, true);
            m_Buttons.m_Exit.interactable = true;
        });

        m_InitializeActions.Add(UpdateMyTeamPanelColor);

        // Setup fills m_UserCharacters and m_LocalPlayer.m_UCDIndex, and the next line indexes
        // into both, so the order matters.
        Setup();

        var chara = GetCurrentCharaDef();
        UpdateMyTeamPanelColor();
    }

    public void UpdatePlayerPanel()
    {
        // Fills a panel from replication data when a user is present. A panel still showing an
        // online user whose data has gone is reset to default.
        System.Action<CPlayerPanelBase, IUserReplicationData> updateAction =
            (panel, urd) =>
        {
            if (urd != null)
            {
                panel.UpdateURD(urd);
            }
            else if (panel.IsUserOnline)
            {
                panel.SetToDefault();
            }
        };

        // 自分のチーム情報を取得
        CUserReplicationInfo repInfo = NetMan.GetMyUserReplicationInfo();

        // Nothing is drawn until this client has replication data and has been placed on a team.
        if (repInfo.IsNull() || repInfo.URD.CheckNull() || repInfo.URD.TeamId == -1)
        {
            return;
        }

        // m_TeamIndex starts at -1, so the first update with a real slot runs every init action.
        // Later updates rerun them only when the slot moves, which re-evaluates master and leader
        // rights.
        if (m_LocalPlayer.m_TeamIndex != repInfo.URD.TeamPlayerIndex)
        {
            m_LocalPlayer.m_TeamIndex = repInfo.URD.TeamPlayerIndex;

            foreach (var action in m_InitializeActions)
            {
                action();
            }
        }

        // Fresh arrays are created each call, so entries for players who have left do not linger.
        m_SetFriendData = new IUserReplicationData[CNetworkManager.MAX_TEAM_MEMBER_COUNT];
        m_SetEnemyData = new IUserReplicationData[CNetworkManager.MAX_TEAM_MEMBER_COUNT];

        int other_team_count = 0;

        NetMan.ForEachURD((urd) =>
        {
            if (!urd.IsOnline || !urd.IsInMatchingRoom)
            {
                return true;
            }

            int playerIndex = urd.TeamPlayerIndex;

            // Only team slots 0 to 3 are recorded. Offline users and users outside the matching
            // room were skipped just above.
            if (playerIndex < 0 || playerIndex > 3)
            {
                return true;
            }

            // Users on the local team go to the friend array. Users on another team go to the
            // enemy array. Users whose team is -1 are not placed in either.
            if (urd.TeamId == repInfo.URD.TeamId)
            {
                m_SetFriendData[playerIndex] = urd;
            }
            else if (urd.TeamId != -1)
            {
                m_SetEnemyData[playerIndex] = urd;
                ++other_team_count;
            }

            return true;
        },
        true,
        true);

        // チーム(自分) 更新
        for (int i = 0; i < CNetworkManager.MAX_TEAM_MEMBER_COUNT; ++i)
        {
            m_PanelManager.FriendPanelAction(i, (panel) =>
            {
                IUserReplicationData urd = m_SetFriendData[i];

                updateAction(panel, urd);

                // Only human users get the Player state. Bot slots and empty slots both take the
                // current empty-slot rule, such as Lock or MasterAuth.
                if (urd != null && !urd.IsBot)
                {
                    panel.SetPanelState(CPlayerPanelBase.EPanelState.Player);
                }
                else
                {
                    panel.SetPanelState(GetMemberEmptyStateFunc(i));
                }
            });
        }
    }

    private void SetupStoryData(CStoryDef _storyDef)
    {
        Debug.Log("setup story data " + _storyDef.Id);
        m_StoryModePane.m_TitleText.text = _storyDef.Name;
        // The clear-condition text is the description of the game rule named by the story's
        // in-game settings.
        m_StoryModePane.m_ClearTermText.text = ResMan.DB.GetGameRuleDef(_storyDef.InGameSettings.GameRuleId).Description;
    }

    /// <summary>
    /// Maps a panel index to the state an empty or bot slot should show. It is replaced by the init
    /// actions, the room-open paths and LockButtonsWhileStarting, and the last writer wins.
    /// </summary>
    private System.Func<int,CPlayerPanelBase.EPanelState> GetMemberEmptyStateFunc;

    // ============================================================
    //  内部メソッド
    // ============================================================

    private void Setup()
    {
        // Caches must be built first, because the select list and the selected index both read
        // m_UserCharacters.
        SetupCaches();

        SetupCallbacks();

        SetupSubWindow();

        // This is -1 when the saved play character is not in the filtered, sorted list.
        m_LocalPlayer.m_UCDIndex = GetCurrentSelectedCharaNoFromUserData();
        RefreshStaminaCost();

        // Reading the lazy getters creates both windows now, and they are then hidden until
        // needed.
        MatchingWin.gameObject.SetActive(false);
        UIMessageWin.gameObject.SetActive(false);
    }

    /// <summary>
    /// キャッシュ変数設定.
    /// </summary>
    private void SetupCaches()
    {
        // Only owned characters that appear in SortList are kept, and they are ordered by their
        // position in SortList. For example, with SortList [B, A] and owned characters A, B and C,
        // the order becomes B then A, and C is left out.
        SortIdList.Clear();

        SaveMan.UserData.ForEachCharacterData(
                (data) =>
                {
                    var mcCharaDef = ResMan.DB.GetCharacterDef(data.CharacterId);
                    var ucData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(data.CharacterId);
                    SetCharacterSortID(mcCharaDef);

                    return true;
                });

        //表示する順番とIDをソートする
        SortIdList.Sort((a, b) => { return a.sortId - b.sortId; });

        for (int i = 0; i < SortIdList.Count; i++)
        {
            SaveMan.UserData.GetCharacterData(SortIdList[i].CharacterId).ValidAction(
                (ucd) =>
                {
                    m_UserCharacters.Add(ucd);
                });
        }
        
        // Boost items keep the order in which the save data enumerates them.
        SaveMan.UserData.ForEachBoostItemData(
            (data) =>
            {
                SaveMan.UserData.GetBoostItemData((data).BoostItemId).ValidAction(
                    (ucd) =>
                    {
                        m_UserBoostItems.Add(ucd);
                    });

                return true;
            });
    }

    /// <summary>
    /// ソート用IDリスト作成
    /// </summary>
    /// <param name="inCharaDef"></param>
    void SetCharacterSortID(ICharacterDef inCharaDef)
    {
        // The first matching position wins, so a character listed twice in SortList sorts by its
        // earlier entry.
        for (int i = 0; i < SortList.Count; i++)
        {
            if (inCharaDef.Id == (int)SortList[i])
            {
                Debug.Log(   string.Empty + i + ":" + (ECharacter)inCharaDef.Id);
                MutchingCharaListData data = new MutchingCharaListData();
                data.CharacterId = inCharaDef.Id;
                data.sortId = i;
                
                SortIdList.Add(data);
                break;
            }
        }
    }

    /// <summary>
    /// コールバック関数設定.
    /// </summary>
    private void SetupCallbacks()
    {
        // The sortie button is visible but disabled. The shared init action, ShowBoostItemsAndMap
        // or UpdateButtonsForTeamMatching turn it on.
        m_Buttons.m_SortieButton.onClick.AddListener(this.OnRelease_Standby);
        m_Buttons.m_SortieButton.gameObject.SetActive(true);
        m_Buttons.m_SortieButton.interactable = false;

        m_Buttons.m_CloseSelectCharaWindow.onClick.AddListener(() =>
            {
                m_SubWindows.m_SelectCharaParts.m_Root.GetComponent<CUICmnMessageWin>().Close();
                // The stamina display is refreshed only when the recorded frame number names an
                // existing panel.
                m_PanelManager.FriendPanelAction(m_ChangeCharaFrameNo, panel => 
                    {
                        RefreshStaminaCost();
                    });
            });
        
        // キャラリスト: はずすボタン.
        m_SubWindows.m_SelectCharaParts.m_ScrollItemRemove.GetComponent<Button>().onClick.AddListener(() =>
            {
                m_SubWindows.m_SelectCharaParts.m_Root.GetComponent<CUICmnMessageWin>().Close();
                // Index -1 is out of range in ReflectSelectedChara, so the slot is submitted with
                // character and bot id 0, which clears it.
                ReflectSelectedChara(-1);
            });

        // 協力意思.
        m_Buttons.m_PartyRecruit.onClick.AddListener(
            this.EnableOnline);

        // 終了.
        m_Buttons.m_Exit.onClick.AddListener(() =>
            {
                OnExitButtonClick();
            });
    }
    
    /// <summary>
    /// サブウィンドウ初期化.
    /// </summary>
    private void SetupSubWindow()
    {
        m_UIChatWindow.ValidAction(root =>
            {
                // A new chat item gets the new-message icon only while the chat window is hidden
                // in the hierarchy.
                m_UIChatWindow.ChatUpdate = (item) =>
                {
                    if(!m_UIChatWindow.gameObject.activeInHierarchy)
                    {
                        item.m_NewIcon.SetActive(true);
                    }
                    else
                    {
                        item.m_NewIcon.SetActive(false);
                    }
                };

                // The window is initialized while active and then hidden until the player opens
                // it.
                root.Initialize();
                root.gameObject.SetActive(false);
            });

        SetupSelectCharaList();
    }

    /// <summary>
    /// 操作キャラリストの作成.
    /// </summary>
    private void SetupSelectCharaList()
    {
        // The first owned character reuses the template object itself. Each later character clones
        // the template under the same parent, so the list holds one node per owned character.
        selectCharaNodeList = new List<CUIMatchingRoom_SelectCharaNode>();
        // インスタンス生成.
        GameObject cloneTarget = m_SubWindows.m_SelectCharaParts.m_ScrollItemChara;

        for (int i = 0; i < m_UserCharacters.Count; ++i)
        {
            if (cloneTarget == null)
            {
                cloneTarget = GameObject.Instantiate(m_SubWindows.m_SelectCharaParts.m_ScrollItemChara);
                cloneTarget.transform.SetParent(m_SubWindows.m_SelectCharaParts.m_ScrollItemChara.transform.parent, false);
            }

            CUIMatchingRoom_SelectCharaNode node = cloneTarget.GetComponent<CUIMatchingRoom_SelectCharaNode>();

            if (node != null)
            {
                // This per-iteration copy is what the click callback captures. It keeps node
                // positions equal to m_UserCharacters indexes, which is what ReflectSelectedChara
                // expects.
                int charaIndex = i;
                var userCharaData = m_UserCharacters[i] as CUserCharacterData;
                node.SetData(m_UserCharacters[i].CharacterId, userCharaData.WeaponType, null, () =>
                    {
                        // 音
                        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
                        m_SubWindows.m_SelectCharaParts.m_Root.GetComponent<CUICmnMessageWin>().Close();
                        ReflectSelectedChara(charaIndex);
                    }
                    );
                selectCharaNodeList.Add(node);
            }
            else
            {
                // A clone with no node component is removed rather than left in the list.
                Destroy(cloneTarget);
            }

            // 一時変数破壊.
            cloneTarget = null;
        }
    }

    /// <summary>
    /// 選択キャラ表示更新
    /// </summary>
    private void  updateSelectCharaList(bool isOwn)
    {
        // 使用済みキャラクタ取得.

        List<ECharacter> usedcharas = new List<ECharacter>();

        // Collects the character types in use on team 0 by online users that are either at team
        // slot 0 or bots. Each node then decides its own display from that list and from isOwn.
        CMonoSingleton<CNetworkManager>.Instance.ForEachURI((u) =>
        {
            var charaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(u.URD.InstantiateData.CharacterId);
            ECharacter charaID = charaDef.CharaType;

            var urd = u.URD as CUserReplicationData;

            if (urd.TeamId == 0)
            {
                if (urd.IsOnline == true)
                {
                    if (urd.TeamPlayerIndex == 0 || urd.IsBot)
                    {
                        Debug.Log(urd.InstantiateData.CharacterId);
                        usedcharas.Add(charaID);
                    }
                }
            }

            return true;
        },
        true,
        true);
        foreach (var node in selectCharaNodeList)
        {
            node.UpdateData(usedcharas,isOwn);
        }
    }

    /// <summary>
    /// UserDataからの現在選択キャラノードIDを取り出す.
    /// </summary>
    private int GetCurrentSelectedCharaNoFromUserData()
    {
        // Returns the position of the saved play character in m_UserCharacters, or -1 when it is
        // absent.
        int charaId = this.SaveMan.UserData.PlayCharacterId;

        for (int i = 0; i < m_UserCharacters.Count; ++i)
        {
            if (m_UserCharacters[i].CharacterId == charaId)
            {
                return i;
            }
        }

        return -1;
    }

    private IUserCharacterData GetCurrentUserCharaData()
    {
        // m_UCDIndex must be a valid index here. A -1 from GetCurrentSelectedCharaNoFromUserData
        // is out of range.
        return m_UserCharacters[m_LocalPlayer.m_UCDIndex];
    }
    private ICharacterDef GetCurrentCharaDef()
    {
        return this.ResMan.DB.GetCharacterDef(this.GetCurrentUserCharaData().CharacterId);
    }

    private int GetLocalPlayerPanelNo()
    {
        // Clamps into the panel range. For example, the initial team index -1 maps to panel 0.
        return Mathf.Clamp(m_LocalPlayer.m_TeamIndex, 0, CNetworkManager.MAX_TEAM_MEMBER_COUNT - 1);
    }

    private CPlayerPanelBase GetLocalPlayerPannel()
    {
        return m_PanelManager.m_FriendPanels[GetLocalPlayerPanelNo()];
    }

    private void UpdateMyTeamPanelColor()
    {
    }

    // ============================================================
    //  メソッド.
    // ============================================================

    public void SetInitialLayoutfor(EMultiPlayMode matchingType)
    {
        // Only Quick mode shows boost items and the map at once; other modes keep the default
        // layout.
        switch (matchingType)
        {
            case EMultiPlayMode.Quick:
                ShowBoostItemsAndMap();
                break;

            default:
                break;
        }
    }

    private bool enableStandbyButton()
    {
        var myData = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();

        if(myData == null) { return false; }

        // A leader may stand by only when team 0 has at least two humans. Any user who is already
        // in standby gets false.
        if(myData.IsTeamLeader)
        {
            CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, false, out int humanTeamNone, out int humanTeam0, out int humanTeam1);

            if(humanTeam0 <= 1)
            {
                return false;
            }
        }

        EUserState userState = myData.UserState;

        return userState != EUserState.MatchingRoomStandby;
    }

    private void UpdateUserData()
    {
        // Replication data is pushed before the play character is saved, and both use the same
        // current character.
        UpdateLocalPlayerRepInfo();
        SaveMan.UserData.PlayCharacterId = GetCurrentUserCharaData().CharacterId;
    }
    
    public void UpdateLocalPlayerRepInfo()
    {
        CUserReplicationInfo repInfo = NetMan.GetMyUserReplicationInfo();

        // With no local replication info, nothing is sent.
        if (repInfo.CheckNull())
        {
            return;
        }

        var userData = GetCurrentUserCharaData();
        var defData = GetCurrentCharaDef();

        CPlayerPawnInstData instData = new CPlayerPawnInstData();

        instData.charaId = defData.Id;
        instData.charaLevel = defData.CalcLevel(userData.Exp);
        instData.clothesIdTops = userData.ClothesIdTops;
        instData.clothesIdBottoms = userData.ClothesIdBottoms;
        // The head and face clothes go into the accessory 0 and accessory 1 slots.
        instData.clothesIdAccessory0 = userData.ClothesIdHead;
        instData.clothesIdAccessory1 = userData.ClothesIdFace;

        repInfo.SetPlayerPawnInstantiateData(ENetTargets.AllBuffered, instData);

        // Every slot value in EWeaponSlot is sent. Slots without a weapon get the empty overload,
        // so earlier weapon info for that slot is replaced.
        foreach (CPlayerPawn.EWeaponSlot slot in Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
        {
            long belongingId = userData.GetWeaponBelongingId((int)slot);
            IUserWeaponData userWeapon = SaveMan.UserData.GetWeaponData(belongingId);

            if (userWeapon != null)
            {
                var weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(userWeapon.WeaponId);
                // Deterioration falls back to 0 when no weapon definition is found for the id.
                float deterioration = weaponDef == null ? 0.0f : weaponDef.CalcDeteriorationRatio(userWeapon.Level, userWeapon.Fatigue);

                repInfo.SetWeaponSlotInfo(
                    ENetTargets.AllBuffered,
                    slot,
                    userWeapon.WeaponId,
                    belongingId,
                    userWeapon.State,
                    userWeapon.Level,
                    deterioration,
                    userWeapon.ReinforceFireInterval,
                    userWeapon.ReinforceMuzzleBlur,
                    userWeapon.ReinforceDamageToHuman,
                    userWeapon.ReinforceDamageToMaterial,
                    userWeapon.ReinforceDamageAreaMaxRange,
                    userWeapon.ReinforceMaxMagazineAmmoCount,
                    userWeapon.ReinforceMaxSpareAmmoCount,
                    userWeapon.ReinforceMaxBalisticAngle );
            }
            else
            {
                repInfo.SetWeaponSlotInfo(
                    ENetTargets.AllBuffered,
                    slot);
            }
        }
    }

    private void OnRelease_Standby()
    {
        // クイックマッチの時は出撃ボタンが効かない.
        if (PreQuickMatchLayout)
        {
            PreQuickMatchLayout = false;
            return;
        }

        // 準備完了にして退出ボタンだけになる.
        var repInfo = NetMan.GetMyUserReplicationInfo();
        if (repInfo.IsNull())
        {
            return;
        }

        // The stamina check runs before any state change, so a refused start leaves the user out
        // of standby.
        if ((MatchingRoom as CGameInfo_MatchingRoom).CheckStaminaForStartStory() == false)
        {
            m_UIMessageWin.NotEnoughStamina();
            return;
        }

        // The standby state is set before counting, so the leader counts as ready in the loop
        // below.
        repInfo.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
        var netMan = CMonoSingleton<CNetworkManager>.Instance;

        // リーダーだったら出撃を開始する.
        if (repInfo.URD.IsTeamLeader)
        {
            int playerCount = 0;
            int readyPlayerCount = 0;
            netMan.ForEachURD((urd) =>
                {
                    if (urd.IsOnline)
                    {
                        ++playerCount;
                        if (urd.UserState == EUserState.MatchingRoomStandby)
                        {
                            ++readyPlayerCount;
                        }
                    }

                    return true;
                },
                true,
                false);

            // With more than one online player, an incomplete ready count opens a confirmation.
            // For example, with 3 online and 2 ready (the leader included), the confirmation
            // opens. A leader alone starts at once.
            if (playerCount > 1)
            {
                if (readyPlayerCount < playerCount)
                {
                    // 味方の準備が出来ていない場合は確認ウィンドウ表示
                    OpenSortieConfirmWindow();
                }
                else
                {
                    //ルームやリーダーを守りたいのでどの分岐になっても全ボタンを操作不能に
                    LockButtonsWhileStarting();
                    MatchingRoom.IsStoryReady = true;
                }
            }
            else
            {
                LockButtonsWhileStarting();
                MatchingRoom.IsStoryReady = true;
            }
        }
        else
        {
            // リーダーじゃない場合はキャンセルボタン表示.
            LockButtonsWhileStarting();
            m_Buttons.m_SortieButton.gameObject.SetActive(false);
            m_Buttons.m_CancelButton.gameObject.SetActive(true);
        }
    }

    //リーダーがみんな呼ぶ。途中でLeftとか来たら死ぬのでごめんなさい
    private void LockButtonsWhileStarting()
    {
        // Besides disabling sortie, recruit, exit and home, this makes every empty slot drawn from
        // now on show as locked.
        m_Buttons.m_SortieButton.interactable = false;
        m_Buttons.m_PartyRecruit.interactable = false;
        m_Buttons.m_Exit.interactable = false;
        FundagePanel.SetButtonEnable(CUIFundagePanel.EButton.Home, false);
        GetMemberEmptyStateFunc = (index) =>
        {
            return CPlayerPanelBase.EPanelState.Lock;
        };
    }

    /// <summary>
    /// 自分以外が準備完了していない場合、確認ウィンドウを出す.
    /// </summary>
    private void OpenSortieConfirmWindow()
    {
        sortieConfirmWindow.SetMessageText(0, "味方の準備が完了していません。\n出撃しますか？");

        // The back-history action closes the window without starting. Both the back path and the
        // button path pop or consume this entry.
        BackHistoryManager.Instance.AddAction(() => {
            sortieConfirmWindow.Close();
        });

        sortieConfirmWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        sortieConfirmWindow.OnButtonClickCallback = buttonId =>
        {
            BackHistoryManager.Instance.PopAction();

            sortieConfirmWindow.Close(() =>
            {
                // Button 0 is OK. The start happens only after the close has finished, and Cancel
                // just closes.
                if (buttonId == 0) // OK.
                {
                    LockButtonsWhileStarting();
                    MatchingRoom.IsStoryReady = true;
                }
            });
        };
        sortieConfirmWindow.Open();
    }

    public void OnClickCancelStandbyButton()
    {
        CUserReplicationInfo repInfo = NetMan.GetMyUserReplicationInfo();
        if (repInfo.IsNull())
        {
            return;
        }
        // Reverts this user to the plain matching-room state and restores sortie and exit. The
        // recruit button and the empty-slot rule are left as they are.
        repInfo.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
        m_Buttons.m_SortieButton.interactable = true;
        m_Buttons.m_SortieButton.gameObject.SetActive(true);
        m_Buttons.m_CancelButton.gameObject.SetActive(false);
        m_Buttons.m_Exit.interactable = true;
    }

    private void OpenUserInfo(int index)
    {
        // Indexes below the team size read the friend array. Higher indexes read the enemy array,
        // offset by the team size.
        SUserId userid = (index < CNetworkManager.MAX_TEAM_MEMBER_COUNT)
                            ? m_SetFriendData[index].UserId
                            : m_SetEnemyData[index - CNetworkManager.MAX_TEAM_MEMBER_COUNT].UserId;

        long UserID = CNetworkManager.GetLongUserId(userid);
    }

    //本当はあげるのはサーバだけどとりあえず
    private void RefreshStaminaCost()
    {
        var story = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
        var repInfo = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();

        // The cost is hidden when there is no story or when replication info exists and this user
        // is not the leader. With no replication info, the cost is still shown.
        if (story == null || (repInfo != null && !repInfo.URD.IsTeamLeader))
        {
            UseStaminaTxt.gameObject.SetActive(false);
            return;
        }

        // The text is updated after a short delay instead of immediately.
        this.DelayAction(0.01f, () =>
            {
                int value = CGameInfo_MatchingRoom.CurrentRequiredStamina;
                int userhas = (int)CMonoSingleton<CSaveDataManager>.Instance.UserData.Stamina;
                UseStaminaTxt.text = value.ToString();
                // The cost turns red when the user cannot afford it, for example 10 required
                // against 8 held. Otherwise it is cyan.
                if (value > userhas)
                {
                    UseStaminaTxt.color = Color.red;
                }
                else
                {
                    UseStaminaTxt.color = Color.cyan;
                }
            }
        );
    }

    /// <summary>
    /// キャラクター選択
    /// </summary>
    /// <param name="index">選択したパネルの番号(0〜3)</param>
    private void OpenSelectChara(int index,bool isOwn,int charaId)
    {
        // A panel with character id 0 is empty, so the select list opens. Any other id means
        // pressing the panel clears that slot straight away.
        if (charaId == 0)
        {
            m_SubWindows.m_SelectCharaParts.m_ScrollScroll.inertia = false;
            m_SubWindows.m_SelectCharaParts.m_ScrollItemRemove.SetActive(false);
            m_SubWindows.m_SelectCharaParts.m_Root.GetComponent<CUICmnMessageWin>().Open(
                () =>
                {
                    // After the window opens, the list scrolls back to the top. Inertia is turned
                    // back on only then, so the reset is not carried on by leftover momentum.
                    m_SubWindows.m_SelectCharaParts.m_ScrollScroll.content.localPosition = new Vector3(0, 0, 0);
                    m_SubWindows.m_SelectCharaParts.m_ScrollScroll.inertia = true;
                });

            updateSelectCharaList(isOwn);
            m_ChangeCharaFrameNo = index;
        }
        else
        {
            m_ChangeCharaFrameNo = index;
            ReflectSelectedChara(-1);
        }
    }

    private void ReflectSelectedChara(int selectedUCDIndex)
    {
        int targetBotId = 0;
        int targetCharaId = 0;

        IBotDef bot;

        // An out-of-range index, such as -1 from the remove button, leaves both ids at 0.
        if (selectedUCDIndex >= 0 && selectedUCDIndex < m_UserCharacters.Count)
        {
            targetCharaId = m_UserCharacters[selectedUCDIndex].CharacterId;
            bot = ResMan.DB.GetBotDefForCharaId(targetCharaId);
            targetBotId = bot.Id;
        }
        CUserReplicationInfo myUrdInfo = NetMan.GetMyUserReplicationInfo();
        //index が0~3なら自チーム、そうでないなら敵チーム
        int teamId = m_ChangeCharaFrameNo / CNetworkManager.MAX_TEAM_MEMBER_COUNT == 0 ? myUrdInfo.URD.TeamId : myUrdInfo.URD.TeamId ^ 1;

        RefreshStaminaCost();

        CUserBotEntryData data = new CUserBotEntryData(myUrdInfo.URD.UserId, targetCharaId);

        // The slot within the team is the frame number modulo the team size.
        EntryBotAction(teamId, m_ChangeCharaFrameNo % CNetworkManager.MAX_TEAM_MEMBER_COUNT, targetBotId, data);

        int teamNumNone, teamNum0, teamNum1;
        CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, true, out teamNumNone, out teamNum0, out teamNum1);
        // Recruiting is offered again only when the room is not OPEN and the count for team 0 is
        // below 4.
        m_Buttons.m_PartyRecruit.interactable = (PhotonNetwork.room.GetRoomStatus() != ERoomStatus.OPEN) && teamNum0 < 4;
    }

    private void OpenSelectWeapon()
    {
        IUserCharacterData charData = GetCurrentUserCharaData();
        // Only weapon slot 0 is offered for selection.
        CPlayerPawn.EWeaponSlot targetSlot = CPlayerPawn.EWeaponSlot.Slot0;
        long selectedBelongingId = charData.GetWeaponBelongingId((int)targetSlot);

        CUI_NCC_SelectWeaponMenu selectMenu = CUI_NCC_SelectWeaponMenu.GetInstance(true, this.gameObject.transform, charData.CharacterId, targetSlot, selectedBelongingId);
        selectMenu.SetClosedFunc(CloseSelectWeapon);
        selectMenu.gameObject.SetActive(true);
    }

    private void CloseSelectWeapon( long i_WeaponBelongingId)
    {
        // The chosen id is not used. Once the menu closes, the current character's full loadout is
        // re-sent and saved.
        UpdateUserData();
    }

    private void EnableOnline()
    {
        // The room becomes visible and empty slots lock for every caller. Only a valid team leader
        // goes on to open matching.
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.RoomVisible = true;

        m_Buttons.m_PartyRecruit.interactable = false;

        GetMemberEmptyStateFunc = (index) =>
        {
            return CPlayerPanelBase.EPanelState.Lock;
        };

        IUserReplicationData ucd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
        if (ucd.IsNull())
        {
            return;
        }
        if (!ucd.IsTeamLeader)
        {
            return;
        }

        // マッチング待ち始める.
        if (CMonoSingleton<CNetworkManager>.Instance.MatchingType != EMultiPlayMode.TeamBattle)
        {
            if (AGameInfo.Current is AGameInfo_MatchingRoomBase)
            {
                var gi = (AGameInfo.Current as AGameInfo_MatchingRoomBase);
                gi.SetRoomOpen(true);
            }
        }
        else
        {
            PhotonNetwork.room.SetRecruitTeam(CNetworkManager.ERecruitTeam.Team0);
            PhotonNetwork.room.SetRoomStatus(ERoomStatus.OPEN);
        }

        // A mission counter message is sent with no handler, so its result is not waited on.
        CMonoSingleton<CWebSocketManager>.Instance.Send(
            new Pb.PBMissionSpecialCount(Pb.PBMissionSpecialCount.Category.OPEN_ROOM),
            null,
            null);

        if(AGameInfo.Current is CGameInfo_MatchingRoom)
        {
            (AGameInfo.Current as CGameInfo_MatchingRoom).OnOpenOnline();
        }
    }

    public void ReceiveEnableOnline()
    { 
        // マスター権限
        IUserReplicationData ucd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
        if (ucd.IsNull())
        {
            return;
        }
        if (!ucd.IsTeamLeader)
        {
            return;
        }

        // When the room is opened elsewhere, only the team leader's empty slots switch to locked.
        GetMemberEmptyStateFunc = (index) =>
        {
            return CPlayerPanelBase.EPanelState.Lock;
        };
    }

    /// <summary>
    /// 相性の良い人が集まっている部屋かどうかチェック
    /// </summary>
    private IEnumerator RoomMatchingCoroutine()
    {
        // フラグ有効でないなら処理しない.
        if (!CMonoSingleton<CNetworkManager>.Instance.RoomMatching)
        {
            yield break;
        }

        CGameInfo_MatchingRoom giMatchingRoom = AGameInfo.Current as CGameInfo_MatchingRoom;
        if (giMatchingRoom.CheckNull())
        {
            yield break;
        }

        IUserReplicationData myUrd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
        // ルーム内自分のURDが取れない、リーダーじゃない場合は処理しない.
        if (myUrd.CheckNull() || !myUrd.IsTeamLeader)
        {
            yield break;
        }
        int myTeamID = myUrd.TeamId;
        // 自分がTEAM1の場合は処理しない.
        if (myTeamID != CNetworkManager.TEAM_INDEX_0)
        {
            yield break;
        }

        CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
        int humanCountTeamNone, humanCountTeam0, humanCountTeam1;
        netMan.GetCurrentTeamPlayerCount(true, false, out humanCountTeamNone, out humanCountTeam0, out humanCountTeam1);
        // 自分がいるTEAM0の人数が1人未満の場合は処理しない.
        if (humanCountTeam0 < 1)
        {
            yield break;
        }
        // TEAM1に人がいるなら処理しない.
        if (humanCountTeam1 > 0)
        {
            yield break;
        }

        int botCountTeamNone, botCountTeam0, botCountTeam1;
        netMan.GetCurrentTeamPlayerCount(false, true, out botCountTeamNone, out botCountTeam0, out botCountTeam1);
        // TEAM0 or TEAM1にbotが1人以上いたら処理しない.
        if (botCountTeam0 + botCountTeam1 > 0)
        {
            yield break;
        }

        // 参加可能な部屋が存在するかチェックする.
        Pb.PBRoomInfo pbSend = new Pb.PBRoomInfo();
        // フリーバトルなくなったので暫定対応.
        pbSend.GameRulesId = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleIDs(EMultiPlayMode.TeamBattle);
        // Responseチェック用.
        Pb.PBRoomInfoResp pbResp = null;
        // Connecting is the starting value. The loop polls at the socket's response wait interval
        // until the callback replaces it with a result.
        EWebSockResult eResult = EWebSockResult.Connecting;
        // 送信.
        CMonoSingleton<CWebSocketManager>.Instance.Send(
            pbSend,
            this,
            (i_Result, i_pbRespObj) =>
            {
                eResult = i_Result;
                pbResp = i_pbRespObj as Pb.PBRoomInfoResp;
            });
        while (eResult == EWebSockResult.Connecting)
        {
            // レスポンスのコールバックが呼ばれるまで待つ.
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }

        // レスポンスが null またはエラー、探すルームが存在しないなら終了.
        if (eResult != EWebSockResult.Success || pbResp.CheckNull() || pbResp.status == Pb.PBRoomInfoResp.Status.NOT_FOUND)
        {
            yield break;
        }


        System.TimeSpan ts200sec = TimeSpan.FromSeconds(200);
        List<Pb.PBRoomInfoResp.RoomStatus> candidateRooms = new List<Pb.PBRoomInfoResp.RoomStatus>();
        foreach (var room in pbResp.RoomStatuses)
        {
            // 自分がいる部屋が含まれている場合はスキップ.
            if (room.RoomId == netMan.CurrentRoomInfo.RoomID)
            {
                continue;
            }

            // ステータスがOPEN以外はスキップ.
            if (room.InStatus != Pb.PBRoomInfoResp.InStatus.OPEN)
            {
                continue;
            }

            // 入ろうとしている部屋は空きスロットが,自分がいるチーム以下だったら飛ばす
            if (8 - room.PlayerCountTeam1 < humanCountTeam0)
            {
                continue;
            }

            // 作成されてから200秒以上経過しているルームの場合は入らない.
            if (CMonoSingleton<CWebRequestManager>.Instance.NowTime
                - new System.DateTime(room.OpenedAt, System.DateTimeKind.Utc) > ts200sec)
            {
                continue;
            }

            candidateRooms.Add(room);
        }

        // 参加候補のルームがない場合はスキップ.
        if (!candidateRooms.HasContents())
        {
            yield break;
        }

        // 自分のチームのレート平均値を算出.
        float fAvgRateTeam0 = 0.0f;
        // Sums the rates of online team 0 users. Other teams are skipped.
        netMan.ForEachURD(urd =>
        {
            // 自分がルームに入っていないならスキップ.
            if (!urd.IsOnline)
            {
                return true;
            }
            // 自分のTEAMIDがTEAM1の場合は飛ばす.
            if (urd.TeamId == 0)
            {
                fAvgRateTeam0 += (float)urd.UserRate;
            }
            return true;
        },
        true,
        false);
        // No division by zero here, because the method already stopped when team 0 had fewer than
        // one human. For example, rates 1500 and 1300 average to 1400.
        int iAvgRateTeam0 = (int)(fAvgRateTeam0 / humanCountTeam0);

        int minDiff = int.MaxValue;
        Pb.PBRoomInfoResp.RoomStatus joinRoom = null;
        // レート平均差を見て一番差が少ない部屋に入る.
        foreach (var room in candidateRooms)
        {
            // Picks the candidate whose team 1 rating is closest to the average. On a tie the
            // earlier room is kept, because only a strictly smaller difference replaces it.
            int difRate = Math.Abs(room.RatingTeam1 - iAvgRateTeam0);
            if (difRate < minDiff)
            {
                minDiff = difRate;
                joinRoom = room;
            }
        }

        // 参加する部屋が見つかっている場合は処理.
        if (joinRoom.CheckValid())
        {
            giMatchingRoom.JoinAnotherRoom(
                joinRoom.RoomNumberTeam0,
                joinRoom.RoomNumberTeam1,
                joinRoom.RoomId);
        }
    }

    // ====================================================================================================================
    public void ShowBoostItemsAndMap()
    {
        // Switches from the waiting view to the main view with boost items and the map. It hides
        // the friend panels and the recruit button and enables sortie.
        WaitGroup.gameObject.SetActive(false);

        MainGroup.transform.FadeIn();
        FriendsGroup.gameObject.SetActive(false);
        ButtonsGroup.transform.FadeIn();

        m_Buttons.m_PartyRecruit.gameObject.SetActive(false);
        m_Buttons.m_SortieButton.interactable = true;
    }

    public void SearchingTeamMatch()
    {
        m_Buttons.m_SortieButton.interactable = false;
        m_Buttons.m_PartyRecruit.interactable = false;
    }

    public void ShowWait()
    {
        // The wait group fades in only after the main group has finished fading out, so the two
        // never show together.
        MainGroup.transform.FadeOut(() =>
        {
            WaitGroup.transform.FadeIn();
        });
    }

    public void ShowButtons()
    {
        ButtonsGroup.transform.FadeIn();
    }


    public void HideWait()
    {
        if (WaitGroup == null)
            return;

        WaitGroup.transform.FadeOut(() =>
        {
            MainGroup.transform.FadeIn();
        });
    }

    // ====================================================================================================================

    #region BoostItem Slot events

    public void OnClickBoostItemList(int iSlot)
    {
        // The slot grid stays non-interactive until the fade finishes, which blocks double clicks.
        // Clicking the slot that is already open closes the list instead.
        itemSlotGridCanvas.interactable = false;

        if (currentSelectBoostItemSlot == iSlot)
        {
            OnClickCloseBoostItemList();
            return;
        }

        currentSelectBoostItemSlot = iSlot;
        BoostItemListPanel.OpenList(BoostSelectSlots,iSlot);

        MapGroup.gameObject.SetActive(false);

        BoostItemListPanel.transform.FadeIn(() => {
            itemSlotGridCanvas.interactable = true;
        });
    }

    public void OnClickCloseBoostItemList()
    {
        BoostItemListPanel.transform.FadeOut(() => { BoostItemListPanel.CloseList(); });
        MapGroup.transform.FadeIn(() => {
            itemSlotGridCanvas.interactable = true;
        });

        // -1 marks that no slot is being edited.
        currentSelectBoostItemSlot = -1;
    }

    public void OnClickSetBoostItemList(MatchingBoostItemListNode node)
    {
        // Choosing the item already in the slot removes it; any other item is equipped. The slot
        // UI changes only when the game info reports success, and currentSelectBoostItemSlot must
        // still hold the open slot.
        if (BoostSelectSlots[currentSelectBoostItemSlot].BoostItemID == node.CacheData.Def.Id)
        {
            if (MatchingRoom.RemoveBoostItem(currentSelectBoostItemSlot))
            {
                BoostSelectSlots[currentSelectBoostItemSlot].ClearData();
            }
        }
        else
        {
            if (MatchingRoom.EquipBoostItem(node.CacheData.Def,currentSelectBoostItemSlot))
            {
                BoostSelectSlots[currentSelectBoostItemSlot].SetData(node.CacheData.Def);
            }
        }
        BoostItemListPanel.transform.FadeOut(() => { BoostItemListPanel.CloseList(); });
        MapGroup.transform.FadeIn();

        currentSelectBoostItemSlot = -1;
    }

    #endregion

    void Update()
    {
        // チーム合計.
        int humanCountTeamNone, humanCountTeam0, humanCountTeam1;
        // Runs every frame. In debug builds it shows team counts as, for example, "2 v 1(1)",
        // where the bracket is the count of humans with no team.
        CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, false, out humanCountTeamNone, out humanCountTeam0, out humanCountTeam1);

        CUserReplicationInfo myreplicationInfo = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        if (Debug.isDebugBuild)
        {
            TeamCountTxt.text = humanCountTeam0 + " v " + humanCountTeam1;
            if (humanCountTeamNone != 0)
            {
                TeamCountTxt.text += "(" + humanCountTeamNone + ")";
            }
        }
        else
        {
            TeamCountTxt.text = string.Empty;
        }
        if (PhotonNetwork.room != null)
        {
            RoomIdTxt.text = "Room ID:" + PhotonNetwork.room.name;
        }
        else
        {
            RoomIdTxt.text = "Disconnected";
        }
    }

    public void UpdateButtonsForTeamMatching()
    {
        // Applies only to TeamBattle rooms.
        if (PhotonNetwork.room.GetMatchingType() != EMultiPlayMode.TeamBattle) { return; }

        /// チーム合計.
        int humanCountTeamNone, humanCountTeam0, humanCountTeam1;
        CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, false, out humanCountTeamNone, out humanCountTeam0, out humanCountTeam1);
        

        // とりあえず暫定対応
        // 段階が進んでいなくてオープン状態でない場合は募集ボタン押せるようにする.

        CGameInfo_MatchingRoom giMatchingRoom = AGameInfo.Current as CGameInfo_MatchingRoom;


        // 準備完了チェック.
        bool exists_not_ready = false;
        // Returning false ends the scan at the first team 0 user who is not on standby.
        CMonoSingleton<CNetworkManager>.Instance.ForEachURI((uri) =>
        {
            if (uri.URD.TeamId == CNetworkManager.TEAM_INDEX_0 && uri.URD.UserState != EUserState.MatchingRoomStandby)
            {
                exists_not_ready = true;
                return false;
            }

            return true;
        },
        true,
        false);

        CUserReplicationInfo myreplicationInfo = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        if (myreplicationInfo != null)
        {
            if(myreplicationInfo.URD.UserState == EUserState.MatchingRoomStandby)
            {
                m_Buttons.m_SortieButton.gameObject.SetActive(false);
                // While this user is on standby, the cancel button is hidden once less than 5
                // seconds remain.
                if(giMatchingRoom.GRI_MR.GRD_MR.TimeRemain < 5.0f)
                {
                    m_Buttons.m_CancelButton.gameObject.SetActive(false);
                }
                else
                {
                    m_Buttons.m_CancelButton.gameObject.SetActive(true);
                } 
            }
            else
            {
                m_Buttons.m_SortieButton.gameObject.SetActive(true);
                m_Buttons.m_SortieButton.interactable = true;
            }
        }
        
        
        // ボタン更新作業.
        if (PhotonNetwork.room.GetRoomStatus() != ERoomStatus.OPEN
                    && CMonoSingleton<CNetworkManager>.Instance.IsServer
                    && giMatchingRoom.GRI_MR.GRD_MR.MatchingRoomState != EMatchingRoomState.TeamMatching
                    && giMatchingRoom.GRI_MR.GRD_MR.MatchingRoomState != EMatchingRoomState.ReadyToStart)
        {
            m_Buttons.m_PartyRecruit.interactable = true;
        }
        else
        {
            m_Buttons.m_PartyRecruit.interactable = false;
        }

        m_Buttons.m_Exit.interactable = true;
    }

    #region StorySummary Methods 

    [SerializeField] private GameObject textObject;
    [SerializeField] private GameObject imageObject;
    [SerializeField] private Image missionImage;
    public void OpenStorySummaryWindow()
    {
        CStoryDef story = ResMan.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
        if (story != null)
        {
            string info = story.DetailText;
            storySummaryWindow.SetMessageText(0, info);

            imageObject.SetActive(false);
            textObject.SetActive(false);

            string iconPath = story.IconResPath;
            // A story with no icon path shows the text object. Otherwise the image object shows
            // and its sprite loads asynchronously.
            if (iconPath.Equals(string.Empty))
            {
                textObject.SetActive(true);
            }
            else
            {
                imageObject.SetActive(true);
                CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(iconPath, missionImage, false);
            }

            // The back-history entry closes the summary, and the OK button pops that entry before
            // closing.
            BackHistoryManager.Instance.AddAction(() => {
                storySummaryWindow.Close();
            });

            storySummaryWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            storySummaryWindow.OnButtonClickCallback = buttonID =>
            {
                BackHistoryManager.Instance.PopAction();
                storySummaryWindow.Close();
            };
            storySummaryWindow.Open();
        }
    }
    [SerializeField]
    private CUICmnMessageWin sortieConfirmWindow;
    [SerializeField]
    private CUICmnMessageWin storySummaryWindow;

    #endregion

    /// <summary>
    /// Set in Awake: null for co-op rooms, and for match rooms a closure that disables recruiting
    /// and locks empty slots on its first effective call.
    /// </summary>
    private System.Action m_WaitStateRoomOpenButtonAction;
}
