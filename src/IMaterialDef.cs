/*
 * Material definition that also carries a trade-in price. It adds rarity, a reinforce point, a
 * reinforce price and success boost that each depend on the weapon's rarity, and a weapon type
 * match test.
 */
using UnityEngine;

public interface IMaterialDef : ITradeInItemDef
{
    int Id                  { get; }
    ERarety Rarety          { get; }
    string IconResPath      { get; }
    string PicResPath       { get; }
    string Name             { get; }
    string Description      { get; }
    int ReinforcePoint      { get; }

    int GetReinforcePriceGMoney(ERarety i_eWeaponRarety);
    float GetReinforceSuccessUpPercent(ERarety i_eWeaponRarety);

    bool IsMatchWeaponType(EWeaponType i_eWeaponType);

    EWeaponType UsableWeaponType { get; }
}
