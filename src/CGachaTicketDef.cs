using System;
using UnityEngine;

//
// ガチャ引換券用マスタデータ
//
[Serializable]
public class CGachaTicketDef : IGachaTicketDef
{
    /// <summary>
    /// Zero marks a ticket definition that is not set.
    /// </summary>
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================

    public int id;  //!< ID
    public string name; //!< 名前
    public string iconResPath;    //!< アイコンをDBに登録するパス
    public string picResPath;    //!< 信号図をDBに登録するパス
    /// <summary>
    /// Stored as DateTime ticks. ExpirationDate reads them back as UTC.
    /// </summary>
    public long expirationDate;  //!< 期限

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// 名前
    /// </summary>
    public string Name { get { return this.name; } }
    /// <summary>
    /// アイコンをDBに登録するパス
    /// </summary>
    public string IconResPath   { get { return this.iconResPath; } }
    /// <summary>
    /// 信号図をDBに登録するパス
    /// </summary>
    public string PicResPath    { get { return this.picResPath; } }

    /// <summary>
    /// 期限
    /// </summary>
    public DateTime ExpirationDate { get { return new DateTime(this.expirationDate, DateTimeKind.Utc); } }
}
