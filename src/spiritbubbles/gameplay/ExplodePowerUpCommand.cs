/*
 * Resolves a power-up explosion: finds the grid nodes inside the circular area, runs the
 * explode-grid-nodes command on them with the area center as origin and PowerUp as the reason,
 * then removes the power-up from the level's power-up list and flags the gameplay state as dirty.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExplodePowerUpCommand : BaseCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public IGridNodeEngine _gridNodeEngine { private get; set; }

		[Inject]
		public IPowerUpsEngine _powerUpsEngine { private get; set; }

		[Inject]
		public IOverlayEffectsEngine _overlayEffectsEngine { private get; set; }

		[Inject]
		public LevelModel _levelModel { private get; set; }

		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public void Execute(PowerUpData powerUp, CircularAreaVO explosionArea)
		{
			var explodableNodes = _gridNodeEngine.FindGridNodesInArea(explosionArea);

			_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
				new ExplodeGridNodesEffectData(explodableNodes, explosionArea.center, GridNodesExplosionReason.PowerUp));
			_levelModel.powerUpDataList.Remove(powerUp);
			_gameplayStateModel.isDirty = true;
		}
	}
}
