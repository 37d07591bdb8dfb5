using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Spawns the companion's waiting power-ups (bomb, firecracker or jumping bomb) on bubbles in
	/// play. Nothing spawns while the level scrolls (the stop tries again) or once the fireworks
	/// have started; a power-up that finds no bubble to sit on keeps waiting.
	/// </summary>
	public class TrySpawningCompanionPowerUpsCommand : BaseCommand
	{
		[Inject]
		public CompanionModel _companionModel { private get; set; }

		[Inject]
		public ILevelScrollEngine _levelScrollEngine { private get; set; }

		[Inject]
		public GameplayUISignals _gameplayUISignals { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public void Execute()
		{
			if (!_companionModel.isEnabled || _companionModel.isChargeUpDisabledByFireworks || _levelScrollEngine.IsMoving())
			{
				return;
			}

			bool hasSpawned = false;
			while (_companionModel.unspawnedPowerUpsCount > 0)
			{
				SpawnPowerUpCommand spawnCommand = GetSpawnCommand(_companionModel.powerUpType);
				if (spawnCommand == null)
				{
					return;
				}
				spawnCommand.Execute();
				if (!spawnCommand.HasSpawned)
				{
					break;
				}
				hasSpawned = true;
				_companionModel.unspawnedPowerUpsCount--;
			}

			if (hasSpawned)
			{
				float progress = _companionModel.unspawnedPowerUpsCount > 0 || _companionModel.neededForSpawn <= 0f
					? 1f
					: _companionModel.collected / _companionModel.neededForSpawn;
				_gameplayUISignals.toUI.setCompanionGaugeProgress.Dispatch(progress);
			}
		}

		/// <summary>
		/// Null (logged) for a power-up type the companion cannot spawn.
		/// </summary>
		private SpawnPowerUpCommand GetSpawnCommand(PowerUpType powerUpType)
		{
			switch (powerUpType)
			{
				case PowerUpType.Bomb:
					return _commandFactory.Get<SpawnBombCommand>();
				case PowerUpType.Firecracker:
					return _commandFactory.Get<SpawnFirecrackerCommand>();
				case PowerUpType.JumpingBomb:
					return _commandFactory.Get<SpawnJumpingBombCommand>();
				default:
					SBDebug.LogError("The companion cannot spawn power-up type", powerUpType.ToString());
					return null;
			}
		}
	}
}
