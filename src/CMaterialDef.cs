/*
 * Serializable record of a material item used to reinforce weapons, holding rarity, display data,
 * reinforce points, a trade-in price and a material subtype. The subtype ties the material to one
 * weapon type in both directions. IsMatchWeaponType tests a weapon type against the subtype, and
 * UsableWeaponType maps the subtype back to a weapon type. Reinforce cost is derived from both
 * rarities, and the success bonus is looked up in a list keyed by weapon rarity.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
//
// 素材アイテムの登録情報定義
//
[Serializable]
public class CMaterialDef : IMaterialDef, ITradeInItemDef
{
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    public int id;    // ID

    public ERarety eRarety;    //!< レアリティ
    public string iconResPath;  //!< アイコンをDBに登録するパス
    public string picResPath;    //!< 信号図をDBに登録するパス
    public string name; //!< マテリアル名
    [Multiline(2)]
    public string description;  //!< アイテムの説明文
    public int reinforcePoint;  //!< 強化素材としての強化ポイント 
    public SubItemType subItemType;  //!< サブアイテムの種類

    /// <summary>
    /// Base gold cost, multiplied by both rarities in GetReinforcePriceGMoney.
    /// </summary>
    public int baseReinforceGMoney;    // 基本強化費（G）

    /// <summary>
    /// Entries keyed by weapon rarity as an int; the first match supplies the bonus rate.
    /// </summary>
    public List<CReinforceSuccessUp> reinforceSuccessUpList;    // 強化成功率アップ素材かどうかの割合

    public int tradeInPriceGMoney;  //!< 下取り価格(ゴールド)

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// マテリアルレア度
    /// </summary>
    public ERarety Rarety { get { return this.eRarety; } }
    /// <summary>
    /// アイコン画像のDB登録パス
    /// </summary>
    public string IconResPath { get { return this.iconResPath; } }
    /// <summary>
    /// 信号図画像のDB登録パス
    /// </summary>
    public string PicResPath { get { return this.picResPath; } }

    /// <summary>
    /// 訓練素材名
    /// </summary>
    public string Name { get { return this.name; } }
    /// <summary>
    /// 訓練素材説明
    /// </summary>
    public string Description { get { return this.description; } }

    /// <summary>
    /// 精練素材としての強化ポイント
    /// </summary>
    public int ReinforcePoint { get { return this.reinforcePoint; } }

    /// <summary>
    /// 素材アイテムタイプ
    /// </summary>
    public SubItemType MaterialType { get { return this.subItemType; } }

    public int GetReinforcePriceGMoney(ERarety i_eWeaponRarety)
    {
        // Cost is the product of the two rarity enum values and the base cost, e.g. values 3 and 2
        // with base 100 give 600; a rarity whose value is 0 makes the cost 0.
        return (int)i_eWeaponRarety * (int)this.Rarety * this.baseReinforceGMoney;
    }

    // 下取り価格(ゴールド)
    public int TradeInPriceGMoney
    {
        get
        {
            return tradeInPriceGMoney;
        }
    }

    public float GetReinforceSuccessUpPercent(ERarety i_eWeaponRarety)
    {
        // The list must be non-null; the first entry whose weaponRarety equals the enum value
        // wins, and no match yields 0.
        foreach (CReinforceSuccessUp item in this.reinforceSuccessUpList)
        {
            if (item.weaponRarety == (int)i_eWeaponRarety)
            {
                return item.rate;
            }
        }

        return 0f;
    }

    /// <summary>
    /// 武器タイプに対して強化資源タイプが有効かどうか
    /// </summary>
    public bool IsMatchWeaponType(EWeaponType i_eWeaponType)
    {
        // Each of the seven listed weapon types matches only its own material subtype; any other
        // weapon type never matches.
        switch (i_eWeaponType)
        {
            case EWeaponType.AssaultRifle:
                return (this.MaterialType == SubItemType.MATERIAL_ASSAULTRIFLE);
            case EWeaponType.Shotgun:
                return (this.MaterialType == SubItemType.MATERIAL_SHOTGUN);
            case EWeaponType.Handgun:
                return (this.MaterialType == SubItemType.MATERIAL_HANDGUN);
            case EWeaponType.RocketLauncher:
                return (this.MaterialType == SubItemType.MATERIAL_ROCKETLAUNCHER);
            case EWeaponType.GrenadeLauncher:
                return (this.MaterialType == SubItemType.MATERIAL_GRENADELAUNCHER);
            case EWeaponType.SniperRifle:
                return (this.MaterialType == SubItemType.MATERIAL_SNIPERRIFLE);
            case EWeaponType.SubmachineGun:
                return (this.MaterialType == SubItemType.MATERIAL_SUBMACHINEGUN);
            default:
                return false;
        }
    }

    /// <summary>
    /// 使用先の武器タイプ
    /// </summary>
    public EWeaponType UsableWeaponType
    {
        get
        {
            // Inverse of IsMatchWeaponType: subtypes that are not weapon materials map to
            // EWeaponType.Unknown.
            switch (this.MaterialType)
            {
                case SubItemType.MATERIAL_ASSAULTRIFLE:
                    return EWeaponType.AssaultRifle;
                case SubItemType.MATERIAL_SHOTGUN:
                    return EWeaponType.Shotgun;
                case SubItemType.MATERIAL_HANDGUN:
                    return EWeaponType.Handgun;
                case SubItemType.MATERIAL_ROCKETLAUNCHER:
                    return EWeaponType.RocketLauncher;
                case SubItemType.MATERIAL_GRENADELAUNCHER:
                    return EWeaponType.GrenadeLauncher;
                case SubItemType.MATERIAL_SNIPERRIFLE:
                    return EWeaponType.SniperRifle;
                case SubItemType.MATERIAL_SUBMACHINEGUN:
                    return EWeaponType.SubmachineGun;
                default:
                    return EWeaponType.Unknown;
            }
        }
    }
}
