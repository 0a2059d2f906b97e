/*
 * Shows a clothes item offered in the shop. SetupContents takes the shop item's Clothes element,
 * resolves the clothes definition from the resource manager's database, and fills the name, the
 * character that can equip it and the price. When no clothes definition resolves, the name and
 * price are cleared, the character is set to 0 and ShopItemDef is reset so it reads null together
 * with ClothesDef.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// 衣装表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopClothes : AUIListItem_Clothes, IUIListItem_Shop
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;

    /** 衣装定義.  */
    private IClothesDef m_ClothesDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
    }

    /** 衣装定義.  */
    public IClothesDef ClothesDef
    {
        get { return m_ClothesDef; }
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

        // Example: (0, 0) gives "リアルマネー：無料 ｜ ゲームマネー：無料"; only negative amounts drop a part.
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

        IShopItemElement clothesItemElem = (i_ItemDef != null) ? i_ItemDef.GetElement(EShopItemType.Clothes) : null;

        m_ShopItemDef = i_ItemDef;
        // A null i_ItemDef or a missing Clothes element skips the database lookup and leaves
        // ClothesDef null.
        m_ClothesDef = (clothesItemElem != null) ?
            CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(clothesItemElem.ItemId) : null;
        if (m_ClothesDef != null)
        {
            SetName(m_ShopItemDef.Name);
            // This SetCharacter takes an int, so the equippable character is passed by its numeric
            // value; the cleared row passes 0.
            SetCharacter((int)m_ClothesDef.EquippableChara);
            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            // Clearing the shop definition keeps ShopItemDef non-null only when ClothesDef is
            // non-null.
            m_ShopItemDef = null;
            SetName(string.Empty);
            SetCharacter(0);
            SetPrice(-1, -1);
        }
    }
}
