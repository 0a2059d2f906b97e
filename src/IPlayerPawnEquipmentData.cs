/*
 * Serializable pawn equipment: per-slot weapon data, available all at once through out parameters
 * or one field at a time, plus boost item ids by index and as a list of definitions.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IPlayerPawnEquipmentData
{
    byte[] Serialize();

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

    /// <summary>
    /// The single-field slot getters cover id, belonging id, state and deterioration; level and the
    /// reinforce values are reachable through GetWeaponSlotData alone.
    /// </summary>
    int GetWeaponSlotDefID(int i_Slot);

    long GetWeaponSlotBlgID(int i_Slot);

    EWeaponState GetWeaponSlotState(int i_Slot);

    float GetWeaponSlotDeterioration(int i_Slot);

    int BoostItemCount { get; }
    
    int GetBoostItemId(int i_Index);

    List<IBoostItemDef> CreateBoostItemIdList();

}
