/*
 * Drives a rank ranking window that shows three server-fetched lists, SELF, TOP_TEN and S_RANK.
 * OpenRankRanking resets the loaded flags, registers a back action and opens the window. The tab
 * and button handlers then either show a cached list or request one through UpdateListData, whose
 * response callback fills the cache via OnUpdateListSuccess or clears it via OnUpdateListFail.
 * currentRankRankingList holds whichever of SELF or TOP_TEN was last shown, so the My Ranking
 * button can show it again. networkError lets that button tell a failed request apart from a list
 * that is really empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankRankingManager : MonoBehaviour
{
    [SerializeField]
    private RankRankingWindow rankRankingWindow;

    [SerializeField]
    private RankRankingEntryListController listController;

    [SerializeField]
    private bool isInHomeScene;

    /// <summary>
    /// Cached lists, one per list type; each is used only while its matching Inited flag is true.
    /// </summary>
    private List<RankRankingEntryData> selfRankingList = new List<RankRankingEntryData>();
    private List<RankRankingEntryData> sRankRankingList = new List<RankRankingEntryData>();
    private List<RankRankingEntryData> top10RankingList = new List<RankRankingEntryData>();

    /// <summary>
    /// Copy of the last SELF or TOP_TEN list shown; S_RANK data never goes here.
    /// </summary>
    private List<RankRankingEntryData> currentRankRankingList = new List<RankRankingEntryData>();

    /// <summary>
    /// Cleared by OpenRankRanking and OnUpdateListFail so that the next tab click requests fresh
    /// data.
    /// </summary>
    private bool selfRankingListInited = false;
    private bool sRankRankingListInited = false;
    private bool top10RankingListInited = false;
    /// <summary>
    /// Set only from the error dialogs' OK callbacks, and cleared at the start of every response.
    /// </summary>
    private bool networkError = false;

    /// <summary>
    /// Row of the player in selfRankingList, or -1 until found; it is used to focus the list on
    /// that row.
    /// </summary>
    private int myIndexInList = -1;
    /// <summary>
    /// Player rank from save data; the value 8 makes OnClickSelfRankingButton show the G rank text
    /// instead of the tabs and list.
    /// </summary>
    private int myRank = -1;

    private string selfRankingUpdateTime = null;
    private string top10RankingUpdateTime = null;
    private string sRankRankingUpdateTime = null;

    /// <summary>
    /// Only the loaded flags are reset here, and the cached lists stay until they are replaced. The
    /// back action does the same as OnClickCloseButton, which pops it again, and home-scene sleep
    /// stays off while the window is open.
    /// </summary>
    public void OpenRankRanking()
    {
        selfRankingListInited = false;
        sRankRankingListInited = false;
        top10RankingListInited = false;
        myIndexInList = -1;
        myRank = -1;

        BackHistoryManager.Instance.AddAction(()=> 
        {
            rankRankingWindow.Close();
            if (isInHomeScene)
            {
                HomeSceneSleepController.Instance.enabled = true;
            }
        });
        if (isInHomeScene)
        {
            HomeSceneSleepController.Instance.enabled = false;
        }

        myRank = CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayerRank;
        rankRankingWindow.Open(myRank);
    }

    private void InitSRankRankingList()
    {
        // The back key comes back on as soon as UpdateListData returns, not from the response
        // callback.
        BackKeyContoroller.Instance.DisableBackKey();
        UpdateListData(Pb.PBRankRanking.RankingListType.S_RANK);
        BackKeyContoroller.Instance.EnableBackKey();
    }

    private void InitSelfRankingList()
    {
        BackKeyContoroller.Instance.DisableBackKey();
        UpdateListData(Pb.PBRankRanking.RankingListType.SELF);
        BackKeyContoroller.Instance.EnableBackKey();
    }

    private void InitTop10RankingList()
    {
        BackKeyContoroller.Instance.DisableBackKey();
        UpdateListData(Pb.PBRankRanking.RankingListType.TOP_TEN);
        BackKeyContoroller.Instance.EnableBackKey();
    }

    private void UpdateListData(Pb.PBRankRanking.RankingListType type)
    {
        // The request names the list type; the callback captures the same type to route the
        // response.
        Pb.PBRankRanking pbSend = new Pb.PBRankRanking();
        pbSend.ranking_list_type = type;

        CMonoSingleton<CWebSocketManager>.Instance.Send(
            pbSend,
            this,
            (i_Result, i_pbRespObj) =>
            {
                var resp = i_pbRespObj as Pb.PBRankRankingResp;

                // Cleared on every response, so an earlier failure no longer hides the no-data
                // text.
                networkError = false;
                // An error, a timeout or a response that is missing or of another type shows the
                // dialog and empties the list only after OK is pressed; unlike a FAILURE status,
                // this path does not call OnUpdateListFail.
                if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || resp.IsNull())
                {
                    rankRankingWindow.OpenCmnMessageWin("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。",
                        CUICmnMessageWin.EButtonSet.Ok, () => 
                        {
                            networkError = true;
                            rankRankingWindow.SetNoRankingDataTextActive(false);
                            listController.SetDataList(new List<RankRankingEntryData>());
                            rankRankingWindow.DisableServerBasedUI();
                        });
                    return;
                }

                switch (resp.status)
                {
                    case Pb.PBRankRankingResp.Status.SUCCESS:
                        OnUpdateListSuccess(resp, type);
                        break;
                    // A FAILURE status shows the same dialog and clears the cache for this type
                    // once the dialog is dismissed.
                    case Pb.PBRankRankingResp.Status.FAILURE:
                        rankRankingWindow.OpenCmnMessageWin("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。",
                            CUICmnMessageWin.EButtonSet.Ok, () => 
                            {
                                networkError = true;
                                rankRankingWindow.SetNoRankingDataTextActive(false);
                                OnUpdateListFail(type);
                            });
                        break;
                    // The no-data statuses clear the cache and show the no-data text without a
                    // dialog, so networkError stays false.
                    case Pb.PBRankRankingResp.Status.NO_PLAYER_RANKING_DATA:
                        OnUpdateListFail(type);
                        rankRankingWindow.SetNoRankingDataTextActive(true);
                        break;
                    case Pb.PBRankRankingResp.Status.NO_RANK_RANKING_DATA:
                        OnUpdateListFail(type);
                        rankRankingWindow.SetNoRankingDataTextActive(true);
                        break;

                }
            });
    }

    /// <summary>
    /// Empties the shown list and this type's cache and drops its loaded flag, so the next click
    /// retries. currentRankRankingList is cleared only for SELF and TOP_TEN, the two lists it can
    /// hold.
    /// </summary>
    private void OnUpdateListFail(Pb.PBRankRanking.RankingListType type)
    {
        rankRankingWindow.DisableServerBasedUI();
        listController.SetDataList(new List<RankRankingEntryData>());

        switch (type)
        {
            case Pb.PBRankRanking.RankingListType.SELF:
                selfRankingList.Clear();
                currentRankRankingList.Clear();
                selfRankingListInited = false;
                break;
            case Pb.PBRankRanking.RankingListType.S_RANK:
                sRankRankingList.Clear();
                sRankRankingListInited = false;
                break;
            case Pb.PBRankRanking.RankingListType.TOP_TEN:
                top10RankingList.Clear();
                currentRankRankingList.Clear();
                top10RankingListInited = false;
                break;
        }
    }

    private void OnUpdateListSuccess(Pb.PBRankRankingResp pbResp, Pb.PBRankRanking.RankingListType type)
    {
        rankRankingWindow.SetNoRankingDataTextActive(false);
        var rankingList = CopyRankingDataFromServer(pbResp.RankRankingDataList);
        // The new list is shown for every type before it is cached below.
        listController.SetDataList(rankingList);


        switch (type)
        {
            case Pb.PBRankRanking.RankingListType.SELF:
                selfRankingList = rankingList;
                selfRankingListInited = true;
                // A separate copy is needed because OnUpdateListFail clears
                // currentRankRankingList, which would otherwise also empty the cached list.
                currentRankRankingList = new List<RankRankingEntryData>();
                currentRankRankingList.AddRange(rankingList);

                // Must run before SetDataListFocus, which reads the myIndexInList set here.
                UpdateMyRankingData(selfRankingList);
                listController.SetDataListFocus(selfRankingList, myIndexInList);
                selfRankingUpdateTime = pbResp.UpdateTime;
                rankRankingWindow.SetUpdateTime(selfRankingUpdateTime);

                break;
            case Pb.PBRankRanking.RankingListType.S_RANK:
                sRankRankingList = rankingList;
                sRankRankingListInited = true;
                sRankRankingUpdateTime = pbResp.UpdateTime;
                rankRankingWindow.SetUpdateTime(sRankRankingUpdateTime);
                break;
            case Pb.PBRankRanking.RankingListType.TOP_TEN:
                top10RankingList = rankingList;
                top10RankingListInited = true;
                currentRankRankingList = new List<RankRankingEntryData>();
                currentRankRankingList.AddRange(rankingList);
                top10RankingUpdateTime = pbResp.UpdateTime;
                rankRankingWindow.SetUpdateTime(top10RankingUpdateTime);
                break;
        }
    }

    /// <summary>
    /// Copies each server row field by field into a new list in the same order; an empty input
    /// gives an empty list.
    /// </summary>
    private List<RankRankingEntryData> CopyRankingDataFromServer(List<Pb.PBRankRankingResp.RankRankingData> list)
    {
        var rankingDataList = new List<RankRankingEntryData>();
        for (int i = 0; i < list.Count; i++)
        {
            var data = new RankRankingEntryData();
            data.PlayerID = list[i].PlayerId;
            data.PlayerName = list[i].PlayerName;
            data.PrevRankRanking = list[i].PreRankRanking;
            data.RankRanking = list[i].RankRanking;
            data.Rating = list[i].Rating;
            data.ClanName = list[i].ClanName;

            rankingDataList.Add(data);
        }
        return rankingDataList;
    }

    /// <summary>
    /// Uses the first row whose PlayerID matches the saved user ID; if no row matches,
    /// myIndexInList and the rank labels keep their earlier values. The change is the current rank
    /// minus the previous one, so rank 12 after 15 gives -3.
    /// </summary>
    private void UpdateMyRankingData(List<RankRankingEntryData> list)
    {
        SUserId userID = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId;
        var playerID = CNetworkManager.GetLongUserId(userID);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].PlayerID == playerID)
            {
                myIndexInList = i;
                var rank = list[i].RankRanking;
                var prevRank = list[i].PrevRankRanking;
                var changed = rank - prevRank;

                rankRankingWindow.SetCurrentRanking(rank);
                rankRankingWindow.SetRankingChangeInfo(changed);
                break;
            }
        }
    }

    /// <summary>
    /// Ignores the click unless the window reports the SELF tab as selected. The tab sound is
    /// skipped once while duringTabInit is set, and the flag is then cleared.
    /// </summary>
    public void OnClickSelfTab()
    {
        if (!rankRankingWindow.IsSelfRankingTab)
        {
            return;
        }
        
        if (rankRankingWindow.duringTabInit)
        {
            rankRankingWindow.duringTabInit = false;
        }
        else
        {
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        }

        // A loaded cache is shown again, focused on the player's row; otherwise a request is sent,
        // and on success the response path does the same work.
        if (!selfRankingListInited)
        {
            InitSelfRankingList();
        }
        else
        {
            listController.SetDataList(selfRankingList);
            listController.SetDataListFocus(selfRankingList, myIndexInList);
            currentRankRankingList = new List<RankRankingEntryData>();
            currentRankRankingList.AddRange(selfRankingList);
            rankRankingWindow.SetUpdateTime(selfRankingUpdateTime);
            rankRankingWindow.SetNoRankingDataTextActive(false);
        }
    }

    /// <summary>
    /// Same flow as OnClickSelfTab for TOP_TEN, without focusing a row.
    /// </summary>
    public void OnClickTop10Tab()
    {
        if (!rankRankingWindow.IsTop10RankingTab)
        {
            return;
        }

        if (rankRankingWindow.duringTabInit)
        {
            rankRankingWindow.duringTabInit = false;
        } 
        else
        {
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        }

        
        if (!top10RankingListInited)
        {
            InitTop10RankingList();
        }
        else
        {
            listController.SetDataList(top10RankingList);
            rankRankingWindow.SetUpdateTime(top10RankingUpdateTime);
            currentRankRankingList = new List<RankRankingEntryData>();
            currentRankRankingList.AddRange(top10RankingList);
            rankRankingWindow.SetNoRankingDataTextActive(false);
        }

    }

    /// <summary>
    /// Shows currentRankRankingList again rather than sending a new request.
    /// </summary>
    public void OnClickSelfRankingButton()
    {
        rankRankingWindow.SetAboutRankingImgActive(false);
        rankRankingWindow.SetButtonGroupInteractable(EButtonType.MyRanking);
        rankRankingWindow.SetTitleRankIcon(myRank);

        if (myRank == 8)
        {
            rankRankingWindow.SetGRankTextActive(true);
            rankRankingWindow.SetRankingTabsActive(false);
            rankRankingWindow.SetNoRankingDataTextActive(false);
            rankRankingWindow.DisableServerBasedUI();
            listController.SetDataList(new List<RankRankingEntryData>());
        }
        else
        {
            rankRankingWindow.SetGRankTextActive(false);
            rankRankingWindow.SetRankingTabsActive(true);
            listController.SetDataList(currentRankRankingList);
            bool noData = currentRankRankingList.Count == 0;
            // The no-data text is shown only for an empty list that did not come from a network
            // error, so a list left empty by a failed request shows no text.
            rankRankingWindow.SetNoRankingDataTextActive(noData && !networkError);
        }
    }

    public void OnClickSRankRankingButton()
    {
        rankRankingWindow.SetAboutRankingImgActive(false);
        rankRankingWindow.SetButtonGroupInteractable(EButtonType.SRanking);
        rankRankingWindow.SetRankingTabsActive(false);
        rankRankingWindow.SetGRankTextActive(false);
        rankRankingWindow.SetNoRankingDataTextActive(false);
        rankRankingWindow.SetTitleRankIcon(1);

        // S_RANK shows no tabs and is loaded on its first click; it never enters
        // currentRankRankingList.
        if (!sRankRankingListInited)
        {
            InitSRankRankingList();
        }
        else
        {
            listController.SetDataList(sRankRankingList);
            rankRankingWindow.SetUpdateTime(sRankRankingUpdateTime);
        }
    }

    public void OnClickAboutRankingButton()
    {
        rankRankingWindow.SetAboutRankingImgActive(true);
        rankRankingWindow.SetButtonGroupInteractable(EButtonType.AboutRanking);
        rankRankingWindow.SetRankingTabsActive(false);
        rankRankingWindow.SetGRankTextActive(false);
        rankRankingWindow.SetNoRankingDataTextActive(false);
        rankRankingWindow.SetTitleRankIcon(-1);
        // No server data is shown while the about image is up.
        rankRankingWindow.DisableServerBasedUI();
    }


    public void OnClickCloseButton()
    {
        // Pops the back action pushed by OpenRankRanking, so a close by button leaves the history
        // as it was before opening.
        BackHistoryManager.Instance.PopAction();
        rankRankingWindow.Close();
        if (isInHomeScene)
        {
            HomeSceneSleepController.Instance.enabled = true;
        }
    }
}
