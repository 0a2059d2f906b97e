using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ブーストアイテム定義.
/// </summary>
[System.Serializable]
public class CBoostItemDef : IBoostItemDef
{
	public const int InvalidId = 0;

	public int							        id;				// [SQL] --> id
	public ERarety						        eRarety;		// [SQL] --> rare.
	public string				        		iconResPath;	// アイコン画像
	public string				        		picResPath;		// 詳細に表示するテクスチャ

	public string				        		name;			// [SQL] --> name
	[Multiline(2)]
	public string				        		shortName;		// 短い説明 アイテム欄に表示する長さの説明  日本語で25文字

	[Multiline(2)]
	public string				        		description;	// [SQL] --> description

	public List<CBoostEffect>	        		effectList;		// 効果リスト

	/// <summary>
	/// ID取得.
	/// </summary>
	public int Id { get { return this.id; } }

	/// <summary>
	/// レアリティ取得.
	/// </summary>
	public ERarety Rarety { get { return this.eRarety; } }

	/// <summary>
	/// アイコンテクスチャのリソースパス.
	/// </summary>
	public string IconResPath { get { return this.iconResPath; } }

	/// <summary>
	/// 画像テクスチャのリソースパス.
	/// </summary>
	public string PicResPath { get { return this.picResPath; } }

	/// <summary>
	/// 名前.
	/// </summary>
	public string Name { get { return this.name; } }

	/// <summary>
	/// 短い名前.
	/// </summary>
	public string ShortName { get { return this.shortName; } }

	/// <summary>
	/// 説明文.
	/// </summary>
	public string Description { get { return this.description; } }

	/// <summary>
	/// 効果数.
	/// </summary>
	public int EffectCount { get { return (null == this.effectList) ? (0) : (this.effectList.Count); } }

	/// <summary>
	/// 効果取得.
	/// </summary>
	/// <param name="i_Index"> Index. </param>
	public IBoostEffect GetEffect(int i_Index)
	{
		// A null list or an out-of-range index returns null.
		if (null == this.effectList ||
			i_Index < 0 || this.effectList.Count <= i_Index)
		{
			return null;
		}
		return this.effectList[i_Index];
	}

	/// <summary>
	/// ユーザー ブーストアイテムデータ取得.
	/// </summary>
	public IUserBoostItemData UserBoostItemData
	{
		get
		{
			// Reads the current user's save data, so the result depends on the loaded user.
			IUserBoostItemData userBoostItemData =
				CMonoSingleton<CSaveDataManager>.Instance.UserData.GetBoostItemData(this.id);
			return userBoostItemData;
		}
	}

	/// <summary>
	/// 商品アイテムデータ取得.
	/// </summary>
	public CUIShopScrollData ShopItemData
	{
		get
		{
			return SingletonBase<ShopDataManager>.Instance.GetShopItemData(EShopItemType.BoostItem, this.Id);
		}
	}

	/// <summary>
	/// Only the first effect decides whether this is an in-game item; no effect means false.
	/// </summary>
	public bool IsInGameItem
	{
		get
		{
			IBoostEffect effect = GetEffect(0);

			if(effect == null)
			{
				return false;
			}

			switch(effect.Effect)
			{
			case EBoostEffect.Attacker:
			case EBoostEffect.Defender:
			case EBoostEffect.Medic:
			case EBoostEffect.Engineer:
			case EBoostEffect.Grenade:
				return true;
			}
			return false;
		}
	}

	public CBoostEffect MainEffect
	{
		get
		{
			// Unlike GetEffect, this throws on a null or empty list.
			return effectList[0];
		}
	}
}
