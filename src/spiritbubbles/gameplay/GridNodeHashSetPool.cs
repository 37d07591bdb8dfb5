using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Reusable sets for searches over the grid (flood fills, connectivity checks), so a search
	/// allocates nothing once the pool is warm.
	/// </summary>
	public class GridNodeHashSetPool
	{
		private readonly Stack<HashSet<GridNodeData>> _freeSets = new Stack<HashSet<GridNodeData>>();

		/// <summary>
		/// An empty set; give it back with Release when done.
		/// </summary>
		public HashSet<GridNodeData> Get()
		{
			return _freeSets.Count > 0 ? _freeSets.Pop() : new HashSet<GridNodeData>();
		}

		public void Release(HashSet<GridNodeData> set)
		{
			set.Clear();
			_freeSets.Push(set);
		}
	}
}
