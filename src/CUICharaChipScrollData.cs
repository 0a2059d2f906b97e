using UnityEngine;


/// <summary>
/// チップ用スクロールデータ
/// </summary>
public class CUICharaChipScrollData : CUserChipData
{
    #region プロパティ
    public int useCount { get; private set; }

    /// <summary>
    /// 増やせるか
    /// </summary>
    public bool m_bCanAdd { get; private set; }
    /// <summary>
    /// 減らせるか
    /// </summary>
    public bool m_bCanDec { get; private set; }
    /// <summary>
    /// 強化できるか
    /// </summary>
    public bool m_bCanReinforce { get; private set; }

    public IChipDef ChipDef { get { return CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(ChipId); } }

    #endregion

    public CUICharaChipScrollData(IUserChipData data) : base(data)
    {
        useCount = 0;

        // Add is enabled only while the count owned exceeds the count in use, which is zero at
        // construction.
        m_bCanAdd = count > useCount;
        m_bCanDec = false;

        m_bCanReinforce = true;
    }
    /// <summary>
    /// 個数変更
    /// </summary>
    /// <param name="diff"></param>
    public void ChangeCount(int diff)
    {
        // useCount is kept between zero and count, and the Add/Dec flags are
        // recomputed.
        useCount = Mathf.Clamp(useCount + diff, 0, count);
        m_bCanAdd = count > useCount;
        m_bCanDec = useCount > 0;
    }

    /// <summary>
    /// ステータスを確認
    /// </summary>
    /// <param name="isMax"></param>
    /// <param name="i_nLevel"></param>
    public void CheckChangeStatus(bool isMax, int i_nLevel)
    {
    }

    /// <summary>
    /// 必要な個数を取得
    /// </summary>
    public int GetUpgradePoint()
    {
        if (ChipDef.IsNull())
            return 0;

        // Points scale linearly: using 3 chips worth 50 each gives 150.
        return useCount * ChipDef.ReinforcePoint;
    }

    /// <summary>
    /// 必要なコストを取得
    /// </summary>
    public int GetUpgradeCost(ERarety i_eRarety)
    {
        // The rarity argument does not affect the result.
        if (ChipDef.IsNull())
            return 0;

        return useCount * ChipDef.ReinforcePriceGMoney;
    }
    /// <summary>
    /// 必要なコストを取得
    /// </summary>
    public int GetUpgradeGoldCost(ERarety i_eRarety)
    {
        if (ChipDef.IsNull())
            return 0;

        return useCount * ChipDef.ReinforcePriceGold;
    }

    /// <summary>
    /// 数値表示用文字列を取得
    /// </summary>
    public string GetCountString(bool isPossessionView)
    {
        string ret = useCount.ToString();

        // 所持数表示の場合
        if (isPossessionView == true)
        {
            // The bracketed value is what remains: owning 5 and using 2 shows "2 (3)".
            ret = ret + " (" + (count - useCount).ToString() + ")";
        }
        return ret;
    }
}
