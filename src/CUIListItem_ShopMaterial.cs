/*
 * Shows a material offered in the shop with its name, price and owned count. SetupContents with a
 * shop item definition fills name and price when a material definition is set, and otherwise
 * clears both and resets ShopItemDef to null. The overload with user material data sets only the
 * count, taking 0 for null. The price text is built by SetPrice.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// 素材表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopMaterial : AUIListItem_Material, IUIListItem_Shop
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;

    /** 素材定義.  */
    private IMaterialDef m_MaterialDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
    }

    /** 素材定義.  */
    public IMaterialDef MaterialDef
    {
        get { return m_MaterialDef; }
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

        // Order is fixed: real money first, then game money, joined by " ｜ " only when both are
        // shown; (-1, -1) yields an empty string.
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

        IShopItemElement materialItemElem = null;

        m_ShopItemDef = i_ItemDef;
        m_MaterialDef = (materialItemElem != null) ?
            CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(materialItemElem.ItemId) : null;
        if (m_MaterialDef != null)
        {
            SetName(m_ShopItemDef.Name);
            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            // Clearing the shop definition keeps ShopItemDef non-null only when MaterialDef is
            // non-null.
            m_ShopItemDef = null;
            SetName(string.Empty);
            SetPrice(-1, -1);
        }
    }

    /// <summary>
    /// コンテンツをセットアップする.
    /// </summary>
    /// <param name="i_Data">ユーザー素材所持情報.</param>
    public void SetupContents(IUserMaterialData i_Data)
    {

        // The count comes from the user data independently of the shop definition; null shows 0.
        if (i_Data != null)
        {
            SetCount(i_Data.Count);
        }
        else
        {
            SetCount(0);
        }
    }
}
