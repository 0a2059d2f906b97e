/// <summary>
/// Material entry: id, count and definition.
/// </summary>
public interface IUserMaterialData
{
    int MaterialId              { get; }
    int Count                   { get; }

    IMaterialDef Def            { get; }
}
