/*
 * Draws one row of the PlayerRankingRecFrame list. ChangeData stores the row through the base
 * class and then calls UpdateData. UpdateData writes rank, name, clan, level, battle points and
 * win/loss counts into whichever Text fields are assigned, and shows or hides both emblem images
 * depending on whether the row has a clan. Tapping the row passes its cached data to the frame's
 * OpenPlayerInfo.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class PlayerRankingRecScrollNode : AUIScrollNodeBase<PlayerRankingRecScrollNodeBase>
{
    [SerializeField]
    PlayerRankingRecFrame playerRanking;

    [SerializeField]
    Text rank;

    [SerializeField]
    Text level;

    [SerializeField]
    Text playerName;

    [SerializeField]
    Text clanName;

    [SerializeField]
    Text battlePoint;

    [SerializeField]
    Text winLose;

    [SerializeField]
    Image bgEmblem;

    [SerializeField]
    Image emblem;

    private void Start()
    {
    }

    private void Update()
    {
        //フィールドの更新をしたい時に
    }

    /// <summary>
    /// UpdateData reads CacheData, so it runs after base.ChangeData has taken the new row.
    /// </summary>
    public override void ChangeData(int dataId, PlayerRankingRecScrollNodeBase data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    /// <summary>
    /// シリアル化させるため一度Hastableにして、　\
    /// クラスにキャンセルするようにする。
    public void SetData(Hashtable indata)
    {
    }

    //うえで作ったクラスを使ってデータ更新処理を作る
    public override void UpdateData()
    {
        // Each UI reference is tested with Unity's implicit bool, so unassigned or destroyed
        // components are skipped.
        if (rank)
        {
            rank.text = CacheData.Rank.ToString();
        }

        if (playerName)
        {
            playerName.text = CacheData.PlayerName;
        }

        if (clanName)
        {
            clanName.text = CacheData.ClanName;
        }

        if (level)
        {
            level.text = CacheData.PlayerLevel.ToString();
        }

        if (battlePoint)
        {
            battlePoint.text = CacheData.BattlePoint;
        }

        if (winLose)
        {
            // Example: Win 12 and Lose 3 give two lines, "勝利数 : 12" and "敗北数 : 3".
            winLose.text = System.String.Format("勝利数 : {0}\n敗北数 : {1}", CacheData.Win.ToString(), CacheData.Lose.ToString());
        }

        if (emblem)
        {
            // Visibility depends on the clan name, not the path. Clan-less rows carry empty paths,
            // so the image is hidden instead of loaded.
            if (!string.IsNullOrEmpty(CacheData.ClanName))
            {
                emblem.gameObject.SetActive(true);
                emblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.MainEmblemPath);
            }
            else
            {
                emblem.gameObject.SetActive(false);
            }
        }

        if (bgEmblem)
        {
            //エンブレム情報がない場合、GameObject事消しちゃう。
            if (!string.IsNullOrEmpty(CacheData.ClanName))
            {
                bgEmblem.gameObject.SetActive(true);
                bgEmblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.BgEmblemPath);
            }
            else
            {
                bgEmblem.gameObject.SetActive(false);
            }
        }

        // The base refresh runs last, after all fields are written.
        base.UpdateData();
    }

    public void OpenplayerInfoWindow()
    {
        // playerRanking must be assigned in the inspector; the row passes whatever data it
        // currently caches.
        playerRanking.OpenPlayerInfo(CacheData);
    }
}
