using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Connects each given grid node with the grid nodes around it (as the grid node engine finds
	/// them, its scan radius scaled by the coefficient): both list each other as neighbours and
	/// the engine joins them.
	/// </summary>
	public class CreateConnectionsCommand : BaseNoAllocCommand
	{
		[Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute(List<GridNodeData> gridNodes, float scanRadiusCoefficient)
		{
			// A copy, as the caller's list may be the level's own.
			var nodes = new List<GridNodeData>(gridNodes);
			foreach (GridNodeData gridNode in nodes)
			{
				if (!IsInGrid(gridNode))
				{
					continue;
				}
				List<GridNodeData> surroundingNodes = _gridNodeEngine.GetSurroundingNodes(gridNode, scanRadiusCoefficient);
				if (surroundingNodes == null)
				{
					continue;
				}
				foreach (GridNodeData surroundingNode in surroundingNodes)
				{
					Connect(gridNode, surroundingNode);
				}
			}
		}

		/// <summary>
		/// Makes the two nodes neighbours, unless they already are or one is not in the grid.
		/// </summary>
		public void Connect(GridNodeData gridNode, GridNodeData otherNode)
		{
			if (otherNode == null || otherNode == gridNode || !IsInGrid(gridNode) || !IsInGrid(otherNode) || gridNode.adjacentNodes.Contains(otherNode))
			{
				return;
			}
			gridNode.adjacentNodes.Add(otherNode);
			otherNode.adjacentNodes.Add(gridNode);
			_gridNodeEngine.ConnectNodes(gridNode, otherNode);
			_gameplayStateModel.isDirty = true;
		}

		private static bool IsInGrid(GridNodeData gridNode)
		{
			BubbleData bubble = gridNode.BubbleData;
			return !gridNode.isDropped && (bubble == null || bubble.state == BubbleState.Grid);
		}
	}
}
