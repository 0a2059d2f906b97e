/*
 * Turns a reward definition into an entry that the receive box can show. Normalize starts from a
 * RewardItem with empty strings and the Unknown type. Then, by the reward's item type, it sets the
 * receive-box type and copies name, description and picture path from the matching definition in
 * the resource manager's database. A null reward or a missing definition gives a fixed placeholder
 * name and leaves the other text empty. An item type that matches no case returns the defaults
 * unchanged.
 */
using UnityEngine;


namespace CDBNormalizer
{
	/// <summary>
	/// 報酬アイテム.
	/// </summary>
	public class RewardItem
	{
		/// <summary>
		/// 名前.
		/// </summary>
		string name = string.Empty;
		public string Name { get { return name; } }
		/// <summary>
		/// 説明.
		/// </summary>
		string description = string.Empty;
		public string Description { get { return description; } }
		/// <summary>
		/// 画像参照パス.
		/// </summary>
		string picResPath = string.Empty;
		public string PicResPath { get { return picResPath; } }
		/// <summary>
		/// 受け取り箱のアイテム種別.
		/// </summary>
		EReceiveBoxItemType receiveBoxItemType = EReceiveBoxItemType.Unknown;
		public EReceiveBoxItemType ReceiveBoxItemType { get { return receiveBoxItemType; } }

		/// <summary>
		/// 受け取り箱のアイテムに正規化する、報酬アイテムを返す.
		/// </summary>
		/// <param name="reward">報酬アイテム.</param>
		/// <returns>正規化した報酬アイテム.</returns>
		public static RewardItem Normalize( IReward reward )
		{
			// Every field keeps its default unless a case below overwrites it, so any branch that
			// skips a field leaves it empty or Unknown.
			RewardItem result = new RewardItem ();

			// 報酬定義がない
			if( reward == null )
			{
				result.receiveBoxItemType = EReceiveBoxItemType.Unknown;
				result.name = "存在しない報酬定義";
			}

			// 報酬定義はある
			else
			{
				// The database is fetched only in this branch, so a null reward never reaches the
				// resource manager singleton.
				CDataBase DB = CMonoSingleton<CResourceManager>.Instance.DB;

				switch( reward.ItemType )
				{
				// メダル
				case ERewardItemType.MEDAL:
					{
						result.receiveBoxItemType	= EReceiveBoxItemType.MEDAL;
						// Medals have no definition lookup; the name is the count followed by the
						// currency label (a count of 500 gives "500ゲームマネー"), and no description or
						// picture path is set.
						result.name					= reward.Count + "ゲームマネー";
					}
					break;

				// 素材
				case ERewardItemType.MATERIAL:
					{
						result.receiveBoxItemType	= EReceiveBoxItemType.MATERIAL;
						// When the lookup returns null, only the name gets a placeholder, while
						// the receive-box type set above is kept.
						IMaterialDef materialDef	= DB.GetMaterialDef( reward.ItemId );

						if( materialDef != null )
						{
							result.name			= materialDef.Name;
							result.description	= materialDef.Description;
							result.picResPath	= materialDef.PicResPath;
						}
						else
						{
							result.name = "不明な素材";
						}
					}
					break;

				// 武器
				case ERewardItemType.WEAPON:
					{
						result.receiveBoxItemType	= EReceiveBoxItemType.WEAPON;
						IWeaponDef weaponDef		= DB.GetWeaponDef( reward.ItemId );

						if( weaponDef != null )
						{
							result.name			= weaponDef.Name;
							result.description	= weaponDef.Description;
							result.picResPath	= weaponDef.PicResPath;
						}
						else
						{
							result.name = "不明な武器";
						}
					}
					break;

				// フィールドオブジェクト
				case ERewardItemType.FieldObject:
					{
						// This case sets no receive-box type, so the result keeps Unknown even
						// when the definition is found.
						IFieldObjectDef fieldObjectDef = DB.GetFieldObjectDef( reward.ItemId );

						if( fieldObjectDef != null )
						{
							result.name			= fieldObjectDef.Name;
							result.description	= fieldObjectDef.Description;
							result.picResPath	= fieldObjectDef.PicResPath;
						}
						else
						{
							result.name = "不明なフィールドオブジェクト";
						}
					}
					break;

				// ベースマップ
				case ERewardItemType.MAP:
					{
						// Maps are given the Unknown receive-box type and never get a picture
						// path, even when the definition exists.
						result.receiveBoxItemType	= EReceiveBoxItemType.Unknown;

						IBaseMapDef baseMapDef		= DB.GetBaseMapDef( reward.ItemId );

						if( baseMapDef != null )
						{
							result.name			= baseMapDef.Name;
							result.description	= baseMapDef.Description;
						}
						else
						{
							result.name = "不明なベースマップ";
						}
					}
					break;

				// キャラクター
				case ERewardItemType.CHARACTER:
					{
						result.receiveBoxItemType	= EReceiveBoxItemType.Character;
						ICharacterDef characterDef	= DB.GetCharacterDef( reward.ItemId );

						if( characterDef != null )
						{
							result.name			= characterDef.Name;
							result.description	= characterDef.Description;
							result.picResPath	= characterDef.PicResPath;
						}
						else
						{
							result.name = "不明なキャラクター";
						}
					}
					break;

				// 衣装
				case ERewardItemType.COSTUME:
					{
						result.receiveBoxItemType	= EReceiveBoxItemType.COSTUME;
						IClothesDef clothesDef		= DB.GetClothesDef( reward.ItemId );

						if( clothesDef != null )
						{
							result.name			= clothesDef.Name;
							result.description	= clothesDef.Description;
							result.picResPath	= clothesDef.PicResPath;
						}
						else
						{
							result.name = "不明な衣装";
						}
					}
					break;

				// ブーストアイテム
				case ERewardItemType.BOOST:
					{
						result.receiveBoxItemType	= EReceiveBoxItemType.BOOST;
						IBoostItemDef boostItemDef	= DB.GetBoostItemDef( reward.ItemId );

						if( boostItemDef != null )
						{
							result.name			= boostItemDef.Name;
							result.description	= boostItemDef.Description;
							result.picResPath	= boostItemDef.PicResPath;
						}
						else
						{
							// Only the boost and limit-up fallbacks add the count, so a count of 3
							// gives the placeholder label followed by "3個".
							result.name = "不明なブーストアイテム" + reward.Count + "個";
						}
					}
					break;

				// 制限アップ
				case ERewardItemType.LimitIncreaser:
					{
						// As with field objects, no receive-box type is set here, and no picture
						// path is copied, so both keep their defaults.
						ILimitIncreaserDef limitIncreaserDef = DB.GetLimitIncreaserDef(reward.ItemId);
                        if (limitIncreaserDef != null)
						{
							result.name			= limitIncreaserDef.Name;
							result.description	= limitIncreaserDef.Description;
						}
						else
						{
							result.name = "不明な制限アップ" + reward.Count + "個";
						}
                    }
					break;

				// チップ.
				case ERewardItemType.CHIP:
					{
						result.receiveBoxItemType = EReceiveBoxItemType.CHIP;
                        // Reads the database again through the singleton instead of using the
                        // local DB fetched above.
                        IChipDef chipDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(reward.ItemId);
						if (chipDef != null)
						{
							result.name			= chipDef.Name;
							result.description	= chipDef.Description;
							result.picResPath	= chipDef.PicResPath;
						}
						else
						{
							// A missing chip definition gets the same placeholder label as a
							// missing material.
							result.name = "不明な素材";
						}
					}
					break;
				}
			}

			return result;
		}
	}
}
