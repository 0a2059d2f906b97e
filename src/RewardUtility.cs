/*
 * Static helpers that turn a reward's type and id into display data. They look up definition
 * tables in the resource manager's DB, or, for held counts, query the save manager's user data.
 * Each method switches on ERewardItemType. A known type whose definition is missing gives an empty
 * string. A type the method does not handle gets that method's fallback: "NULL" for names, empty
 * for icon paths and level text, Unknown for weapon type, and 0 for counts.
 */
using UnityEngine;

public class RewardUtility
{
	//********************************************
	public static string GetRewardItemName(ERewardItemType reward_type,int reward_id)
	{
		// This literal is returned for any type with no case below, for example RADIO or
		// GACHA_TICKET. It is distinct from the empty string returned when a listed type's
		// definition is missing.
		string name = "NULL";
		switch (reward_type)
		{
		case ERewardItemType.MAP:
			IBaseMapDef map = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(reward_id);
			name = (map == null) ? string.Empty : map.Name;
			break;
		case ERewardItemType.BOOST:
			IBoostItemDef boost = CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(reward_id);
			name = (boost == null) ? string.Empty : boost.Name;
			break;

		case ERewardItemType.CHARACTER:
			ICharacterDef ch = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(reward_id);
			name = (ch == null) ? string.Empty : ch.Name;
			break;
		case ERewardItemType.COSTUME:
			IClothesDef c = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(reward_id);
			name = (c == null) ? string.Empty : c.Name;
			break;

		case ERewardItemType.FieldObject:
			IFieldObjectDef f = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(reward_id);
			name = (f == null) ? string.Empty : f.Name;
			break;
		// The currency types and Unknown use fixed labels instead of a database lookup, so
		// reward_id is ignored for them.
		case ERewardItemType.MEDAL:
			name = "Medal";
			break;
		case ERewardItemType.GIFT_GOLD:
			name = "Gold";
			break;
		case ERewardItemType.PAID_GOLD:
			name = "有償Gold";
			break;
		case ERewardItemType.LimitIncreaser:
			ILimitIncreaserDef l = CMonoSingleton<CResourceManager>.Instance.DB.GetLimitIncreaserDef(reward_id);
			name = l == null ? string.Empty : l.Name;
			break;
		case ERewardItemType.MATERIAL:
			IMaterialDef m = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(reward_id);
			name = (m == null)? string.Empty : m.Name;
			break;
		case ERewardItemType.CHIP:
			IChipDef ch1 = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(reward_id);
			name = ch1== null ? string.Empty : ch1.Name;
			break;
		case ERewardItemType.Unknown:
			name = "不明";
			break;
		case ERewardItemType.WEAPON:
			IWeaponDef wea = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(reward_id);
			// Among the name lookups, only weapons log a missing definition. The result is still
			// an empty string, as for the other types.
			if(wea == null)
			{
				Debug.LogError("NotFound Weapon ID === "+reward_id);
			}
			name = (wea == null) ? string.Empty : wea.Name;
			break;
		case ERewardItemType.EXP:
			//経験値の場合は共通指定から名称を取得.
			name = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().TextExpName;
			
			break;
		}
		return name;
	}
	
	//********************************************
	public static string GetSpritIconPath(ERewardItemType reward_type,int reward_id)
	{
		// WEAPON uses PicResPath rather than IconResPath. MEDAL uses the GMoney icon, and both
		// gold types share the RMoney icon from common parameters.
		switch (reward_type)
		{
		case ERewardItemType.BOOST:
			IBoostItemDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(reward_id);
			return (def != null) ? def.IconResPath : string.Empty;
		case ERewardItemType.MATERIAL:
			IMaterialDef mat_def = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(reward_id);
			return (mat_def != null) ? mat_def.IconResPath : string.Empty;
		case ERewardItemType.CHIP:
			IChipDef cp_def = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(reward_id);
			return (cp_def != null) ? cp_def.IconResPath : string.Empty;
		case ERewardItemType.RADIO:
			IChatMessageDef C__def = CMonoSingleton<CResourceManager>.Instance.DB.GetChatMessageDef(reward_id);
			return (C__def != null) ? C__def.IconResPath : string.Empty;
		case ERewardItemType.MAP:
			IBaseMapDef B__def = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(reward_id);
			return (B__def != null) ? B__def.IconResPath : string.Empty;
		case ERewardItemType.WEAPON:
			IWeaponDef w_def = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(reward_id);
			return (w_def != null) ? w_def.PicResPath : string.Empty;
		case ERewardItemType.COSTUME:
			IClothesDef c_def = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(reward_id);
			return (c_def != null) ? c_def.IconResPath : string.Empty;
		case ERewardItemType.MEDAL:
			// The common parameters are fetched twice: once for the null check and once to read
			// the path.
			return (CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef() != null) ? CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().IconResPathGMoney : string.Empty;
		case ERewardItemType.GIFT_GOLD:
		case ERewardItemType.PAID_GOLD:
			return (CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef() != null) ? CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().IconResPathRMoney : string.Empty;
		case ERewardItemType.GACHA_TICKET:
			IGachaTicketDef g_def = CMonoSingleton<CResourceManager>.Instance.DB.GetGachaTicketDef(reward_id);
			return (g_def != null) ? g_def.IconResPath : string.Empty;
		}
		// Types with no case above, such as CHARACTER, FieldObject, LimitIncreaser or EXP, have no
		// icon path and get an empty string.
		return string.Empty;
	}

