using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Sticks a bubble (a shot, or a falling bubble caught by the grid) into the grid next to the
	/// grid bubble it touched: the engine snaps it into place, it joins the level's grid nodes and
	/// is connected with the nodes around it. A shot that snaps is no longer in flight.
	/// </summary>
	public class SnapAfterPreCollisionCommand : BaseNoAllocCommand
	{
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		/// <summary>
		/// Returns false, doing nothing, unless the bubble is shot or falling and the target is in
		/// the grid.
		/// </summary>
		public bool Execute(BubbleData collidingBubble, BubbleData targetBubble)
		{
			if (collidingBubble == targetBubble || collidingBubble.state == BubbleState.Grid ||
				targetBubble.state != BubbleState.Grid || targetBubble.GridNodeData.isDropped)
			{
				return false;
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_bubblesEngine.SnapBubble(collidingBubble, targetBubble);

			GridNodeData gridNode = collidingBubble.GridNodeData;
			if (collidingBubble.state == BubbleState.Falling)
			{
				_gameplayStateModel.fallingBubbles.Remove(collidingBubble);
			}
			collidingBubble.state = BubbleState.Grid;
			collidingBubble.isOnScreen = true;
			gridNode.isDropped = false;
			if (_gameplayStateModel.activeShotBubble == collidingBubble)
			{
				_gameplayStateModel.activeShotBubble = null;
			}
			if (!_levelModel.gridNodeList.Contains(gridNode))
			{
				_levelModel.gridNodeList.Add(gridNode);
			}

			CreateConnectionsCommand createConnectionsCommand = _gameplayNoAllocCommands.CreateConnectionsCommand;
			createConnectionsCommand.Execute(new List<GridNodeData> { gridNode }, 1f);
			// The bubble it touched is a neighbour even if the engine's scan missed it.
			createConnectionsCommand.Connect(gridNode, targetBubble.GridNodeData);

			_gameplayStateModel.isDirty = true;
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
			return true;
		}
	}
}
