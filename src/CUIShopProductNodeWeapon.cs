/*
 * Shop panel for weapons. After the name and icon, it looks up the weapon definition for the
 * Weapon element and shows damage against humans and against objects, plus rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductNodeWeapon : MonoBehaviour, IUIShopProductNodeBase
{
	#region variables

	[SerializeField]
	private Text ItemName ;			//商品名

	[SerializeField]
	private Image ItemIcon ;		//商品アイコン

	[SerializeField]
	private Text AntiHuman ;		//対人性能

	[SerializeField]
	private Text AntiObject ;

	[SerializeField]
	private CUIRaritySetter Rarity ;

	#endregion variables

	public void SetData( CUIShopScrollData data )
	{
		this.ItemName.text = data.Name ;
		CResourceManager.Instance.SetSpriteAsync(data.IconResPath, ItemIcon);

		var eItem = data.GetElement( EShopItemType.Weapon ) ;

		if (eItem == null) return ;

		var wd = CResourceManager.Instance.DB.GetWeaponDef( eItem.ItemId ) ;

		if ( wd == null ) return ;

		// Uses the performance parameters for argument 1 in the Normal state; any null step
		// returns early, leaving the damage and rarity widgets unchanged.
		var param = wd.GetPerfParams( 1 ).GetStrengthParams( EWeaponState.Normal ) ;

		if ( param == null ) return ;

		// With the "#" format a zero value prints as an empty string rather than "0".
		this.AntiHuman.text = param.DamageToHuman.ToString( "#" ) ;
		this.AntiObject.text = param.DamageToMaterial.ToString( "#" ) ;

		this.Rarity.SetRarity((int)wd.Rarety);
	}

	public void SetData(int itemType, int itemId) { }
}
