/// <summary>
/// User map: map id, base map id, and map objects read by index alongside ObjectCount.
/// </summary>
public interface IUserMapData
{
    int MapId { get; }
    int BaseMapId { get; }

    int ObjectCount { get; }

    IUserMapObjectData GetObjectData(int i_Index);
}
