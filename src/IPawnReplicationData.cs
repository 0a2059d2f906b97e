/*
 * Replicated per-pawn match stats: identity, bot flag, name and team index, kill counts of several
 * kinds, down, rescue and death counts, class skill use, headquarters damage and score. Per-type
 * counts are exposed both as raw arrays and through getters that take the enum type.
 */
using ExitGames.Client.Photon;

public interface IPawnReplicationData
{
    SUserId UserId                          { get; }
    bool IsBot                              { get; }
    string PlayerName                       { get; }
    int TeamPlayerIndex                     { get; }
    int PlayerKillCount                     { get; }
    int PlayerKillCountContinuous           { get; }
    int PlayerKillCountContinuousMax        { get; }
    int PlayerKillCountHeadShot             { get; }
    /// <summary>
    /// Raw int arrays, exposed beside the enum-keyed getters below.
    /// </summary>
    int[] PlayerKillCountsWeaponType        { get; }
    int FieldObjectKillCount                { get; }
    int[] FieldObjectKillCountsFObjType     { get; }
    int[] FieldObjectRepairCountsFObjType   { get; }
    int DownCount                           { get; }
    int DownedCount                         { get; }
    int DownRescueCount                     { get; }
    int DeathCount                          { get; }
    int ClassSkillKillCount                 { get; }
    int ClassSkillUseCount                  { get; }
    bool[] SlotWeaponUsedFlags              { get; }
    float HeadQuarterDamage                 { get; }
    int Score                               { get; }

    /// <summary>
    /// The headshot-by-weapon-type count has no array counterpart above and is reached through this
    /// getter alone.
    /// </summary>
    int GetPlayerKillCountWeaponType(EWeaponType i_eType);
    int GetPlayerKillCountHeadShotWeaponType(EWeaponType i_eType);
    int GetFieldObjectKillCountFObjType(EFieldObjectType i_eType);
    int GetFieldObjectRepairCountFObjType(EFieldObjectType i_eType);
    /// <summary>
    /// Takes a CPlayerPawn.EWeaponSlot, while SlotWeaponUsedFlags exposes the flags as a bool
    /// array.
    /// </summary>
    bool GetSlotWeaponUsed(CPlayerPawn.EWeaponSlot i_eSlot);
}
