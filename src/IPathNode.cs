/// <summary>
/// Path node whose walkability is judged against a context of type TUserContext supplied by the
/// caller.
/// </summary>
public interface IPathNode<TUserContext>
{
    bool IsWalkable(TUserContext inContext);
}
