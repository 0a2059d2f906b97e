/*
 * Shop item definition: id, elements read by index or by type, a sale flag, current and previous
 * prices in RMoney and GMoney, an open and close DateTime pair, display text, an icon and an
 * element reference flag. Its opened, new and sale checks each take the time to test against from
 * the caller as i_Now.
 */
using System;

public interface IShopItemDef
{
    int Id                  { get; }
    int ElementCount        { get; }
    bool SaleFlag           { get; }
    int CellingPriceRMoney  { get; }
    int CellingPriceGMoney  { get; }
    int BeforePriceRMoney   { get; }
    int BeforePriceGMoney   { get; }
    DateTime OpenDate       { get; }
    DateTime CloseDate      { get; }
    string IconResPath      { get; }
    string Name             { get; }
    bool ReferenceElementDef { get; }
    string Description      { get; }

    IShopItemElement GetElement(int i_Index);
    IShopItemElement GetElement(EShopItemType i_eType);

    bool CheckOpened(DateTime i_Now);
    bool CheckNew(DateTime i_Now);
    bool CheckSale(DateTime i_Now);
}
