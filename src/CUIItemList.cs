/*
 * Item list that forwards each item click, reported through the base class's OnItemClick override,
 * to a callback that owners can read or replace at any time; with no callback set, clicks are
 * ignored.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary>
/// アイテムリストの統括クラス.
/// </summary>
public class CUIItemList : AUIItemList
{
    /*******************/
    /* public methods. */
    /*******************/
    public Action<AUIListItem> OnItemClickCallback
    {
        get { return m_OnItemClickCallback; }
        set { m_OnItemClickCallback = value; }
    }



    /**********************/
    /* protected methods. */
    /**********************/
    /// <summary>
    /// アイテムクリック時処理.
    /// </summary>
    protected override void OnItemClick(AUIListItem i_Item)
    {

        if (m_OnItemClickCallback != null)
        {
            m_OnItemClickCallback(i_Item);
        }
    }



    /**************/
    /* variables. */
    /**************/
    Action<AUIListItem> m_OnItemClickCallback = null;
}
