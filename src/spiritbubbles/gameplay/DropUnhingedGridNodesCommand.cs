/*
 * Drops the grid nodes that nothing holds up. A breadth-first search starts from every undropped
 * node with a hinged bubble or a lifting balloon and spreads through neighbour and rope links.
 * Every undropped node it never reaches goes to DropGridNodesCommand within one gameplay state
 * change, and the bubbles that fall score as a drop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Drops every grid node that no longer hangs on anything: a node holds when a path of
	/// neighbours and ropes leads from it to a hinge or to a lifting balloon. The dropped bubbles
	/// score as drops.
	/// </summary>
	public class DropUnhingedGridNodesCommand : BaseNoAllocCommand
	{
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public GridNodeHashSetPool _gridNodeHashSetPool { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute()
		{
			// The pooled set is returned at the release below, once the unheld list is built, so
			// it must not be read after that.
			HashSet<GridNodeData> heldNodes = _gridNodeHashSetPool.Get();
			var queue = new Queue<GridNodeData>();
			foreach (GridNodeData gridNode in _levelModel.gridNodeList)
			{
				// Add returns false for a node already held, so each node is queued at most once
				// and cycles of links end the search.
				if (!gridNode.isDropped && IsAnchor(gridNode) && heldNodes.Add(gridNode))
				{
					queue.Enqueue(gridNode);
				}
			}
			while (queue.Count > 0)
			{
				GridNodeData gridNode = queue.Dequeue();
				EnqueueHeld(gridNode.adjacentNodes, heldNodes, queue);
				EnqueueHeld(gridNode.ropeConnectedNodes, heldNodes, queue);
			}

			var unheldNodes = new List<GridNodeData>();
			foreach (GridNodeData gridNode in _levelModel.gridNodeList)
			{
				if (!gridNode.isDropped && !heldNodes.Contains(gridNode))
				{
					unheldNodes.Add(gridNode);
				}
			}
			_gridNodeHashSetPool.Release(heldNodes);

			// When every node holds, no state change is opened and nothing is dispatched.
			if (unheldNodes.Count == 0)
			{
				return;
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			// Positions are read before the drop, while the bubbles are still in place.
			Vector2 scorePosition = GetCenter(unheldNodes);
			List<BubbleData> droppedBubbles = _gameplayNoAllocCommands.DropGridNodesCommand.Execute(unheldNodes);
			// DropGridNodesCommand skips nodes without a bubble in the grid, so the score count
			// can be lower than the unheld count.
			if (droppedBubbles.Count > 0)
			{
				_gameplayNoAllocCommands.UpdateScoreCommand.Execute(ScoreEarningReason.Drop, droppedBubbles.Count, scorePosition);
			}
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private static bool IsAnchor(GridNodeData gridNode)
		{
			BubbleData bubble = gridNode.BubbleData;
			return (bubble != null && bubble.hinge != null) || gridNode.attachedLiftingBalloons.Count > 0;
		}

		private static void EnqueueHeld(List<GridNodeData> nodes, HashSet<GridNodeData> heldNodes, Queue<GridNodeData> queue)
		{
			foreach (GridNodeData node in nodes)
			{
				if (!node.isDropped && heldNodes.Add(node))
				{
					queue.Enqueue(node);
				}
			}
		}

		private Vector2 GetCenter(List<GridNodeData> gridNodes)
		{
			Vector2 sum = Vector2.zero;
			int count = 0;
			foreach (GridNodeData gridNode in gridNodes)
			{
				if (gridNode.BubbleData != null)
				{
					sum += _bubblesEngine.GetBubblePosition(gridNode.BubbleData);
					count++;
				}
			}
			// Bubbles at (1,2) and (3,4) give (2,3); with no bubbles the zero vector is returned
			// instead of dividing by zero.
			return count > 0 ? sum / count : sum;
		}
	}
}
