/*
 * Shows a building offered in the shop, filling name, level, the main parameter caption, unit and
 * value, the parameter text and the price. When a field object definition is present, stats are
 * taken at level 0 through the base class helpers GetMainParamData and MakeParamsText. Otherwise
 * the row is cleared with level -1 and whatever GetMainParamData returns for a null definition.
 * ShopItemDef is reset to null in the cleared branch.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// 建造物表示用 UIリストアイテム.
/// </summary>
public class CUIListItem_ShopFieldObj : AUIListItem_FieldObj, IUIListItem_Shop
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_PriceText = null;   /* 価格テキスト.  */


    /*===== Variables =====*/

    /** ショップ商品定義.  */
    private IShopItemDef m_ShopItemDef = null;

    /** 建造物定義.  */
    private IFieldObjectDef m_FieldObjDef = null;


    /*===== Properties =====*/

    /** ショップ商品定義.  */
    public IShopItemDef ShopItemDef
    {
        get { return m_ShopItemDef; }
    }

    /** 建造物定義.  */
    public IFieldObjectDef FieldObjectDef
    {
        get { return m_FieldObjDef; }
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

        // Amounts go through int.ToString with no digit grouping, so 15000 shows as 15000.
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

        IShopItemElement fieldObjElem = null;
        m_ShopItemDef = i_ItemDef;
        m_FieldObjDef = (fieldObjElem != null) ?
            CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(fieldObjElem.ItemId) : null;
        if (m_FieldObjDef != null)
        {
            // The same level value drives the displayed level and every stat lookup below, so they
            // stay consistent.
            int lv = 0;
            SetName(m_ShopItemDef.Name);
            SetLevel(lv);

            string mainParamCaptionStr, mainParamUnitStr;
            float mainParamValue;
            // Caption, unit and value come back together as out parameters and are applied by two
            // setters.
            GetMainParamData(m_FieldObjDef, lv, out mainParamCaptionStr, out mainParamUnitStr, out mainParamValue);
            SetMainParamCaption(mainParamCaptionStr, mainParamUnitStr);
            SetMainParamValue(mainParamValue);
            SetParamsText(MakeParamsText(m_FieldObjDef, lv));

            SetPrice(m_ShopItemDef.CellingPriceRMoney, m_ShopItemDef.CellingPriceGMoney);
        }
        else
        {
            m_ShopItemDef = null;
            SetName(string.Empty);
            // Level -1 marks the cleared state, unlike the 0 used when a building is shown.
            SetLevel(- 1);

            string mainParamCaptionStr, mainParamUnitStr;
            float mainParamValue;
            // The helper is called with a null definition to produce the caption, unit and value
            // the cleared row shows.
            GetMainParamData(null, 0, out mainParamCaptionStr, out mainParamUnitStr, out mainParamValue);
            SetMainParamCaption(mainParamCaptionStr, mainParamUnitStr);
            SetMainParamValue(mainParamValue);
            SetParamsText(string.Empty);

            SetPrice(-1, -1);
        }
    }
}
