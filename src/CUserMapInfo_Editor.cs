/// <summary>
/// Subclass of CUserMapInfo that adds no fields, methods or overrides.
/// </summary>
public class CUserMapInfo_Editor : CUserMapInfo
{
}
