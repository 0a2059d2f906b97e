/// <summary>
/// ブーストアイテム定義のインターフェース
/// </summary>
public interface IBoostItemDef
{
    /// <summary>
    /// ブーストアイテムＩＤ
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
    /// 略称
    /// </summary>
    string ShortName { get; }

    /// <summary>
    /// 説明
    /// </summary>
    string Description { get; }

    /// <summary>
    /// 効果数
    /// </summary>
    int EffectCount { get; }

    /// <summary>
    /// 効果を取得する
    /// </summary>
    /// <param name="i_Index">インデックス</param>
    IBoostEffect GetEffect(int i_Index);

    /// <summary>
    /// Player-owned state for this boost item.
    /// </summary>
    IUserBoostItemData UserBoostItemData { get; }
    /// <summary>
    /// Shop listing data used by the shop scroll UI.
    /// </summary>
    CUIShopScrollData ShopItemData { get; }

    /// <summary>
    /// ゲーム内アイテムであるか
    /// </summary>
    bool IsInGameItem { get; }
}
