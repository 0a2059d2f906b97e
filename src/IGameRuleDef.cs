/// <summary>
/// Named rule definition that wraps IGameRuleData and gives per-team bot definition ids, read by
/// count and index.
/// </summary>
public interface IGameRuleDef
{
    int Id { get; }
    string Name { get; }
    string Description { get; }
    IGameRuleData GameRuleData { get; }
    int GetBotDefCount(int i_TeamId);
    int GetBotDefId(int i_TeamId, int i_Index);
}
