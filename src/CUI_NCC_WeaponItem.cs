/// <summary>
/// Adds, on top of the held-weapon item, static lookups that turn a weapon type into a full or
/// short category label, and a search that finds which character, if any, has a given owned weapon
/// in one of its slots.
/// </summary>
public class CUI_NCC_WeaponItem : CUI_HaveWeaponItem
{
    public readonly static string[] CategoryNameList   =
        { "アサルトライフル", "ショットガン",   "ハンドガン", "ロケットランチャー", 
            "ハンドグレネード", "グレネードランチャー", "スナイパーライフル", "サブマシンガン",
                "特殊"
            };

    public readonly static string [] ShortCategoryNameList =
        { "アサルト",    "ショットガン",   "ハンドガン",   "Ｒランチャー",
            "ハンドグレネード", "Ｇランチャー",   "スナイパー",   "サブマシンガン",
                "特殊"
            };

    /// <summary>各アイテム用カテゴリ名を取得.</summary>
	public static string GetCategoryName( EWeaponType i_Type )
    {
        // Etc maps to the last entry; any other type uses its enum value minus one, so a value of
        // 1 reads index 0, and values must lie from 1 to 9.
        int nameindex = i_Type == EWeaponType.Etc ?
                CategoryNameList.Length - 1 :
                (int)i_Type - 1;

        return CategoryNameList[ nameindex ];
	}

    public static string GetShortCategoryName( EWeaponType i_Type )
    {
        // Same mapping as GetCategoryName, applied to the short labels.
        int nameindex = i_Type == EWeaponType.Etc ?
                ShortCategoryNameList.Length - 1 :
                (int)i_Type -1;

        return ShortCategoryNameList[ nameindex ];
    }


    private CResourceManager ResMan  {
		get{ return CMonoSingleton<CResourceManager>.Instance;}
	}
    
    private CSaveDataManager SaveMan {
        get { return CMonoSingleton<CSaveDataManager>.Instance;}
    }

    // ユーザーの武器所有キャラクターデータを取得
    public static ICharacterDef GetWeaponEquipCharacterData(IUserWeaponData i_UserWeaponData)
	{
        // i_UserWeaponDataがnullだったらやめる
        if (i_UserWeaponData == null) return null;

        ICharacterDef equipCharaData = null;

		// もし、使いたいデータの武器に装備されているものがあれば
		if (CMonoSingleton<CSaveDataManager>.Instance.UserData.IsWeaponEquippedByCharacter(i_UserWeaponData.BelongingId, false))
		{
			// 武器を装備している　キャラクターをすべて列挙する
			CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData(
				(IUserCharacterData charaData) =>
			{
				// すべてのスロットを調べる
				foreach (var eWeaponSlot in System.Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
				{
					// そのスロットにはめ込まれている武器を取得して、すでにその武器を装備していないかをチェック
					long existingBelongingId = charaData.GetWeaponBelongingId((int)eWeaponSlot);
					if (i_UserWeaponData.BelongingId == existingBelongingId)
					{
						// 見つかったらキャラクターを記録して終了
						equipCharaData = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(charaData.CharacterId);
						// Returning false stops the enumeration at the first character holding
						// this belonging id, so only that character is reported.
						return false; // End ForEachCharacterData
					}
				}
				return true; // Continue ForEachCharacterData
			});
		}

		// Null when the weapon is not equipped or no character slot holds its belonging id.
		return equipCharaData;
	}

	protected override void Update()
	{
		base.Update();
    }
}
