/*
 * One set of unsigned match stats: deaths, several kinds of kill count, downs and rescues, field
 * object kills and repairs, mine, medic kit and repair system use, and match play, win, lose, draw
 * and MVP counts. It also names a favorite character. Per-type counts are offered twice: through
 * getters keyed by weapon type, field object type or character, and as whole dictionaries with the
 * same key types.
 */
using System.Collections.Generic;

public interface IUserInGameStatsDataOne
{
    /// <summary>
    /// Every counter in this contract is uint, so it cannot go negative, and it wraps around on
    /// overflow unless checked arithmetic is used.
    /// </summary>
    uint DeathCount                                                                 { get; }

    uint PlayerKillCount                                                            { get; }
    uint PlayerKillCountHeadShot                                                    { get; }
    uint PlayerKillCountMine                                                        { get; }
    uint PlayerKillCountStealth                                                     { get; }
    /// <summary>
    /// A continuous-kill count held in the same uint form as the totals around it.
    /// </summary>
    uint PlayerKillCountContinuous                                                  { get; }

    uint PlayerDownCount                                                            { get; }
    uint PlayerRescueCount                                                          { get; }

    uint FieldObjectKillCount                                                       { get; }
    uint FieldObjectRepairCount                                                     { get; }

    uint MineUseCount                                                               { get; }

    uint MedicKitUseCount                                                           { get; }

    uint RepairSystemUseCount                                                       { get; }

    uint MatchPlayCount                                                             { get; }

    /// <summary>
    /// Win, lose and draw are kept as three separate counters beside MatchPlayCount.
    /// </summary>
    uint MatchWinCount                                                              { get; }
    uint MatchLoseCount                                                             { get; }
    uint MatchDrawCount                                                             { get; }

    uint MatchMvpCount                                                              { get; }

    /// <summary>
    /// The single non-count member: an ECharacter value instead of a uint.
    /// </summary>
    ECharacter FavoriteCharacter                                                    { get; }

    /// <summary>
    /// Single-key getters; each returns one uint for the given enum value.
    /// </summary>
    uint GetWeaponTypeKillCount(EWeaponType eType);

    uint GetFieldObjectTypeKillCount(EFieldObjectType eType);

    uint GetFieldObjectTypeRepairCount(EFieldObjectType eType);

    /// <summary>
    /// Per-character versions of the win, lose, draw and MVP counts, each keyed by ECharacter.
    /// </summary>
    uint GetCharaMatchWinCount(ECharacter eType);

    uint GetCharaMatchLoseCount(ECharacter eType);

    uint GetCharaMatchDrawCount(ECharacter eType);

    uint GetCharaMatchMvpCount(ECharacter eType);

    /// <summary>
    /// Each dictionary pairs with one single-key getter above by key type and name; for example,
    /// PlayerKillCountWeaponDictionary goes with GetWeaponTypeKillCount, and
    /// MatchMvpCountCharaDictionary goes with GetCharaMatchMvpCount.
    /// </summary>
    System.Collections.Generic.Dictionary<EWeaponType, uint>  PlayerKillCountWeaponDictionary      { get; }  
    System.Collections.Generic.Dictionary<EFieldObjectType, uint>  FieldObjectKillCountTypeDictionary    { get; }
    System.Collections.Generic.Dictionary<EFieldObjectType, uint>  FieldObjectRepairCountTypeDictionary  { get; }

    /// <summary>
    /// The four character-keyed dictionaries match the four GetCharaMatch getters one to one.
    /// </summary>
    System.Collections.Generic.Dictionary<ECharacter, uint>  MatchWinCountCharaDictionary  { get; }
    System.Collections.Generic.Dictionary<ECharacter, uint>  MatchLoseCountCharaDictionary { get; }
    System.Collections.Generic.Dictionary<ECharacter, uint>  MatchDrawCountCharaDictionary { get; }
    System.Collections.Generic.Dictionary<ECharacter, uint>  MatchMvpCountCharaDictionary  { get; }
}
