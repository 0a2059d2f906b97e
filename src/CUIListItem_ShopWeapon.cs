/*
 * Shows a weapon offered in the shop. SetupContents takes the shop item's Weapon element, resolves
 * the weapon definition from the resource manager's database, and fills name, attack, anti-object
 * category, two parameter texts and the price using level 0 stats. When no weapon definition
 * resolves, every field is cleared and ShopItemDef is reset so it reads null together with
 * WeaponDef.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// 武器表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopWeapon : AUIListItem_Weapon, IUIListItem_Shop
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;

    /** 武器定義.  */
    private IWeaponDef m_WeaponDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
    }

    /** 武器定義.  */
    public IWeaponDef WeaponDef
    {
        get { return m_WeaponDef; }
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

        // Example: (300, -1) gives "リアルマネー：300"; a 0 amount would show 無料 instead of the number.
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

        IShopItemElement weaponItemElem = (i_ItemDef != null) ? i_ItemDef.GetElement(EShopItemType.Weapon) : null;

        m_ShopItemDef = i_ItemDef;
        // A null i_ItemDef or a missing Weapon element skips the lookup and leaves WeaponDef null.
        m_WeaponDef = (weaponItemElem != null) ?
            CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(weaponItemElem.ItemId) : null;

        if (m_WeaponDef != null)
        {
            int lv = 0;

            // Stats are read for level 0 in the Normal state; the attack shown is that state's
            // MaxDamage.
            IWeaponPerfParams perfParams = m_WeaponDef.GetPerfParams(lv);
            IWeaponStrengthParams lvParams = perfParams.GetStrengthParams(EWeaponState.Normal);

            SetName(m_ShopItemDef.Name);
            SetAtkValue(lvParams.MaxDamage);
            // The category comes straight from the weapon definition, and both parameter texts are
            // built by base class helpers for the same level.
            SetAntiObjectCategory(m_WeaponDef.AntiObjCat);
            SetParamsText0(MakeParamsText0(m_WeaponDef, lv));
            SetParamsText1(MakeParamsText1(m_WeaponDef, lv));

            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            m_ShopItemDef = null;
            SetName(string.Empty);
            SetAtkValue(0);
            // Cleared row: attack 0, category None and empty parameter texts.
            SetAntiObjectCategory(EObjectCategory.None);
            SetParamsText0(string.Empty);
            SetParamsText1(string.Empty);

            SetPrice(-1, -1);
        }
    }
}
