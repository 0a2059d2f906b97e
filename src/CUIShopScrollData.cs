/*
 * Wraps one shop listing and answers the shop UI's questions about it: which character, weapon
 * type or clothes slot it concerns, the owned-count or capacity text, whether a capacity upgrade
 * is already at its cap, its discount percentage and its place in a sorted list. A listing is
 * built either from a server shop message or by copying a local item definition. Definitions are
 * read from CResourceManager's DB and player state from CSaveDataManager's UserData. GetCountText
 * and IsMaxLimtIncrease share GetNowMaxCount. CompareToWithType relies on IsSortedByDate and
 * GetTargetValue taking the same fall-back paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIShopScrollData : CShopItemDef
{
    /// <summary>
    /// Sort keys for weapon listings. GetTargetValue maps each one to a weapon stat, the rarity or
    /// a price; Date, None and any listing that is not a single weapon sort by OpenDate instead.
    /// </summary>
    public enum ShopWeaponSortType
    {
        DamageToHuman,
        DamageToMaterial,
        Weight,
        MaxTotalAmmoCount,
        CollectionBulletRate,
        DamageAreaForcibleRange,
        FireInterval,
        BurstFireCount,
        Rarety,
        Gold,
        Medal,
        Date,
        // ※本当は「指定なし」だが、UI管理を簡略化するため"None"とする。
        None                        = 100,
    }
    
    /// <summary>
    /// Cached results of GetBoostItemDef, GetBaseMapDef and GetChatItemDef. A null value means the
    /// lookup has not run yet or returned null, so a failed lookup is repeated on every call.
    /// </summary>
    private IBoostItemDef boostDef;
    private IBaseMapDef baseMapDef;
    private IChatMessageDef chatDef;
    public bool IsPickup { get; set; }

    public bool IsNoSelect { get; set; }

    /// <summary>
    /// Builds the listing from a server shop message; the base class reads the fields.
    /// </summary>
    public CUIShopScrollData(Pb.PBShopListResp.Shop data)
        : base(data)
    { }

    /// <summary>
    /// Copies a local definition field by field. Each element becomes a new CShopItemElement, so
    /// the list shares no element objects with def.
    /// </summary>
    public CUIShopScrollData(IShopItemDef def)
    {
        id = def.Id;
        elementList = new List<CShopItemElement>();
        for ( int i=0; i<def.ElementCount; ++ i )
        {
            var element = def.GetElement(i);
            CShopItemElement newElement = new CShopItemElement();
            newElement.eItemType = element.ItemType;
            newElement.itemId = element.ItemId;
            newElement.count = element.Count;
            elementList.Add(newElement);
        }
        saleFlag             = def.SaleFlag;
        cellingPriceGMoney   = def.CellingPriceGMoney;
        cellingPriceRMoney   = def.CellingPriceRMoney;
        beforePriceGMoney    = def.BeforePriceGMoney;
        beforePriceRMoney    = def.BeforePriceRMoney;
        // Open and close dates arrive as DateTime and are stored as Unix time through
        // CSystemManager.
        openDate             = CSystemManager.DateTimeToUnixTime(def.OpenDate);
        closeDate            = CSystemManager.DateTimeToUnixTime(def.CloseDate);
        iconResPath          = def.IconResPath;
        name                 = def.Name;
        description          = def.Description;
    }

    /// <summary>
    /// Fetched from the singleton on each access and not cached.
    /// </summary>
    private CSaveDataManager SaveMan
    {
        get { return CMonoSingleton<CSaveDataManager>.Instance; }
    }

    private CResourceManager ResMan
    {
        get { return CMonoSingleton<CResourceManager>.Instance; }
    }

    /// <summary>
    /// Reads element 0 as a limit increaser and returns the CharacterId of an owned character whose
    /// CharaType equals the increaser's Character. Gives 0 when there is no element, no increaser
    /// definition or no matching character.
    /// </summary>
    public int m_nWeaponSlotOpenCharacterId
    {
        get
        {
            int character_id = 0;
            var helper = GetElement(0);
            if (helper.IsNull()) { return character_id; }
            var helper_def = ResMan.DB.GetLimitIncreaserDef(helper.ItemId);
            if (helper_def.IsNull()) { return character_id; }
            SaveMan.UserData.ForEachCharacterData(
                data => {
                    var charaDef = ResMan.DB.GetCharacterDef(data.CharacterId);
                    if ( charaDef != null && charaDef.CharaType == helper_def.Character )
                    {
                        character_id = data.CharacterId;
                        // Returning false marks the match; non-matching characters return true.
                        return false;
                    }
                    return true;
                }
            );
            return character_id;
        }
    }

    // 対象のキャラクターの武器タイプを含んでいるか
    public bool isIncludeTargetWeaponType(EWeaponType type) 
    {
        foreach ( var item in elementList )
        {
            var weapon_def = ResMan.DB.GetWeaponDef(item.itemId);
            if ( weapon_def == null ) {
                continue;
            }
            if( weapon_def.WeaponType == type )
            {
                return true;
            }
        }
        return false;
    }

    // 対象のキャラクターのタイプを含んでいるか
    public bool isIncludeTargetCharacterClothes(ECharacter chara)
    {
        foreach (var item in elementList)
        {
            var clothes_def = ResMan.DB.GetClothesDef(item.itemId);
            if (clothes_def == null) {
                continue;
            }

            if ( CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment( (int)chara, clothes_def ) )
            {
                return true;
            }
        }
        return false;
    }

    // 対象のキャラクター着せ替えの部位を含んでいるか
    public bool isIncludeTargetClothesPosition(CUIShopColumnClothes.ShopClothePosition position)
    {
        foreach (var item in elementList)
        {
            var clothes_def = ResMan.DB.GetClothesDef(item.itemId);
            if (clothes_def == null) {
                continue;
            }
            switch(position)
            {
            case CUIShopColumnClothes.ShopClothePosition.Accessory:
                if (clothes_def.ClothesPosition == EClothesPosition.AccessoryAll ||
                    clothes_def.ClothesPosition == EClothesPosition.AccessoryFace ||
                    clothes_def.ClothesPosition == EClothesPosition.AccessoryHead)
                {
                    return true;
                }
                break;
            case CUIShopColumnClothes.ShopClothePosition.Tops:
                if (clothes_def.ClothesPosition == EClothesPosition.Tops)
                {
                    return true;
                }
                break;
            case CUIShopColumnClothes.ShopClothePosition.Bottoms:
                if (clothes_def.ClothesPosition == EClothesPosition.Bottoms)
                {
                    return true;
                }
                break;
            case CUIShopColumnClothes.ShopClothePosition.Set:
                if (clothes_def.ClothesPosition == EClothesPosition.TopsAndBottoms)
                {
                    return true;
                }
                break;
            default:
                break;
            }
        }
        return false;
    }

    // 所持数を比較してテキストで返す
    public string GetCountText()
    {
        if ( ElementCount != 1 )
        {
            return string.Empty;
        }
        int item_stock = 0;     //アイテム数
        int category_stock = 0; //カテゴリ数
        int maxCountLimit = 0;
        string text = string.Empty;
        var item_element = GetElement(0);
        var item_type = item_element.ItemType;
        switch( item_type )
        {
        case EShopItemType.Clothes:
            var clothesDef = ResMan.DB.GetClothesDef(item_element.ItemId);
            if ( clothesDef.IsNull() ) { return string.Empty;}
            // item_stock sums the counts of owned clothes with this exact id. category_stock sums
            // the counts of all owned clothes with the same EquippableChara.
            SaveMan.UserData.ForEachClothesData(
                clothes_data => {
                    if ( clothes_data.ClothesId == clothesDef.Id )
                    {
                        item_stock += clothes_data.Count;
                    }
                    var def = ResMan.DB.GetClothesDef(clothes_data.ClothesId);
                    if ( def != null &&  def.EquippableChara == clothesDef.EquippableChara )
                    {
                        category_stock += clothes_data.Count;
                    }
                    return true;
                }
            );
            maxCountLimit = SaveMan.UserData.MaxClothCount;
            text += "所持数：" + item_stock.ToString() +"個";
            break;
        case EShopItemType.BoostItem:
            var boostDef = ResMan.DB.GetBoostItemDef(item_element.ItemId);
            if ( boostDef.IsNull() ) { return string.Empty; }
            // Boost items count into category_stock regardless of id; item_stock counts only this
            // id.
            SaveMan.UserData.ForEachBoostItemData(
                boostData => {
                    if ( boostData.BoostItemId == boostDef.Id )
                    {
                        item_stock += boostData.Count;
                    }
                    category_stock += boostData.Count;
                    return true;
                }
            );
            maxCountLimit = SaveMan.UserData.MaxBoostItemCount;
            text += "所持数：" + item_stock.ToString() +"個";
            break;
        case EShopItemType.LimitIncreaser:
            var increaserDef = ResMan.DB.GetLimitIncreaserDef(item_element.ItemId);
            if ( increaserDef.IsNull() ) { return string.Empty; }
            // Current cap for the increaser's category, the same value IsMaxLimtIncrease compares
            // against the upper limit.
            maxCountLimit = GetNowMaxCount(increaserDef);
            var category_name = string.Empty;
            var category = increaserDef.Category;
            switch( category )
            {
            case ELimitIncreaseCategory.WeaponCount:
                category_name = "武器所持枠";
                break;
            case ELimitIncreaseCategory.BaseMapCount:
                category_name = "マップ所持枠";
                break;
            case ELimitIncreaseCategory.ClothesCount:
                category_name = "衣装所持枠";
                break;
            case ELimitIncreaseCategory.WeaponSlot:
                // For weapon slots the label takes the matching owned character's name; it stays
                // empty if no owned character matches.
                SaveMan.UserData.ForEachCharacterData(
                    data => {
                        var charaDef = ResMan.DB.GetCharacterDef(data.CharacterId);
                        if ( charaDef != null && charaDef.CharaType == increaserDef.Character )
                        {
                            category_name = charaDef.Name + "武器スロット数";
                            return false;
                        }
                        return true;
                    }
                );
                break;
            }
            if ( IsMaxLimtIncrease() )
            {
                text += "現在" + category_name + "："  + maxCountLimit.ToString();
                text += "    所持枠限界まで拡張済み";
            }
            else
            {
                // item_stock is reused as the cap after purchase. With MaxWeaponCount 100 and
                // IncreaseSize 10 the text reads 現在武器所持枠：100 → 購入後武器所持枠：110.
                item_stock = maxCountLimit + increaserDef.IncreaseSize;
                text += "現在" + category_name + "："  + maxCountLimit.ToString();
                text += " → ";
                text += "購入後" + category_name + "："  + item_stock.ToString();
            }
            break;
    }
        return text;
    }

    /// <summary>
    /// Labels clothes by who can wear them. Walks the character definitions, and the first one that
    /// CheckEquipment accepts decides the label. A nonzero CharaType gives the character name plus
    /// 専用. A CharaType of 0 gives a label from CostumeCategory. Both branches return false on that
    /// first accepted definition. The result is empty if no definition is accepted or the category
    /// is none of the three.
    /// </summary>
    private string GetCharacterName(IClothesDef inClothesData)
    {
        var name = string.Empty;
        ResMan.DB.ForEachCharacterDef(
            def => {
                if ( CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment( (int)def.CharaType, inClothesData ) )
                {
                    if (def.CharaType != 0)
                    {
                        name = def.Name + "専用";
                        return false;
                    }
                    else if (inClothesData.CostumeCategory == EForClothes.ALL)  //男莉用かそれとも女性用か
                    {
                        name = "全員用";
                    }
                    else if (inClothesData.CostumeCategory == EForClothes.WOMAN)
                    {
                        name = "女性用";
                    }
                    else if (inClothesData.CostumeCategory == EForClothes.MAN)
                    {
                        name = "男性用";
                    }
                    return false;
                }
                return true;
            }
        );
        return name;
    }

    /// <summary>
    /// Finds the element by its LimitIncreaser type rather than by index. Returns false when there
    /// is none or its definition is missing. Otherwise it compares the current cap with the fixed
    /// upper limit: a character with 4 weapon slots gives 4 &gt;= 4, so true. A category outside
    /// the switch gives 0 &gt;= 0, also true.
    /// </summary>
    public bool IsMaxLimtIncrease()
    {
        var element = GetElement(EShopItemType.LimitIncreaser);
        if ( element == null ) 
        {
            return false;
        }

        var def = ResMan.DB.GetLimitIncreaserDef(element.ItemId);
        if ( def == null )
        {
            return false;
        }
        var nowCount = GetNowMaxCount(def);
        var upperLimitCount = GetUpperLimitCount(def);
        return nowCount >= upperLimitCount;
    }

    /// <summary>
    /// Count categories read the matching Max field from UserData. WeaponSlot takes WeaponSlotCount
    /// from an owned character whose CharaType equals the increaser's Character, and gives 0 if
    /// none matches. Unlisted categories give 0.
    /// </summary>
    private int GetNowMaxCount(ILimitIncreaserDef increaserDef)
    {
        switch( increaserDef.Category )
        {
        case ELimitIncreaseCategory.WeaponCount:
            return SaveMan.UserData.MaxWeaponCount;
        case ELimitIncreaseCategory.BaseMapCount:
            return SaveMan.UserData.MaxBasemapCount;
        case ELimitIncreaseCategory.ClothesCount:
            return SaveMan.UserData.MaxClothCount;
        case ELimitIncreaseCategory.WeaponSlot:
            var weaponSlotCount = 0;
            SaveMan.UserData.ForEachCharacterData(
                data => {
                    var charaDef = ResMan.DB.GetCharacterDef(data.CharacterId);
                    if ( charaDef != null && charaDef.CharaType == increaserDef.Character )
                    {
                        weaponSlotCount = data.WeaponSlotCount;
                        return false;
                    }
                    return true;
                }
            );
            return weaponSlotCount;
        default:
            return 0;
        }
    }

    /// <summary>
    /// Fixed caps: 150 for weapon, base map and clothes counts, 4 for a character's weapon slots, 0
    /// for anything else.
    /// </summary>
    private int GetUpperLimitCount(ILimitIncreaserDef increaserDef)
    {
        switch( increaserDef.Category )
        {
        case ELimitIncreaseCategory.WeaponCount:
            return 150;
        case ELimitIncreaseCategory.BaseMapCount:
            return 150;
        case ELimitIncreaseCategory.ClothesCount:
            return 150;
        case ELimitIncreaseCategory.WeaponSlot:
            return 4;
        default:
            return 0;
        }
    }

    /// <summary>
    /// Ties on the sort key are broken by Id, always in ascending order, so the order stays stable
    /// when the direction flips. Both values must be of the same comparable type, so when either
    /// side falls back to OpenDate both sides compare by OpenDate.
    /// </summary>
    public int CompareToWithType(CUIShopScrollData target, ShopWeaponSortType type, 
        bool i_AscendingOrderFlag)
    {
        // If either listing cannot supply the requested stat, both compare by OpenDate.
        var sortType = (IsSortedByDate(type) || target.IsSortedByDate(type)) ? ShopWeaponSortType.Date : type;
        if (GetTargetValue(sortType).CompareTo(target.GetTargetValue(sortType)) != 0)
        {
            // Only the key comparison is flipped. With descending order and keys 10 and 20,
            // CompareTo gives -1, multiplied by -1 to 1, so the listing with 20 comes first.
            return GetTargetValue(sortType).CompareTo(target.GetTargetValue(sortType)) * (!i_AscendingOrderFlag ? -1 : 1);
        }

        return Id.CompareTo(target.Id);
    }

    /// <summary>
    /// Must follow the same fall-back conditions as GetTargetValue: Date, no weapon element, an
    /// element count other than 1, or an unknown weapon id. If the two drifted apart, one side
    /// could return OpenDate while the other returned a stat. CompareTo on boxed values of
    /// different types throws ArgumentException.
    /// </summary>
    private bool IsSortedByDate(ShopWeaponSortType sortType)
    {
        var element = GetElement(EShopItemType.Weapon);
        return sortType == ShopWeaponSortType.Date || element == null || ElementCount != 1
            || ResMan.DB.GetWeaponDef(element.ItemId).IsNull();
    }
    
    /// <summary>
    /// Returns the boxed sort value. Weapon stats come from the strength parameters of
    /// GetPerfParams(0). Gold and Medal read CellingPriceRMoney and CellingPriceGMoney
    /// respectively.
    /// </summary>
    private System.IComparable GetTargetValue(ShopWeaponSortType sortType)
    {
        var element = GetElement(EShopItemType.Weapon);
        if (sortType == ShopWeaponSortType.Date || element == null || ElementCount != 1)
        {
            return OpenDate;
        }

        var def = ResMan.DB.GetWeaponDef(element.ItemId);
        if (def.IsNull())
        {
            return OpenDate;
        }

        var weaponStrength = def.GetPerfParams(0).StrengthParams;
        switch (sortType)
        {
            case ShopWeaponSortType.DamageToHuman:
                return weaponStrength.DamageToHuman;
            case ShopWeaponSortType.DamageToMaterial:
                return weaponStrength.DamageToMaterial;
            case ShopWeaponSortType.Weight:
                return def.Weight;
            case ShopWeaponSortType.MaxTotalAmmoCount:
                return weaponStrength.MaxTotalAmmoCount;
            case ShopWeaponSortType.CollectionBulletRate:
                return weaponStrength.MaxReticleArea;
            case ShopWeaponSortType.DamageAreaForcibleRange:
                return weaponStrength.DamageAreaForcibleRange;
            case ShopWeaponSortType.FireInterval:
                return weaponStrength.FiringRate();
            case ShopWeaponSortType.BurstFireCount:
                return weaponStrength.BurstFireCount;
            case ShopWeaponSortType.Rarety:
                return (int) def.Rarety;
            case ShopWeaponSortType.Gold:
                return CellingPriceRMoney;
            case ShopWeaponSortType.Medal:
                return CellingPriceGMoney;
            default:
                return OpenDate;
        }
    }

    /// <summary>
    /// Discount in whole percent. RMoney prices take precedence over GMoney, and the decimal
    /// division avoids integer division rounding the ratio to 0. A before-price of 1000 and a
    /// ceiling of 700 give (1 - 0.7) * 100 = 30. The int cast truncates toward zero. A ceiling
    /// above the before-price gives a negative value, and no positive before-price gives 0.
    /// </summary>
    public int GetSaleValue()
    {
        if (BeforePriceRMoney > 0)
        {
            return (int)((1 - ((decimal)CellingPriceRMoney / (decimal)BeforePriceRMoney)) * 100);
        }
        if (BeforePriceGMoney > 0)
        {
            return (int)((1 - ((decimal)CellingPriceGMoney / (decimal)BeforePriceGMoney)) * 100);
        }
        return 0;
    }

    /// <summary>
    /// Type of element 0, or Unknown when GetElement(0) gives null.
    /// </summary>
    public EShopItemType ShopItemType
    {
        get
        {
            var element = GetElement(0);
            if (element == null)
            {
                return EShopItemType.Unknown;
            }

            return element.ItemType;
        }
    }

    /// <summary>
    /// Looked up on every call and found by element type, unlike the three getters below, which use
    /// element 0 and cache their result.
    /// </summary>
    public IWeaponDef GetWeaponDef()
    {
        var element = GetElement(EShopItemType.Weapon);
        if (element == null)
        {
            return null;
        }
        return CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(element.ItemId);
    }

    /// <summary>
    /// Uses element 0's id whatever its item type, and caches only a non-null result.
    /// </summary>
    public IBoostItemDef GetBoostItemDef()
    {
        if (null != boostDef)
        {
            return boostDef;
        }

        var element = GetElement(0);
        if (element == null)
        {
            return null;
        }
        boostDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(element.ItemId);
        return boostDef;
    }

    public IBaseMapDef GetBaseMapDef()
    {
        if (null != baseMapDef)
        {
            return baseMapDef;
        }

        var element = GetElement(0);
        if (element == null)
        {
            return null;
        }
        baseMapDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(element.ItemId);
        return baseMapDef;
    }

    public IChatMessageDef GetChatItemDef()
    {
        if (null != chatDef)
        {
            return chatDef;
        }

        var element = GetElement(0);
        if (element == null)
        {
            return null;
        }
        chatDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChatMessageDef(element.ItemId);
        return chatDef;
    }
}
