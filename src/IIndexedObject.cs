/// <summary>
/// Lets an object carry an integer index that can be both read and written.
/// </summary>
public interface IIndexedObject
{
    int Index { get; set; }
}
