using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A bubble that strikes a grid bubble carrying a jumping bomb sets the bomb off: it leaps out
	/// of its bubble away from the strike. Any other power-up, or none, is left as it is.
	/// </summary>
	public class ResolveJumpingBombOnCollisionCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public IBubblesEngine _bubblesEngine { private get; set; }

		private readonly List<GridNodeData> _gridNodes = new List<GridNodeData>(1);

		/// <summary>
		/// Returns whether a jumping bomb was set off.
		/// </summary>
		public bool Execute(BubbleData collidingBubble, BubbleData hitBubble)
		{
			if (hitBubble == null || hitBubble.powerUp == null
				|| hitBubble.powerUp.type != PowerUpType.JumpingBomb || hitBubble.powerUp.state != PowerUpState.OnBubble)
			{
				return false;
			}

			Vector2 direction = Vector2.zero;
			if (collidingBubble != null)
			{
				direction = (_bubblesEngine.GetBubblePosition(hitBubble) - _bubblesEngine.GetBubblePosition(collidingBubble)).normalized;
			}

			_gridNodes.Clear();
			_gridNodes.Add(hitBubble.GridNodeData);
			_gameplayNoAllocCommands.ActivatePowerUpsCommand.Execute(_gridNodes, direction);
			_gridNodes.Clear();
			return true;
		}
	}
}
