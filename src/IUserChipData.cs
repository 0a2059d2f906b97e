/// <summary>
/// Chip entry: id, count and definition.
/// </summary>
public interface IUserChipData
{
    int ChipId                  { get; }
    int Count                   { get; }
            
    IChipDef Def                { get; }
}
