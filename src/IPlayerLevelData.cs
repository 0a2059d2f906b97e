/// <summary>
/// Exposes a single unsigned NecessaryExp value.
/// </summary>
public interface IPlayerLevelData
{
    uint NecessaryExp { get; }

}
