// A* search over a 2D grid of IPathNode (the SettlersEngine SpatialAStar the callers use), 8 neighbours, Euclidean costs
using System;
using System.Collections.Generic;

public class SpatialAStar<TPathNode, TUserContext> where TPathNode : IPathNode<TUserContext>
{
	private TPathNode[,] m_Grid;

	public SpatialAStar(TPathNode[,] inGrid)
	{
		m_Grid = inGrid;
	}

	// The nodes from start to end, both included; null when an end is off the grid, the goal is a wall, or no path exists
	public LinkedList<TPathNode> Search(SIVectorXZ inStartNode, SIVectorXZ inEndNode, TUserContext inUserContext)
	{
		int w = m_Grid.GetLength(0), h = m_Grid.GetLength(1);
		int sx = inStartNode.x, sz = inStartNode.z, ex = inEndNode.x, ez = inEndNode.z;
		if (sx < 0 || sz < 0 || sx >= w || sz >= h || ex < 0 || ez < 0 || ex >= w || ez >= h)
			return null;
		if (!m_Grid[ex, ez].IsWalkable(inUserContext))
			return null;

		int count = w * h;
		var g = new double[count];
		var from = new int[count];
		var closed = new bool[count];
		for (int i = 0; i < count; ++i) { g[i] = double.MaxValue; from[i] = -1; }
		int start = sx * h + sz, goal = ex * h + ez;
		g[start] = 0;
		var open = new PriorityQueue<int, double>();
		open.Enqueue(start, Heuristic(sx, sz, ex, ez));

		while (open.Count > 0)
		{
			int cur = open.Dequeue();
			if (closed[cur])
				continue;
			if (cur == goal)
			{
				var result = new LinkedList<TPathNode>();
				for (int n = goal; n != -1; n = from[n])
					result.AddFirst(m_Grid[n / h, n % h]);
				return result;
			}
			closed[cur] = true;
			int cx = cur / h, cz = cur % h;
			for (int dx = -1; dx <= 1; ++dx)
			{
				for (int dz = -1; dz <= 1; ++dz)
				{
					if (dx == 0 && dz == 0)
						continue;
					int nx = cx + dx, nz = cz + dz;
					if (nx < 0 || nz < 0 || nx >= w || nz >= h)
						continue;
					int n = nx * h + nz;
					if (closed[n] || !m_Grid[nx, nz].IsWalkable(inUserContext))
						continue;
					double cost = g[cur] + ((dx != 0 && dz != 0) ? 1.4142135623730951 : 1.0);
					if (cost >= g[n])
						continue;
					g[n] = cost;
					from[n] = cur;
					open.Enqueue(n, cost + Heuristic(nx, nz, ex, ez));
				}
			}
		}
		return null;
	}

	private static double Heuristic(int ax, int az, int bx, int bz)
	{
		double dx = ax - bx, dz = az - bz;
		return Math.Sqrt(dx * dx + dz * dz);
	}
}
