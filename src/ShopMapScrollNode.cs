/*
 * Draws one base-map entry: name, preview image, prices, description and whether the player
 * already owns the map. ChangeData stores the entry through the base class and then calls
 * UpdateData. UpdateData hides the node when the entry or its map definition is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMapScrollNode : AUIShopDataNodeBase
{
	[SerializeField]
	private Text Name;
	[SerializeField]
	private Image Icon;
	[SerializeField]
	private Text DetailText;

	[SerializeField]
	private GameObject HaveObject;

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
		
		IBaseMapDef baseMapDef = CacheData.GetBaseMapDef();
		if ( baseMapDef == null )
		{
			this.gameObject.SetActive( false );
			return;
		}
		this.gameObject.SetActive(true);

		Name.text = baseMapDef.Name;

		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(baseMapDef.PreviewTextureResPath, Icon, false);

		GoldPrice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceRMoney));
		MedalPraice.ValidAction(obj => obj.SetPrice(CacheData.CellingPriceGMoney));
		
		DetailText.text = CacheData.Description;

		IUserBaseMapData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetBaseMapData(baseMapDef.Id);
		// The map counts as owned only when save data has a record for this map id with Count
		// above zero. A null record means not owned.
		bool have = userData != null && userData.Count > 0;
		HaveObject.gameObject.SetActive( have );
		
		// An unowned map shows one buy button: gold when the RMoney price is above 0, otherwise
		// medal. An owned map shows neither button, only HaveObject.
		if (!have) {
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
		else
		{
			GoldButton.SetActive( false );
			MedalButton.SetActive( false );
		}
		
		base.UpdateData();
	}
}
