/// <summary>
/// Static definition of a placeable field object: type, grid footprint, height, attribute, rarity,
/// resource paths, unlock level, placement cost and sound type, plus per-level performance
/// parameters fetched through GetPerfParams alongside MaxLevel.
/// </summary>
public interface IFieldObjectDef
{
    int Id { get; }
    EFieldObjectType FieldObjType { get; }
    int GridXCount { get; }
    int GridZCount { get; }
    float Height { get; }
    EObjectAttr ObjAttr { get; }
    ERarety Rarety { get; }
    string ModelResPath { get; }
    string IconResPath { get; }
    string PicResPath { get; }
    int UnlockPlayerLevel { get; }
    int PlacementCost { get; }
    bool IsSharable { get; }
    string Name { get; }
    string Description { get; }
    EFieldObjectSoundType SoundType { get; }

    int MaxLevel { get; }
    IFieldObjectPerfParams GetPerfParams(int i_Level);
}
