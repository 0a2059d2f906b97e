/*
 * Fills a weapon detail panel with rarity, icon, category, name, description, the number held and
 * ten status values. Both SetData overloads resolve an IWeaponDef and call SetDef. They return
 * early without touching the panel when the weapon element, the reward type or the definition is
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductDetailWeapon : MonoBehaviour , IUIShopProductNodeBase
{
	/// <summary> レアリティを表すテキスト </summary>
	[SerializeField]
	CUIRaritySetter rarity;

	/// <summary> アイコン </summary>
	[SerializeField]
	Image ItemImage;

	/// <summary>説明文</summary>
	[SerializeField]
	Text explanationText;

	/// <summary>商品の種類テキスト</summary>
	[SerializeField]
	Text CategoryName;

	/// <summary>商品名</summary>
	[SerializeField]
	Text ItemName;

	/// <summary>所持数</summary>
	[SerializeField]
	Text possessionText;

	/// <summary>
	/// Fields below are grouped under a Param header in the Inspector.
	/// </summary>
	[Header( "Param" )]

	///<summary>所持可能LV</summary>
	[SerializeField]
	Text needLvText;

	/// <summary>対人銃性能</summary>
	[SerializeField]
	Text humanAttackText;

	/// <summary>対モノ性能</summary>
	[SerializeField]
	Text objAttackText;

	/// <summary>重量</summary>
	[SerializeField]
	Text weightText;

	/// <summary>総弾数（数字は装弾数）</summary>
	[SerializeField]
	Text allBulletsText;

	/// <summary>予備弾数</summary>
	[SerializeField]
	Text stockText;

	/// <summary>精度</summary>
	[SerializeField]
	Text precisionText;

	/// <summary>反動</summary>
	[SerializeField]
	Text recoileText;

	/// <summary>射程</summary>
	[SerializeField]
	Text rangeText;

	/// <summary>連射力</summary>
	[SerializeField]
	Text rapidFireText;

	public void SetData( CUIShopScrollData data )
	{
		CSaveDataManager sm = CMonoSingleton<CSaveDataManager>.Instance;
		CResourceManager rm = CMonoSingleton<CResourceManager>.Instance;

		IShopItemElement element = data.GetElement( EShopItemType.Weapon );
		if( element == null )
		{
			return;
		}

		IWeaponDef def = rm.DB.GetWeaponDef( element.ItemId );
		if( def == null )
		{
			return;
		}

		SetDef( def );
	}

	public void SetData( int itemType , int itemId )
	{
		// Only WEAPON reward types are shown.
		if( itemType != (int)ERewardItemType.WEAPON )
		{
			return;
		}

		IWeaponDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef( itemId );
		if( def == null )
		{
			return;
		}

		SetDef( def );
	}

	private void SetDef( IWeaponDef weaponDef )
	{
		// SetDef stops before changing anything when GetPerfParams(0) returns null.
		var levelOne = weaponDef.GetPerfParams( 0 );

		if( levelOne == null )
		{
			return;
		}

		// A new CUserWeaponData with only weaponId set is the source of every status string below,
		// each requested with the flag false.
		CUserWeaponData userWeapon = new CUserWeaponData();
		userWeapon.weaponId = weaponDef.Id;

		needLvText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.NeedLevel , false );
		humanAttackText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.AntiHuman , false );
		objAttackText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.AntiMaterial , false );
		weightText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.Weight , false );
		allBulletsText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.AmmoMagazineCount , false );
		stockText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.AmmoSpareCount , false );
		precisionText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.Accuracy , false );
		recoileText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.Recoil , false );
		rangeText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.Range , false );
		rapidFireText.text = userWeapon.GetValueString( SelectWeaponStatusDiff.WeaponStatusType.RapidFire , false );

		ItemName.text = weaponDef.Name;
		rarity.SetRarity( ( int )weaponDef.Rarety );

		// The category name is written only when the text component is assigned.
		CategoryName.ValidAction( ( txt ) => txt.text = weaponDef.CategoryName );

		int item_stock = 0;
		int item_stock_all = 0;
		// Counts held weapons with the same id; the visitor returns true for each entry. Two
		// copies held, for example, shows 所持数：2個.
		CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachWeaponData( ( IUserWeaponData weapon_data ) =>
		{
			if( weapon_data.WeaponId == weaponDef.Id ) { item_stock++; }
			return true;
		} );
		possessionText.text = "所持数：" + item_stock + "個";

		explanationText.text = weaponDef.Description;

		// The picture loads synchronously, and SetNativeSize then resizes the image to the
		// sprite's own pixel size.
		ItemImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( weaponDef.PicResPath );
		ItemImage.SetNativeSize();
	}
}
