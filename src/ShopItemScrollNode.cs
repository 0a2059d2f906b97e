/*
 * Draws one item entry in a multi-column shop row. ChangeData stores the entry through the base
 * class and then redraws it with UpdateData. Entries with more than one element show their own
 * name and icon. Single-element entries are drawn from their boost item definition. The node hides
 * itself when there is no data or no definition.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemScrollNode : AUIShopDataNodeBase
{
	[SerializeField]
	private Text Name;

	[SerializeField]
	private Image Icon;
	
	[SerializeField]
	private CUIPriceObject GoldPrice;

	[SerializeField]
	private CUIPriceObject MedalPraice;

	[SerializeField]
	private GameObject GoldButton;

	[SerializeField]
	private GameObject MedalButton;

	public override void ChangeData(int dataId, CUIShopScrollData data)
	{
		base.ChangeData(dataId, data);
		UpdateData();
	}

	public override void UpdateData()
	{
		if ( CacheData == null )
		{
			this.gameObject.SetActive( false );
			return;
		}

		// The bundle branch sets only name, prices and icon. It does not toggle the gold and medal
		// buttons the way the single-item branch below does.
		if ( CacheData.ElementCount > 1 )
		{
			this.gameObject.SetActive(true);
			Name.text = CacheData.Name;
			GoldPrice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceRMoney));
			MedalPraice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceGMoney));

			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(CacheData.IconResPath, Icon, true);
		} else
		{
			IBoostItemDef boostDef = CacheData.GetBoostItemDef();
			if ( boostDef == null )
			{
				this.gameObject.SetActive( false );
				return;
			}
			
			this.gameObject.SetActive(true);

			// If the single element's Count is above 1 (e.g. 3), the entry's own Name is shown. If
			// Count is 1 or less, the boost definition's name is used.
			if ( CacheData.GetElement(0).Count > 1 )
			{
				Name.text = CacheData.Name;
			} else
			{
				Name.text = boostDef.Name;
			}

			GoldPrice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceRMoney));
			MedalPraice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceGMoney));

			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(boostDef.IconResPath, Icon, true);

			// Exactly one buy button is shown: gold when the RMoney price is positive, otherwise
			// medal. A price of 0 therefore selects the medal button.
			if ( CacheData.CellingPriceRMoney > 0 )
			{
				GoldButton.SetActive( true );
				MedalButton.SetActive( false );
			} else
			{
				GoldButton.SetActive( false );
				MedalButton.SetActive( true );
			}
		}

		base.UpdateData();
	}
}
