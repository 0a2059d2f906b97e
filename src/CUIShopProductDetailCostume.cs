/*
 * Shows a costume's name, icon, body part, equip level text and rarity. Both SetData overloads
 * resolve an IClothesDef and pass it to SetDef. They return early, leaving the view unchanged,
 * when the clothes element, the reward type or the definition is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductDetailCostume : MonoBehaviour , IUIShopProductNodeBase
{
	/// <summary> 名前 </summary>
	[SerializeField]
	Text NameText;

	/// <summary> アイコン </summary>
	[SerializeField]
	Image CostumeImage;

	/// <summary> レアリティを表すテキスト </summary>
	[SerializeField]
	CUIRaritySetter rarity;

	/// <summary>部位</summary>
	[SerializeField]
	Text PositionText;

	/// <summary>装備可能LV</summary>
	[SerializeField]
	Text EquipText;

	/// <summary>購入データ登録。</summary>
	/// <param name="item">商品データ（他のタブと共通の構造）</param>
	public void SetData( CUIShopScrollData data )
	{
		CSaveDataManager sm = CMonoSingleton<CSaveDataManager>.Instance;
		CResourceManager rm = CMonoSingleton<CResourceManager>.Instance;

		IShopItemElement element = data.GetElement( EShopItemType.Clothes );
		if( element == null )
		{
			return;
		}

		IClothesDef def = rm.DB.GetClothesDef( element.ItemId );
		if( def == null )
		{
			return;
		}

		SetDef( def );
	}

	public void SetData( int itemType , int itemId )
	{
		// Only COSTUME reward types are shown.
		if( itemType != (int)ERewardItemType.COSTUME )
		{
			return;
		}

		IClothesDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef( itemId );
		if( def == null )
		{
			return;
		}

		SetDef( def );
	}

	public void SetDef( IClothesDef def  )
	{
		NameText.text = def.Name;
		// The icon sprite is loaded synchronously from the definition's path.
		CostumeImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( def.IconResPath );
		PositionText.text = def.PositionName;
		EquipText.text = def.EquippableText;

		rarity.SetRarity( ( int )def.Rarety );
	}
}
