/*
 * Handles grid nodes that hold an objective collectible, and skips nodes without one. For each
 * collectible it plays an overlay effect at the collectible's world position and rotation, and
 * removes its node from the grid. It then dispatches one unit of Collectibles objective progress,
 * destroys the collectible's object and plays a collection sound.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class CollectObjectiveCollectiblesCommand : UpdateGridNodesCommand
	{
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public IObjectiveCollectibleEngine _objectiveCollectibleEngine { private get; set; }
		[Inject] public IScrollingOverlayEffectsEngine _scrollingOverlayEffectsEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(List<GridNodeData> gridNodeList)
		{
			foreach (GridNodeData gridNode in gridNodeList)
			{
				if (gridNode.ObjectiveCollectibleData != null)
				{
					ObjectiveCollectibleData collectibleData = gridNode.ObjectiveCollectibleData;
					// Position and rotation are read before DestroyCollectible, because that call
					// detaches the behaviour these lookups go through.
					_scrollingOverlayEffectsEngine.PlayObjectiveCollectibleEffect(_objectiveCollectibleEngine.GetWorldPosition(collectibleData), _objectiveCollectibleEngine.GetRotation(collectibleData));

					DisconnectAndRemoveNode(gridNode);

					// Each collectible counts as exactly 1, so three collectibles in one list give
					// three dispatches of amount 1.
					_gameplaySignals.updateObjectiveSignal.Dispatch(new GameplaySignals.UpdateObjectiveSignal.Data
					{
						amount = 1,
						type = ObjectiveType.Collectibles
					});
					_objectiveCollectibleEngine.DestroyCollectible(gridNode.ObjectiveCollectibleData);

				    PlaySoundCommand.Data audioData = new PlaySoundCommand.Data().ConfigureAsSFX(Sounds.Gameplay.CUPCAKE_COLLECTED, 1f, 1f);
				    _gameplayNoAllocCommands.PlaySoundCommand.Execute(audioData);
				}
			}
		}
	}
}
