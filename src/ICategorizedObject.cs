/// <summary>
/// Reports an object's attribute and category as EObjectAttr and EObjectCategory values.
/// </summary>
public interface ICategorizedObject
{
    EObjectAttr ObjectAttr { get; }
    EObjectCategory ObjectCategory { get; }
}
