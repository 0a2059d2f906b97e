/*
 * Serializable shop master data: a product record with prices in two currencies, a UTC open and
 * close window, display data and a list of elements. Each element names an item type, a master ID
 * and a quantity. Both classes can be built from protobuf response objects, or left empty by their
 * parameterless constructors for serialization. The product answers element lookups by index or by
 * type. It also checks, against a caller-supplied time, whether it is open, new or on sale.
 */
using Pb;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ショップ商品要素構造。
/// </summary>
[Serializable]
public class CShopItemElement : IShopItemElement
{
    public EShopItemType eItemType; //!< 商品タイプ
    public int itemId;              //!< 商品のマスタID
    public int count;   //!< 購入数

    /// <summary>
    /// 商品タイプ
    /// </summary>
    public EShopItemType ItemType { get { return this.eItemType; } }
    /// <summary>
    /// 商品のマスタID
    /// </summary>
    public int ItemId { get { return this.itemId; } }
    /// <summary>
    /// 購入数
    /// </summary>
    public int Count { get { return this.count; } }
    
    // 通信用データからの変換
    public CShopItemElement(PBShopListResp.ShopItemElement i_pbObj)
    {
        // A source for which CheckNull is true leaves every field at its default: type 0, ID 0,
        // count 0.
        if(i_pbObj.CheckNull())
        {
            return;
        }

        eItemType = (EShopItemType)i_pbObj.ShopItemType;
        itemId = i_pbObj.MasterId;
        count = i_pbObj.Num;
    }

    public CShopItemElement() { }
}

/// <summary>
/// ショップ商品用マスタデータ。
/// </summary>
[Serializable]
public class CShopItemDef : IShopItemDef
{
    //==========================================
    // 項目定義
    //==========================================
    public int id;  //!< ID
    public List<CShopItemElement> elementList;  //!< ショップ商品要素
    public bool saleFlag;    //!< セール表示フラグ
    public int cellingPriceRMoney;   //!< 購入価格（R）
    public int cellingPriceGMoney;   //!< 購入価格（G）
    public int beforePriceRMoney;    //!< 割引前価格（R）
    public int beforePriceGMoney;    //!< 割引前価格（G）
    public long openDate;  //!< 開始日時
    public long closeDate;  //!< 終了日時
    public string iconResPath;    //!< アイコンをDBに登録するパス
    public string name; //!< 名称
    /// <summary>
    /// Neither this flag nor requiredClanLevel is filled by the protobuf constructor, so both keep
    /// their defaults on that path.
    /// </summary>
    public bool referenceElementDef;    // 要素のマスタ定義を参照するかどうか
    [Multiline(2)]
    public string description;  //!< 説明文
    public int requiredClanLevel;   //!< 要求クランレベル（1～3）

    //==========================================
    // プロパティ
    //==========================================
    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// ショップ商品の要素数
    /// </summary>
    public int ElementCount { get { return (elementList == null ? 0 : elementList.Count); } }
    /// <summary>
    /// セール表示フラグ
    /// </summary>
    public bool SaleFlag { get { return this.saleFlag; } }
    /// <summary>
    /// 購入価格（R）
    /// </summary>
    public int CellingPriceRMoney { get { return this.cellingPriceRMoney; } }
    /// <summary>
    /// 購入価格（G）
    /// </summary>
    public int CellingPriceGMoney { get { return this.cellingPriceGMoney; } }
    /// <summary>
    /// 割引前価格
    /// </summary>
    public int BeforePriceRMoney { get { return this.beforePriceRMoney; } }
    /// <summary>
    /// 割引前価格（G）
    /// </summary>
    public int BeforePriceGMoney { get { return this.beforePriceGMoney; } }
    /// <summary>
    /// 開始日時
    /// </summary>
    public DateTime OpenDate { get { return (new DateTime(this.openDate, DateTimeKind.Utc)); } }
    /// <summary>
    /// 終了日時
    /// </summary>
    public DateTime CloseDate { get { return (new DateTime(this.closeDate, DateTimeKind.Utc)); } }
    /// <summary>
    /// アイコン画像のDB登録パス
    /// </summary>
    public string IconResPath { get { return this.iconResPath; } }

    /// <summary>
    /// ショップ商品アイテム名
    /// </summary>
    public string Name { get { return this.name; } }

    /// <summary>
    /// 名称のマスタ定義を参照するかどうか
    /// </summary>
    public bool ReferenceElementDef { get { return this.referenceElementDef; } }

