/// <summary>
/// Map object placement: field object belonging id, grid X and Z, team id and rotation.
/// </summary>
public interface IUserMapObjectData
{
    long FieldObjectBelongingId { get; }
    int GridPosX { get; }
    int GridPosZ { get; }
    int TeamId { get; }
    EFieldRotation Rotation { get; }
}
