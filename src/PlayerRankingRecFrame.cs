/*
 * Shows a second ranking view with a banner strip. Open requests RankingId 0, and picking a banner
 * requests the ranking with that banner's id. ReceiveRecRanking clears both lists and rebuilds the
 * rows from the players and the banner nodes from the banners. Ranks count from 1 in reply order,
 * and each row carries its detail block. Each list is then passed to its scroll controller.
 * OpenPlayerInfo builds a player pop-up directly from a row's cached data, without another server
 * request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Pb;

public class PlayerRankingRecFrame : CClan_BaseFrame
{
    [SerializeField]
    PlayerRankingRecScrollController m_RankingContoroller;

    [SerializeField]
    BannerScrollController m_BannerContoroller;

    bool firstonly = false;

    //遷移先クランID、クラン名は以下に入れておいて、
    private string checkClanName;
    private int checkClanId;
    static System.Action cpq;

    /// <summary>
    /// Both lists are reused on every reply and handed to the scroll controllers as the same
    /// instances.
    /// </summary>
    List<PlayerRankingRecScrollNodeBase> m_RankingDataList = new List<PlayerRankingRecScrollNodeBase>();
    List<BannerScrollNodeBase> m_BannerList = new List<BannerScrollNodeBase>();

    public override void Open()
    {
        base.Open();
        RequestRecRanking();
    }

    public override void SetData(System.Collections.Hashtable data)
    {
    }

    /// <summary>
    /// inData.detail is dereferenced for the introduction and the battle stats, so it must be
    /// non-null for this call to succeed.
    /// </summary>
    public void OpenPlayerInfo(PlayerRankingRecScrollNodeBase inData)
    {
        CMyPageData myPageData = new CMyPageData();
        CUserClanData userClanData = new CUserClanData();
        myPageData.m_UserName = inData.PlayerName;
        myPageData.m_ClanName = inData.ClanName;
        myPageData.m_PlayerComment = inData.detail.Introduction;
        myPageData.m_PlayCharacter = (ECharacter)inData.LastCharacterId;
        myPageData.m_FavoriteCharacter = (ECharacter)inData.LastCharacterId;
        // The win count comes from the row itself; the other battle stats come from the detail
        // block.
        myPageData.m_MultiBattleHistory.m_TotalMatchWinCount = (uint)inData.Win;
        myPageData.m_MultiBattleHistory.m_TotalMatchMvpCount = (uint)inData.detail.TotalMatchMvpCount;
        myPageData.m_MultiBattleHistory.m_TotalPlayerKillCount = (uint)inData.detail.TotalPlayerKillCount;
        myPageData.m_MultiBattleHistory.m_TotalPlayerHeadShotKillCount = (uint)inData.detail.TotalPlayerHeadShotKillCount;
        myPageData.m_MultiBattleHistory.m_BestPlayerContinuousKillCount = (uint)inData.detail.BestPlayerContinousKillCount;
        myPageData.m_MultiBattleHistory.m_TotalFieldObjectKillCount = (uint)inData.detail.TotalFieldObjectKillCount;

        //一時的に加入状態とする
        userClanData.joinClan = true;
        userClanData.clanName = myPageData.m_ClanName;
        userClanData.clanPosition = EClanPosition.Member;

        // As in PlayerRanking, the pop-up gets a null argument and an empty callback and is
        // activated here.
        var dynamicMyPage = CUI_MyPage.GetInstancePlayerPop(myPageData, userClanData, null, () => { });
        dynamicMyPage.gameObject.SetActive(true);
    }

    protected void ReceiveRecRanking(object obj)
    {
        PBPlayerRankingRecResp pbResp = obj as PBPlayerRankingRecResp;
        System.Collections.Hashtable data = new System.Collections.Hashtable();
        //0は受信のみ成功
        if (pbResp.status == PBPlayerRankingRecResp.Status.SUCCESS)
        {
            int rank = 0;
            // The lists are cleared only on SUCCESS, so any other status keeps the previous rows
            // and banners.
            m_RankingDataList.Clear();
            m_BannerList.Clear();
            pbResp.Players.ForEach((player) =>
            {
                Hashtable personal_data = new Hashtable();
                rank++;
                personal_data["rank"] = rank;
                personal_data["player_id"] = player.PlayerId;
                personal_data["name"] = player.Name;
                personal_data["level"] = player.Level;
                personal_data["win"] = player.Win;
                personal_data["lose"] = player.Lose;
                personal_data["battle_point"] = player.BattlePoint;
                personal_data["last_character_id"] = player.LastCharacterId;
                // The detail is stored as an object and cast back to PlayerDetail in the node's
                // SetData.
                personal_data["player_detail"] = player.Detail;

                // Clan-less players get empty strings, so the node's ToString calls never receive
                // null, and Emblem is read only when a clan name exists.
                if (string.IsNullOrEmpty(player.ClanName))
                {
                    personal_data["clan_name"] = string.Empty;
                    personal_data["bg_emblem_path"] = string.Empty;
                    personal_data["main_emblem_path"] = string.Empty;
                }
                else
                {
                    personal_data["clan_name"] = player.ClanName;
                    personal_data["main_emblem_path"] = player.Emblem.MainEmblemPath;
                    personal_data["bg_emblem_path"] = player.Emblem.BgEmblemPath;
                }

                var node = new PlayerRankingRecScrollNodeBase();
                node.SetData(personal_data);
                m_RankingDataList.Add(node);
            });
            m_RankingContoroller.SetDataList(m_RankingDataList);

            // Banners are rebuilt on every reply, including replies to a banner selection.
            pbResp.Banner.ForEach((banner) =>
            {
                Hashtable banner_data = new Hashtable();

                banner_data["ranking_id"] = banner.RankingId;
                banner_data["image_pass"] = banner.ImagePass;

                var bannerNode = new BannerScrollNodeBase();
                bannerNode.SetData(banner_data);
                m_BannerList.Add(bannerNode);
            });
            m_BannerContoroller.SetDataList(m_BannerList);
        }
    }

    protected void FiledPlayerRanking()
    {
    }

    protected void FailedPlayerInfo()
    {
    }

    protected void RequestRecRanking()
    {
        PBPlayerRankingRec pbReq = new PBPlayerRankingRec();
        // The first request on Open always asks for RankingId 0.
        pbReq.RankingId = 0;

        // FiledClanRanking is the failure callback for both request paths.
        StartCoroutine(RequestServerAccess(pbReq, ReceiveRecRanking, FiledClanRanking));
    }

    /// <summary>
    /// The selected banner's RankingId picks the ranking. The reply goes through ReceiveRecRanking,
    /// which replaces both the rows and the banners.
    /// </summary>
    public void RequestRecRanking(BannerScrollNode inData)
    {
        PBPlayerRankingRec pbReq = new PBPlayerRankingRec();
        pbReq.RankingId =inData.CacheData.RankingId;

        StartCoroutine(RequestServerAccess(pbReq, ReceiveRecRanking, FiledClanRanking));
    }


    protected void FiledClanRanking()
    {
    }
}
