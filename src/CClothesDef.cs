/*
 * Describes one clothing item loaded from serialized data: who may wear it, its equip position,
 * rarity, resource paths, unlock level and trade-in price, all exposed through getters. On top of
 * these, IsShowPosition filters items by a requested position, PositionName and EquippableText
 * build display labels, and IsClothForFemale decides whether the item suits a female character.
 * EquippableText and IsClothForFemale both resolve character-specific items through the character
 * table in CResourceManager, using EquippableChara as the character id.
 */
using System;

/// <summary>
///     服装クラス
/// </summary>
[Serializable]
public class CClothesDef : IClothesDef, ITradeInItemDef
{
    public const int InvalidId = 0;
    
    /// <summary>
    /// 服装ID。
    /// </summary>
    public int id;

    /// <summary>
    /// 装備可能キャラクターID。
    /// </summary>
    public ECharacter eEquippableChara;

    /// <summary>
    /// 適用先カテゴリ 
    /// </summary>
    public EForClothes eCostumeCategory;

    /// <summary>
    /// 武器関連の部品種類。
    /// </summary>
    public EClothesType eClothesType;

    /// <summary>
    /// 服装の装備部位。
    /// </summary>
    public EClothesPosition eClothesPosition;

    /// <summary>
    /// スキンメッシュに含まれる 頭 のメッシュ描画可否。
    /// </summary>
    public bool bHideFaceMesh;

    public bool bIsToshiaki;

    /// <summary>
    /// 「EObjectAttr」参照 
    /// </summary> 
    public EObjectAttr eObjAttr;

    /// <summary>
    /// レアリティ。
    /// </summary>
    public ERarety eRarety;

    /// <summary>
    /// モデルリソースパス。
    /// </summary>
    public string modelResPath;

    /// <summary>
    /// イベントモデルリソースパス。
    /// </summary>
    public string eventModelResPath;

    /// <summary>
    /// 画像リソースパス。
    /// </summary>
    public string iconResPath;

    /// <summary>
    /// 画像リソースパス。
    /// </summary>
    public string picResPath;

    /// <summary>
    ///     アンロックに必要なプレイヤーレベル。
    /// </summary>
    public int unlockPlayerLevel;

    /// <summary>
    /// 服装名称。
    /// </summary>
    public string name;

    /// <summary>
    /// 服装説明文。
    /// </summary>
    [UnityEngine.Multiline(2)]
    public string description;
    
    /// <summary>
    /// Gマネー売却価格。
    /// </summary>
    public int tradeInPriceGMoney;

    /// <summary>
    ///     服装ID。
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    /// <summary>
    ///     装備可能キャラクターID。
    /// </summary>
    public ECharacter EquippableChara
    {
        // Consulted only when CostumeCategory is CHARACTER, where its int value doubles as a
        // character id.
        get { return eEquippableChara; }
    }

    /// <summary>
    /// 適用先カテゴリ 
    /// </summary>
    public EForClothes CostumeCategory
    {
        // CCharacterDef.CanWear and EquippableText test this category to decide who may wear the
        // item.
        get { return eCostumeCategory; }
    }

    /// <summary>
    ///     武器関連の部品種類。
    /// </summary>
    public EClothesType ClothesType
    {
        get { return eClothesType; }
    }

    /// <summary>
    ///     服装の装備部位。
    /// </summary>
    public EClothesPosition ClothesPosition
    {
        get { return eClothesPosition; }
    }

    /// <summary>
    /// スキンメッシュに含まれる 頭 のメッシュ描画可否。
    /// </summary>
    public bool HideFaceMesh
    {
        get { return this.bHideFaceMesh; }
    }

    public bool IsToshiaki
    {
        get { return this.bIsToshiaki; }
    }

    /// <summary>
    /// 「EObjectAttr」参照 
    /// </summary> 
    public EObjectAttr ObjAttr
    {
        get { return this.eObjAttr; }
    }

    /// <summary>
    ///     レアリティ。
    /// </summary>
    public ERarety Rarety
    {
        get { return eRarety; }
    }

    /// <summary>
    ///     モデルリソースパス。
    /// </summary>
    public string ModelResPath
    {
        get { return modelResPath; }
    }

    /// <summary>
    ///     イベントモデルリソースパス。
    /// </summary>
    public string EventModelResPath
    {
        get { return eventModelResPath; }
    }
    
    /// <summary>
    ///     画像リソースパス。
    /// </summary>
    public string IconResPath
    {
        get { return iconResPath; }
    }

