/*
 * Runs a five-tab mission screen. It sends a PBMission request through CWebSocketManager and keeps
 * the reply in a static field that every instance and static helper shares. Coroutines wait for
 * that reply, then fill the scroll list with the chosen tab's missions sorted by priority. A claim
 * press is routed by mission category to a claim method that sends a reward request and applies
 * successful items to local user data. That method then refetches the missions, redraws the tab
 * and opens a result window, whose close step may open unlock panels and start a level-up check.
 * The IsClaimingReward flag turns away a second claim while one request is still awaiting its
 * reply.
 */
using Pb;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIMissions : MonoBehaviour
{
    /// <summary>
    /// Holds one tab's button, highlight object and badge, serialized so they can be wired in the
    /// Inspector.
    /// </summary>
    [Serializable]
    private class CTab
    {
        public Button m_TabButton;

        public GameObject m_TabActiveObject;

        public CUINewItemSticker m_NewItemSticker;

        /// <summary>
        /// Shows the highlight and disables the button for the selected tab, so clicking the tab
        /// already shown does not fire its listener again; passing false re-enables the button.
        /// </summary>
        public void SetActive(bool i_ActiveFlag)
        {
            m_TabActiveObject.SetActive(i_ActiveFlag);
            m_TabButton.enabled = !i_ActiveFlag;
        }
    }

    /// <summary>
    /// Records which list the last finished Show coroutine built. OnClickAllRecieveButton uses it
    /// to pick both the id field it collects and the claim method it calls.
    /// </summary>
    private enum NowShowTab
    {
        Daily,
        Clan,
        Special,
        Character,
        Weekly
    }

    [SerializeField]
    private CTab m_DailyMissionTab = new CTab();

    [SerializeField]
    private CTab m_ClanMissionTab = new CTab();

    [SerializeField]
    private CTab m_SpecialMissionTab = new CTab();

    [SerializeField]
    private CTab m_CharacterMissionTab = new CTab();

    [SerializeField]
    private CTab m_WeeklyMissionTab = new CTab();

    /// <summary>
    /// Null means no reply is held yet: RefreshMissionNetData clears it and only a successful
    /// GetMissions reply sets it. The Show coroutines and the badge coroutine poll each frame until
    /// it is non-null. The WaitingClaim counters dereference it directly, so they need HasNetData
    /// to be true first.
    /// </summary>
    private static PBMissionResp m_PBMissionResp;

    [SerializeField]
    private CUIMissionScrollController m_ScrollController;

    [SerializeField]
    private CUICmnMessageWin m_UICmnMsgWin;

    [SerializeField]
    private TemplateButtonController m_AllRecieveButton;

    [SerializeField]
    private CColorSet m_ColorSet;

    [SerializeField]
    private ExpWindowContoroller m_ExpWindow;

    /// <summary>
    /// Set when a claim request is about to be sent and cleared at the top of its response
    /// callback. While it is set, every claim method returns without sending, so tapping twice
    /// cannot send two requests.
    /// </summary>
    private bool IsClaimingReward;

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it points at the live screen only while one
    /// exists.
    /// </summary>
    public static CUIMissions Instance;

    private bool IsVisibleTimeLimit;

    [SerializeField]
    private CharacterUnlockPanel characterUnlockPanel;

    [SerializeField]
    private StoryUnlockPanel storyUnlockPanel;

    private bool IsWarningRead;

    /// <summary>
    /// pastTime and IsWarningRead are declared here but are not read or written by the methods in
    /// this class.
    /// </summary>
    private TimeSpan pastTime;

    /// <summary>
    /// Replaced as a whole by each Show coroutine once the reply is present, then sorted and handed
    /// to the scroll controller. OnClickAllRecieveButton reads these rows' achieved flags and ids
    /// to build a receive-all request.
    /// </summary>
    private List<CUIMissionScrollData> nowShowMissionDataList;

    private NowShowTab nowShowTab;

    /// <summary>
    /// Animator, state name and sound delay consumed by LevelupSequence; a missing animator or
    /// empty name makes that coroutine exit at once.
    /// </summary>
    [SerializeField]
    private Animator m_LevelupAnimetorRoot;

    [SerializeField]
    private string m_LevelupAnimeName;

    [SerializeField]
    private float m_LevelUpSEDelay;

    /// <summary>
    /// Attaches click handlers to the daily, special, character and weekly tab buttons only. In
    /// this class, ShowClanMissions is reached only from the clan claim callback.
    /// </summary>
    private void TabInit()
    {
        m_DailyMissionTab.m_TabButton.onClick.AddListener(delegate
        {
            // The list redraw happens in a coroutine, so the sound below plays at once even if the
            // rows appear only after the mission reply arrives.
            ShowDailyMissions();
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        });
        m_SpecialMissionTab.m_TabButton.onClick.AddListener(delegate
        {
            ShowSpecialMissions();
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        });
        m_CharacterMissionTab.m_TabButton.onClick.AddListener(delegate
        {
            ShowCharcterMissions();
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        });
        m_WeeklyMissionTab.m_TabButton.onClick.AddListener(delegate
        {
            ShowWeeklyMissions();
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        });
    }

    private void Update()
    {
    }

    /// <summary>
    /// Opens the shared message window for a failed save result. Its close is queued in
    /// BackHistoryManager so that the OK button and the back key both run the same close step.
    /// </summary>
    private void CreateErrorWindow(CUserData.EDBResult i_ErrorTypes)
    {
        string messageText = string.Empty;
        m_UICmnMsgWin.IsVisible = true;
        // Queued before Open so that the OK callback set below, which calls InvokeAction, has an
        // action to run.
        BackHistoryManager.Instance.AddAction(delegate
        {
            m_UICmnMsgWin.Close(delegate
            {
                m_UICmnMsgWin.IsVisible = false;
            });
        });
        // For a failed result the switch picks the text: FailedLimitOver gives the over-capacity
        // text, FailedExpiration gives the expired text, and any other failure value gives the
        // communication error text.
        if (CUserData.IsFailed(i_ErrorTypes))
        {
            switch (i_ErrorTypes)
            {
                case CUserData.EDBResult.FailedLimitOver:
                    messageText = "所持数がオーバーしているため、一部のアイテムは受取りきれませんでした。";
                    break;
                case CUserData.EDBResult.FailedExpiration:
                    messageText = "受取り期限を過ぎたため、アイテムを受取ることができませんでした。";
                    break;
                default:
                    messageText = "通信エラーが生じたため、アイテムを受取ることができませんでした。";
                    break;
            }
        }
        else
        {
            m_UICmnMsgWin.SetMessageText(0, "保存に失敗しました。");
        }
        // Text slot 0 is written after the branch above, so this write decides what the window
        // finally shows in that slot.
        m_UICmnMsgWin.SetMessageText(0, messageText);
        m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        m_UICmnMsgWin.OnButtonClickCallback = delegate
        {
            BackHistoryManager.Instance.InvokeAction();
        };
        m_UICmnMsgWin.Open();
    }

    /// <summary>
    /// Refetches missions and restarts the badge coroutine. The coroutine zeroes all five badges at
    /// once and refills them when the new reply lands.
    /// </summary>
    public void GetMissionData()
    {
        RefreshMissionNetData();
        StartCoroutine(IEUpdateNewItemStickers());
    }

    /// <summary>
    /// Clears the cached reply before sending, so every coroutine started afterwards waits for the
    /// fresh reply instead of reading the old statuses.
    /// </summary>
    public static void RefreshMissionNetData(Action callback = null)
    {
        m_PBMissionResp = null;
        GetMissions();
    }

    /// <summary>
    /// Instance is set before the request goes out. The badge coroutine is started once inside
    /// GetMissionData and once more below; both wait for the same reply and write the same counts.
    /// </summary>
    protected virtual void Awake()
    {
        Instance = this;
        GetMissionData();
        // Only three tabs are reset here; ShowDailyMissions, called from Start, sets all five
        // explicitly.
        m_DailyMissionTab.SetActive(false);
        m_ClanMissionTab.SetActive(false);
        m_CharacterMissionTab.SetActive(false);
        StartCoroutine(IEUpdateNewItemStickers());
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Runs after Awake, so the mission request is already in flight when the daily tab is selected
    /// and its coroutine starts waiting. Sleep is then turned off while this screen is open.
    /// </summary>
    private void Start()
    {
        TabInit();
        ShowDailyMissions();
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.Mission);
        DisableSleep();
    }

    /// <summary>
    /// Re-enables the home sleep controller; it does nothing when no controller instance exists. It
    /// is the counterpart of DisableSleep, which Start calls.
    /// </summary>
    public void EnableSleep()
    {
        if (!(CMonoSingleton<HomeSceneSleepController>.Instance == null))
        {
            CMonoSingleton<HomeSceneSleepController>.Instance.enabled = true;
        }
    }

    public void DisableSleep()
    {
        if (!(CMonoSingleton<HomeSceneSleepController>.Instance == null))
        {
            CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;
        }
    }

    /// <summary>
    /// Each Show method highlights exactly one of the five tabs and starts that tab's list
    /// coroutine. Fast repeated clicks can leave several coroutines waiting; each one finishes in
    /// turn, and the last to finish decides the list and nowShowTab.
    /// </summary>
    private void ShowDailyMissions()
    {
        m_DailyMissionTab.SetActive(true);
        m_ClanMissionTab.SetActive(false);
        m_SpecialMissionTab.SetActive(false);
        m_CharacterMissionTab.SetActive(false);
        m_WeeklyMissionTab.SetActive(false);
        StartCoroutine(IEShowDailyMissions());
    }

    private void ShowClanMissions()
    {
        m_DailyMissionTab.SetActive(false);
        m_ClanMissionTab.SetActive(true);
        m_SpecialMissionTab.SetActive(false);
        m_CharacterMissionTab.SetActive(false);
        m_WeeklyMissionTab.SetActive(false);
        StartCoroutine(IEShowClanMissions());
    }

    private void ShowSpecialMissions()
    {
        m_DailyMissionTab.SetActive(false);
        m_ClanMissionTab.SetActive(false);
        m_SpecialMissionTab.SetActive(true);
        m_CharacterMissionTab.SetActive(false);
        m_WeeklyMissionTab.SetActive(false);
        StartCoroutine(IEShowSpecialMissions());
    }

    private void ShowCharcterMissions()
    {
        m_DailyMissionTab.SetActive(false);
        m_ClanMissionTab.SetActive(false);
        m_SpecialMissionTab.SetActive(false);
        m_CharacterMissionTab.SetActive(true);
        m_WeeklyMissionTab.SetActive(false);
        StartCoroutine(IEShowCharacterMissions());
    }

    private void ShowWeeklyMissions()
    {
        m_DailyMissionTab.SetActive(false);
        m_ClanMissionTab.SetActive(false);
        m_SpecialMissionTab.SetActive(false);
        m_CharacterMissionTab.SetActive(false);
        m_WeeklyMissionTab.SetActive(true);
        StartCoroutine(IEShowWeeklyMissions());
    }

    /// <summary>
    /// Waits for the reply, then builds one row per daily mission in server order. It enables the
    /// receive-all button when at least one mission is ACHIEVED, sorts the rows and pushes them to
    /// the scroll controller. Example: three missions with the second and third achieved give
    /// succesCnt 2, so the button is interactable.
    /// </summary>
    private IEnumerator IEShowDailyMissions()
    {
        while (m_PBMissionResp == null)
        {
            yield return null;
        }
        nowShowMissionDataList = new List<CUIMissionScrollData>();
        // cnt is a 1-based position in server order, given to each row before sorting, so row 1 is
        // the first mission the server listed whatever its place after the sort.
        int cnt = 1;
        int succesCnt = 0;
        for (int i = 0; i < m_PBMissionResp.Daily.Count; i++)
        {
            succesCnt += ((m_PBMissionResp.Daily[i].mission_achieved != PBMissionResp.Mission.MissionAchieved.ACHIEVED) ? 0 : 1);
            nowShowMissionDataList.Add(new CUIMissionScrollData(EMissionCategory.Daily, cnt, m_PBMissionResp.Daily[i]));
            cnt++;
        }
        m_AllRecieveButton.interactable = (succesCnt > 0);
        // Orders rows by ascending SortPriority, breaking ties by ascending m_MissionId. Example:
        // (priority 2, id 5), (1, 9), (2, 3) sort to (1, 9), (2, 3), (2, 5).
        nowShowMissionDataList.Sort((CUIMissionScrollData a, CUIMissionScrollData b) => (a.SortPriority == b.SortPriority) ? (a.m_MissionId - b.m_MissionId) : (a.SortPriority - b.SortPriority));
        m_ScrollController.SetDataList(nowShowMissionDataList);
        // Set only after the list is handed over, so receive-all never pairs a new tab with the
        // previous tab's rows.
        nowShowTab = NowShowTab.Daily;
    }

    /// <summary>
    /// Same flow as the daily coroutine over the Clan list. The rows carry EMissionCategory.Clan,
    /// which routes their claim presses to ClaimClanReward.
    /// </summary>
    private IEnumerator IEShowClanMissions()
    {
        while (m_PBMissionResp == null)
        {
            yield return null;
        }
        nowShowMissionDataList = new List<CUIMissionScrollData>();
        int cnt = 1;
        int succesCnt = 0;
        for (int i = 0; i < m_PBMissionResp.Clan.Count; i++)
        {
            succesCnt += ((m_PBMissionResp.Clan[i].mission_achieved != PBMissionResp.Mission.MissionAchieved.ACHIEVED) ? 0 : 1);
            nowShowMissionDataList.Add(new CUIMissionScrollData(EMissionCategory.Clan, cnt, m_PBMissionResp.Clan[i]));
            cnt++;
        }
        // The receive-all button state always follows the tab built last; an empty list leaves
        // succesCnt at 0 and disables it.
        m_AllRecieveButton.interactable = (succesCnt > 0);
        nowShowMissionDataList.Sort((CUIMissionScrollData a, CUIMissionScrollData b) => (a.SortPriority == b.SortPriority) ? (a.m_MissionId - b.m_MissionId) : (a.SortPriority - b.SortPriority));
        m_ScrollController.SetDataList(nowShowMissionDataList);
        nowShowTab = NowShowTab.Clan;
    }

    /// <summary>
    /// Special missions are tagged EMissionCategory.Normal. PressClaimAchievementButton maps that
    /// category back to ClaimSpecialReward.
    /// </summary>
    private IEnumerator IEShowSpecialMissions()
    {
        while (m_PBMissionResp == null)
        {
            yield return null;
        }
        nowShowMissionDataList = new List<CUIMissionScrollData>();
        int cnt = 1;
        int succesCnt = 0;
        for (int i = 0; i < m_PBMissionResp.Special.Count; i++)
        {
            succesCnt += ((m_PBMissionResp.Special[i].mission_achieved != PBMissionResp.Mission.MissionAchieved.ACHIEVED) ? 0 : 1);
            nowShowMissionDataList.Add(new CUIMissionScrollData(EMissionCategory.Normal, cnt, m_PBMissionResp.Special[i]));
            cnt++;
        }
        m_AllRecieveButton.interactable = (succesCnt > 0);
        nowShowMissionDataList.Sort((CUIMissionScrollData a, CUIMissionScrollData b) => (a.SortPriority == b.SortPriority) ? (a.m_MissionId - b.m_MissionId) : (a.SortPriority - b.SortPriority));
        m_ScrollController.SetDataList(nowShowMissionDataList);
        nowShowTab = NowShowTab.Special;
    }

    /// <summary>
    /// Same flow over the Character list; the rows carry EMissionCategory.Character and are later
    /// claimed by mission id rather than by index.
    /// </summary>
    private IEnumerator IEShowCharacterMissions()
    {
        while (m_PBMissionResp == null)
        {
            yield return null;
        }
        nowShowMissionDataList = new List<CUIMissionScrollData>();
        int cnt = 1;
        int succesCnt = 0;
        for (int i = 0; i < m_PBMissionResp.Character.Count; i++)
        {
            PBMissionResp.Mission mission = m_PBMissionResp.Character[i];
            succesCnt += ((mission.mission_achieved != PBMissionResp.Mission.MissionAchieved.ACHIEVED) ? 0 : 1);
            nowShowMissionDataList.Add(new CUIMissionScrollData(EMissionCategory.Character, cnt, mission));
            cnt++;
        }
        m_AllRecieveButton.interactable = (succesCnt > 0);
        nowShowMissionDataList.Sort((CUIMissionScrollData a, CUIMissionScrollData b) => (a.SortPriority == b.SortPriority) ? (a.m_MissionId - b.m_MissionId) : (a.SortPriority - b.SortPriority));
        m_ScrollController.SetDataList(nowShowMissionDataList);
        nowShowTab = NowShowTab.Character;
    }

    /// <summary>
    /// Same flow over the Weekly list; the rows carry EMissionCategory.Weekly and are later claimed
    /// by index.
    /// </summary>
    private IEnumerator IEShowWeeklyMissions()
    {
        while (m_PBMissionResp == null)
        {
            yield return null;
        }
        nowShowMissionDataList = new List<CUIMissionScrollData>();
        int cnt = 1;
        int succesCnt = 0;
        for (int i = 0; i < m_PBMissionResp.Weekly.Count; i++)
        {
            PBMissionResp.Mission mission = m_PBMissionResp.Weekly[i];
            succesCnt += ((mission.mission_achieved != PBMissionResp.Mission.MissionAchieved.ACHIEVED) ? 0 : 1);
            nowShowMissionDataList.Add(new CUIMissionScrollData(EMissionCategory.Weekly, cnt, mission));
            cnt++;
        }
        m_AllRecieveButton.interactable = (succesCnt > 0);
        nowShowMissionDataList.Sort((CUIMissionScrollData a, CUIMissionScrollData b) => (a.SortPriority == b.SortPriority) ? (a.m_MissionId - b.m_MissionId) : (a.SortPriority - b.SortPriority));
        m_ScrollController.SetDataList(nowShowMissionDataList);
        nowShowTab = NowShowTab.Weekly;
    }

    /// <summary>
    /// Routes a single row's claim by the category its row was built with. A category outside these
    /// five cases does nothing.
    /// </summary>
    public void PressClaimAchievementButton(CUIMissionScrollNode ui_mission)
    {
        switch (ui_mission.m_MissionType)
        {
            case EMissionCategory.Daily:
                ClaimDailyReward(ui_mission);
                break;
            case EMissionCategory.Clan:
                ClaimClanReward(ui_mission);
                break;
            case EMissionCategory.Normal:
                ClaimSpecialReward(ui_mission);
                break;
            case EMissionCategory.Character:
                ClaimMIssionCharacterReward(ui_mission);
                break;
            case EMissionCategory.Weekly:
                ClaimMIssionWeeklyReward(ui_mission);
                break;
        }
    }

    /// <summary>
    /// On Error or Timeout the cached reply stays null, so any waiting coroutine keeps polling
    /// until a later request succeeds. Any other result stores the as-cast reply; a reply of
    /// another type stores null and has the same effect.
    /// </summary>
    public static void GetMissions()
    {
        PBMission pBMission = new PBMission();
        PBMissionResp pbMissionResp = null;
        CWebSocketManager.StaticSend(pBMission, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
            {
                return;
            }
            pbMissionResp = (i_pbRespObj as PBMissionResp);
            m_PBMissionResp = pbMissionResp;
        });
    }

    /// <summary>
    /// Callers should check this before the static WaitingClaim counters, which read the reply
    /// without a null check.
    /// </summary>
    public static bool HasNetData()
    {
        if (m_PBMissionResp == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Claims one clan reward by row index. Unlike the list-based claims, it does not disable the
    /// back key or use BackHistoryManager: the window's OK closes it directly. Only the first
    /// reward in the reply is shown and applied.
    /// </summary>
    public void ClaimClanReward(CUIMissionScrollNode ui_mission)
    {
        if (IsClaimingReward)
        {
            return;
        }
        IsClaimingReward = true;
        PBMissionClanReward pBMissionClanReward = new PBMissionClanReward();
        pBMissionClanReward.RewardIdx = new List<int>();
        pBMissionClanReward.RewardIdx.Add(ui_mission.m_IndexNum);
        PBMissionClanRewardResp result = null;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pBMissionClanReward, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            // Read before this callback applies any reward through SetRewardItemData, so the
            // level-up check later gets the value from before this claim plus the added amount.
            ulong nowExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            FindObjectOfType<CUIFundagePanel>().ServerSync(false);
            // Cleared before the result is checked, so a failed claim can be retried at once.
            IsClaimingReward = false;
            string messageText = string.Empty;
            result = (i_pbRespObj as PBMissionClanRewardResp);
            PBMissionClanRewardResp.RewardItem resultItem = null;
            // Success needs a reply of the right type, a SUCCESS status and at least one reward.
            // Anything else, including a null or mistyped reply, shows the generic failure text.
            if (result != null && result.status == PBMissionClanRewardResp.Status.SUCCESS && result.RewardsList != null && result.RewardsList.Count > 0)
            {
                resultItem = result.RewardsList[0];
                string tagText = RewardUtility.GetRewardItemName((ERewardItemType)resultItem.ItemType, resultItem.ItemId) + " ×" + resultItem.Num;
                messageText = "クランミッション達成報酬として\n";
                messageText = messageText + m_ColorSet.GetColorTag("PriceText", tagText) + "\n";
                messageText += "を獲得しました。";
                PBMissionClanRewardResp.RewardItem.Status status = resultItem.status;
                // An item routed to the receive box is not written into local user data; only a
                // non-box status reaches SetRewardItemData.
                if (status == PBMissionClanRewardResp.RewardItem.Status.SUCCESS_IS_RECEIVE_BOX)
                {
                    messageText += "\n所持制限を超えるので受け取りボックスに送られます。";
                }
                else
                {
                    CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(resultItem.ItemType, resultItem.ItemId, resultItem.Num);
                }
                // Lowers the home screen's mission badge by the one claim sent, then refetches and
                // redraws the clan list from the new reply.
                HomeSceneManager.instance.ChangeMissionSticker(-1);
                GetMissionData();
                ShowClanMissions();
            }
            else
            {
                messageText = "報酬受取に失敗しました。";
            }
            m_UICmnMsgWin.TitleText = "ミッション達成";
            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.SetMessageText(0, messageText);
            m_UICmnMsgWin.Open();
            // Assigned after Open; the close callback checks resultItem so a failed claim, where
            // it stays null, never starts the level-up check.
            m_UICmnMsgWin.OnButtonClickCallback = delegate
            {
                m_UICmnMsgWin.Close(delegate
                {
                    m_UICmnMsgWin.IsVisible = false;
                    // Only a reward whose ItemType is 9 passes its Num as the added amount to
                    // LevelupCheckSequence.
                    if (resultItem != null && resultItem.ItemType == 9)
                    {
                        StartCoroutine(LevelupCheckSequence(nowExp, (ulong)resultItem.Num));
                    }
                });
            };
            Debug.Log("tried open window");
        }, EWebSockSelect.Request);
    }

    /// <summary>
    /// Daily and weekly rows are claimed by m_IndexNum, while special and character rows are
    /// claimed by MissionID; each wrapper builds a one-element list for the shared list-based
    /// method.
    /// </summary>
    public void ClaimDailyReward(CUIMissionScrollNode ui_mission)
    {
        List<int> list = new List<int>();
        list.Add(ui_mission.m_IndexNum);
        ClaimDailyReward(list);
    }

    /// <summary>
    /// Special rows send MissionID, matching the MissionId field of PBMissionTotalReward.
    /// </summary>
    public void ClaimSpecialReward(CUIMissionScrollNode ui_mission)
    {
        List<int> list = new List<int>();
        list.Add(ui_mission.MissionID);
        ClaimSpecialMissionReward(list);
    }

    /// <summary>
    /// Character rows send MissionID, matching the MissionId field of PBMissionCharacterReward.
    /// </summary>
    public void ClaimMIssionCharacterReward(CUIMissionScrollNode ui_mission)
    {
        List<int> list = new List<int>();
        list.Add(ui_mission.MissionID);
        ClaimCharacterReward(list);
    }

    /// <summary>
    /// Weekly rows send m_IndexNum, matching the RewardIdx field of PBMissionWeeklyReward.
    /// </summary>
    public void ClaimMIssionWeeklyReward(CUIMissionScrollNode ui_mission)
    {
        List<int> list = new List<int>();
        list.Add(ui_mission.m_IndexNum);
        ClaimWeeklyReward(list);
    }

    /// <summary>
    /// Zeroes all five badges first, so no stale count shows while a refetch is pending. It then
    /// fills each badge with its tab's achieved count once the reply arrives.
    /// </summary>
    private IEnumerator IEUpdateNewItemStickers()
    {
        m_DailyMissionTab.m_NewItemSticker.SetNumber(0);
        m_ClanMissionTab.m_NewItemSticker.SetNumber(0);
        m_SpecialMissionTab.m_NewItemSticker.SetNumber(0);
        m_CharacterMissionTab.m_NewItemSticker.SetNumber(0);
        m_WeeklyMissionTab.m_NewItemSticker.SetNumber(0);
        while (m_PBMissionResp == null)
        {
            yield return null;
        }
        m_DailyMissionTab.m_NewItemSticker.SetNumber(WaitingClaimDaily());
        m_ClanMissionTab.m_NewItemSticker.SetNumber(WaitingClaimClan());
        m_SpecialMissionTab.m_NewItemSticker.SetNumber(WaitingClaimSpecial());
        m_CharacterMissionTab.m_NewItemSticker.SetNumber(WaitingClaimCharacter());
        m_WeeklyMissionTab.m_NewItemSticker.SetNumber(WaitingClaimWeekly());
    }

    /// <summary>
    /// Adds the daily, clan and special counts; character and weekly counts are not part of this
    /// sum.
    /// </summary>
    public static int WaitingClaimSum()
    {
        return WaitingClaimDaily() + WaitingClaimClan() + WaitingClaimSpecial();
    }

    /// <summary>
    /// Counts daily missions whose status is ACHIEVED. Each WaitingClaim method repeats this loop
    /// over its own list of the cached reply.
    /// </summary>
    public static int WaitingClaimDaily()
    {
        int count = 0;
        for (int i = 0; i < m_PBMissionResp.Daily.Count; i++)
        {
            count += isWaitingClaim(m_PBMissionResp.Daily[i].mission_achieved);
        }
        return count;
    }

    public static int WaitingClaimClan()
    {
        int count = 0;
        for (int i = 0; i < m_PBMissionResp.Clan.Count; i++)
        {
            count += isWaitingClaim(m_PBMissionResp.Clan[i].mission_achieved);
        }
        return count;
    }

    public static int WaitingClaimSpecial()
    {
        int count = 0;
        for (int i = 0; i < m_PBMissionResp.Special.Count; i++)
        {
            count += isWaitingClaim(m_PBMissionResp.Special[i].mission_achieved);
        }
        return count;
    }

    public static int WaitingClaimCharacter()
    {
        int count = 0;
        for (int i = 0; i < m_PBMissionResp.Character.Count; i++)
        {
            count += isWaitingClaim(m_PBMissionResp.Character[i].mission_achieved);
        }
        return count;
    }

    public static int WaitingClaimWeekly()
    {
        int count = 0;
        for (int i = 0; i < m_PBMissionResp.Weekly.Count; i++)
        {
            count += isWaitingClaim(m_PBMissionResp.Weekly[i].mission_achieved);
        }
        return count;
    }

    /// <summary>
    /// Maps a status to 1 for ACHIEVED and 0 otherwise, so summing over a list counts achieved
    /// entries. Example: statuses ACHIEVED, other, ACHIEVED sum to 2.
    /// </summary>
    private static int isWaitingClaim(PBMissionResp.Mission.MissionAchieved achieved_status)
    {
        if (achieved_status == PBMissionResp.Mission.MissionAchieved.ACHIEVED)
        {
            return 1;
        }
        return 0;
    }

    protected IEnumerator LevelupCheckSequence(ulong i_NowExp, ulong addExp)
    {
        yield break;
    }

    /// <summary>
    /// Plays the level-up animation from its start, plays sound 10009 once after m_LevelUpSEDelay
    /// seconds, and ends when layer 0 reaches normalizedTime 1. Example: delay 0.5 s at 0.2 s
    /// frames gives times 0.2, 0.4 and 0.6, so the sound plays on the third frame.
    /// </summary>
    protected IEnumerator LevelupSequence()
    {
        float time = 0f;
        bool play = false;
        // An unset animator or an empty or null state name ends the coroutine before anything is
        // activated.
        if (m_LevelupAnimetorRoot == null || m_LevelupAnimeName == null || m_LevelupAnimeName == string.Empty)
        {
            yield break;
        }
        m_LevelupAnimetorRoot.gameObject.SetActive(true);
        m_LevelupAnimetorRoot.Play(m_LevelupAnimeName, 0, 0f);
        while (true)
        {
            time += Time.deltaTime;
            if (time > m_LevelUpSEDelay && !play)
            {
                CMonoSingleton<CAdxManager>.Instance.PlaySE(10009);
                play = true;
            }
            // Yields before reading the animator state, so the state read on this frame reflects
            // the Play call above.
            yield return null;
            AnimatorStateInfo currentAnimatorStateInfo = m_LevelupAnimetorRoot.GetCurrentAnimatorStateInfo(0);
            if (currentAnimatorStateInfo.normalizedTime >= 1f)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Gathers every row whose m_MissionAchieved is 1 in the current list and sends them in one
    /// request for the recorded tab. Example: on the daily tab, with rows of index 1 and 3
    /// achieved, it sends [1, 3].
    /// </summary>
    public void OnClickAllRecieveButton()
    {
        if (nowShowMissionDataList == null || nowShowMissionDataList.Count <= 0)
        {
            return;
        }
        List<int> list = new List<int>();
        for (int i = 0; i < nowShowMissionDataList.Count; i++)
        {
            if (nowShowMissionDataList[i].m_MissionAchieved == 1)
            {
                // Daily, weekly and clan requests carry row indices (RewardIdx or m_IndexNum),
                // while special and character requests carry mission ids.
                bool claimByIndex = nowShowTab == NowShowTab.Daily || nowShowTab == NowShowTab.Weekly || nowShowTab == NowShowTab.Clan;
                list.Add(claimByIndex ? nowShowMissionDataList[i].m_IndexNum : nowShowMissionDataList[i].m_MissionId);
            }
        }
        // Nothing achieved means no request and no change to IsClaimingReward.
        if (list.Count <= 0)
        {
            return;
        }
        switch (nowShowTab)
        {
            case NowShowTab.Daily:
                ClaimDailyReward(list);
                break;
            case NowShowTab.Special:
                ClaimSpecialMissionReward(list);
                break;
            case NowShowTab.Character:
                ClaimCharacterReward(list);
                break;
            case NowShowTab.Weekly:
                ClaimWeeklyReward(list);
                break;
        }
    }

    /// <summary>
    /// Sends every given special mission id in one PBMissionTotalReward request. The reply is
    /// applied per item, the list is refetched and redrawn, and a result window is opened. The
    /// window's close step may show unlock panels and start the level-up check.
    /// </summary>
    public void ClaimSpecialMissionReward(List<int> mission_ids)
    {
        if (IsClaimingReward)
        {
            return;
        }
        IsClaimingReward = true;
        // An empty list returns before any request is built or the back key is touched.
        if (mission_ids.Count <= 0)
        {
            return;
        }
        PBMissionTotalReward pBMissionTotalReward = new PBMissionTotalReward();
        pBMissionTotalReward.MissionId = new List<int>();
        for (int i = 0; i < mission_ids.Count; i++)
        {
            pBMissionTotalReward.MissionId.Add(mission_ids[i]);
        }
        PBMissionTotalRewardResp result = null;
        // The back key stays disabled until the response callback re-enables it, so the screen
        // cannot be left while the claim is pending.
        BackKeyContoroller.Instance.DisableBackKey();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pBMissionTotalReward, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            // Captured before the loop below applies rewards, giving the level-up check the value
            // from before the claim.
            ulong nowExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            CUIFundagePanel.instance.ServerSync(false);
            IsClaimingReward = false;
            string messageText = string.Empty;
            result = (i_pbRespObj as PBMissionTotalRewardResp);
            BackKeyContoroller.Instance.EnableBackKey();
            // Same success test as the clan claim: right reply type, SUCCESS status and a
            // non-empty rewards list.
            if (result != null && result.status == PBMissionTotalRewardResp.Status.SUCCESS && result.RewardsList != null && result.RewardsList.Count > 0)
            {
                messageText = "ミッション達成報酬を獲得しました。";
                bool hasReceiveBoxItem = false;
                bool hasFailedItem = false;
                // Each item is classified on its own: a receive-box item is only flagged, an error
                // or failure item sets the failure flag, and a SUCCESS item is written to user
                // data. Other statuses are ignored. Example: [SUCCESS, SUCCESS_IS_RECEIVE_BOX,
                // FAILURE] applies one item and appends both notes.
                for (int rewardIndex = 0; rewardIndex < result.RewardsList.Count; rewardIndex++)
                {
                    PBMissionTotalRewardResp.RewardItem.Status status = result.RewardsList[rewardIndex].status;
                    if (status == PBMissionTotalRewardResp.RewardItem.Status.SUCCESS_IS_RECEIVE_BOX)
                    {
                        hasReceiveBoxItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionTotalRewardResp.RewardItem.Status.ERROR_MISSION_NOT_ACHIEVED || result.RewardsList[rewardIndex].status == PBMissionTotalRewardResp.RewardItem.Status.ERROR_REWARD_RECEIVED || result.RewardsList[rewardIndex].status == PBMissionTotalRewardResp.RewardItem.Status.FAILURE)
                    {
                        hasFailedItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionTotalRewardResp.RewardItem.Status.SUCCESS)
                    {
                        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(result.RewardsList[rewardIndex].ItemType, result.RewardsList[rewardIndex].ItemId, result.RewardsList[rewardIndex].Num);
                    }
                }
                if (hasReceiveBoxItem)
                {
                    messageText += "\n所持制限を超えたものは受け取りボックスに送られました。";
                    // This state holds only until the redraw below sees the new reply, because the
                    // Show coroutine then sets interactable from the new achieved count.
                    m_AllRecieveButton.interactable = false;
                }
                if (hasFailedItem)
                {
                    messageText += "\n一部の受取に失敗しました。\n通信状態の良いところでやり直してください";
                }
                // The badge drops by the number of ids sent, whatever the per-item outcome.
                // Example: three ids sent with one failure still lower it by 3.
                HomeSceneManager.instance.ChangeMissionSticker(-mission_ids.Count);
                // Clearing the reply first makes ShowSpecialMissions wait for the refetched
                // statuses instead of redrawing the rows just claimed.
                GetMissionData();
                ShowSpecialMissions();
            }
            else
            {
                messageText = "報酬受取に失敗しました。";
            }
            // The close step is queued in BackHistoryManager, and the OK callback below calls
            // InvokeAction, so OK and the back key take the same path.
            BackHistoryManager.Instance.AddAction(delegate
            {
                m_UICmnMsgWin.Close(delegate
                {
                    m_UICmnMsgWin.IsVisible = false;
                    List<ICharacterDef> charaDefList = new List<ICharacterDef>();
                    int addExp = 0;
                    // The result check in the condition skips the loop when the reply was missing
                    // or of the wrong type.
                    for (int rewardIndex = 0; result != null && rewardIndex < result.RewardsList.Count; rewardIndex++)
                    {
                        PBMissionTotalRewardResp.RewardItem rewardItem = result.RewardsList[rewardIndex];
                        // Only SUCCESS items count, so an item sent to the receive box adds
                        // nothing. Example: SUCCESS type 9 with Num 100, SUCCESS type 9 with Num
                        // 50 and a box type 9 with Num 30 give addExp 150.
                        if (rewardItem.status == PBMissionTotalRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 9)
                        {
                            addExp += rewardItem.Num;
                        }
                        // SUCCESS items of type 98 are looked up by ItemId in the resource
                        // database and collected for the character unlock panel.
                        if (rewardItem.status == PBMissionTotalRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 98)
                        {
                            ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(rewardItem.ItemId);
                            charaDefList.Add(characterDef);
                        }
                    }
                    if (charaDefList.Count > 0)
                    {
                        // Panels run in a chain: the story unlock panel first, then the character
                        // unlock panel from its callback, then a character info sync and the
                        // level-up check. The level-up check therefore starts only after both
                        // panels are done.
                        storyUnlockPanel.Open(new List<string>
                    {
                        GameDef.UnlockCharacter
                    }, delegate
                    {
                        characterUnlockPanel.Open(delegate
                        {
                            CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update);
                            if (addExp > 0)
                            {
                                StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                            }
                        }, charaDefList);
                    });
                    }
                    else if (addExp > 0)
                    {
                        StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                    }
                });
            });
            // Title, buttons and text are set on the shared window for both outcomes, so the
            // success and failure paths share one window and one close path.
            m_UICmnMsgWin.TitleText = "ミッション達成";
            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.SetMessageText(0, messageText);
            m_UICmnMsgWin.Open();
            m_UICmnMsgWin.OnButtonClickCallback = delegate
            {
                BackHistoryManager.Instance.InvokeAction();
            };
        }, EWebSockSelect.Request);
    }

    /// <summary>
    /// Daily version of the list-based claim: ids go into RewardIdx. Its close step only sums added
    /// amounts for the level-up check and opens no unlock panels.
    /// </summary>
    public void ClaimDailyReward(List<int> mission_ids)
    {
        if (IsClaimingReward)
        {
            return;
        }
        IsClaimingReward = true;
        if (mission_ids.Count <= 0)
        {
            return;
        }
        PBMissionDailyReward pBMissionDailyReward = new PBMissionDailyReward();
        pBMissionDailyReward.RewardIdx = new List<int>();
        for (int i = 0; i < mission_ids.Count; i++)
        {
            pBMissionDailyReward.RewardIdx.Add(mission_ids[i]);
        }
        PBMissionDailyRewardResp result = null;
        // The back key is re-enabled at the top of the callback, before any branch, so it comes
        // back even when the claim fails.
        BackKeyContoroller.Instance.DisableBackKey();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pBMissionDailyReward, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            ulong nowExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            CUIFundagePanel.instance.ServerSync(false);
            IsClaimingReward = false;
            string messageText = string.Empty;
            result = (i_pbRespObj as PBMissionDailyRewardResp);
            BackKeyContoroller.Instance.EnableBackKey();
            if (result != null && result.status == PBMissionDailyRewardResp.Status.SUCCESS && result.RewardsList != null && result.RewardsList.Count > 0)
            {
                messageText = "ミッション達成報酬を獲得しました。";
                bool hasReceiveBoxItem = false;
                bool hasFailedItem = false;
                for (int rewardIndex = 0; rewardIndex < result.RewardsList.Count; rewardIndex++)
                {
                    // A local copy of the current item; the checks below index RewardsList
                    // directly and give the same item.
                    PBMissionDailyRewardResp.RewardItem rewardItem = result.RewardsList[rewardIndex];
                    PBMissionDailyRewardResp.RewardItem.Status status = result.RewardsList[rewardIndex].status;
                    if (status == PBMissionDailyRewardResp.RewardItem.Status.SUCCESS_IS_RECEIVE_BOX)
                    {
                        hasReceiveBoxItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionDailyRewardResp.RewardItem.Status.ERROR_MISSION_NOT_ACHIEVED || result.RewardsList[rewardIndex].status == PBMissionDailyRewardResp.RewardItem.Status.ERROR_REWARD_RECEIVED || result.RewardsList[rewardIndex].status == PBMissionDailyRewardResp.RewardItem.Status.FAILURE)
                    {
                        hasFailedItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionDailyRewardResp.RewardItem.Status.SUCCESS)
                    {
                        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(result.RewardsList[rewardIndex].ItemType, result.RewardsList[rewardIndex].ItemId, result.RewardsList[rewardIndex].Num);
                    }
                }
                if (hasReceiveBoxItem)
                {
                    messageText += "\n所持制限を超えたものは受け取りボックスに送られました。";
                    // Overridden by the daily redraw once the refetched reply arrives.
                    m_AllRecieveButton.interactable = false;
                }
                if (hasFailedItem)
                {
                    messageText += "\n一部の受取に失敗しました。\n通信状態の良いところでやり直してください";
                }
                // Same badge rule as the special claim: it drops by the number of indices sent.
                HomeSceneManager.instance.ChangeMissionSticker(-mission_ids.Count);
                GetMissionData();
                ShowDailyMissions();
            }
            else
            {
                messageText = "報酬受取に失敗しました。";
            }
            BackHistoryManager.Instance.AddAction(delegate
            {
                m_UICmnMsgWin.Close(delegate
                {
                    m_UICmnMsgWin.IsVisible = false;
                    int addExp = 0;
                    // Only SUCCESS items of type 9 add to addExp; no character unlock handling
                    // happens on this path.
                    for (int rewardIndex = 0; result != null && rewardIndex < result.RewardsList.Count; rewardIndex++)
                    {
                        PBMissionDailyRewardResp.RewardItem rewardItem = result.RewardsList[rewardIndex];
                        if (rewardItem.status == PBMissionDailyRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 9)
                        {
                            addExp += rewardItem.Num;
                        }
                    }
                    // With no qualifying reward, closing the window ends the flow with no
                    // coroutine started.
                    if (addExp > 0)
                    {
                        StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                    }
                });
            });
            m_UICmnMsgWin.TitleText = "ミッション達成";
            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.SetMessageText(0, messageText);
            m_UICmnMsgWin.Open();
            m_UICmnMsgWin.OnButtonClickCallback = delegate
            {
                BackHistoryManager.Instance.InvokeAction();
            };
        }, EWebSockSelect.Request);
    }

    /// <summary>
    /// Character version of the list-based claim: ids go into MissionId. The reply is handled like
    /// the special claim, including the unlock panels on close.
    /// </summary>
    public void ClaimCharacterReward(List<int> mission_ids)
    {
        if (IsClaimingReward)
        {
            return;
        }
        IsClaimingReward = true;
        if (mission_ids.Count <= 0)
        {
            return;
        }
        PBMissionCharacterReward pBMissionCharacterReward = new PBMissionCharacterReward();
        pBMissionCharacterReward.MissionId = new List<int>();
        for (int i = 0; i < mission_ids.Count; i++)
        {
            pBMissionCharacterReward.MissionId.Add(mission_ids[i]);
        }
        PBMissionCharacterRewardResp result = null;
        // The back key is disabled only after the empty-list check, so an early return never
        // leaves it disabled.
        BackKeyContoroller.Instance.DisableBackKey();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pBMissionCharacterReward, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            ulong nowExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            CUIFundagePanel.instance.ServerSync(false);
            IsClaimingReward = false;
            string messageText = string.Empty;
            result = (i_pbRespObj as PBMissionCharacterRewardResp);
            BackKeyContoroller.Instance.EnableBackKey();
            // Any non-success reply skips the per-item loop, the badge change and the redraw, and
            // shows only the failure text.
            if (result != null && result.status == PBMissionCharacterRewardResp.Status.SUCCESS && result.RewardsList != null && result.RewardsList.Count > 0)
            {
                messageText = "ミッション達成報酬を獲得しました。";
                bool hasReceiveBoxItem = false;
                bool hasFailedItem = false;
                for (int rewardIndex = 0; rewardIndex < result.RewardsList.Count; rewardIndex++)
                {
                    PBMissionCharacterRewardResp.RewardItem.Status status = result.RewardsList[rewardIndex].status;
                    if (status == PBMissionCharacterRewardResp.RewardItem.Status.SUCCESS_IS_RECEIVE_BOX)
                    {
                        hasReceiveBoxItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionCharacterRewardResp.RewardItem.Status.ERROR_MISSION_NOT_ACHIEVED || result.RewardsList[rewardIndex].status == PBMissionCharacterRewardResp.RewardItem.Status.ERROR_REWARD_RECEIVED || result.RewardsList[rewardIndex].status == PBMissionCharacterRewardResp.RewardItem.Status.FAILURE)
                    {
                        hasFailedItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionCharacterRewardResp.RewardItem.Status.SUCCESS)
                    {
                        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(result.RewardsList[rewardIndex].ItemType, result.RewardsList[rewardIndex].ItemId, result.RewardsList[rewardIndex].Num);
                    }
                }
                if (hasReceiveBoxItem)
                {
                    messageText += "\n所持制限を超えたものは受け取りボックスに送られました。";
                    m_AllRecieveButton.interactable = false;
                }
                if (hasFailedItem)
                {
                    messageText += "\n一部の受取に失敗しました。\n通信状態の良いところでやり直してください";
                }
                // Lowers the home badge by the number of ids sent before the refetch starts.
                HomeSceneManager.instance.ChangeMissionSticker(-mission_ids.Count);
                GetMissionData();
                // After a character claim the view is redrawn through ShowCharcterMissions, which
                // selects the Character tab.
                ShowCharcterMissions();
            }
            else
            {
                messageText = "報酬受取に失敗しました。";
            }
            BackHistoryManager.Instance.AddAction(delegate
            {
                m_UICmnMsgWin.Close(delegate
                {
                    m_UICmnMsgWin.IsVisible = false;
                    List<ICharacterDef> charaDefList = new List<ICharacterDef>();
                    int addExp = 0;
                    // The loop runs only for a reply of the right type; a failed claim reaches the
                    // close step with result null and starts nothing.
                    for (int rewardIndex = 0; result != null && rewardIndex < result.RewardsList.Count; rewardIndex++)
                    {
                        PBMissionCharacterRewardResp.RewardItem rewardItem = result.RewardsList[rewardIndex];
                        if (rewardItem.status == PBMissionCharacterRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 9)
                        {
                            addExp += rewardItem.Num;
                        }
                        if (rewardItem.status == PBMissionCharacterRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 98)
                        {
                            ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(rewardItem.ItemId);
                            charaDefList.Add(characterDef);
                        }
                    }
                    if (charaDefList.Count > 0)
                    {
                        // Story panel, then character panel, then the server sync of character
                        // info; the level-up check waits for all three.
                        storyUnlockPanel.Open(new List<string>
                    {
                        GameDef.UnlockCharacter
                    }, delegate
                    {
                        characterUnlockPanel.Open(delegate
                        {
                            // Syncs character info with the server after the player dismisses the
                            // character unlock panel, before the level-up check starts.
                            CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update);
                            if (addExp > 0)
                            {
                                StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                            }
                        }, charaDefList);
                    });
                    }
                    else if (addExp > 0)
                    {
                        StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                    }
                });
            });
            m_UICmnMsgWin.TitleText = "ミッション達成";
            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.SetMessageText(0, messageText);
            m_UICmnMsgWin.Open();
            m_UICmnMsgWin.OnButtonClickCallback = delegate
            {
                BackHistoryManager.Instance.InvokeAction();
            };
        }, EWebSockSelect.Request);
    }

    /// <summary>
    /// Weekly version of the list-based claim: indices go into RewardIdx. The reply is handled like
    /// the character claim, with unlock panels and the level-up check on close.
    /// </summary>
    public void ClaimWeeklyReward(List<int> mission_ids)
    {
        if (IsClaimingReward)
        {
            return;
        }
        IsClaimingReward = true;
        if (mission_ids.Count <= 0)
        {
            return;
        }
        PBMissionWeeklyReward pBMissionWeeklyReward = new PBMissionWeeklyReward();
        pBMissionWeeklyReward.RewardIdx = new List<int>();
        for (int i = 0; i < mission_ids.Count; i++)
        {
            pBMissionWeeklyReward.RewardIdx.Add(mission_ids[i]);
        }
        PBMissionWeeklyRewardResp result = null;
        // Disabled here and re-enabled at the top of the response callback, for every outcome.
        BackKeyContoroller.Instance.DisableBackKey();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pBMissionWeeklyReward, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            ulong nowExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            CUIFundagePanel.instance.ServerSync(false);
            IsClaimingReward = false;
            string messageText = string.Empty;
            result = (i_pbRespObj as PBMissionWeeklyRewardResp);
            BackKeyContoroller.Instance.EnableBackKey();
            // Same success test as the other claims; failure shows only the generic text, and the
            // current list stays as it was.
            if (result != null && result.status == PBMissionWeeklyRewardResp.Status.SUCCESS && result.RewardsList != null && result.RewardsList.Count > 0)
            {
                messageText = "ミッション達成報酬を獲得しました。";
                bool hasReceiveBoxItem = false;
                bool hasFailedItem = false;
                for (int rewardIndex = 0; rewardIndex < result.RewardsList.Count; rewardIndex++)
                {
                    PBMissionWeeklyRewardResp.RewardItem.Status status = result.RewardsList[rewardIndex].status;
                    if (status == PBMissionWeeklyRewardResp.RewardItem.Status.SUCCESS_IS_RECEIVE_BOX)
                    {
                        hasReceiveBoxItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionWeeklyRewardResp.RewardItem.Status.ERROR_MISSION_NOT_ACHIEVED || result.RewardsList[rewardIndex].status == PBMissionWeeklyRewardResp.RewardItem.Status.ERROR_REWARD_RECEIVED || result.RewardsList[rewardIndex].status == PBMissionWeeklyRewardResp.RewardItem.Status.FAILURE)
                    {
                        hasFailedItem = true;
                    }
                    else if (result.RewardsList[rewardIndex].status == PBMissionWeeklyRewardResp.RewardItem.Status.SUCCESS)
                    {
                        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(result.RewardsList[rewardIndex].ItemType, result.RewardsList[rewardIndex].ItemId, result.RewardsList[rewardIndex].Num);
                    }
                }
                if (hasReceiveBoxItem)
                {
                    messageText += "\n所持制限を超えたものは受け取りボックスに送られました。";
                    // Stays disabled until the weekly redraw below recomputes it from the
                    // refetched reply.
                    m_AllRecieveButton.interactable = false;
                }
                if (hasFailedItem)
                {
                    messageText += "\n一部の受取に失敗しました。\n通信状態の良いところでやり直してください";
                }
                // The badge drops by the count of indices sent; then the refetch clears the cached
                // reply and the weekly coroutine waits for the new one.
                HomeSceneManager.instance.ChangeMissionSticker(-mission_ids.Count);
                GetMissionData();
                ShowWeeklyMissions();
            }
            else
            {
                messageText = "報酬受取に失敗しました。";
            }
            BackHistoryManager.Instance.AddAction(delegate
            {
                m_UICmnMsgWin.Close(delegate
                {
                    m_UICmnMsgWin.IsVisible = false;
                    List<ICharacterDef> charaDefList = new List<ICharacterDef>();
                    int addExp = 0;
                    for (int rewardIndex = 0; result != null && rewardIndex < result.RewardsList.Count; rewardIndex++)
                    {
                        PBMissionWeeklyRewardResp.RewardItem rewardItem = result.RewardsList[rewardIndex];
                        // Type 9 amounts from SUCCESS items are summed across the whole reply and
                        // handed to one level-up check.
                        if (rewardItem.status == PBMissionWeeklyRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 9)
                        {
                            addExp += rewardItem.Num;
                        }
                        if (rewardItem.status == PBMissionWeeklyRewardResp.RewardItem.Status.SUCCESS && rewardItem.ItemType == 98)
                        {
                            ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(rewardItem.ItemId);
                            charaDefList.Add(characterDef);
                        }
                    }
                    // When any character unlock was collected, the level-up check runs from the
                    // end of the panel chain instead of at once.
                    if (charaDefList.Count > 0)
                    {
                        storyUnlockPanel.Open(new List<string>
                    {
                        GameDef.UnlockCharacter
                    }, delegate
                    {
                        characterUnlockPanel.Open(delegate
                        {
                            CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update);
                            if (addExp > 0)
                            {
                                StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                            }
                        }, charaDefList);
                    });
                    }
                    else if (addExp > 0)
                    {
                        StartCoroutine(LevelupCheckSequence(nowExp, (ulong)addExp));
                    }
                });
            });
            m_UICmnMsgWin.TitleText = "ミッション達成";
            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.SetMessageText(0, messageText);
            m_UICmnMsgWin.Open();
            // Set after Open; pressing OK runs the queued close action through BackHistoryManager,
            // as the back key does.
            m_UICmnMsgWin.OnButtonClickCallback = delegate
            {
                BackHistoryManager.Instance.InvokeAction();
            };
        }, EWebSockSelect.Request);
    }
}
