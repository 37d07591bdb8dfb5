/*
 * Walks the dropped grid nodes and, for each bubble still carrying a power-up, detaches the
 * power-up from the bubble, marks it Active, hands it with the force direction to the power-ups
 * engine and flags the gameplay state as dirty.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Activates the PowerUps carried by the dropped nodes
	/// </summary>
	public class ActivatePowerUpsCommand : BaseNoAllocCommand
	{
		[Inject]
		public IBubblesEngine _bubblesEngine { private get; set; }

		[Inject]
		public IPowerUpsEngine _powerUpsEngine { private get; set; }

		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute(IEnumerable<GridNodeData> droppedNodes, Vector2 forceDirection)
		{
			foreach (GridNodeData gridNodeData in droppedNodes)
			{
				if (gridNodeData.BubbleData != null && gridNodeData.BubbleData.powerUp != null)
				{
					ActivatePowerUp(gridNodeData.BubbleData, forceDirection);
				}
			}
		}

		private void ActivatePowerUp(BubbleData bubble, Vector2 forceDirection)
		{
			PowerUpData powerUp = bubble.powerUp;
			// Clearing the link before activating means a later pass over the same bubble finds no
			// power-up and cannot activate it twice.
			bubble.powerUp = null;
			powerUp.state = PowerUpState.Active;
			_powerUpsEngine.ActivatePowerUp(powerUp, forceDirection);
			_gameplayStateModel.isDirty = true;
		}
	}
}
