/// <summary>
/// アイテム種別
/// </summary>
public enum EObjectCategory
{
    /// <summary>
    /// None is zero, so a default value has no category.
    /// </summary>
    None = 0,
    Human,
    Material      //補強資材
}
