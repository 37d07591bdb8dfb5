using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A shot bubble that hits an obstacle loses a life; with none left it dissolves.
	/// </summary>
	public class ReduceShotBubbleHealthCommand : BaseNoAllocCommand
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(BubbleData shotBubble)
		{
			if (shotBubble.state != BubbleState.Shot || shotBubble.GridNodeData.isDropped)
			{
				return;
			}
			shotBubble.livesLeft--;
			if (shotBubble.livesLeft <= 0)
			{
				_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(
					new List<GridNodeData> { shotBubble.GridNodeData }, GridNodesExplosionReason.ShotBubbleRanOutOfLives));
			}
		}
	}
}
