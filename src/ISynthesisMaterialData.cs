/// <summary>
/// Synthesis material entry: type, id and count.
/// </summary>
public interface ISynthesisMaterialData
{
    ESynthesisMaterialType MaterialType { get; }
    int Id { get; }
    int Count { get; }
}
