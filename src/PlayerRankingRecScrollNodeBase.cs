/*
 * Holds one row of PlayerRankingRecFrame's ranking as properties with private setters, filled by
 * SetData from the Hashtable that ReceiveRecRanking builds.
 */
using UnityEngine;
using System.Collections;

public class PlayerRankingRecScrollNodeBase
{
    //ゲッターしかない
    public long PlayerId
    {
        get;
        private set;
    }

    public int Rank
    {
        get;
        private set;
    }

    public string ClanName
    {
        get;
        private set;
    }

    public string BattlePoint
    {
        get;
        private set;
    }

    public string BgEmblemPath
    {
        get;
        private set;
    }

    public string MainEmblemPath
    {
        get;
        private set;
    }

    public int PlayerLevel
    {
        get;
        private set;
    }

    public string PlayerName
    {
        get;
        private set;
    }

    public int Win
    {
        get;
        private set;
    }

    public int Lose
    {
        get;
        private set;
    }

    public int LastCharacterId
    {
        get;
        private set;
    }

    public Pb.PBPlayerRankingRecResp.Player.PlayerDetail detail
    {
        get;
        private set;
    }

    /// <summary>
    /// Every key is read without a check. A missing string key throws on ToString. "rank", "level",
    /// "win", "lose" and "last_character_id" must hold boxed ints and "player_id" a boxed long,
    /// because unboxing to any other type throws InvalidCastException, even for a numerically equal
    /// value.
    /// </summary>
    public virtual void SetData(System.Collections.Hashtable inData)
    {
        Rank = (int)inData["rank"];
        PlayerId = (long)inData["player_id"];
        PlayerName = inData["name"].ToString();
        BattlePoint = inData["battle_point"].ToString();
        MainEmblemPath = inData["main_emblem_path"].ToString();
        BgEmblemPath = inData["bg_emblem_path"].ToString();
        PlayerLevel = (int)inData["level"];
        ClanName = inData["clan_name"].ToString();
        Win = (int)inData["win"];
        Lose = (int)inData["lose"];
        LastCharacterId = (int)inData["last_character_id"];
        // The stored object must be of this PlayerDetail type for the cast to succeed.
        detail = (Pb.PBPlayerRankingRecResp.Player.PlayerDetail)inData["player_detail"];
    }

}
