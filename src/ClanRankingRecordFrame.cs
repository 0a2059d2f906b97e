/*
 * Runs the clan ranking screen: opening it requests a ranking from the server, and choosing a
 * banner requests the ranking with that banner's id. The response handler rebuilds the banner and
 * ranking row lists and hands them to their scroll controllers, or shows an error window on
 * failure. Tapping a row calls OpenClanInfoWindow, which fills the ClanInfomation component on the
 * shared message window and wraps the clan's members for its member list. It then opens the window
 * through a coroutine that waits until the window reports Opened. The button set depends on
 * whether the player already belongs to a clan.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

public class ClanRankingRecordFrame : CClan_BaseFrame {

    [SerializeField] private CUICmnMessageWin clanInfoWindow;                     //クランや管理する確認ウィンドウ        
    [SerializeField] private ClanRankingRecordContoroller m_RankingContoroller;  //クランランキングのスクロールコントローラー
    [SerializeField] private BannerScrollController m_BannerContoroller;
    [SerializeField] private CClan_Root root;                                      //ルートのコンポーネント


    private List<ClanRankingRecordNodeBase> m_RankingRecDataList = new List<ClanRankingRecordNodeBase>();//クランランキングのデータリスト
    private string checkClanName;                      //クランの名前
    private int checkClanId;                           //クランのid

    private List<BannerScrollNodeBase> m_BannerList = new List<BannerScrollNodeBase>();

    /// <summary>
    /// Member wrappers for the clan shown in the info window; the same list object is handed to
    /// ClanInfomation, so clearing it here also empties the panel's list.
    /// </summary>
    private List<ClanRecordMemberNodeBase> m_MemberList = new List<ClanRecordMemberNodeBase>();

    /// <summary>
    /// Each open fetches the ranking again, after the base frame has opened.
    /// </summary>
    public override void Open()
    {
        base.Open();
        RequestClanRanking();
    }

    #region [クランランキングの情報を取得する]
    public override void SetData(System.Collections.Hashtable data)
    {        
    }
    #endregion

    #region [クランウィンドウを確認するメソッド]
    /// <summary>
    /// Without an assigned window the coroutine ends at once, and no callback ever fires.
    /// </summary>
    protected IEnumerator OpenWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset,Action<int> callback)
    {
        if (!clanInfoWindow)
        {
            yield break;
        }

        clanInfoWindow.IsVisible = true;
        // Slot 0 gets the message and slot 1 is blanked, so text left from an earlier use does not
        // show.
        clanInfoWindow.SetMessageText(0, message);
        clanInfoWindow.SetMessageText(1, string.Empty);
        clanInfoWindow.ButtonSet = buttonset;
        // A click closes the window first; only after the close completes is the button id
        // reported and the window hidden.
        clanInfoWindow.OnButtonClickCallback = (int buttonId) =>
        {
            clanInfoWindow.Close(() => {
                callback(buttonId);
                clanInfoWindow.IsVisible = false;
            });
        };

        clanInfoWindow.Open();

        // Keeps the coroutine alive until the window has opened.
        while (clanInfoWindow.WindowState != CUICmnMessageWin.EWindowState.Opened)
        {
            yield return null;
        }

    }

    public void OpenClanInfoWindowOk(string message, Action okCallback)
    {
        // Members of a clan get an Ok-only window and others get Ok and Cancel. In both cases the
        // callback ignores the button id, so okCallback runs for either button.
        if(root.BelongClan() == true)
        {
            StartCoroutine(OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok, (int buttonId) =>{
                okCallback();
            }));
        }
        else
        {
            StartCoroutine(OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.OkCancel, (int buttonId) =>{
                okCallback();
            }));
        }
    }

    //クランの確認画面
    public void OpenClanInfoWindow(ClanRankingRecordNodeBase inClanData)
    {
        ClanRankingRecordNodeBase tmpClan = inClanData;
        // The info panel is a component on the message window's own GameObject, so the clan data
        // is written into it before the window opens.
        ClanInfomation info = clanInfoWindow.GetComponent<ClanInfomation>();
        info.InfoInit();
        info.VisibleMemberButton();
        // Routes the panel's join button to the ranking handler.
        info.SetCallBackClanRanking();
        info.SetClanClanMotto(tmpClan.Motto);
        info.SetClanRequirement(tmpClan.Requirement);
        info.SetClanLocation(tmpClan.Place.ToString());
        info.SetClanFrequency(tmpClan.Frequency);
        info.SetClanId(inClanData.ClanId);
        info.SetBgEmblem(tmpClan.BgEmblemPath);
        info.SetEmblem(tmpClan.MainEmblemPath);
        info.SetClanName(tmpClan.Name);

        // Rebuilt on each open: every protobuf member is wrapped in a ClanRecordMemberNodeBase for
        // the member scroll list.
        m_MemberList.Clear();
        tmpClan.ClanMemberList.ForEach(data =>
        {
            ClanRecordMemberNodeBase member = new ClanRecordMemberNodeBase();
            member.SetData(data);
            m_MemberList.Add(member);
            
        });

        info.SetMember(m_MemberList);

        checkClanId = tmpClan.ClanId;
        // The clan name becomes the window message; the empty callback means nothing further
        // happens here when a button closes the window.
        OpenClanInfoWindowOk(tmpClan.Name, () =>
        {
        });
    }

    #endregion

    #region [クランランキングを受信するメソッド]
    protected void ReceiveClanRanking(object obj)
    {
        // Both backing lists are emptied before the status is checked, so they are emptied even
        // when the response reports failure.
        m_RankingRecDataList.Clear();
        m_BannerList.Clear();

        Pb.PBClanRankingRecResp res =  obj as Pb.PBClanRankingRecResp;

        switch (res.status)
        {
            case Pb.PBClanRankingRecResp.Status.SUCCESS:
                Debug.Log("成功しています");
                Hashtable data = new Hashtable();
                res.Banner.ForEach(banner =>
                {
                    Hashtable bannerData = new Hashtable();
                    bannerData["ranking_id"] = banner.RankingId;
                    bannerData["image_pass"] = banner.ImagePass;

                    BannerScrollNodeBase node = new BannerScrollNodeBase();
                    node.SetData(bannerData);
                    m_BannerList.Add(node);

                });

                m_BannerContoroller.SetDataList(m_BannerList, true);

                // Ranks follow response order: the counter is increased before it is stored, so
                // the first clan gets rank 1 and the third gets rank 3.
                int rank = 0;
                res.Clans.ForEach(clan =>
                {
                    Hashtable ranRec = new Hashtable();
                    rank++;
                    ranRec["rank"] = rank;
                    ranRec["name"] = clan.Name;
                    ranRec["motto"] = clan.Motto;
                    // Enum values are turned into display strings here, so the node keeps text
                    // rather than codes.
                    ranRec["place"] = CGameInfo_Clan.GetLocationString((int)clan.place);
                    ranRec["requirement"] = CGameInfo_Clan.GetRequirementString((int)clan.requirement);
                    ranRec["frequency"] = CGameInfo_Clan.GetFrequencyString((int)clan.frequency);
                    ranRec["clan_point"] = clan.ClanPoint;
                    ranRec["main_emblem_path"] = clan.MainEmblemPath;
                    ranRec["bg_emblem_path"] = clan.BgEmblemPath;
                    // The member list goes in unchanged; ClanRankingRecordNodeBase casts it back
                    // to a member list and scans it for the leader.
                    ranRec["members"] = clan.Members;

                    ClanRankingRecordNodeBase node1 = new ClanRankingRecordNodeBase();
                    node1.SetData(ranRec);
                    m_RankingRecDataList.Add(node1);
                    m_RankingContoroller.SetDataList(m_RankingRecDataList,true);
                });

                break;
            // Failure shows a generic error window; any other status shows nothing.
            case Pb.PBClanRankingRecResp.Status.FAILURE:
                OpenCommonWindowOk("不明なエラー", () => { 

                });   
                break;
        }


    }
    #endregion

    #region [クランランキング受信失敗]
    protected void FiledClanRanking()
    {

    }
    #endregion

    #region [クランランキング受信リクエスト]
    /// <summary>
    /// GetRecord 0 is sent when no banner has been chosen; RequestServerAccess sends the reply to
    /// ReceiveClanRanking, or calls FiledClanRanking on failure.
    /// </summary>
    protected void RequestClanRanking()
    {
        Pb.PBClanRankingRec req = new Pb.PBClanRankingRec();
        req.GetRecord = 0;
        StartCoroutine(RequestServerAccess(req, ReceiveClanRanking, FiledClanRanking));
    }

    /// <summary>
    /// Banner variant: sends the tapped banner's RankingId, so the same handler replaces the lists
    /// with that ranking.
    /// </summary>
    public void RequestClanRanking(BannerScrollNode inData)
    {
        Pb.PBClanRankingRec req = new Pb.PBClanRankingRec();
        req.GetRecord = inData.CacheData.RankingId;
        StartCoroutine(RequestServerAccess(req, ReceiveClanRanking, FiledClanRanking));
    }
    #endregion
}
