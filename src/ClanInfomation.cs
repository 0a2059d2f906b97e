/*
 * Fills and drives the clan detail panel that sits on a message window. Callers push the motto,
 * requirement, frequency, location, emblems, id, name and members through setters, then choose
 * which screen handles joining. A join press runs the stored callback, which forwards the stored
 * clan id to either the search list or the ranking frame. The panel switches between the detail
 * view and a member list, and hands the stored members to the member scroll controller when the
 * list is shown. Each setter only overwrites a field or a UI value, so the setters can run in any
 * order before the window opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClanInfomation : CClan_ServerAccess {


    //文言
    [SerializeField] private Text m_ClanMotto;//クランモットー
    [SerializeField] private Text m_Requirement;//クラン参加条件（即答、条件付き、参加申請制)
    [SerializeField] private Text m_ClanFrequency;//クラン参加頻度（活動的、たまに参加、時々参加）
    [SerializeField] private Text m_ClanLocation;//クラン地域設定（指定なし、日本のみ、海外のみ）
    [SerializeField] private Image bgEmblem;//背景エンブレム
    [SerializeField] private Image emblem;//エンブレム
    [SerializeField] private Text joinWord;

    private int clanId;//クランID
    private bool alreadyApply;//申請の有無
    private string clanName;//クラン名
    [SerializeField] CClan_SearchList ClanList;//クランリスト
    [SerializeField] CranRankingFrame ClanRanking;
    [SerializeField] ClanRecordMemberContoroller memberContoroller;
    [SerializeField] GameObject clanDetail;
    [SerializeField] GameObject memberDetail;
    [SerializeField] GameObject memberButton;
    List<ClanRecordMemberNodeBase> clanMemberList = new List<ClanRecordMemberNodeBase>();
    
    /// <summary>
    /// Holds the join handler chosen by SetCallBackSerchList or SetCallBackClanRanking; JoinClan
    /// invokes it, so one of them has to run before the join button is pressed.
    /// </summary>
    System.Action callBack;
    

    /// <summary>
    /// Resets to the detail view with the member panel and its button hidden, so each fill starts
    /// from the same layout.
    /// </summary>
    public void InfoInit()
    {
        clanDetail.SetActive(true);
        memberDetail.SetActive(false);
        memberButton.SetActive(false);
    }

    public void VisibleMemberButton()
    {
        memberButton.SetActive(true);
    }

    //コールバック
    public void SetCallBackSerchList()
    {
        Debug.Log("Serch");
        callBack = OnJoinClanSerchList;
    }
    public void SetCallBackClanRanking()
    {
        Debug.Log("ClanRanking");
        callBack = OnJoinClanRanking;
    }

    public void SetClanClanMotto(string inMotto)//クランモットー
    {
        m_ClanMotto.text = inMotto;
    }

    public void SetClanRequirement(string inRequirement)//クラン参加条件（即答、条件付き、参加申請制)
    {
        m_Requirement.text= inRequirement;
    }

    public void SetClanFrequency(string inFrequency)//クラン参加頻度（活動的、たまに参加、時々参加）
    {
        m_ClanFrequency.text= inFrequency;
    }

    /// <summary>
    /// Stores the flag and writes the join label as rich text: an orange applied label when already
    /// applied, otherwise a white join-application label.
    /// </summary>
    public void SetAlreadyApply(bool inAlreadyApply)//申請の有無
    {
        alreadyApply = inAlreadyApply;

        string text;

        if (alreadyApply)
        {
            text = string.Format("<color=#ffa500ff>{0}</color>", "申請済み");
        }
        else
        {
            text = string.Format("<color=#ffffffff>{0}</color>", "加入申請");
        }

        joinWord.text = text;
    }

    public void SetClanLocation(string inLocation)//クラン地域設定（指定なし、日本のみ、海外のみ）
    {
        m_ClanLocation.text = inLocation;
    }

    /// <summary>
    /// This overload copies the sprite from an existing Image; the string overloads below load the
    /// sprite by resource path instead.
    /// </summary>
    public void SetBgEmblem(Image inBgEmblem)
    {
        bgEmblem.sprite = inBgEmblem.sprite;
    }

    public void SetEmblem(Image inEmblem)
    {
        emblem.sprite = inEmblem.sprite;
    }

    public void SetBgEmblem(string inBgEmblemPath)
    {
        bgEmblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(inBgEmblemPath);
    }

    public void SetEmblem(string inBgEmblemPath)
    {
        emblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(inBgEmblemPath);
    }

    /// <summary>
    /// Keeps the caller's list reference, not a copy; the ranking frame passes its own
    /// m_MemberList, which it clears and refills on each open.
    /// </summary>
    public void SetMember(List<ClanRecordMemberNodeBase> inList)
    {
        clanMemberList = inList; 
    }
    

    public void SetClanId(int inClanId)
    {
        clanId= inClanId;
    }

    public void JoinClan()
    {
        callBack();
    }

    public void OnJoinClanSerchList()
    {
        ClanList.OnJoinClan(clanId);
    }

    public void OnJoinClanRanking()
    {
        // Sends the id and name set earlier, so SetClanId and SetClanName must run for the current
        // clan before a join press.
        ClanRanking.RequestJoinClan(clanId,clanName);
    }

    public void SetClanName(string inName)
    {
        clanName = inName;
    }

    public void ChangeInfo()
    {
        // Decides by whether the detail panel is active: if it is, switch to the member panel and
        // load the stored members into the scroll controller; otherwise switch back without
        // touching the list.
        if (clanDetail.GetActive())
        {

            clanDetail.SetActive(false);
            memberDetail.SetActive(true);
            memberContoroller.SetDataList(clanMemberList, true);
        }
        else
        {
            clanDetail.SetActive(true);
            memberDetail.SetActive(false);
        }
    }
    
}
