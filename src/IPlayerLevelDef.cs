/// <summary>
/// Level table with an id, a maximum level and per-level data looked up by the current level.
/// </summary>
public interface IPlayerLevelDef
{
    int Id { get; }
    int MaxLevel { get; }
    
    IPlayerLevelData GetLevelData(int i_CurrentLevel);
}
