/*
 * Shows the player ranking page. Open clears the cached rows and, unless firstonly is true,
 * requests the ranking from the server. ReceivePlayerRanking turns each returned player into a
 * Hashtable and then into a PlayerRankingScrollNodeBase. Ranks count from 1 in reply order. It
 * hands the list to the scroll controller and then sets character images for the top three.
 * Tapping a row or a top-three slot requests that player's details. ReceivePlayerInfo maps the
 * reply into page data and opens a player pop-up, and a FAILURE reply shows a message that closes
 * this frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Pb;

public class PlayerRanking : CClan_BaseFrame
{
    [SerializeField]
    PlayerRankingScrollController m_RankingContoroller;

    [SerializeField]
    Image[] mRankingEmblem;

    [SerializeField]
    Image[] mRankingBgEmblem;

    /// <summary>
    /// When true, Open refreshes the existing list nodes instead of sending a new request.
    /// </summary>
    bool firstonly = false;

    //遷移先クランID、クラン名は以下に入れておいて、
    private string checkClanName;
    private int checkClanId;
    static System.Action cpn;

    /// <summary>
    /// Holds the rows from the latest ranking reply in rank order. Index 0 is rank 1, which the
    /// RankNInfoOpen methods and SetRankingEmblem rely on.
    /// </summary>
    List<PlayerRankingScrollNodeBase> m_RankingDataList = new List<PlayerRankingScrollNodeBase>();

    //エンブレムのロード＆シート更新
    void SetRankingEmblem()
    {
        //アイコンの画像をマイキャラから探す。
        for (int i = 0; i < 3 && i < m_RankingDataList.Count; i++)
        {
            // Covers at most the first three rows, fewer if the ranking is shorter. For each row,
            // the callback returns true for null or non-matching definitions and false once a
            // definition's CharaType equals the row's LastCharacterId.
            CMonoSingleton<CResourceManager>.Instance.DB.
                ForEachCharacterDef(
                def =>
                {
                    if (def == null)
                    {
                        Debug.Log("Nothing ChraDef");
                        return true;
                    }

                    int lastCharacterId = m_RankingDataList[i].LastCharacterId;
                    if ((int)def.CharaType == lastCharacterId)
                    {
                        Debug.Log("キャラパス　：" + def.PicResPath);

                        // The sprite is assigned only when CheckValid passes, so a failed load
                        // leaves the slot's previous sprite. mRankingEmblem needs an entry for
                        // each slot used, up to 3.
                        Sprite loadAsset = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(def.PicResPath);
                        if (loadAsset.CheckValid())
                        {
                            mRankingEmblem[i].sprite = loadAsset;
                        }
                        return false;
                    }
                    return true;
                }
            );
        }
    }

    /// <summary>
    /// Rank1InfoOpen and Rank2InfoOpen index the list without checks, so it must hold at least one
    /// and two rows respectively. Rank3InfoOpen also returns early when IsNull holds for the third
    /// row.
    /// </summary>
    public void Rank1InfoOpen()
    {
        OpenPlayerInfoWindow(m_RankingDataList[0]);
    }

    public void Rank2InfoOpen()
    {
        OpenPlayerInfoWindow(m_RankingDataList[1]);
    }

    public void Rank3InfoOpen()
    {
        if (m_RankingDataList[2].IsNull())
        {
            return;
        }

        OpenPlayerInfoWindow(m_RankingDataList[2]);
    }

    public override void Open()
    {
        base.Open();
        // Clearing here lets ReceivePlayerRanking rebuild from empty; without it, a second Open
        // would append the same players again.
        m_RankingDataList.Clear();

        if (firstonly)
        {
            m_RankingContoroller.UpdateAllListNode();
        }
        else
        {
            RequestPlayerRanking();
        }
    }

    public override void SetData(System.Collections.Hashtable data)
    {
    }

    public void OpenPlayerInfoWindow(PlayerRankingScrollNodeBase inPlayerData)
    {
        RequestPlayerInfo(inPlayerData.PlayerId);
    }

    /// <summary>
    /// Sends a PBPlayerInfo request keyed by the player id through the RequestServerAccess
    /// coroutine, with ReceivePlayerInfo and FailedPlayerInfo as its callbacks.
    /// </summary>
    protected void RequestPlayerInfo(long inPlayerId)
    {
        PBPlayerInfo pbPlayerInfo = new PBPlayerInfo();
        pbPlayerInfo.PlayerId = inPlayerId;

        StartCoroutine(RequestServerAccess(pbPlayerInfo, ReceivePlayerInfo, FailedPlayerInfo));
    }

    protected void ReceivePlayerInfo(object obj)
    {
        PBPlayerInfoResp pbResp = obj as PBPlayerInfoResp;

        // Statuses other than SUCCESS and FAILURE match no case and do nothing.
        switch (pbResp.status)
        {
            case PBPlayerInfoResp.Status.SUCCESS:
                CMyPageData myPageData = new CMyPageData();
                CUserClanData userClanData = new CUserClanData();
                myPageData.m_UserName = pbResp.PlayerName;
                myPageData.m_Exp = (ulong)pbResp.Exp;
                myPageData.m_ClanName = pbResp.ClanName;
                myPageData.m_PlayerComment = pbResp.Introduction;
                // The play character and the favorite character both come from LastCharacterId.
                myPageData.m_PlayCharacter = (ECharacter)pbResp.LastCharacterId;
                myPageData.m_FavoriteCharacter = (ECharacter)pbResp.LastCharacterId;
                myPageData.m_MultiBattleHistory.m_TotalMatchWinCount = (uint)pbResp.MultiBattle.TotalMatchWinCount;
                myPageData.m_MultiBattleHistory.m_TotalMatchMvpCount = (uint)pbResp.MultiBattle.TotalMatchMvpCount;
                myPageData.m_MultiBattleHistory.m_TotalPlayerKillCount = (uint)pbResp.MultiBattle.TotalPlayerKillCount;
                myPageData.m_MultiBattleHistory.m_TotalPlayerHeadShotKillCount = (uint)pbResp.MultiBattle.TotalPlayerHeadShotKillCount;
                myPageData.m_MultiBattleHistory.m_BestPlayerContinuousKillCount = (uint)pbResp.MultiBattle.BestPlayerContinousKillCount;
                myPageData.m_MultiBattleHistory.m_TotalFieldObjectKillCount = (uint)pbResp.MultiBattle.TotalFieldObjectKillCount;
                //一時的に加入状態とする
                userClanData.joinClan = true;
                userClanData.clanName = myPageData.m_ClanName;
                userClanData.clanPosition = EClanPosition.Member;

                // The pop-up is created with a null argument and an empty callback, and it is
                // activated here.
                var dynamicMyPage = CUI_MyPage.GetInstancePlayerPop(myPageData, userClanData, null, () => { });
                dynamicMyPage.gameObject.SetActive(true);
                break;
            case PBPlayerInfoResp.Status.FAILURE:
                // Pressing OK on this message closes the whole ranking frame, not just the
                // message.
                OpenCommonWindowOk("プレイヤーデータの取得に失敗しました", () => {
                    this.Close();
                });
                break;
        }
    }


    protected void ReceivePlayerRanking(object obj)
    {
        PBPlayerRankingResp pbResp = obj as PBPlayerRankingResp;
        System.Collections.Hashtable data = new System.Collections.Hashtable();

        //0は受信のみ成功
        if (pbResp.status == PBPlayerRankingResp.Status.SUCCESS)
        {
            // Ranks follow the order of the reply: the first player gets 1, the second gets 2, and
            // so on.
            int rank = 0;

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
                personal_data["change_rank"] = player.ChangeRank;

                // Players without a clan get empty strings instead of null, because the node's
                // SetData calls ToString on these values. Emblem is read only when a clan name
                // exists.
                if (string.IsNullOrEmpty(player.ClanName))
                {
                    personal_data["clan_name"] = string.Empty;
                    personal_data["main_emblem_path"] = string.Empty;
                    personal_data["bg_emblem_path"] = string.Empty;
                }
                else
                {
                    personal_data["clan_name"] = player.ClanName;
                    personal_data["main_emblem_path"] = player.Emblem.MainEmblemPath;
                    personal_data["bg_emblem_path"] = player.Emblem.BgEmblemPath;
                }


                var node = new PlayerRankingScrollNodeBase();
                node.SetData(personal_data);
                m_RankingDataList.Add(node);
            });
            // The controller receives the same list instance that this class keeps and clears in
            // Open.
            m_RankingContoroller.SetDataList(m_RankingDataList);

            //ここにエンブレムのロードがいる
            SetRankingEmblem();
        }
    }

    protected void FiledPlayerRanking()
    {
    }

    protected void FailedPlayerInfo()
    {
    }

    /// <summary>
    /// The ranking request is sent with no fields set, and FiledPlayerRanking is its failure
    /// callback.
    /// </summary>
    protected void RequestPlayerRanking()
    {
        PBPlayerRanking pbReq = new PBPlayerRanking();

        StartCoroutine(RequestServerAccess(pbReq, ReceivePlayerRanking, FiledPlayerRanking));
    }
}
