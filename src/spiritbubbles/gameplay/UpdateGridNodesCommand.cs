using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Base of the commands that take grid nodes out of the grid. A node taken out loses every
	/// connection (neighbours, ropes, the engine's joints), leaves the level's grid node list and
	/// the culling list, and is marked dropped; what it holds (its bubble or collectible) stays
	/// set on it.
	/// </summary>
	public abstract class UpdateGridNodesCommand : BaseNoAllocCommand
	{
		[Inject] public LevelModel _gridLevelModel { protected get; set; }
		[Inject] public GameplayStateModel _gridGameplayStateModel { protected get; set; }
		[Inject] public PhysicsCullingModel _gridPhysicsCullingModel { protected get; set; }
		[Inject] public IGridNodeEngine _gridNodeEngine { protected get; set; }
		[Inject] public IRopesEngine _gridRopesEngine { protected get; set; }

		/// <summary>
		/// Whether the node is still in play: in the grid, falling, or a shot in flight. A node
		/// taken out, or a bubble removed while falling, is not.
		/// </summary>
		protected bool IsInPlay(GridNodeData gridNode)
		{
			BubbleData bubble = gridNode.BubbleData;
			if (bubble == null || bubble.state == BubbleState.Grid)
			{
				return !gridNode.isDropped && _gridLevelModel.gridNodeList.Contains(gridNode);
			}
			if (bubble.state == BubbleState.Falling)
			{
				return _gridGameplayStateModel.fallingBubbles.Contains(bubble);
			}
			return !gridNode.isDropped;
		}

		/// <summary>
		/// Takes the node out of the grid; does nothing to the view of what it holds.
		/// </summary>
		protected void DisconnectAndRemoveNode(GridNodeData gridNode)
		{
			DisconnectNode(gridNode);
			_gridLevelModel.gridNodeList.Remove(gridNode);
			_gridPhysicsCullingModel.RemoveGridNode(gridNode);
			gridNode.isDropped = true;
			_gridGameplayStateModel.isDirty = true;
		}

		/// <summary>
		/// Cuts the node loose from its neighbours and ropes; the ropes are destroyed.
		/// </summary>
		protected void DisconnectNode(GridNodeData gridNode)
		{
			// The engine goes first, while the node still lists its neighbours.
			_gridNodeEngine.DisconnectNode(gridNode);
			foreach (GridNodeData adjacentNode in gridNode.adjacentNodes)
			{
				adjacentNode.adjacentNodes.Remove(gridNode);
			}
			gridNode.adjacentNodes.Clear();

			foreach (GridNodeData ropeConnectedNode in gridNode.ropeConnectedNodes)
			{
				ropeConnectedNode.ropeConnectedNodes.Remove(gridNode);
			}
			gridNode.ropeConnectedNodes.Clear();

			if (gridNode.attachedRopes.Count > 0)
			{
				var ropes = new List<RopeData>(gridNode.attachedRopes);
				foreach (RopeData rope in ropes)
				{
					DestroyRope(rope);
				}
			}
		}

		private void DestroyRope(RopeData rope)
		{
			foreach (GridNodeData connectedNode in rope.connectedGridNodes)
			{
				connectedNode.attachedRopes.Remove(rope);
			}
			_gridPhysicsCullingModel.RemoveRope(rope);
			_gridLevelModel.ropeList.Remove(rope);
			_gridRopesEngine.DestroyRope(rope);
		}
	}
}
