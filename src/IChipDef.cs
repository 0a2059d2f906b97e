/// <summary>
/// チップ定義のインターフェース
/// </summary>
public interface IChipDef : ITradeInItemDef
{
    /// <summary>
    /// チップＩＤ
    /// </summary>
    int Id { get; }

    /// <summary>
    /// レアリティ
    /// </summary>
    ERarety Rarety { get; }

    /// <summary>
    /// アイコンリソースのパス
    /// </summary>
    string IconResPath { get; }

    /// <summary>
    /// 立ち絵リソースのパス
    /// </summary>
    string PicResPath { get; }

    /// <summary>
    /// 名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 説明
    /// </summary>
    string Description { get; }

    /// <summary>
    /// 強化値
    /// </summary>
    int ReinforcePoint { get; }

    /// <summary>
    /// 強化に必要なギフトゴールド
    /// </summary>
    int ReinforcePriceGMoney { get; }

    /// <summary>
    /// 強化に必要なゴールド
    /// </summary>
    int ReinforcePriceGold { get; }
}