    /// <summary>
    ///     画像リソースパス。
    /// </summary>
    public string PicResPath
    {
        get { return picResPath; }
    }

    /// <summary>
    ///     アンロックに必要なプレイヤーレベル。
    /// </summary>
    public int UnlockPlayerLevel
    {
        get { return unlockPlayerLevel; }
    }

    /// <summary>
    ///     服装名称。
    /// </summary>
    public string Name
    {
        get { return name; }
    }

    /// <summary>
    ///     服装説明文。
    /// </summary>
    public string Description
    {
        get { return description; }
    }

    /// <summary>
    ///     Gマネー売却価格。
    /// </summary>
    public int TradeInPriceGMoney
    {
        get { return tradeInPriceGMoney; }
    }

    /// <summary>
    /// 表示対象となる装備部位か
    /// </summary>
    public bool IsShowPosition(EClothesPosition pos)
    {
        // pos is the requested filter, not the item's own position; a filter value with no case
        // here returns false for every item.
        switch (pos)
        {
        case EClothesPosition.AccessoryAll:
            // AccessoryAll as a filter accepts any of the three accessory positions; e.g. an
            // AccessoryFace item passes here but fails when the filter is AccessoryFace itself,
            // which has no case and ends in false.
            if (ClothesPosition == EClothesPosition.AccessoryAll ||
                ClothesPosition == EClothesPosition.AccessoryFace ||
                ClothesPosition == EClothesPosition.AccessoryHead)
            {
                return true;
            }
            break;

        
        case EClothesPosition.Tops:
            // Tops, Bottoms and TopsAndBottoms need an exact match, so a TopsAndBottoms item is
            // not shown under the Tops or Bottoms filter.
            if (ClothesPosition == EClothesPosition.Tops)
            {
                return true;
            }
            break;

        case EClothesPosition.Bottoms:
            if (ClothesPosition == EClothesPosition.Bottoms)
            {
                return true;
            }
            break;

        case EClothesPosition.TopsAndBottoms:
            if (ClothesPosition == EClothesPosition.TopsAndBottoms)
            {
                return true;
            }
            break;

        case EClothesPosition.All:
            // The All filter shows every item, whatever its position.
            return true;
        }

        return false;
    }

    public string PositionName
    {
        get
        {
            // The three accessory positions share one label; All and any other position fall to
            // the default label.
            switch (ClothesPosition)
            {
            case EClothesPosition.Tops:
                return "衣装上";

            case EClothesPosition.Bottoms:
                return "衣装下";

            case EClothesPosition.TopsAndBottoms:
                return "一式装備";

            case EClothesPosition.AccessoryHead:
            case EClothesPosition.AccessoryFace:
            case EClothesPosition.AccessoryAll:
                return "アクセサリ";

            default:
                return "その他";
            }
        }
    }

    /// <summary>
    /// 装備可能キャラクターテキスト。
    /// </summary>
    public string EquippableText
    {
        get
        {
            EForClothes common = CostumeCategory;
            // ALL, MAN and WOMAN map to fixed labels; a category outside the four cases gets the
            // same text as ALL.
            switch (common)
            {
            case EForClothes.ALL:
                return "全員装備可能";

            case EForClothes.MAN:
                return "男性のみ";

            case EForClothes.WOMAN:
                return "女性のみ";

            case EForClothes.CHARACTER:
                {
                    // The enum value is cast straight to int and used as the character id; if no
                    // def is found, a generic exclusive label is returned instead of a name.
                    ICharacterDef charaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef((int)EquippableChara);
                    if(charaDef != null)
                    {
                        return charaDef.Name + "専用";
                    }
                    return "専用装備";
                }
            }

            return "全員装備可能";
        }
    }

    /// <summary>
    /// 女性用かを判定
    /// </summary>
    public bool IsClothForFemale()
    {
        bool result = false;
        EForClothes common = CostumeCategory;
        // The result is true for WOMAN and ALL, and false for MAN and any unlisted category;
        // CHARACTER items defer to the owning character's sex.
        switch (common)
        {
        case EForClothes.WOMAN:
            result = true;
            break;

        case EForClothes.CHARACTER:
            // Uses the same enum-to-id cast as EquippableText, so a female owner makes the item
            // count as female.
            ICharacterDef c = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef((int)EquippableChara);
            result = c.Sex == ESex.Female;
            break;

        case EForClothes.ALL:
            result = true;
            break;
        }
        return result;
    }
}
