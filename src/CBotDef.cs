/*
 * Holds one bot's serialized settings and turns them into the data used to spawn and replicate it.
 * Public fields are filled from serialized data and read through plain getters. GetWeaponId maps a
 * weapon slot to its configured id, while CreateClothesIdList and CreateInstantiateData package
 * the clothes and character fields. CreateURD ties these together, building a CUserReplicationData
 * from the user name and level, the instantiate data and five weapon slots. SameNowSelectChara
 * compares the bot's character type with the one the player currently has selected.
 */
using System;
using System.Collections.Generic;

/// <summary>
///     ボット定義
/// </summary>
[Serializable]
public class CBotDef : IBotDef
{
    public const int InvalidId = 0;

    public int id;

    public string userName;

    public int userLevel;

    public int characterId;

    public int characterLevel;

    /// <summary>
    /// A value of 0 in any of the three clothes fields means nothing is worn there;
    /// CreateClothesIdList drops it, while CreateInstantiateData passes it on unchanged.
    /// </summary>
    public int clothesIdTops;

    public int clothesIdBottoms;

    public int clothesIdAccessory;

    /// <summary>
    /// Weapon ids for slots 0 to 3. There is no field for slot 4, and GetWeaponId turns any value
    /// of 0 or below into 0.
    /// </summary>
    public int weaponSlot0WeaponId;

    public int weaponSlot1WeaponId;

    public int weaponSlot2WeaponId;

    public int weaponSlot3WeaponId;

    public int positiveness;

    public string name;

    /// <summary>
    /// Unity's Multiline attribute makes the inspector show this string as a two-line text area.
    /// </summary>
    [UnityEngine.Multiline(2)]
    public string description;

    /// <summary>
    /// ボットID。
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    /// <summary>
    /// ユーザー名。
    /// </summary>
    public string UserName
    {
        get { return userName; }
    }

    /// <summary>
    /// ユーザーレベル。
    /// </summary>
    public int UserLevel
    {
        get { return userLevel; }
    }

    /// <summary>
    /// キャラクターID。
    /// </summary>
    public int CharacterId
    {
        get { return characterId; }
    }

    /// <summary>
    /// キャラクターのレベル。
    /// </summary>
    public int CharacterLevel
    {
        get { return characterLevel; }
    }

    /// <summary>
    /// 装備しているアクセサリーの服装ID。
    /// </summary>
    public int ClothesIdAccessory
    {
        get { return clothesIdAccessory; }
    }

    /// <summary>
    /// 装備しているトップスの服装ID。
    /// </summary>
    public int ClothesIdTops
    {
        get { return clothesIdTops; }
    }

    /// <summary>
    /// 装備しているボトムの服装ID。
    /// </summary>
    public int ClothesIdBottoms
    {
        get { return clothesIdBottoms; }
    }

    /// <summary>
    /// ボットの名前。
    /// </summary>
    public string Name
    {
        get { return name; }
    }

    /// <summary>
    /// ボット自身の説明。
    /// </summary>
    public string Description
    {
        get { return description; }
    }

    /// <summary>
    /// 積極性。
    /// </summary>
    public int Positiveness
    {
        get { return positiveness; }
    }

