using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Looks for the group of same-coloured grid bubbles, touching one another, that holds the
	/// given node's bubble; three or more explode, spreading out from that bubble. A shot that
	/// explodes a group adds to the combo.
	/// </summary>
	public class ResolveGridExplosionCommand : BaseNoAllocCommand
	{
		public const int MINIMUM_GROUP_SIZE = 3;

		[Inject] public GridNodeHashSetPool _gridNodeHashSetPool { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		/// <summary>
		/// Returns whether a group exploded.
		/// </summary>
		public bool Execute(GridNodeData gridNode, GridNodesExplosionReason explosionReason)
		{
			BubbleData bubble = gridNode.BubbleData;
			if (bubble == null || bubble.state != BubbleState.Grid || gridNode.isDropped)
			{
				return false;
			}

			HashSet<GridNodeData> group = _gridNodeHashSetPool.Get();
			var groupList = new List<GridNodeData>();
			CollectGroup(gridNode, bubble.color, group, groupList);
			_gridNodeHashSetPool.Release(group);

			if (groupList.Count < MINIMUM_GROUP_SIZE)
			{
				return false;
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			if (explosionReason == GridNodesExplosionReason.ShotToGrid)
			{
				_gameplayNoAllocCommands.IncrementScoreComboCommand.Execute();
			}
			_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
				new ExplodeGridNodesEffectData(groupList, _bubblesEngine.GetBubblePosition(bubble), explosionReason));
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
			return true;
		}

		/// <summary>
		/// The same-coloured grid bubbles reached from the node through neighbours, the node
		/// included, nearest first.
		/// </summary>
		public void CollectGroup(GridNodeData start, BubbleColor color, HashSet<GridNodeData> visited, List<GridNodeData> output)
		{
			visited.Add(start);
			output.Add(start);
			for (int i = 0; i < output.Count; i++)
			{
				foreach (GridNodeData neighbour in output[i].adjacentNodes)
				{
					if (visited.Contains(neighbour))
					{
						continue;
					}
					BubbleData neighbourBubble = neighbour.BubbleData;
					if (neighbourBubble != null && neighbourBubble.state == BubbleState.Grid && !neighbour.isDropped && neighbourBubble.color == color)
					{
						visited.Add(neighbour);
						output.Add(neighbour);
					}
				}
			}
		}
	}
}
