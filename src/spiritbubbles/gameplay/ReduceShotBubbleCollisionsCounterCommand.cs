using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A shot bubble that collides with a bubble it cannot stick to (one falling)
	/// counts the collision; when its count runs out it dissolves, so it cannot stay in flight for
	/// good.
	/// </summary>
	public class ReduceShotBubbleCollisionsCounterCommand : BaseNoAllocCommand
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(BubbleData shotBubble)
		{
			if (shotBubble.state != BubbleState.Shot || shotBubble.GridNodeData.isDropped)
			{
				return;
			}
			shotBubble.collisionsCounter--;
			if (shotBubble.collisionsCounter <= 0)
			{
				_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(
					new List<GridNodeData> { shotBubble.GridNodeData }, GridNodesExplosionReason.ShotBubbleRanOutOfLives));
			}
		}
	}
}