    public string Description   { get { return this.description; } }

    /// <summary>
    /// 要求クランレベル
    /// </summary>
    public int RequiredClanLevel    { get { return this.requiredClanLevel; } }

    // 通信用データからの変換
    public CShopItemDef(PBShopListResp.Shop i_pbObj)
    {
        // If the source is null or has no elements, the constructor returns before setting any
        // field, so the ID, prices and dates stay at defaults and the element list stays null
        // (ElementCount 0).
        if (i_pbObj.CheckNull())
        {
            return;
        }

        if (!i_pbObj.ShopItemElements.HasContents())
        {
            return;
        }

        elementList = new List<CShopItemElement>();

        foreach (var pbElement in i_pbObj.ShopItemElements)
        {
            elementList.Add(new CShopItemElement(pbElement));
        }

        this.id = i_pbObj.ShopId;
        this.saleFlag = i_pbObj.SaleFlg;
        // Wire fields are mapped crosswise: the gold prices fill the R-money fields and the medal
        // prices fill the G-money fields.
        this.cellingPriceRMoney = i_pbObj.PriceGold;
        this.cellingPriceGMoney = i_pbObj.PriceMedal;
        this.beforePriceRMoney = i_pbObj.BeforePriceGold;
        this.beforePriceGMoney = i_pbObj.BeforePriceMedal;
        // Dates are kept as raw tick counts and turned into UTC DateTime values only by the
        // properties.
        this.openDate = i_pbObj.OpenDate;
        this.closeDate = i_pbObj.CloseDate;
        this.iconResPath = i_pbObj.IconResPath;
        this.name = i_pbObj.Name;
        this.description = i_pbObj.Description;
    }

    public CShopItemDef() { }

    /// <summary>
    /// 要素番号から要素構造体を取得。
    /// </summary>
    /// <param name="i_Index">要素番号</param>
    /// <returns></returns>
    public IShopItemElement GetElement(int i_Index)
    {
        // Negative or out-of-range indexes give null, and so does every index when the list is
        // null.
        if (i_Index < 0 || this.ElementCount <= i_Index)
        {
            return null;
        }

        return this.elementList[i_Index];
    }
    /// <summary>
    /// 指定アイテムタイプの要素を取得。
    /// </summary>
    public IShopItemElement GetElement(EShopItemType i_eType)
    {
        if (this.elementList == null) { return null; }

        foreach (CShopItemElement ShopItemElement in this.elementList)
        {
            // Returns the first element of the type with a positive count; elements with a count
            // of 0 or less are skipped as if absent.
            if (ShopItemElement.ItemType == i_eType && 0 < ShopItemElement.Count)
            {
                return ShopItemElement;
            }
        }

        return null;
    }

    /// <summary>
    /// この商品が開催中か。
    /// </summary>
    /// <param name="i_Now"></param>
    /// <returns></returns>
    public bool CheckOpened(DateTime i_Now)
    {
        DateTime openDate = this.OpenDate;
        DateTime closeDate = this.CloseDate;
        // The window is half-open, from OpenDate inclusive to CloseDate exclusive; an unset
        // closeDate of 0 ticks becomes DateTime.MinValue and means no end.
        if (i_Now < openDate) { return false; }
        // DateTime comparison ignores Kind, so i_Now must be UTC to line up with the stored dates.
        if (closeDate == DateTime.MinValue) { return true; }    // 無期限開催
        if (closeDate <= i_Now) { return false; }
        return true;
    }
    /// <summary>
    /// この商品が新規か。
    /// 開始日時から10日間を新規とする。
    /// </summary>
    /// <param name="i_Now"></param>
    /// <returns></returns>
    public bool CheckNew(DateTime i_Now)
    {
        DateTime openDate = this.OpenDate;
        // New lasts ten days from OpenDate, e.g. a product opened on the 1st at noon is new until
        // just before noon on the 11th.
        DateTime endtNewDate = this.OpenDate.AddDays(10.0f);

        if (i_Now < openDate) { return false; }
        if (i_Now >= endtNewDate) { return false; }
        
        return true;
    }
    /// <summary>
    /// この商品がセール中か。
    /// </summary>
    /// <param name="i_Now"></param>
    /// <returns></returns>
    public bool CheckSale(DateTime i_Now)
    {
        // Ignores the time and returns the stored flag alone.
        return (this.SaleFlag);
    }
}
