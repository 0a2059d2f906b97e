/// <summary>
/// ショップの武器・ベースマップ・ブースト・所持数増加のページ; lists the products of its item type as they are
/// </summary>
public class CUIShopColumnProduct : AUIShopColumnBase
{
}
