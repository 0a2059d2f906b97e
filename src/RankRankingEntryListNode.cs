/*
 * Renders one row of the rank ranking scroll list from a RankRankingEntryData. ChangeData passes
 * the row to the base node and then calls UpdateData. UpdateData hides the row when nothing is
 * cached. Otherwise it fills the background, rank, rank change, names and rating in turn and then
 * defers to the base update. The own player's row gets a highlighted background, top ranks show an
 * icon instead of a number, and rank movement is drawn as a rotated, colored arrow with the step
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankRankingEntryListNode : AUIScrollNodeBase<RankRankingEntryData>
{
    #region RankingColum

    [Header("RankingColum")]
    [SerializeField]
    Text rankingValueText;

    [SerializeField]
    Image topthreeIconImg;

    [SerializeField]
    Image rankingDiffImg;

    [SerializeField]
    Text rankingDiffText;

    [SerializeField]
    Image backgroundImg;

    #endregion

    #region Name Colum

    [Space]
    [Header("NameColum")]
    [SerializeField]
    Text playerNameText;

    [SerializeField]
    Text clanNameText;

    #endregion

    [Space]
    [SerializeField]
    Text ratingText;

    public override void ChangeData(int dataId, RankRankingEntryData data)
    {
        // UpdateData runs after the base call, so it renders from whatever state the base call
        // leaves in CacheData.
        base.ChangeData(dataId, data);

        UpdateData();
    }

    public override void UpdateData()
    {
        // With no data the row is hidden and the base update is skipped, so no field of CacheData
        // is read.
        if (CacheData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        SetBackgroundImg();
        SetRankingInfo();
        SetRankingChangeInfo();
        SetPlayerNameAndClanName();
        SetRatingValue();

        base.UpdateData();
    }

    private void SetBackgroundImg()
    {
        // Playerと背景の更新
        var userId = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId;
        // The saved user id is converted to a long so it can be compared with PlayerID, and the
        // result picks the highlighted or the normal background.
        long playerId = CNetworkManager.GetLongUserId(userId); //自分の順位はハイライト

        backgroundImg.sprite = IconPool.instance.GetRankingEntryBackground(CacheData.PlayerID == playerId);
    }

    /// <summary>
    /// 順位表示
    /// </summary>
    private void SetRankingInfo()
    {
        var value = CacheData.RankRanking;

        // Any value of 3 or less, including zero or negative, takes the icon branch; for example,
        // rank 2 fetches icon 2 and hides the number text.
        if (value <= 3)
        {
            rankingValueText.gameObject.SetActive(false);
            topthreeIconImg.sprite = IconPool.instance.GetRankingIconImage(value);
            topthreeIconImg.gameObject.SetActive(true);
        }
        else
        {
            rankingValueText.text = value.ToString();
            rankingValueText.gameObject.SetActive(true);
            topthreeIconImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 順位変動の表示
    /// </summary>
    private void SetRankingChangeInfo()
    {
        // A positive value means the rank number grew, so the player dropped. For example,
        // previous 5 and now 8 give 3, shown as a red arrow rotated -90 degrees with "3"; a rise
        // is cyan and rotated +90.
        var diffRank = CacheData.RankRanking - CacheData.PrevRankRanking;
        if (diffRank == 0)
        {
            rankingDiffImg.gameObject.SetActive(false);
            rankingDiffText.gameObject.SetActive(false);
            return;
        }

        rankingDiffImg.gameObject.SetActive(true);
        rankingDiffText.gameObject.SetActive(true);
        bool isDown = diffRank > 0;
        rankingDiffImg.transform.localRotation = isDown ? Quaternion.Euler(0, 0, -90f) : Quaternion.Euler(0, 0, 90f);
        rankingDiffImg.color = isDown ? Color.red : Color.cyan;
        rankingDiffText.text = Mathf.Abs(diffRank).ToString();
        rankingDiffText.color = isDown ? Color.red : Color.cyan;
    }

    private void SetPlayerNameAndClanName()
    {
        playerNameText.text = CacheData.PlayerName;
        clanNameText.text = CacheData.ClanName;
    }

    private void SetRatingValue()
    {
        // The cast truncates toward zero, so 1523.9 shows as 1523.
        ratingText.text = ((int)CacheData.Rating).ToString();
    }
}
