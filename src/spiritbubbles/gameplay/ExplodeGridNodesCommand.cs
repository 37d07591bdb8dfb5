using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Explodes grid nodes: bubbles (in the grid, falling or shot) burst into shards and leave
	/// play, collectibles are collected, hinges go, bubbles of the grid score, and whatever hung
	/// only on them drops. Nodes no longer in play are skipped, so a node named twice explodes
	/// once.
	/// </summary>
	public class ExplodeGridNodesCommand : UpdateGridNodesCommand
	{
		[Inject] public GameplayNoAllocCommands _noAllocCommands { private get; set; }
		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public ICameraShakeEngine _cameraShakeEngine { private get; set; }

		public void Execute(ExplodeGridNodesEffectData effectData)
		{
			var gridNodes = new List<GridNodeData>();
			var bubbleNodes = new List<GridNodeData>();
			var collectibleNodes = new List<GridNodeData>();
			int gridBubblesCount = 0;
			Vector2 gridBubblesPositionSum = Vector2.zero;
			foreach (GridNodeData gridNode in effectData.gridNodes)
			{
				if (gridNodes.Contains(gridNode) || !IsInPlay(gridNode))
				{
					continue;
				}
				gridNodes.Add(gridNode);
				BubbleData bubble = gridNode.BubbleData;
				if (bubble != null)
				{
					bubbleNodes.Add(gridNode);
					if (bubble.state == BubbleState.Grid)
					{
						gridBubblesCount++;
						gridBubblesPositionSum += _bubblesEngine.GetBubblePosition(bubble);
					}
				}
				else if (gridNode.ObjectiveCollectibleData != null)
				{
					collectibleNodes.Add(gridNode);
				}
			}
			if (gridNodes.Count == 0)
			{
				return;
			}

			var explosion = effectData.hasInitiatorPosition
				? new ExplodeGridNodesEffectData(gridNodes, effectData.initiatorPosition, effectData.explosionReason)
				: new ExplodeGridNodesEffectData(gridNodes, effectData.explosionReason);

			_noAllocCommands.BeginGameplayStateChangeCommand.Execute();

			if (IsMatch(explosion.explosionReason))
			{
				_scoreModel.chain++;
				_gameplayUISignals.toUI.updateScoreChain.Dispatch(_scoreModel.ChainIndex);
			}

			// The effects read the bubbles' places, so they start before the bubbles are removed.
			foreach (GridNodeData gridNode in bubbleNodes)
			{
				_noAllocCommands.PlayDelayedExplosionAndSpawnShardsCommand.Execute(gridNode.BubbleData, explosion);
			}
			_noAllocCommands.PlayGridNodesExplosionSound.Execute(explosion);

			if (gridBubblesCount > 0)
			{
				_noAllocCommands.UpdateScoreCommand.Execute(ScoreEarningReason.Explosion, gridBubblesCount, gridBubblesPositionSum / gridBubblesCount);
			}

			if (collectibleNodes.Count > 0)
			{
				_noAllocCommands.CollectObjectiveCollectiblesCommand.Execute(collectibleNodes);
			}
			if (bubbleNodes.Count > 0)
			{
				_noAllocCommands.DestroyHingesCommand.Execute(bubbleNodes);
				// A power-up on a bursting bubble is launched, as from a dropped one.
				_noAllocCommands.ActivatePowerUpsCommand.Execute(bubbleNodes, Vector2.zero);
				_noAllocCommands.RemoveGridNodesCommand.Execute(bubbleNodes);
			}

			_cameraShakeEngine.ShakeWithGridNodesExploded(gridNodes.Count);
			_noAllocCommands.DropUnhingedGridNodesCommand.Execute();

			_gridGameplayStateModel.isDirty = true;
			_noAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		/// <summary>
		/// Explosions of three or more of a colour (by a shot, or a chain reaction) are the steps
		/// of a chain.
		/// </summary>
		private static bool IsMatch(GridNodesExplosionReason reason)
		{
			return reason == GridNodesExplosionReason.ShotToGrid || reason == GridNodesExplosionReason.GridOrFallingToGrid;
		}
	}
}