	//********************************************
	public static string GetRewardLevelText(ERewardItemType reward_type, int reward_id)
	{
		// Only materials and chips carry level text.
		switch(reward_type)
		{
		case ERewardItemType.MATERIAL:
		{
			IMaterialDef m = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(reward_id);
			if(m != null)
			{
				// The text is a star followed by the rarity's underlying integer; an underlying
				// value of 3 gives "★3".
				return "★" + ((int)m.Rarety).ToString();
			}
		}
			// A missing material definition breaks out of the switch and yields an empty string,
			// the same as an unsupported type.
			break;
			
		case ERewardItemType.CHIP:
		{
			IChipDef c = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(reward_id);
			if(c != null)
			{
				return "★" + ((int)c.Rarety).ToString();
			}
		}
			break;
		}
		
		return string.Empty;
	}

	//********************************************
	// マテリアルの武器タイプを取得します
	public static EWeaponType GetMaterialWeaponType(ERewardItemType reward_type,int reward_id)
	{
		// Only MATERIAL rewards carry a weapon type. Every other type returns Unknown without a
		// lookup.
		if(reward_type != ERewardItemType.MATERIAL)
		{
			return EWeaponType.Unknown;
		}
		
		IMaterialDef mat_def = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(reward_id);
		if(mat_def == null)
		{
			Debug.LogError("GetMaterialWeaponType NULL id == "+reward_id);
			return EWeaponType.Unknown;
		}
		
		return mat_def.UsableWeaponType;
	}

	//********************************************
	// How many of the item the user holds; currencies and unknown types give 0.
	public static int GetUserHaveCount(ERewardItemType reward_type, int reward_id)
	{
		// With no loaded user data, every type reports 0.
		CUserData user = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		if (user == null) return 0;
		switch (reward_type)
		{
		case ERewardItemType.BOOST:		{ var d = user.GetBoostItemData(reward_id);	return (d == null) ? 0 : d.Count; }
		case ERewardItemType.MATERIAL:		{ var d = user.GetMaterialData(reward_id);	return (d == null) ? 0 : d.Count; }
		case ERewardItemType.CHIP:		{ var d = user.GetChipData(reward_id);		return (d == null) ? 0 : d.Count; }
		case ERewardItemType.GACHA_TICKET:	{ var d = user.GetGachaTicketData(reward_id);	return (d == null) ? 0 : d.Count; }
		case ERewardItemType.COSTUME:		{ var d = user.GetClothesData(reward_id);	return (d == null) ? 0 : d.Count; }
		// Field objects return the user's stored count directly. Characters and maps are ownership
		// checks that give 1 if owned and 0 if not.
		case ERewardItemType.FieldObject:	return user.GetFieldObjectCount(reward_id);
		case ERewardItemType.CHARACTER:		return (user.GetCharacterData(reward_id) == null) ? 0 : 1;
		case ERewardItemType.MAP:		return (user.GetBaseMapData(reward_id) == null) ? 0 : 1;
		case ERewardItemType.WEAPON:
			// Weapons have no per-id count, so the callback scans every held weapon and counts the
			// ones whose WeaponId matches. For example, two copies of weapon 12 give 2.
			int count = 0;
			user.ForEachWeaponData((IUserWeaponData w) => { if (w.WeaponId == reward_id) count++; return true; });
			return count;
		}
		return 0;
	}
}
