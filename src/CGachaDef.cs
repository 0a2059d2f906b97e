using System;
using UnityEngine;

/// <summary>
/// ガチャマスタデータ定義。
/// </summary>
[Serializable]
public class CGachaDef : IGachaDef
{
    //==========================================
    // 項目定義
    //==========================================
    public int id;  //!< ID
    public EGachaType type;    //!< ガチャ種類
    public EGachaPriceType priceType;    //!< ガチャを引くのに必要な通貨の種類
    public int price;    //!< ガチャを引くのに必要な通貨の量
    /// <summary>
    /// Master ID of the ticket definition this gacha accepts.
    /// </summary>
    public int ticketId;    //!< ガチャ引換券のマスタID
    /// <summary>
    /// Number of items handed out by a single draw.
    /// </summary>
    public int drawCount;    //!< 一度のガチャで引くアイテムの数
    /// <summary>
    /// Stored as DateTime ticks and read back as UTC by OpenDate. Zero yields DateTime.MinValue.
    /// </summary>
    public long openDate;  //!< 開始日時
    /// <summary>
    /// Also stored as ticks and read back as UTC by CloseDate.
    /// </summary>
    public long closeDate;  //!< 終了日時
    public string name; //!< ガチャ名
    [Multiline(2)]
    public string description;  //!< ガチャの説明文

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// ガチャ種類
    /// </summary>
    public EGachaType Type { get { return this.type; } }
    /// <summary>
    /// ガチャを引くのに必要な通貨の種類
    /// </summary>
    public EGachaPriceType PriceType { get { return this.priceType; } }
    /// <summary>
    /// ガチャを引くのに必要な通貨の量
    /// </summary>
    public int Price { get { return this.price; } }
    /// <summary>
    /// ガチャ引換券のマスタID
    /// </summary>
    public int TicketId { get { return this.ticketId; } }
    /// <summary>
    /// 一度のガチャで引くアイテムの数
    /// </summary>
    public int DrawCount { get { return this.drawCount; } }
    /// <summary>
    /// 開始日時
    /// </summary>
    public DateTime OpenDate { get { return (new DateTime(this.openDate, DateTimeKind.Utc)); } }
    /// <summary>
    /// 終了日時
    /// </summary>
    public DateTime CloseDate { get { return (new DateTime(this.closeDate, DateTimeKind.Utc)); } }
    /// <summary>
    /// ガチャ名
    /// </summary>
    public string Name { get { return this.name; } }
    /// <summary>
    /// ガチャの説明文
    /// </summary>
    public string Description { get { return this.description; } }
}
