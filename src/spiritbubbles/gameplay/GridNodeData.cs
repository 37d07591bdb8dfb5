using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A place in the bubble grid, owned by what sits there (a bubble or an objective collectible).
	/// Nodes hold together through adjacentNodes (touching neighbours) and ropeConnectedNodes;
	/// a node cut off from every hinge drops.
	/// </summary>
	public class GridNodeData : BehaviourData<GridNodeBehaviour>
	{
		private readonly IGridNodeData _owner;

		public GridNodeData(IGridNodeData owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// The bubble of this node; null for other owners. It stays set after the node is removed.
		/// </summary>
		public BubbleData BubbleData
		{
			get { return _owner as BubbleData; }
		}

		/// <summary>
		/// The collectible of this node; null for other owners. It stays set after the node is
		/// removed.
		/// </summary>
		public ObjectiveCollectibleData ObjectiveCollectibleData
		{
			get { return _owner as ObjectiveCollectibleData; }
		}

		public List<GridNodeData> adjacentNodes = new List<GridNodeData>();
		public List<GridNodeData> ropeConnectedNodes = new List<GridNodeData>();
		public List<RopeData> attachedRopes = new List<RopeData>();
		public List<LiftingBalloonData> attachedLiftingBalloons = new List<LiftingBalloonData>();

		/// <summary>
		/// Set once the node has left the grid to fall.
		/// </summary>
		public bool isDropped;

		/// <summary>
		/// A field, not a property: the culling code writes into it in place.
		/// </summary>
		public PhysicsCullingInfo<GridNodeData> physicsCullingInfo;

		/// <summary>
		/// Whether the node still holds on to the level: not dropped, and touching another node,
		/// tied to one by a rope, or held by its own hinge.
		/// </summary>
		public bool IsConnectedToOtherNodes
		{
			get
			{
				if (isDropped)
				{
					return false;
				}
				var bubbleData = BubbleData;
				return adjacentNodes.Count > 0 || ropeConnectedNodes.Count > 0 || (bubbleData != null && bubbleData.hinge != null);
			}
		}
	}
}
