using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Lets grid nodes fall: each leaves the grid, and its bubble starts falling (the cauldrons
	/// may catch it; otherwise it explodes when its time runs out). A dropped collectible counts as
	/// collected; hinges, balloons and power-ups on dropped bubbles go with them, and what hung
	/// only on a dropped hinge or balloon drops too.
	/// </summary>
	public class DropGridNodesCommand : UpdateGridNodesCommand
	{
		/// <summary>
		/// Seconds a dropped bubble falls before it explodes.
		/// </summary>
		public const float FALLING_TIME = 5f;

		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _noAllocCommands { private get; set; }

		/// <summary>
		/// Returns the bubbles that started falling.
		/// </summary>
		public List<BubbleData> Execute(List<GridNodeData> gridNodes)
		{
			var droppedBubbles = new List<BubbleData>();
			var droppedBubbleNodes = new List<GridNodeData>();
			var collectibleNodes = new List<GridNodeData>();
			foreach (GridNodeData gridNode in gridNodes)
			{
				if (gridNode.isDropped || !_gridLevelModel.gridNodeList.Contains(gridNode))
				{
					continue;
				}
				BubbleData bubble = gridNode.BubbleData;
				if (bubble == null)
				{
					if (gridNode.ObjectiveCollectibleData != null && !collectibleNodes.Contains(gridNode))
					{
						collectibleNodes.Add(gridNode);
					}
					continue;
				}
				if (bubble.state != BubbleState.Grid)
				{
					continue;
				}
				droppedBubbleNodes.Add(gridNode);
			}

			if (droppedBubbleNodes.Count == 0 && collectibleNodes.Count == 0)
			{
				return droppedBubbles;
			}

			// A node that held others up (by its hinge or balloon) may leave them hanging on nothing.
			bool isAnchorDropped = droppedBubbleNodes.Exists(gridNode => gridNode.BubbleData.hinge != null || gridNode.attachedLiftingBalloons.Count > 0);

			_noAllocCommands.BeginGameplayStateChangeCommand.Execute();
			if (collectibleNodes.Count > 0)
			{
				_noAllocCommands.CollectObjectiveCollectiblesCommand.Execute(collectibleNodes);
			}
			if (droppedBubbleNodes.Count > 0)
			{
				_noAllocCommands.DestroyHingesCommand.Execute(droppedBubbleNodes);
				_noAllocCommands.DestroyConnectedLiftingBalloonsCommand.Execute(droppedBubbleNodes);
				foreach (GridNodeData gridNode in droppedBubbleNodes)
				{
					DisconnectAndRemoveNode(gridNode);
					BubbleData bubble = gridNode.BubbleData;
					bubble.state = BubbleState.Falling;
					bubble.fallingTimeLeft = FALLING_TIME;
					_gridGameplayStateModel.fallingBubbles.Add(bubble);
					droppedBubbles.Add(bubble);
				}
				_bubblesEngine.DropBubbles(droppedBubbles);
				// Power-ups are launched with the engine's own direction.
				_noAllocCommands.ActivatePowerUpsCommand.Execute(droppedBubbleNodes, Vector2.zero);
			}
			_gridGameplayStateModel.isDirty = true;
			if (isAnchorDropped)
			{
				_noAllocCommands.DropUnhingedGridNodesCommand.Execute();
			}
			_noAllocCommands.EndGameplayStateChangeCommand.Execute();
			return droppedBubbles;
		}
	}
}
