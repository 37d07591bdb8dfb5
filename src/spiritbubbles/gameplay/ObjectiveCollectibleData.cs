/*
 * Each collectible creates in its constructor its own GridNodeData pointing back to itself, so it
 * can sit in the grid as a node.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ObjectiveCollectibleData : BehaviourData<ObjectiveCollectibleBehaviour>, IGridNodeData
	{
		public ObjectiveCollectibleData()
		{
			GridNodeData = new GridNodeData(this);
		}

		public GridNodeData GridNodeData { get; private set; }
	}
}