    /// <summary>
    /// 指定スロットに装備させる武器IDを取得。
    /// </summary>
    /// <param name="i_eSlot">スロット。</param>
    /// <returns>武器ID。</returns>
    public int GetWeaponId(CPlayerPawn.EWeaponSlot i_eSlot)
    {
        // Starting at 0 means a slot value outside the five cases also yields 0.
        int result = 0;

        switch (i_eSlot)
        {
            case CPlayerPawn.EWeaponSlot.Slot0:
                result = weaponSlot0WeaponId;
                break;

            case CPlayerPawn.EWeaponSlot.Slot1:
                result = weaponSlot1WeaponId;
                break;

            case CPlayerPawn.EWeaponSlot.Slot2:
                result = weaponSlot2WeaponId;
                break;

            case CPlayerPawn.EWeaponSlot.Slot3:
                result = weaponSlot3WeaponId;
                break;

            case CPlayerPawn.EWeaponSlot.Slot4:
                result = 0; // スロット4はつかわない
                break;
        }

        // Clamping means callers only ever see 0 or a positive id; e.g. weaponSlot2WeaponId = -3
        // gives 0 for Slot2.
        if (result <= 0)
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// ボットに装備させる服たちのIDリストを作成。
    /// </summary>
    /// <returns>服たちのIDリスト。</returns>
    public List<int> CreateClothesIdList()
    {
        // A fresh list is built on each call, in the order tops, bottoms, accessory; with tops 12,
        // bottoms 0 and accessory 30 the result is [12, 30], and all zeros give an empty list.
        List<int> result = new List<int>();

        // 0は装備しないものとして扱う。

        if (clothesIdTops != 0)
        {
            result.Add(clothesIdTops);
        }

        if (clothesIdBottoms != 0)
        {
            result.Add(clothesIdBottoms);
        }

        if (clothesIdAccessory != 0)
        {
            result.Add(clothesIdAccessory);
        }

        return result;
    }

    /// <summary>
    /// プレイヤーポーンのインスタンス生成データ作成。
    /// </summary>
    /// <returns>プレイヤーポーンインスタンス生成データ。</returns>
    public CPlayerPawnInstData CreateInstantiateData()
    {
        // Zero clothes ids are copied unchanged here, and the second accessory is always 0 because
        // a bot defines only one accessory.
        var result = new CPlayerPawnInstData();

        result.charaId = characterId;
        result.charaLevel = characterLevel;
        result.clothesIdTops = clothesIdTops;
        result.clothesIdBottoms = clothesIdBottoms;
        result.clothesIdAccessory0 = clothesIdAccessory;
        result.clothesIdAccessory1 = 0;

        return result;
    }

    /// <summary>
    /// ボットデータからユーザー複製データを作成。
    /// </summary>
    /// <param name="i_UserId">自身のユーザーID</param>
    /// <returns>作成したユーザー複製データ。</returns>
    public CUserReplicationData CreateURD(ref SUserId i_UserId)
    {
        SUserId tempId = SUserId.Empty;

        // An empty SUserId is passed by reference as the third argument, together with true and
        // null; their effect lies in CUserReplicationData's constructor.
        var result = new CUserReplicationData(ref i_UserId, true, ref tempId, null);

        result.m_UserName = UserName;
        result.m_UserLevel = UserLevel;

        // キャラクターはプレイヤーポーン。
        result.m_InstData = CreateInstantiateData();

        // 以下武器設定。
        result.m_EquipmentData.SetWeaponSlotData(0, GetWeaponId(CPlayerPawn.EWeaponSlot.Slot0), 0, EWeaponState.Normal, 0, 0f, 0f, 0f, 0f, 0f, 0f, 0, 0, 0f);
        // Slots 0 to 3 take ids already clamped by GetWeaponId; every other argument is zero, with
        // state Normal.
        result.m_EquipmentData.SetWeaponSlotData(1, GetWeaponId(CPlayerPawn.EWeaponSlot.Slot1), 0, EWeaponState.Normal, 0, 0f, 0f, 0f, 0f, 0f, 0f, 0, 0, 0f);
        result.m_EquipmentData.SetWeaponSlotData(2, GetWeaponId(CPlayerPawn.EWeaponSlot.Slot2), 0, EWeaponState.Normal, 0, 0f, 0f, 0f, 0f, 0f, 0f, 0, 0, 0f);
        result.m_EquipmentData.SetWeaponSlotData(3, GetWeaponId(CPlayerPawn.EWeaponSlot.Slot3), 0, EWeaponState.Normal, 0, 0f, 0f, 0f, 0f, 0f, 0f, 0, 0, 0f);
        // Slot 4 is written with weapon id 0 directly, matching GetWeaponId's Slot4 case.
        result.m_EquipmentData.SetWeaponSlotData(4, 0, 0, EWeaponState.Normal, 0, 0f, 0f, 0f, 0f, 0f, 0f, 0, 0, 0f); // スロット4はつかわない

        return result;
    }

    /// <summary>
    /// 現在選択しているキャラと同じクラスかどうか。
    /// </summary>
    public bool SameNowSelectChara
    {
        get
        {
            // Both defs are fetched from the singletons on every read, so the result follows the
            // player's current PlayCharacterId with no caching.
            ICharacterDef selectedDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId);
            ICharacterDef botDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(CharacterId);
            // If the def for either id is missing, the result is false and no comparison is made.
            if (selectedDef == null || botDef == null)
            {
                return false;
            }

            // CharaType is compared rather than ids, so two different character defs of the same
            // type count as a match.
            return (selectedDef.CharaType == botDef.CharaType);
        }
    }
}
