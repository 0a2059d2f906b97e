using System;

/// <summary>
///     パワーアップチップ定義
/// </summary>
[Serializable]
public class CChipDef : IChipDef, ITradeInItemDef
{
    /// <summary>
    /// 0 is kept as the "no chip" id, so real chip data should use other ids.
    /// </summary>
    public const int InvalidId = 0;

    /// <summary>
    /// チップＩＤ。
    /// </summary>
    public int id;

    /// <summary>
    /// レアリティ。
    /// </summary>
    public ERarety eRarety;

    /// <summary>
    /// アイコンリソースパス。
    /// </summary>
    public string iconResPath;

    /// <summary>
    /// イメージ画像リソースパス。
    /// </summary>
    public string picResPath;

    /// <summary>
    /// チップ名称。
    /// </summary>
    public string name;

    /// <summary>
    /// チップ説明文。
    /// </summary>
    [UnityEngine.Multiline(2)]
    public string description;

    /// <summary>
    /// 強化するポイント。
    /// </summary>
    public int reinforcePoint;

    /// <summary>
    /// 強化に必要な価格Gマネー。
    /// </summary>
    public int reinforcePriceGMoney;
    
    /// <summary>
    /// 強化に必要な価格G宝石。
    /// </summary>
    public int reinforcePriceGold;

    /// <summary>
    /// Gマネー売却価格。
    /// </summary>
    public int tradeInPriceGMoney;

    /// <summary>
    ///     チップＩＤ。
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    /// <summary>
    ///     レアリティ。
    /// </summary>
    public ERarety Rarety
    {
        get { return eRarety; }
    }

    /// <summary>
    ///     アイコンリソースパス。
    /// </summary>
    public string IconResPath
    {
        get { return iconResPath; }
    }

    /// <summary>
    ///     イメージ画像リソースパス。
    /// </summary>
    public string PicResPath
    {
        get { return picResPath; }
    }

    /// <summary>
    ///     チップ名称。
    /// </summary>
    public string Name
    {
        get { return name; }
    }

    /// <summary>
    ///     チップ説明文。
    /// </summary>
    public string Description
    {
        get { return description; }
    }

    /// <summary>
    ///     強化するポイント。
    /// </summary>
    public int ReinforcePoint
    {
        get { return reinforcePoint; }
    }

    /// <summary>
    ///     強化に必要な価格Gマネー。
    /// </summary>
    public int ReinforcePriceGMoney
    {
        get { return reinforcePriceGMoney; }
    }

    /// <summary>
    ///     強化に必要な価格G宝石。
    /// </summary>
    public int ReinforcePriceGold
    {
        get { return reinforcePriceGold; }
    }

    /// <summary>
    ///     Gマネー売却価格。
    /// </summary>
    public int TradeInPriceGMoney
    {
        get { return tradeInPriceGMoney; }
    }
}
