using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Grid bubbles and collectibles taken as one group. After each gameplay state change it looks
	/// whether all of them have left the grid (dropped, or gone from the level's grid node list)
	/// and then turns its output line on for good.
	/// </summary>
	public class GridGroupBlock : LogicBlock
	{
		[Inject]
		public LevelModel _levelModel { private get; set; }

		[Inject]
		public GameplaySignals _gameplaySignals { private get; set; }

		private readonly List<GridNodeData> _gridNodes = new List<GridNodeData>();
		private LogicLine _outputLine;
		private bool _isCleared;

		/// <summary>
		/// A reference to an id that was not built is logged and left out of the group.
		/// </summary>
		public void Setup(GridGroupConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, BubbleData> createdBubbles, Dictionary<int, ObjectiveCollectibleData> createdCollectibles)
		{
			_outputLine = logicLineDeserializer.GetLogicLine(config.outputLine);

			foreach (int bubbleRef in config.bubbleRefs)
			{
				BubbleData bubble;
				if (createdBubbles.TryGetValue(bubbleRef, out bubble))
				{
					_gridNodes.Add(bubble.GridNodeData);
				}
				else
				{
					SBDebug.LogError("Grid group " + config.id + " names a missing bubble", bubbleRef.ToString());
				}
			}
			foreach (int collectibleRef in config.collectibleRefs)
			{
				ObjectiveCollectibleData collectible;
				if (createdCollectibles.TryGetValue(collectibleRef, out collectible))
				{
					_gridNodes.Add(collectible.GridNodeData);
				}
				else
				{
					SBDebug.LogError("Grid group " + config.id + " names a missing collectible", collectibleRef.ToString());
				}
			}

			_gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
		}

		/// <summary>
		/// Adds the group's nodes that are still in the grid to the list.
		/// </summary>
		public void GetGridNodesInGrid(List<GridNodeData> output)
		{
			foreach (GridNodeData gridNode in _gridNodes)
			{
				if (IsInGrid(gridNode))
				{
					output.Add(gridNode);
				}
			}
		}

		private bool IsInGrid(GridNodeData gridNode)
		{
			return !gridNode.isDropped && _levelModel.gridNodeList.Contains(gridNode);
		}

		private void HandleGameplayStateChanged()
		{
			if (_isCleared || IsLogicDisabled)
			{
				return;
			}
			foreach (GridNodeData gridNode in _gridNodes)
			{
				if (IsInGrid(gridNode))
				{
					return;
				}
			}
			_isCleared = true;
			_gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
			SetOutputLine(_outputLine, true);
		}
	}
}
