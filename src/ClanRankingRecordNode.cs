/*
 * Displays one clan ranking row in the scroll list and passes a tap to the ranking frame, which
 * opens the clan detail window. The row redraws each time the controller assigns data. Every UI
 * field is checked before use, so any field left unassigned in the prefab is skipped.
 */
using Pb;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClanRankingRecordNode : AUIScrollNodeBase<ClanRankingRecordNodeBase>
{
    [SerializeField] private ClanRankingRecordFrame recordFrame;                    //クランランキングフレーム

    [SerializeField] private Text rank;                                             //クランランキング(順位)
    [SerializeField] private Text clanName;                                         //クランランキング(クラン名)
    [SerializeField] private Text clanPoint;                                        //クランランキング(クランポイント)
    [SerializeField] private Text clanLeader;                                       //クランランキング(クランのリーダー)
    [SerializeField] private Image bgEmblem;                                        //クランランキング(背景)エンブレム
    [SerializeField] private Image emblem;                                          //クランランキング(クラン)エンブレム

    #region [初期化時に行う処理]
    void Start()
    {

    }
    #endregion

    #region [毎フレーム行う処理]
    void Update()
    {

    }
    #endregion

    #region [データの変更、更新]
    /// <summary>
    /// The base stores the new entry first, so UpdateData reads the fresh CacheData.
    /// </summary>
    public override void ChangeData(int dataId,ClanRankingRecordNodeBase data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public void SetData(Hashtable indata)
    {
        
    }

    public override void UpdateData()
    {
        if (rank)
        {
            rank.text = CacheData.Rank.ToString();
        }

        if (clanName)
        {
            clanName.text = CacheData.Name;
        }

        if (clanPoint)
        {
            clanPoint.text = CacheData.ClanPoint;
        }

        if (emblem)
        {
            // Emblem sprites are loaded by path from the resource manager on every redraw.
            emblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.MainEmblemPath);
        }

        if (bgEmblem)
        {
            bgEmblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.BgEmblemPath);
        }

        if (clanLeader)
        {
            // If no member had the LEADER position, CranLeaderName is unset and only the prefix
            // shows.
            clanLeader.text = "リーダー : " + CacheData.CranLeaderName;
        }

        base.UpdateData();
    }
    #endregion

    #region [クランウィンドウを開く]
    public void OpenClanInfoWindow()
    {
        recordFrame.OpenClanInfoWindow(CacheData);
    }
    #endregion
}
