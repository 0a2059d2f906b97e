/// <summary>
/// Carries a trade-in price in GMoney.
/// </summary>
public interface ITradeInItemDef
{
    int TradeInPriceGMoney  { get; }
}
