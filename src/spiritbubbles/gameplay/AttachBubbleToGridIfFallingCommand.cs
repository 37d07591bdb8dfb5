using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A falling bubble that touches a grid bubble of its colour whose group it would bring to
	/// three or more sticks to the grid there and sets that group off: a chain reaction.
	/// Otherwise it falls on.
	/// </summary>
	public class AttachBubbleToGridIfFallingCommand : BaseNoAllocCommand
	{
		[Inject] public GridNodeHashSetPool _gridNodeHashSetPool { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		/// <summary>
		/// The two bubbles may come in either order. Returns whether a bubble was attached.
		/// </summary>
		public bool Execute(BubbleData bubble, BubbleData otherBubble)
		{
			BubbleData fallingBubble, gridBubble;
			if (bubble.state == BubbleState.Falling && otherBubble.state == BubbleState.Grid)
			{
				fallingBubble = bubble;
				gridBubble = otherBubble;
			}
			else if (otherBubble.state == BubbleState.Falling && bubble.state == BubbleState.Grid)
			{
				fallingBubble = otherBubble;
				gridBubble = bubble;
			}
			else
			{
				return false;
			}

			if (fallingBubble.color != gridBubble.color || gridBubble.GridNodeData.isDropped ||
				GetGroupSize(gridBubble) + 1 < ResolveGridExplosionCommand.MINIMUM_GROUP_SIZE)
			{
				return false;
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			bool isAttached = _gameplayNoAllocCommands.SnapAfterPreCollisionCommand.Execute(fallingBubble, gridBubble);
			if (isAttached)
			{
				_gameplayNoAllocCommands.ResolveGridExplosionCommand.Execute(fallingBubble.GridNodeData, GridNodesExplosionReason.GridOrFallingToGrid);
			}
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
			return isAttached;
		}

		private int GetGroupSize(BubbleData gridBubble)
		{
			HashSet<GridNodeData> visited = _gridNodeHashSetPool.Get();
			var group = new List<GridNodeData>();
			_gameplayNoAllocCommands.ResolveGridExplosionCommand.CollectGroup(gridBubble.GridNodeData, gridBubble.color, visited, group);
			_gridNodeHashSetPool.Release(visited);
			return group.Count;
		}
	}
}
