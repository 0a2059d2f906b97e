/*
 * Shows the clan ranking list and lets the player open a clan's details and apply to join. Open
 * clears m_RankingDataList and, unless firstonly is set, sends a ranking request.
 * ReceiveClanRanking turns the reply into nodes for the scroll controller and the top-three
 * emblems. OpenClanInfoWindow fills the ClanInfomation component and opens clanInfoWindow through
 * the OpenWindowInternal coroutine. RequestJoinClan sends a join request whose reply
 * ReceiveJoinClan reports in a common window, using the shared checkClanId and checkClanName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CranRankingFrame : CClan_BaseFrame
{
    /// <summary>
    /// Filled by ReceiveClanRanking in server order and cleared by Open, so index i holds rank i+1,
    /// which the Rank*InfoOpen handlers and SetRankingEmblem depend on.
    /// </summary>
    List<ClanRankingScrollNodeBase> m_RankingDataList = new List<ClanRankingScrollNodeBase>();
    
    [SerializeField]
    private CUICmnMessageWin clanInfoWindow;

    [SerializeField] 
    private ClanRankingScrollContoroller m_RankingContoroller;

    [SerializeField] 
    private CClan_Root root;

    private bool firstonly;

    [SerializeField]
    private Image[] mRankingEmblem;

    [SerializeField]
    private Image[] mRankingBgEmblem;

    private string checkClanName;

    private int checkClanId;

    private const int RankingTop3 = 3;
    /// <summary>
    /// Loads sprites for at most the first three nodes; both image arrays need a slot for each
    /// entry loaded.
    /// </summary>
    private void SetRankingEmblem()
    {
        for (int i = 0; i < RankingTop3 && i < m_RankingDataList.Count; i++)
        {
            mRankingEmblem[i].sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(m_RankingDataList[i].MainEmblemPath);
            mRankingBgEmblem[i].sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(m_RankingDataList[i].BgEmblemPath);  
        }
    }
    
    /// <summary>
    /// Indexes directly, so at least one node must be loaded; Rank2InfoOpen likewise needs two,
    /// while Rank3InfoOpen checks the count first.
    /// </summary>
    public void Rank1InfoOpen()
    {
        OpenClanInfoWindow(m_RankingDataList[0]);
    }

    public void Rank2InfoOpen()
    {
        OpenClanInfoWindow(m_RankingDataList[1]);
    }

    public void Rank3InfoOpen()
    {
        if (m_RankingDataList.Count <= 2 || m_RankingDataList[2].IsNull())
        {
            return;
        }
        OpenClanInfoWindow(m_RankingDataList[2]);
    }
    public override void Open()
    {
        base.Open();
        // Clearing here keeps nodes from a new reply from being appended after the old ones.
        m_RankingDataList.Clear();
        if (firstonly)
        {
            m_RankingContoroller.UpdateAllListNode();
        }
        else
        {
            RequestClanRanking();    
        }
       
    }

    public override void SetData(Hashtable data)
    {
   
    }

    protected IEnumerator OpenWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset, Action<int> callback)
    {
        if (!clanInfoWindow)
        {
            yield break;
        }

        this.clanInfoWindow.IsVisible = true;
        this.clanInfoWindow.SetMessageText(0, message);
        this.clanInfoWindow.SetMessageText(1, string.Empty);
        this.clanInfoWindow.ButtonSet = buttonset;
        // On any button the window closes first; the caller's callback runs and the window is
        // hidden only inside Close's completion callback.
        this.clanInfoWindow.OnButtonClickCallback = (buttonId) =>
        {
            this.clanInfoWindow.Close(() =>
            {
                callback(buttonId);
                this.clanInfoWindow.IsVisible = false;
            });
        };
        this.clanInfoWindow.Open();

        // The coroutine ends once the window reports Opened, not after a button press.
        while (this.clanInfoWindow.WindowState != CUICmnMessageWin.EWindowState.Opened)
        {
            yield return null;
        }
    }
    
    public void OpenClanInfoWindowOk(string message, Action okCallback)
    {
        // Membership only changes the buttons: Ok for a clan member and OkCancel otherwise.
        // buttonId is ignored in both cases, so any button runs okCallback.
        if (root.BelongClan())
        {
            StartCoroutine(OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok, (buttonId) =>
            {
                okCallback();
            }));
        }
        else
        {
            StartCoroutine(OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.OkCancel, (buttonId) =>
            {
                okCallback();
            }));
        }
        
    }

    public void OpenClanInfoWindow(ClanRankingScrollNodeBase inClanData)
    {
        ClanRankingScrollNodeBase nodeData = inClanData;
        // The ClanInfomation component sits on clanInfoWindow's GameObject, so the details are
        // filled before the window opens with the clan name as its message.
        ClanInfomation clanInfo = clanInfoWindow.GetComponent<ClanInfomation>();
        clanInfo.InfoInit();
        clanInfo.SetCallBackClanRanking();
        clanInfo.SetClanClanMotto(nodeData.Motto);
        clanInfo.SetClanRequirement(nodeData.Requirement);
        clanInfo.SetClanLocation(nodeData.Place.ToString());
        clanInfo.SetClanFrequency(nodeData.Frequency);
        clanInfo.SetAlreadyApply(nodeData.ApplyFlg);
        clanInfo.SetClanId(inClanData.ClanId);
        clanInfo.SetBgEmblem(nodeData.BgEmblemPath);
        clanInfo.SetEmblem(nodeData.MainEmblemPath);
        clanInfo.SetClanName(nodeData.Name);
        // ReceiveJoinClan marks the node whose ClanId matches this value, so a join reply applies
        // to the clan whose window was opened last. RequestJoinClan's inClanId goes only into the
        // request.
        checkClanId = nodeData.ClanId;

        OpenClanInfoWindowOk(nodeData.Name, () =>
        {
      
        });
    }
    
    protected void ReceiveClanRanking(object obj)
    {
        var res = obj as Pb.PBClanRankingResp;

        switch (res.status)
        {
            case Pb.PBClanRankingResp.Status.SUCCESS:
                Debug.Log("成功しています");
                Hashtable hash = new Hashtable();
                int rank = 0;
                // Ranks follow the server's list order from 1, so the third clan received gets
                // rank 3.
                res.ClanList.ForEach((clan) =>
                    {
                        Hashtable hash2 = new Hashtable();
                     
                        rank++;
                        hash2["rank"] = rank;
                        hash2["name"] = clan.Name;
                        hash2["motto"] = clan.Motto;
                        hash2["member_now"] = clan.MemberNum;
                        hash2["member_max"] = clan.MemberMaxNum;
                        hash2["location_id"] = (int)clan.place;
                        hash2["location"] = CGameInfo_Clan.GetLocationString((int)clan.place);
                        hash2["frequency_id"] = (int)clan.frequency;
                        hash2["frequency"] = CGameInfo_Clan.GetFrequencyString((int)clan.frequency);
                        hash2["requirement_id"] = (int)clan.requirement;
                        hash2["requirement"] = CGameInfo_Clan.GetRequirementString((int)clan.requirement);
                        hash2["apply"] = clan.ApplyFlg;
                        hash2["clan_id"] = clan.ClanId;
                        hash2["clan_point"] = clan.ClanPoint;
                        hash2["bg_emblem_path"] = clan.BgEmblemPath;
                        hash2["main_emblem_path"] = clan.MainEmblemPath;
                        hash2["change_rank"] = clan.ChangeRank;

               
                        ClanRankingScrollNodeBase clanNode = new ClanRankingScrollNodeBase();
                        clanNode.SetData(hash2);
                        m_RankingDataList.Add(clanNode);
                    }
                );
                    
                m_RankingContoroller.SetDataList(m_RankingDataList,true);
                SetRankingEmblem();
				break;
            case Pb.PBClanRankingResp.Status.FAILURE:
                // Statuses other than SUCCESS and FAILURE take no action.
                OpenCommonWindowOk("不明なエラー",()=>{ });
                break;
        }
        
    }
    protected void RequestClanRanking()
    {
        var req = new Pb.PBClanRanking();
        StartCoroutine(RequestServerAccess(req, ReceiveClanRanking, FiledClanRanking));
    }
    protected void FiledClanRanking()
    {

    }
    
    protected void ReceiveJoinClan(object obj)
    {
        var res = obj as Pb.PBJoinClanResp;
        switch (res.status)
        {
            case Pb.PBJoinClanResp.Status.SUCCESS:
                // The ApplyFlg update runs in the callback passed to OpenCommonWindowOk, not at
                // once, and matches nodes by checkClanId.
                OpenCommonWindowOk(checkClanName +"に参加申請を送りました。",()=>
                {
                    m_RankingDataList.ForEach(data =>
                    {
                        if (data.ClanId == checkClanId)
                        {
                            
                            data.SetApplyFlg(true);
                        }
                    });
                });
                break;
            case Pb.PBJoinClanResp.Status.ERROR_CLAN_NOT_FOUND:
                OpenCommonWindowOk("申請しようとしたクランが存在しません。",()=>{ });
                break;
            case Pb.PBJoinClanResp.Status.ERROR_CLAN_MEMBER_OVER:
                OpenCommonWindowOk("申請しようとしたクランに空きがないため\n参加申請することができませんでした。",()=>{  });
                break;
            case Pb.PBJoinClanResp.Status.ERROR_CLAN_BELONG_ALREADY:
                // This is the only error case whose callback does more than close: it reloads the
                // clan root.
                OpenCommonWindowOk("すでにクランに所属しています。\nクランページに移動します。",()=>{
                    CGameInfo_Clan.ReloadClanRoot();
                });
                break;
            case Pb.PBJoinClanResp.Status.ERROR_CLAN_NO_JOIN:
                OpenCommonWindowOk("申請しようとしたクランには参加することはできません。",()=>{ });
                break;
            case Pb.PBJoinClanResp.Status.ERROR_CLAN_APPLY_ALREADY:
                OpenCommonWindowOk(checkClanName +"にはすでに参加申請をしています。",()=>{ });
                break;
            case Pb.PBJoinClanResp.Status.ERROR_EXCEED_APPLICATIONS_NUMBER:
                OpenCommonWindowOk("申請数上限まで申請済みです。\n申請したクランの返答をお待ち下さい。\n\n※ 申請は２４時間で自動で解除されます",()=>{ });
                break;
        }
    }
    public void RequestJoinClan(int inClanId, String inClanName)
    {
        var req = new Pb.PBJoinClan();
        req.ClanId = inClanId;
        // The name is kept so the reply messages in ReceiveJoinClan can include it.
        checkClanName = inClanName;
        StartCoroutine(RequestServerAccess(req, ReceiveJoinClan, FiledJoinClan));
    }
    protected void FiledJoinClan()
    {

    }
}
