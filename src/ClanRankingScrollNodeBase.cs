/*
 * Holds one clan entry for the ranking scroll list, read from a Hashtable of server fields, with
 * an apply flag that can be changed afterwards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClanRankingScrollNodeBase 
{
    public int Rank { get; private set; }
    public string Name { get; private set; }
    public string Motto { get; private set; }
    public string MemberNum { get; private set; }
    public string Place { get; private set; }
    public string Frequency { get; private set; }
    public string Requirement { get; private set; }
    public bool ApplyFlg { get; private set; }
    public int ClanId { get; private set; }
    public string ClanPoint { get; private set; }
    public string BgEmblemPath { get; private set; }
    public string MainEmblemPath { get; private set;}
    public int ChangeRank { get; private set;}
    public string ChangeIconPath { get; private set;}

    public virtual void SetData(Hashtable inData)
    {
        // The keys rank, apply, clan_id and change_rank must hold boxed ints, or these casts throw
        // InvalidCastException.
        Rank = (int)inData["rank"];
        Name = inData["name"].ToString();
        Motto = inData["motto"].ToString();
        // Joins the current and maximum member counts; for example 12 and 30 give "12/30".
        MemberNum = inData["member_now"].ToString() + "/" + inData["member_max"].ToString();
        Frequency = inData["frequency"].ToString();
        Requirement = inData["requirement"].ToString();
        Place = inData["location"].ToString();
        // Only an apply value of exactly 1 sets the flag; 0 and 2 both give false.
        ApplyFlg = (int)inData["apply"] == 1 ? true : false;
        ClanId = (int)inData["clan_id"];
        ClanPoint = inData["clan_point"].ToString();
        MainEmblemPath = inData["main_emblem_path"].ToString();
        BgEmblemPath = inData["bg_emblem_path"].ToString();
        ChangeRank = (int)inData["change_rank"];
        
        if ((int)inData["change_rank"] > 0)             //前より増えたら
        {
            ChangeIconPath = string.Empty;
        }
        else if ((int)inData["change_rank"] < 0)        //前より減ったら
        {
            ChangeIconPath = string.Empty;
        }
        else                                            //変化なしだったら
        {
            ChangeIconPath = string.Empty;
        }
    }

    /// <summary>
    /// Replaces the flag that SetData read; a later SetData overwrites it again.
    /// </summary>
    public void SetApplyFlg(bool flg)
    {
        ApplyFlg = flg;
    }
}
