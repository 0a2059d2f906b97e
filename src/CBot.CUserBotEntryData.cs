/*
 * Builds a bot entry record on top of the base type from the Pb namespace, so that a character's
 * level, clothes and equipped weapons can be sent to and from the server as bytes. An instance is
 * filled in one of three ways: left empty, restored from a byte array through Deserialize and
 * CopyFrom, or assembled from the local save data and the resource database for one character ID.
 * Weapon data is kept in flat fields named per slot (weaponSlot0_ to weaponSlot4_), and
 * SetWeaponSlotData and GetWeaponSlotData map a slot number onto the matching group of fields with
 * a switch. Serialize turns whatever the fields hold at that moment back into bytes, so every
 * field should be set before it is called.
 */
using Pb;

/// <summary>
/// ボットのエントリーデータ情報
/// </summary>
public class CUserBotEntryData : CPBUserBotEntryData, IPBUserBotEntryData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CUserBotEntryData()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// サーバ通信時などの、byte[]からの復元時に使用する
    /// </summary>
    public CUserBotEntryData(byte[] i_aPBData)
    {
        // A null array is not deserialized; null is passed straight on to CopyFrom, so what
        // happens with missing data is decided by CopyFrom. A non-null array is decoded into a
        // separate base object first.
        CPBUserBotEntryData pb = (i_aPBData == null) ? null : CPBUserBotEntryData.Deserialize(i_aPBData);

        // A constructor cannot replace the object being built with the decoded one, so the decoded
        // values are copied into this instance instead. Feeding the output of Serialize back in
        // here gives a round trip of the same values.
        this.CopyFrom(pb);
    }

    /// <summary>
    /// コンストラクタ
    /// キャラクターIDからゲーム内の情報を取得して構築する
    /// </summary>
    public CUserBotEntryData(SUserId i_UserId, int i_CharaId)
    {
        // The character must exist in the local user's save data. If it does not, the constructor
        // returns at once and every field keeps the value the base constructor gave it, so even
        // the user ID and character ID stay unset.
        IUserCharacterData charaData =
            CSaveDataManager.Instance.UserData.GetCharacterData(i_CharaId);
        // There is no exception and no flag on this early return, so a caller cannot tell a failed
        // build from a real entry except by checking the fields.
        if (charaData == null)
        {
            return;
        }

        // The character definition is needed to turn experience into a level. A missing definition
        // also aborts before any field is written, with the same result as a missing save entry.
        ICharacterDef charaDef =
            CResourceManager.Instance.DB.GetCharacterDef(i_CharaId);
        if (charaDef == null)
        {
            return;
        }

        // キャラ情報ここからゲットぉ
        this.longUserId = CNetworkManager.GetLongUserId(i_UserId);
        // The user ID is written only after both lookups succeed, so a partly built entry never
        // carries an ID without character data.
        this.charaId = i_CharaId;
        // The level is not read from the save data; it is derived from the character's accumulated
        // Exp through the definition's CalcLevel, so it follows the current level table.
        this.charaLevel = charaDef.CalcLevel(charaData.Exp);

        // 服はココらへんでゲットぉ
        this.clothesIdTops = charaData.ClothesIdTops;
        // Clothes values are copied as IDs only; no check is made here that the IDs exist in the
        // resource database.
        this.clothesIdBottoms = charaData.ClothesIdBottoms;
        this.clothesIdAccessory0 = charaData.ClothesIdFace;
        this.clothesIdAccessory1 = charaData.ClothesIdFace;

        // 武器はこんな変な形で情報格納することになってる
        foreach (CPlayerPawn.EWeaponSlot ws in System.Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
        {
            // The loop visits every value of EWeaponSlot. For each slot the character stores a
            // belonging ID, which identifies one owned weapon instance, not the weapon type. Any
            // enum value other than Slot0 to Slot4 is passed on but ignored by SetWeaponSlotData,
            // because its switch has no branch for it.
            long wpnBelongId = charaData.GetWeaponBelongingId((int)ws);
            // The weapon instance is looked up by that belonging ID. A null result, whether the
            // slot is empty or the ID is not found, takes the else branch and gives a zeroed slot.
            IUserWeaponData wpnData = CSaveDataManager.Instance.UserData.GetWeaponData(wpnBelongId);
            if (wpnData != null)
            {
                // The weapon definition is looked up by the weapon type ID of the owned instance,
                // because deterioration depends on per-type rules.
                IWeaponDef wpnDef = CResourceManager.Instance.DB.GetWeaponDef(wpnData.WeaponId);
                // Deterioration is not stored in the save data; it is computed from the weapon's
                // level and fatigue. When no definition exists it falls back to 0.0f instead of
                // failing the whole entry.
                float deterioration = wpnDef == null ?
                    0.0f : wpnDef.CalcDeteriorationRatio(wpnData.Level, wpnData.Fatigue);

                // The arguments must follow the parameter order of SetWeaponSlotData exactly;
                // several neighbouring parameters share the float or int type, so swapping two of
                // them would still compile. The state enum is cast to int because the slot fields
                // store it as an int.
                this.SetWeaponSlotData((int)ws,
                    wpnData.WeaponId,
                    wpnBelongId,
                    (int)wpnData.State,
                    wpnData.Level,
                    deterioration,
                    wpnData.ReinforceFireInterval,
                    wpnData.ReinforceMuzzleBlur,
                    wpnData.ReinforceDamageToHuman,
                    wpnData.ReinforceDamageToMaterial,
                    wpnData.ReinforceDamageAreaMaxRange,
                    wpnData.ReinforceMaxMagazineAmmoCount,
                    wpnData.ReinforceMaxSpareAmmoCount,
                    wpnData.ReinforceMaxBalisticAngle
                );
            }
            else
            {
                // An empty or unresolved slot is written with explicit zeros in every field,
                // including the belonging ID, so every slot visited by the loop holds a defined
                // value before Serialize is called.
                this.SetWeaponSlotData((int)ws, 0, 0, 0, 0, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0, 0, 0.0f);
            }
        }
    }


    /// <summary>
    /// The properties below only read the inherited fields. Weapon data has no properties and is
    /// read through GetWeaponSlotData instead.
    /// </summary>
    public long LongUserId
    {
        get { return this.longUserId; }
    }
    public int CharacterId
    {
        get { return this.charaId; }
    }
    public int CharacterLevel
    {
        get { return this.charaLevel; }
    }
    public int ClothesIdTops
    {
        get { return this.clothesIdTops; }
    }
    public int ClothesIdBottoms
    {
        get { return this.clothesIdBottoms; }
    }
    public int ClothesIdAccessory0
    {
        get { return this.clothesIdAccessory0; }
    }
    public int ClothesIdAccessory1
    {
        get { return this.clothesIdAccessory1; }
    }


    /// <summary>
    /// シリアライズ
    /// サーバ通信時に使用する
    /// </summary>
    public byte[] Serialize()
    {
        // Serializes this instance through the base type's static helper, so the bytes contain
        // exactly what the fields hold now. These bytes are what the byte[] constructor expects.
        return CPBUserBotEntryData.SerializeToBytes(this);
    }

    /// <summary>
    /// 武器スロットの情報の取得
    /// </summary>
    public void GetWeaponSlotData(
        int i_Slot,
        out int o_Id,
        out long o_BelongingId,
        out EWeaponState o_State,
        out int o_Level,
        out float o_Deterioration,
        out float o_ReinforceFireInterval,
        out float o_ReinforceMuzzleBlur,
        out float o_ReinforceDamageToHuman,
        out float o_ReinforceDamageToMaterial,
        out float o_ReinforceDamageAreaMaxRange,
        out int o_ReinforceMaxMagazineAmmoCount,
        out int o_ReinforceMaxSpareAmmoCount,
        out float o_ReinforceMaxBalisticAngle
    )
    {
        // C# requires every out parameter to be assigned on every path, which is why each branch,
        // including default, sets all thirteen outputs.
        switch (i_Slot)
        {
            // Each case reads the same thirteen fields for its own slot. A field added for one
            // slot has to be added to all five cases and to SetWeaponSlotData to stay symmetric.
            case (int)CPlayerPawn.EWeaponSlot.Slot0:
                o_Id = this.weaponSlot0_Id;
                o_BelongingId = this.weaponSlot0_BelongingId;
                // The state is stored as a raw int and cast back to EWeaponState here. A slot
                // zeroed by the constructor therefore reads back as the enum member whose value is
                // 0.
                o_State = (EWeaponState)this.weaponSlot0_State;
                o_Level = this.weaponSlot0_Lv;
                o_Deterioration = this.weaponSlot0_Deterioration;
                o_ReinforceFireInterval = this.weaponSlot0_ReinforceFireInterval;
                o_ReinforceMuzzleBlur = this.weaponSlot0_ReinforceMuzzleBlur;
                o_ReinforceDamageToHuman = this.weaponSlot0_ReinforceDamageToHuman;
                o_ReinforceDamageToMaterial = this.weaponSlot0_ReinforceDamageToMaterial;
                o_ReinforceDamageAreaMaxRange = this.weaponSlot0_ReinforceDamageAreaMaxRange;
                o_ReinforceMaxMagazineAmmoCount = this.weaponSlot0_ReinforceMaxMagazineAmmoCount;
                o_ReinforceMaxSpareAmmoCount = this.weaponSlot0_ReinforceMaxSpareAmmoCount;
                o_ReinforceMaxBalisticAngle = this.weaponSlot0_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot1:
                o_Id = this.weaponSlot1_Id;
                o_BelongingId = this.weaponSlot1_BelongingId;
                o_State = (EWeaponState)this.weaponSlot1_State;
                o_Level = this.weaponSlot1_Lv;
                o_Deterioration = this.weaponSlot1_Deterioration;
                o_ReinforceFireInterval = this.weaponSlot1_ReinforceFireInterval;
                o_ReinforceMuzzleBlur = this.weaponSlot1_ReinforceMuzzleBlur;
                o_ReinforceDamageToHuman = this.weaponSlot1_ReinforceDamageToHuman;
                o_ReinforceDamageToMaterial = this.weaponSlot1_ReinforceDamageToMaterial;
                o_ReinforceDamageAreaMaxRange = this.weaponSlot1_ReinforceDamageAreaMaxRange;
                o_ReinforceMaxMagazineAmmoCount = this.weaponSlot1_ReinforceMaxMagazineAmmoCount;
                o_ReinforceMaxSpareAmmoCount = this.weaponSlot1_ReinforceMaxSpareAmmoCount;
                o_ReinforceMaxBalisticAngle = this.weaponSlot1_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot2:
                o_Id = this.weaponSlot2_Id;
                o_BelongingId = this.weaponSlot2_BelongingId;
                o_State = (EWeaponState)this.weaponSlot2_State;
                o_Level = this.weaponSlot2_Lv;
                o_Deterioration = this.weaponSlot2_Deterioration;
                o_ReinforceFireInterval = this.weaponSlot2_ReinforceFireInterval;
                o_ReinforceMuzzleBlur = this.weaponSlot2_ReinforceMuzzleBlur;
                o_ReinforceDamageToHuman = this.weaponSlot2_ReinforceDamageToHuman;
                o_ReinforceDamageToMaterial = this.weaponSlot2_ReinforceDamageToMaterial;
                o_ReinforceDamageAreaMaxRange = this.weaponSlot2_ReinforceDamageAreaMaxRange;
                o_ReinforceMaxMagazineAmmoCount = this.weaponSlot2_ReinforceMaxMagazineAmmoCount;
                o_ReinforceMaxSpareAmmoCount = this.weaponSlot2_ReinforceMaxSpareAmmoCount;
                o_ReinforceMaxBalisticAngle = this.weaponSlot2_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot3:
                o_Id = this.weaponSlot3_Id;
                o_BelongingId = this.weaponSlot3_BelongingId;
                o_State = (EWeaponState)this.weaponSlot3_State;
                o_Level = this.weaponSlot3_Lv;
                o_Deterioration = this.weaponSlot3_Deterioration;
                o_ReinforceFireInterval = this.weaponSlot3_ReinforceFireInterval;
                o_ReinforceMuzzleBlur = this.weaponSlot3_ReinforceMuzzleBlur;
                o_ReinforceDamageToHuman = this.weaponSlot3_ReinforceDamageToHuman;
                o_ReinforceDamageToMaterial = this.weaponSlot3_ReinforceDamageToMaterial;
                o_ReinforceDamageAreaMaxRange = this.weaponSlot3_ReinforceDamageAreaMaxRange;
                o_ReinforceMaxMagazineAmmoCount = this.weaponSlot3_ReinforceMaxMagazineAmmoCount;
                o_ReinforceMaxSpareAmmoCount = this.weaponSlot3_ReinforceMaxSpareAmmoCount;
                o_ReinforceMaxBalisticAngle = this.weaponSlot3_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot4:
                o_Id = this.weaponSlot4_Id;
                o_BelongingId = this.weaponSlot4_BelongingId;
                o_State = (EWeaponState)this.weaponSlot4_State;
                o_Level = this.weaponSlot4_Lv;
                o_Deterioration = this.weaponSlot4_Deterioration;
                o_ReinforceFireInterval = this.weaponSlot4_ReinforceFireInterval;
                o_ReinforceMuzzleBlur = this.weaponSlot4_ReinforceMuzzleBlur;
                o_ReinforceDamageToHuman = this.weaponSlot4_ReinforceDamageToHuman;
                o_ReinforceDamageToMaterial = this.weaponSlot4_ReinforceDamageToMaterial;
                o_ReinforceDamageAreaMaxRange = this.weaponSlot4_ReinforceDamageAreaMaxRange;
                o_ReinforceMaxMagazineAmmoCount = this.weaponSlot4_ReinforceMaxMagazineAmmoCount;
                o_ReinforceMaxSpareAmmoCount = this.weaponSlot4_ReinforceMaxSpareAmmoCount;
                o_ReinforceMaxBalisticAngle = this.weaponSlot4_ReinforceMaxBalisticAngle;
                break;
            // An unknown slot number does not throw; it returns zero for every value and
            // EWeaponState.Normal for the state.
            default:
                o_Id = 0;
                o_BelongingId = 0;
                o_State = EWeaponState.Normal;
                o_Level = 0;
                o_Deterioration = 0;
                o_ReinforceFireInterval = 0.0f;
                o_ReinforceMuzzleBlur = 0.0f;
                o_ReinforceDamageToHuman = 0.0f;
                o_ReinforceDamageToMaterial = 0.0f;
                o_ReinforceDamageAreaMaxRange = 0.0f;
                o_ReinforceMaxMagazineAmmoCount = 0;
                o_ReinforceMaxSpareAmmoCount = 0;
                o_ReinforceMaxBalisticAngle = 0.0f;
                break;
        }
    }

    /// <summary>
    /// 武器スロットの情報の設定
    /// </summary>
    public void SetWeaponSlotData(
        int i_Slot,
        int i_Id,
        long i_BelongingId,
        int i_State,
        int i_Level,
        float i_Deterioration,
        float i_ReinforceFireInterval,
        float i_ReinforceMuzzleBlur,
        float i_ReinforceDamageToHuman,
        float i_ReinforceDamageToMaterial,
        float i_ReinforceDamageAreaMaxRange,
        int i_ReinforceMaxMagazineAmmoCount,
        int i_ReinforceMaxSpareAmmoCount,
        float i_ReinforceMaxBalisticAngle
    )
    {
        // Only Slot0 to Slot4 are handled and there is no default branch, so a call with any other
        // slot number changes nothing and reports no error.
        switch (i_Slot)
        {
            case (int)CPlayerPawn.EWeaponSlot.Slot0:
                this.weaponSlot0_Id = i_Id;
                this.weaponSlot0_BelongingId = i_BelongingId;
                // The state is kept as an int, so the caller must cast its EWeaponState.
                // GetWeaponSlotData casts it back when reading.
                this.weaponSlot0_State = i_State;
                this.weaponSlot0_Lv = i_Level;
                this.weaponSlot0_Deterioration = i_Deterioration;
                this.weaponSlot0_ReinforceFireInterval = i_ReinforceFireInterval;
                this.weaponSlot0_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
                this.weaponSlot0_ReinforceDamageToHuman = i_ReinforceDamageToHuman;
                this.weaponSlot0_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
                this.weaponSlot0_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
                this.weaponSlot0_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount;
                this.weaponSlot0_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
                this.weaponSlot0_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot1:
                this.weaponSlot1_Id = i_Id;
                this.weaponSlot1_BelongingId = i_BelongingId;
                this.weaponSlot1_State = i_State;
                this.weaponSlot1_Lv = i_Level;
                this.weaponSlot1_Deterioration = i_Deterioration;
                this.weaponSlot1_ReinforceFireInterval = i_ReinforceFireInterval;
                this.weaponSlot1_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
                this.weaponSlot1_ReinforceDamageToHuman = i_ReinforceDamageToHuman;
                this.weaponSlot1_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
                this.weaponSlot1_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
                this.weaponSlot1_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount;
                this.weaponSlot1_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
                this.weaponSlot1_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot2:
                this.weaponSlot2_Id = i_Id;
                this.weaponSlot2_BelongingId = i_BelongingId;
                this.weaponSlot2_State = i_State;
                this.weaponSlot2_Lv = i_Level;
                this.weaponSlot2_Deterioration = i_Deterioration;
                this.weaponSlot2_ReinforceFireInterval = i_ReinforceFireInterval;
                this.weaponSlot2_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
                this.weaponSlot2_ReinforceDamageToHuman = i_ReinforceDamageToHuman;
                this.weaponSlot2_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
                this.weaponSlot2_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
                this.weaponSlot2_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount;
                this.weaponSlot2_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
                this.weaponSlot2_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot3:
                this.weaponSlot3_Id = i_Id;
                this.weaponSlot3_BelongingId = i_BelongingId;
                this.weaponSlot3_State = i_State;
                this.weaponSlot3_Lv = i_Level;
                this.weaponSlot3_Deterioration = i_Deterioration;
                this.weaponSlot3_ReinforceFireInterval = i_ReinforceFireInterval;
                this.weaponSlot3_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
                this.weaponSlot3_ReinforceDamageToHuman = i_ReinforceDamageToHuman;
                this.weaponSlot3_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
                this.weaponSlot3_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
                this.weaponSlot3_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount;
                this.weaponSlot3_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
                this.weaponSlot3_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
                break;
            case (int)CPlayerPawn.EWeaponSlot.Slot4:
                this.weaponSlot4_Id = i_Id;
                this.weaponSlot4_BelongingId = i_BelongingId;
                this.weaponSlot4_State = i_State;
                this.weaponSlot4_Lv = i_Level;
                this.weaponSlot4_Deterioration = i_Deterioration;
                this.weaponSlot4_ReinforceFireInterval = i_ReinforceFireInterval;
                this.weaponSlot4_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
                this.weaponSlot4_ReinforceDamageToHuman = i_ReinforceDamageToHuman;
                this.weaponSlot4_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
                this.weaponSlot4_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
                this.weaponSlot4_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount;
                this.weaponSlot4_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
                this.weaponSlot4_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
                break;
        }
    }
}
