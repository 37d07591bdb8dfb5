using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Closes a gameplay state change. When the outermost bracket closes and something changed,
	/// the lists of bubbles in play are worked out again from the grid and the power-ups, and
	/// gameplayStateChangedSignal is dispatched once.
	/// </summary>
	public class EndGameplayStateChangeCommand : BaseNoAllocCommand
	{
		/// <summary>
		/// A bubble counts as completely on screen when its top, this far above its centre, is
		/// below the screen top.
		/// </summary>
		private const float BUBBLE_RADIUS = 0.5f;

		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public ILevelScrollEngine _levelScrollEngine { private get; set; }

		public void Execute()
		{
			if (_gameplayStateModel.stateChangeDepth <= 0)
			{
				SBDebug.LogError("Gameplay state change ended without a begin", _gameplayStateModel.stateChangeDepth.ToString());
				_gameplayStateModel.stateChangeDepth = 0;
			}
			else
			{
				_gameplayStateModel.stateChangeDepth--;
			}

			if (_gameplayStateModel.stateChangeDepth > 0 || !_gameplayStateModel.isDirty)
			{
				return;
			}

			UpdateBubbleLists();
			UpdateActivePowerUps();
			// Cleared before the dispatch, so changes made by the listeners are reported by the
			// next bracket.
			_gameplayStateModel.isDirty = false;
			_gameplaySignals.gameplayStateChangedSignal.Dispatch();
		}

		private void UpdateBubbleLists()
		{
			GameplayStateModel model = _gameplayStateModel;
			model.fallingBubbles.RemoveAll(bubble => bubble.state != BubbleState.Falling);
			model.onScreenBubbles.Clear();
			model.completelyOnScreenBubbles.Clear();
			model.completelyOnScreenColors.Clear();

			float screenTopY = _levelScrollEngine.GetCurrentScreenTopY();
			List<GridNodeData> gridNodes = _levelModel.gridNodeList;
			for (int i = 0; i < gridNodes.Count; i++)
			{
				BubbleData bubble = gridNodes[i].BubbleData;
				if (bubble == null || bubble.state != BubbleState.Grid || gridNodes[i].isDropped || !bubble.isOnScreen)
				{
					continue;
				}
				model.onScreenBubbles.Add(bubble);

				Vector2 position = _bubblesEngine.GetBubblePosition(bubble);
				bubble.isCompletelyOnScreen = position.y + BUBBLE_RADIUS <= screenTopY;
				if (bubble.isCompletelyOnScreen)
				{
					model.completelyOnScreenBubbles.Add(bubble);
					if (!model.completelyOnScreenColors.Contains(bubble.color))
					{
						model.completelyOnScreenColors.Add(bubble.color);
					}
				}
			}
		}

		/// <summary>
		/// Power-ups that have been launched off their bubble and not yet exploded.
		/// </summary>
		private void UpdateActivePowerUps()
		{
			_gameplayStateModel.activePowerUps.Clear();
			foreach (PowerUpData powerUp in _levelModel.powerUpDataList)
			{
				if (powerUp.state == PowerUpState.Active)
				{
					_gameplayStateModel.activePowerUps.Add(powerUp);
				}
			}
		}
	}
}
