/*
 * Shows a character offered in the shop. SetupContents takes the shop item's Character element,
 * resolves its character definition from the resource manager's database, and fills name, level,
 * character and price, with the level set to 0 in both branches. If no character definition
 * resolves, the row is cleared to an empty name, the Unknown character and an empty price, and
 * ShopItemDef is reset so it reads null together with CharacterDef.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// キャラクター表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopCharacter : AUIListItem_Character, IUIListItem_Shop
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;

    /** キャラクター定義.  */
    private ICharacterDef m_CharacterDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
    }

    /** キャラクター定義.  */
    public ICharacterDef CharacterDef
    {
        get { return m_CharacterDef; }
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

        // Each currency appears only for a non-negative amount, with 0 written as 無料. Example:
        // (500, -1) gives "リアルマネー：500" with no separator.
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

        IShopItemElement CharacterElem = (i_ItemDef != null) ? i_ItemDef.GetElement(EShopItemType.Character) : null;

        m_ShopItemDef = i_ItemDef;
        // The lookup happens only when the element exists; a null i_ItemDef or a shop item without
        // a Character element leaves CharacterDef null.
        m_CharacterDef = (CharacterElem != null) ?
            CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(CharacterElem.ItemId) : null;
        if (m_CharacterDef != null)
        {
            SetName(m_ShopItemDef.Name);
            SetLevel(0);
            // The displayed character comes from the definition's CharaType, while the name is the
            // shop item's own name.
            SetCharacter(m_CharacterDef.CharaType);
            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            m_ShopItemDef = null;
            SetName(string.Empty);
            SetLevel(0);
            SetCharacter(ECharacter.Unknown);
            // Both prices negative makes SetPrice write an empty string.
            SetPrice(-1, -1);
        }
    }
}
