/*
 * Displays one clan row of the ranking scroll list, with member count, requirement and rank
 * change, and passes a tap to the CranRankingFrame, which opens the clan window. The row redraws
 * whenever new data is assigned. Each UI field is checked before use, so a prefab may leave any of
 * them unassigned.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClanRankingScrollNode : AUIScrollNodeBase<ClanRankingScrollNodeBase>
{
    [SerializeField] private CranRankingFrame Cranranking;
    [SerializeField] private Text rank;              
    [SerializeField] private Text clanName;           
    [SerializeField] private Text requirement;
    [SerializeField] private Text clanMemberNum;  
    [SerializeField] private Text clanPoint;          
    [SerializeField] private Image bgEmblem;          
    [SerializeField] private Image emblem;            
    [SerializeField] private Text changeRank;
    [SerializeField] private Image changeIcon;
    #region 初期化時に行う処理
    void Start()
    {

    }
    #endregion

    #region 毎フレーム行う処理
    void Update()
    {

    }
    #endregion

    #region データの変更、更新
    /// <summary>
    /// The base stores the entry first, so the redraw uses the new CacheData.
    /// </summary>
    public override void ChangeData(int dataId,ClanRankingScrollNodeBase data)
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

        if (requirement)
        {
            requirement.text = CacheData.Requirement;
        }

        if (clanMemberNum)
        {
            clanMemberNum.text = CacheData.MemberNum;
        }

        if (clanPoint)
        {
            clanPoint.text = CacheData.ClanPoint;
        }

        if(emblem)
        {
            emblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.MainEmblemPath);
        }

        if(bgEmblem)
        {
            bgEmblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.BgEmblemPath);
        }

        if(changeRank)
        {
            // The int change prints as is, for example -2 as "-2" and 3 as "3" with no plus sign.
            changeRank.text = CacheData.ChangeRank.ToString();
        }

        if(changeIcon)
        {
            // Loads whatever icon path SetData set on the entry.
            changeIcon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.ChangeIconPath);
        }

        base.UpdateData();
    }
    #endregion

    #region クランウィンドウを開く
    public void OpenClanInfoWindow()
    {
        // Passes this row's CacheData, so the frame gets the same entry object that the row shows.
        Cranranking.OpenClanInfoWindow(CacheData);
    }
    #endregion
}
