/// <summary>
/// User field object: belonging id, field object id, fatigue, level and an on-map flag.
/// </summary>
public interface IUserFieldObjectData
{
    long BelongingId            { get; }
    int FieldObjectId           { get; }
    float Fatigue               { get; }
    int Level                   { get; }
    bool OnMap                  { get; }

}
