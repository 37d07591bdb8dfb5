using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Removes bubbles from play for good (exploded, or caught by a cauldron): in the grid,
	/// falling or shot. Nodes without a bubble and nodes no longer in play are left alone;
	/// collectibles are removed by CollectObjectiveCollectiblesCommand.
	/// </summary>
	public class RemoveGridNodesCommand : UpdateGridNodesCommand
	{
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _noAllocCommands { private get; set; }

		public void Execute(List<GridNodeData> gridNodes)
		{
			var removedBubbles = new List<BubbleData>();
			var removedNodes = new List<GridNodeData>();
			foreach (GridNodeData gridNode in gridNodes)
			{
				BubbleData bubble = gridNode.BubbleData;
				if (bubble == null || !IsInPlay(gridNode) || removedBubbles.Contains(bubble))
				{
					continue;
				}

				if (bubble.state == BubbleState.Grid)
				{
					DisconnectAndRemoveNode(gridNode);
				}
				else
				{
					gridNode.isDropped = true;
				}
				_gridGameplayStateModel.fallingBubbles.Remove(bubble);
				if (_gridGameplayStateModel.activeShotBubble == bubble)
				{
					_gridGameplayStateModel.activeShotBubble = null;
				}
				removedBubbles.Add(bubble);
				removedNodes.Add(gridNode);
			}

			if (removedBubbles.Count == 0)
			{
				return;
			}
			// Balloons tied to a removed bubble fly away.
			_noAllocCommands.DestroyConnectedLiftingBalloonsCommand.Execute(removedNodes);
			_bubblesEngine.RemoveBubbles(removedBubbles);
			_gridGameplayStateModel.isDirty = true;
		}
	}
}
