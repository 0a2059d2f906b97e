/*
 * Serializable inbox message template with a title, a text, a display period in days and a list of
 * attached items read by index.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//
// 受信箱メッセージマスタデータ
//
[Serializable]
public class CReceiveBoxMessageDef : IReceiveBoxMessageDef
{
    /// <summary>
    /// The invalid ID here is -1 rather than 0, so an ID of 0 is not marked invalid by this value.
    /// </summary>
    public static int InvalidId = -1;
    public int id;  //!< ID
    public int expirationDays;  //!< メッセージ表示期間（日）最大271797年
    public string title;    //!< タイトル
    [Multiline(2)]
    public string message;  //!< メッセージ

    public List<CReceiveBoxItem> itemList; //!< 添付アイテム


    #region プロパティ

    public int Id { get { return id; } }
    public int ExpirationDays { get { return expirationDays; } }
    public string Title { get { return title; } }
    public string Message { get { return message; } }
    public int ItemCount { get { return (itemList == null ? 0 : itemList.Count); } }

    public IReceiveBoxItem GetItem(int i_Index)
    {
        if (itemList == null || i_Index < 0 || itemList.Count <= i_Index) { return null; }
        return itemList[i_Index];
    }

    #endregion
}
