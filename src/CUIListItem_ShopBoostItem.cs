/*
 * Shows a boost item offered in the shop. SetupContents with a shop item definition finds its
 * BoostItem element, looks up the boost item definition in the resource manager's database, and
 * fills name, description and price through the base class setters and SetPrice. ShopItemDef and
 * BoostItemDef stay readable for callers; when no boost definition resolves, both read null and
 * the row is blanked. The overload taking user data only sets the owned count, so the two calls
 * are independent of each other.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// ブーストアイテム表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopBoostItem : AUIListItem_BoostItem, IUIListItem_Shop
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;

    /** ブーストアイテム定義.  */
    private IBoostItemDef m_BoostItemDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義情報.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
    }

    /** ブーストアイテム定義情報.  */
    public IBoostItemDef BoostItemDef
    {
        get { return m_BoostItemDef; }
    }


    /*===== Functions: Set Value to UI =====*/

    /// <summary>
    /// 価格テキストをセットする.
    /// </summary>
    /// <param name="i_RMoney">リアルマネー.ゲームマネーを使わないアイテムの場合は、負値を渡すこと.</param>
    /// <param name="i_GMoney">ゲームマネー.リアルマネーを使わないアイテムの場合は、負値を渡すこと.</param>
    protected void SetPrice(int i_RMoney, int i_GMoney)
    {

        if (m_PriceText == null)
        {
            return;
        }

        string priceText = string.Empty;

        // A negative amount omits that currency. Example: (0, 250) gives "リアルマネー：無料 ｜ ゲームマネー：250",
        // (-1, 250) gives only the game money part, and (-1, -1) leaves the text empty.
        if (0 <= i_RMoney)
        {
            priceText += "リアルマネー：";
            if (i_RMoney == 0)
            {
                priceText += "無料";
            }
            else
            {
                priceText += i_RMoney.ToString();
            }
        }

        if (0 <= i_GMoney)
        {
            // The separator is added only when the real money part was written first.
            if (priceText != string.Empty)
            {
                priceText += " ｜ ";
            }

            priceText += "ゲームマネー：";
            if (i_GMoney == 0)
            {
                priceText += "無料";
            }
            else
            {
                priceText += i_GMoney.ToString();
            }
        }

        m_PriceText.text = priceText;
    }


    /*===== Functions =====*/

    /// <summary>
    /// コンテンツをセットアップする.
    /// </summary>
    /// <param name="i_ItemDef">ショップ商品定義情報.</param>
    public void SetupContents(IShopItemDef i_ItemDef)
    {

        IShopItemElement boostItemElem = (i_ItemDef != null) ? i_ItemDef.GetElement(EShopItemType.BoostItem) : null;

        m_ShopItemDef = i_ItemDef;
        // The lookup runs only when the shop item has a BoostItem element; a null i_ItemDef yields
        // no element and so lands in the clearing branch.
        m_BoostItemDef = (boostItemElem != null) ?
            CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(boostItemElem.ItemId) : null;
        if (m_BoostItemDef != null)
        {
            // Name, description and prices come from the shop definition, not from the boost item
            // definition.
            SetName(m_ShopItemDef.Name);
            SetDescription(m_ShopItemDef.Description);
            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            // Resetting the shop definition keeps ShopItemDef non-null only when BoostItemDef is
            // non-null.
            m_ShopItemDef = null;
            SetName(string.Empty);
            SetDescription(string.Empty);
            SetPrice(-1, -1);
        }
    }

    /// <summary>
    /// コンテンツをセットアップする.
    /// </summary>
    /// <param name="i_Data">ユーザーブーストアイテム所持情報.</param>
    public void SetupContents(IUserBoostItemData i_Data)
    {

        if (i_Data != null)
        {
            SetCount(i_Data.Count);
        }
        else
        {
            // Null user data shows a count of 0.
            SetCount(0);
        }
    }
}
