/// <summary>
/// Read-only rule set for a match: mode, score limit and per-event score values, time limit,
/// headquarters health and damage score, friendly fire, down duration, respawn timing, battery and
/// supply box timing, and player counts. Respawn wait, shortening cost and shortening ticket values
/// each come as four tier properties named 0, 1, 2 and 3More. Methods that take a times count sit
/// alongside those properties, together with per-team player count lookups.
/// </summary>
public interface IGameRuleData
{
    EGameMode GameMode                      { get; }
    EMultiPlayMode MultiPlayMode            { get; }
    int MaxScore                            { get; }
    float TimeLimit                         { get; }
    int ScoreDownHuman                      { get; }
    int ScoreKillHuman                      { get; }
    int ScoreDieHuman                       { get; }
    int ScoreDownBot                        { get; }
    int ScoreKillBot                        { get; }
    int ScoreKillFieldObject                { get; }
    float HQMaxHealth                       { get; }
    int ScoreDamageHQ                       { get; }
    bool EnableFriendlyFire                 { get; }
    float DownDuration                      { get; }
    /// <summary>
    /// Four tiers of wait time; the last covers the 3More case, and GetRespawnWaitTime below takes
    /// a times count instead of a fixed tier.
    /// </summary>
    float RespawnWaitTime0                  { get; }
    float RespawnWaitTime1                  { get; }
    float RespawnWaitTime2                  { get; }
    float RespawnWaitTime3More              { get; }
    float RespawnTimeShortCost0             { get; }
    float RespawnTimeShortCost1             { get; }
    float RespawnTimeShortCost2             { get; }
    float RespawnTimeShortCost3More         { get; }
    /// <summary>
    /// Ticket tiers are float properties, while GetRespawnTimeShortTicket below returns an int.
    /// </summary>
    float RespawnTimeShortTicket0           { get; }
    float RespawnTimeShortTicket1           { get; }
    float RespawnTimeShortTicket2           { get; }
    float RespawnTimeShortTicket3More       { get; }
    float RespawnInvincibleTime             { get; }
    float BatterySwitchingTime              { get; }
    float BatteryConquestTime               { get; }
    float SupplyBoxSupplyInterval           { get; }
    float SupplyBoxSupplyRatio              { get; }
    int AllMaxPlayerCount                   { get; }

    /// <summary>
    /// Lookups by a times count, beside the fixed tier properties above; for example,
    /// GetRespawnTimeShortCost returns int where the cost tier properties are float.
    /// </summary>
    float GetRespawnWaitTime(int i_Times);
    int GetRespawnTimeShortCost(int i_Times);
    int GetRespawnTimeShortTicket(int i_Times);
    /// <summary>
    /// Per-team counts for the total, the bot reserve and the human maximum, each taking a team id,
    /// whereas AllMaxPlayerCount above takes no team argument.
    /// </summary>
    int GetMaxPlayerCount(int i_TeamId);
    int GetBotPlayerReserveCount(int i_TeamId);
    int GetMaxHumanPlayerCount(int i_TeamId);
}
