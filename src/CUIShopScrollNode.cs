/*
 * Scroll list cell for one shop product. ChangeData sorts the data into a weapon, map, other or
 * event layout, activates that child panel and passes the data to it. It then updates the price or
 * max display, the new badge, the sale badge and the clan label. GetShopItemType must run before
 * activateMaxFlag, because it is the only place that sets m_MaxFlg.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CUIShopScrollNode :AUIScrollNodeBase<CUIShopScrollData>
{
	#region enum

	private enum ENodeType
	{
		weaponBase,
		mapBase,
		otherBase,
		eventBase
	}

    #endregion enum

    #region variables

    [SerializeField]
	private GameObject weaponBase;

	[SerializeField]
	private GameObject mapBase;

	[SerializeField]
	private GameObject otherBase;

	[SerializeField]
	private GameObject eventBase;

	private IUIShopProductNodeBase nowActiveNodeBase;

	[SerializeField]
	private CUIPriceObject GoldObj;
	
	[SerializeField]
	private CUIPriceObject MedalObj;

	[SerializeField]
	private GameObject NewIconWeapon;

	[SerializeField]
	private GameObject NewIconOther;

	[SerializeField]
	private GameObject SaleWeaponMap;
	
	[SerializeField]
	private Text SaleWeaponMapNum;

	[SerializeField]
	private GameObject SaleOther;

	[SerializeField]
	private Text SaleOtherNum;

	[SerializeField]
	private GameObject clanBase;
	[SerializeField]
	private Text clanText;

	[SerializeField]
	private GameObject clanItemLocker;
    [SerializeField]
	private GameObject MaxObj;
    /// <summary>
    /// Reset to false on each classification and set from data.IsMaxLimtIncrease() only for
    /// LimitIncreaser products.
    /// </summary>
    private bool m_MaxFlg = false;

    #endregion 

    public override void ChangeData(int dataId, CUIShopScrollData data)
    {
        base.ChangeData(dataId, data);
        var type = GetShopItemType(data);
        nodeBaseActive(type);
        nowActiveNodeBase.SetData(data);
        activateMaxFlag(data);
        // The weapon layout uses NewIconWeapon and every other layout uses NewIconOther, so at
        // most one new badge is shown.
        NewIconWeapon.SetActive(data.CheckNew(DateTime.Now) && type == ENodeType.weaponBase);
        NewIconOther.SetActive(data.CheckNew(DateTime.Now) && type != ENodeType.weaponBase);
        activateSaleFlag(data, type);
        activateClanFlag(data);
    }

	/// <summary>
	/// Without a sale both badges are hidden. Weapon and map layouts share one badge, while other
	/// and event layouts use the second one; the text is the sale value plus "%", e.g. 20 gives
	/// "20%".
	/// </summary>
	private void activateSaleFlag(CUIShopScrollData data, ENodeType type)
	{
		if (!data.SaleFlag)
		{
			SaleOther.SetActive(false);
			SaleWeaponMap.SetActive(false);
			return;
		}
		bool isWeaponMap = type == ENodeType.weaponBase || type == ENodeType.mapBase;

        Text node = isWeaponMap ? SaleWeaponMapNum : SaleOtherNum;

		SaleWeaponMap.SetActive(isWeaponMap);
		SaleOther.SetActive(!isWeaponMap);
		node.text = data.GetSaleValue().ToString() + "%";
	}

	/// <summary>
	/// When the max flag is set, MaxObj replaces both price objects and the prices are left
	/// unchanged.
	/// </summary>
	private void activateMaxFlag(CUIShopScrollData data)
	{
		MaxObj.SetActive(m_MaxFlg);
		GoldObj.gameObject.SetActive(!m_MaxFlg);
		MedalObj.gameObject.SetActive(!m_MaxFlg);

		if (m_MaxFlg) { return; }

		GoldObj.SetPrice(data.CellingPriceRMoney);
		MedalObj.SetPrice(data.CellingPriceGMoney);
	}

	private void activateClanFlag(CUIShopScrollData data)
	{
		int level = AUIShopColumnBase.PlayerClanLevel;
		int reqLevel = data.RequiredClanLevel;
		// When either level is zero, clanBase and clanItemLocker are hidden.
		if (reqLevel == 0 || level == 0)
		{
			clanBase.SetActive(false);
			clanItemLocker.SetActive(false);
			return;
		}

        // Example: level 4 with required 6 shows the locker and "Clan LV " + the not-enough style
        // + "4</color>/6"; at level 6 the locker hides and the enough style is used.
        bool isTooLow = level < reqLevel;
		clanItemLocker.SetActive(isTooLow);

        string enoughText = isTooLow ? GameDef.richTextStyleNotEnough : GameDef.richTextStyleEnough;

        clanBase.SetActive(true);
        clanText.text = "Clan LV " + enoughText + level + "</color>" + "/" + reqLevel;
	}

	/// <summary>
	/// Activates exactly one child; eventBase also supplies the component for any type not matched
	/// earlier.
	/// </summary>
	private void nodeBaseActive(ENodeType type)
	{
		weaponBase.SetActive(type == ENodeType.weaponBase);
		mapBase.SetActive(type == ENodeType.mapBase);
		otherBase.SetActive(type == ENodeType.otherBase);
		eventBase.SetActive(type == ENodeType.eventBase);

		if (type == ENodeType.weaponBase) { nowActiveNodeBase = weaponBase.GetComponent<IUIShopProductNodeBase>(); }
		else if (type == ENodeType.mapBase) { nowActiveNodeBase = mapBase.GetComponent<IUIShopProductNodeBase>(); }
		else if (type == ENodeType.otherBase) { nowActiveNodeBase = otherBase.GetComponent<IUIShopProductNodeBase>(); }
		else { nowActiveNodeBase = eventBase.GetComponent<IUIShopProductNodeBase>(); }
	}

	private ENodeType GetShopItemType(CUIShopScrollData data)
	{
        m_MaxFlg = false;

		// More than one element always gives the event layout; otherwise only element 0 decides.
		// Clothes share the other layout with BoostItem and LimitIncreaser, and any unlisted type
		// gets the event layout.
		if (data.ElementCount > 1) { return ENodeType.eventBase; }

		var type = data.GetElement(0);
		switch (type.ItemType)
		{
			case EShopItemType.Weapon:
				return ENodeType.weaponBase;

            case EShopItemType.Clothes:
                return ENodeType.otherBase;

			case EShopItemType.BoostItem:
				return ENodeType.otherBase;

			case EShopItemType.LimitIncreaser:

                m_MaxFlg = data.IsMaxLimtIncrease();
				return ENodeType.otherBase;

			case EShopItemType.BaseMap:
				return ENodeType.mapBase;

			default:
				return ENodeType.eventBase;
		}
	}
}
