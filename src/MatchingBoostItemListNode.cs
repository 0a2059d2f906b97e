/*
 * Shows one boost item row with its name, icon and owned count. When the user owns none, it also
 * shows a price and buy button. Rows with no data, or with none owned and no shop entry, hide
 * themselves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// マッチングのブーストアイテム一覧要素
/// </summary>
public class MatchingBoostItemListNode : AUIScrollNodeBase<MatchingBoostItemListData>
{
    [SerializeField] private Text Name;
    [SerializeField] private Text Description;
    [SerializeField] private Text ValueText;
    [SerializeField] private Image Icon;
    [SerializeField] private Button BuyButton;
    [SerializeField] private Text HaveCountText;
    [SerializeField] private Button SelectButton;

    [SerializeField] private GameObject PickupObj;


	#region AUIScrollNodeBase
	public override void ChangeData(int dataId, MatchingBoostItemListData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData()
    {
        if (CacheData == null)
        {
            gameObject.SetActive(false);
            return;
        }

		Name.text = CacheData.Def.Name;
        Description.text = string.Empty;
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(CacheData.Def.IconResPath, Icon);
		var userDef = CacheData.Def.UserBoostItemData;
        var shopDef = CacheData.Def.ShopItemData;

        // isAll0 is true when there is no user data or its count is zero. In that case the price
        // and buy button appear only if shop data exists.
        var isAll0 = !(userDef != null && userDef.Count > 0);
        var isSetValText = shopDef == null ? false : isAll0;
        BuyButton.gameObject.SetActive(isSetValText);
        ValueText.gameObject.SetActive(isSetValText);
        ValueText.text = isSetValText ? shopDef.CellingPriceRMoney + "G" : string.Empty;

        // An equipped item counts one less; e.g. 3 owned and equipped shows ×2.
        var remaining = isAll0 ? 0 : userDef.Count;
        if (CacheData.nowSlotIndex >= 0)
        {
            remaining--;
        }

        HaveCountText.text = "×" + remaining;

        if(isAll0 && !isSetValText)
        {
            gameObject.SetActive(false);
        }

        // Selection is allowed only when at least one is owned.
        SelectButton.interactable = !isAll0;

		base.UpdateData();
    }
	#endregion AUIScrollNodeBase
}
