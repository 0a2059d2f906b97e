/*
 * Draws one weapon entry: name, type icon from IconPool, damage against humans and materials,
 * weight, rarity, prices and, when its text exists, ammo counts. ChangeData stores the entry and
 * then calls UpdateData. The node hides itself when there is no data or no weapon definition.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWeaponScrollNode : AUIShopDataNodeBase 
{
	[SerializeField]
	private Text Name;
	[SerializeField]
	private Image Icon;
	[SerializeField]
	private Text AntiHumanValue;
	[SerializeField]
	private Text AnitMaterialValue;
	[SerializeField]
	private Text WeightValue;
	[SerializeField]
	private CUIRaritySetter Rarity;
	
	[SerializeField]
	private CUIPriceObject GoldPrice;
	[SerializeField]
	private CUIPriceObject MedalPraice;
	
	[SerializeField]
	private GameObject GoldButton;
	[SerializeField]
	private GameObject MedalButton;

	[SerializeField]
	private Text ammoCountText;
	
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
		
		var weaponDef = CacheData.GetWeaponDef();
		if ( weaponDef == null )
		{
			this.gameObject.SetActive( false );
			return;
		}
		this.gameObject.SetActive(true);

		Name.text = CacheData.Name;
		// The icon is looked up by weapon type in IconPool's weaponIcon collection, not loaded
		// from a resource path.
		Icon.sprite = IconPool.instance.weaponIcon[weaponDef.WeaponType];

		// Only performance parameter set 0 is read, and it supplies every stat and ammo value
		// shown below.
		var strengthPrams = weaponDef.GetPerfParams(0).StrengthParams;

		AntiHumanValue.text = strengthPrams.DamageToHuman.ToString();
		AnitMaterialValue.text = strengthPrams.DamageToMaterial.ToString();
		WeightValue.text = weaponDef.Weight.ToString();
		Rarity.SetRarity((int)weaponDef.Rarety);
		
		GoldPrice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceRMoney));
		MedalPraice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceGMoney));
		
		// One buy button is shown: gold when the RMoney price is above 0, otherwise medal.
		if ( CacheData.CellingPriceRMoney > 0 )
		{
			GoldButton.SetActive( true );
			MedalButton.SetActive( false );
		} else
		{
			GoldButton.SetActive( false );
			MedalButton.SetActive( true );
		}

		// The ammo text is optional. When present it shows magazine over spare ammo, e.g.
		// "30/120".
		if (ammoCountText.IsValid()) {
			ammoCountText.text = strengthPrams.MaxMagazineAmmoCount.ToString()+"/"+strengthPrams.MaxSpareAmmoCount.ToString();
		}
		
		base.UpdateData();
	}
}
