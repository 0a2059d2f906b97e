/*
 * Shows one boost item in the in-game shop list. It switches between a buy view with the price and
 * a select view with the owned count, depending on whether the player holds any.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemInGameScrollNode : AUIShopDataNodeBase
{
    [SerializeField] Text Name;
    [SerializeField] Text Description;
    [SerializeField] Text ValueText;
    [SerializeField] Image Icon;
    [SerializeField] Button BuyButton;//購入ボタン
    [SerializeField] Text HaveCountText;//所持数テキスト
    [SerializeField] Button SelectButton;//選択する
    [SerializeField] GameObject PickupObj;

    public override void ChangeData(int dataId, CUIShopScrollData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    /// <summary>
    /// The node hides when it has no data or the data has no boost definition. Otherwise it
    /// reactivates, so a recycled node hidden earlier shows again.
    /// </summary>
    public override void UpdateData()
    {
        if (CacheData==null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        var itemDef = CacheData.GetBoostItemDef();
        if (itemDef== null)
        {
            gameObject.SetActive(false);
            return;
        }

        Name.text = itemDef.Name;
        Description.text = itemDef.Description;
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(itemDef.IconResPath, Icon);

        var userItemData = itemDef.UserBoostItemData;
        // A null record or a count of zero or less means nothing is owned: the buy button and
        // price show, the count reads ×0, and selection is disabled. With 3 owned, only ×3 shows
        // and the select button is enabled.
        bool needBuyButton = userItemData == null || userItemData.Count<=0;
        BuyButton.gameObject.SetActive(needBuyButton);//購入ボタン表示
        ValueText.gameObject.SetActive(needBuyButton);
        if (needBuyButton)
        {
            //ブーストアイテムにはPaidItemはないのでRmoneyのみ
            ValueText.text = CacheData.CellingPriceRMoney.ToString() + "G";
            HaveCountText.text = "×0";
        }
        else
        {
            HaveCountText.text = "×" + userItemData.Count.ToString();
        }
        SelectButton.interactable = !needBuyButton;
        base.UpdateData();
    }
}
