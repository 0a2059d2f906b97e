/// <summary>
/// Sound update entry: id, cue sheet name, a flag for whether an awb file exists, and a
/// description.
/// </summary>
public interface ISoundUpdateDef
{
    int     Id { get; }
    string  cueSheetName { get; }
    bool    awbFileExist { get; }
    string  Description { get; }
}
