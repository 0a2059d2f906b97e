/*
 * Serializable bot entry: a long user id, a character id and level, four clothes ids, and per-slot
 * weapon data read through out parameters.
 */
using UnityEngine;

public interface IPBUserBotEntryData
{
    byte[] Serialize();

    long LongUserId { get; }

    int CharacterId { get; }
    int CharacterLevel { get; }

    int ClothesIdTops { get; }

    int ClothesIdBottoms { get; }

    int ClothesIdAccessory0 { get; }

    int ClothesIdAccessory1 { get; }

    /// <summary>
    /// An implementation has to assign all thirteen out values for the given slot before it
    /// returns, as C# requires for every out parameter, even when the slot holds nothing.
    /// </summary>
    void GetWeaponSlotData(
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
    );
}
