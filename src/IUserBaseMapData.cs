/// <summary>
/// User base map entry: id, count and definition.
/// </summary>
public interface IUserBaseMapData
{
    int BaseMapId { get; }
    int Count { get; }
            
    IBaseMapDef Def { get; }
}
