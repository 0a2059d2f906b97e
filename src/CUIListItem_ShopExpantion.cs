/*
 * Shows an expansion offered in the shop, using only the shop item definition's name and prices.
 * Unlike the other shop rows it resolves no typed definition, so ShopItemDef is whatever was
 * passed in, and a null argument clears the name and the price text.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// 拡張表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopExpantion : AUIListItem_Expantion, IUIListItem_Shop
{
    /*===== Enum(s) =====*/

    public enum EItemType
    {
        Unknown,
        BaseMap,
        LimitInc,
    }


    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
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

        // Example: (-1, 1200) gives "ゲームマネー：1200" with no leading separator, since the real money
        // part stayed empty.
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

        m_ShopItemDef = i_ItemDef;
        if (m_ShopItemDef != null)
        {
            SetName(m_ShopItemDef.Name);
            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            // Passing -1 for both amounts makes SetPrice write an empty string.
            SetName(string.Empty);
            SetPrice(-1, -1);
        }
    }
}
