/// <summary>
/// Session settings: rule id and definition, field id, player and enemy map ids, entry characters
/// by team index or by bot id, and a player-team membership check by character id.
/// </summary>
public interface IInGameSettings
{
    int GameRuleId { get; }
    EGameFieldType GameFieldId { get; }
    int PlayerMapID { get; }
    int EnemyMapID { get; }
    IGameRuleDef GameRuleDef { get; }
    CInGameSettings.CEntryCharacter PlayerTeam(int index);
    CInGameSettings.CEntryCharacter EnemyTeam(int index);
    CInGameSettings.CEntryCharacter GetEntryInfoFromBotId(int botId);
    bool ContainPlayerTeam(int charaId);
}
