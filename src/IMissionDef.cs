/// <summary>
/// Read-only mission definition: id, name and description, enums for category, order type, play
/// mode, count type, weapon type, field object type, character and class, and integers for the
/// target id, the count and the reward id.
/// </summary>
public interface IMissionDef
{
    int Id                      { get; }
    string Name                 { get; }
    string Description          { get; }

    EMissionCategory Category   { get; }
    EMissionOrderType OrderType { get; }
    EMissionPlayMode PlayMode   { get; }
    EMissionCountType CoutnType { get; }
    EWeaponType WeaponType      { get; }
    EFieldObjectType FieldObjectType { get; }
    ECharacter CharacterType    { get; }
    EClass ClassType            { get; }

    int TargetId                { get; }
    int Count                   { get; }
    int RewardId                { get; }
}
