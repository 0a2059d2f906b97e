/// <summary>
/// One cell of the path search grid (SpatialAStar): its location and whether it blocks.
/// </summary>
public class TALLERIAPathNode : IPathNode<object>
{
	public int X { get; set; }
	public int Z { get; set; }
	public bool IsWall { get; set; }

	public bool IsWalkable(object inContext)
	{
		return !IsWall;
	}
}
