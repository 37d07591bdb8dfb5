/*
 * Copies the level's companion config into CompanionModel and resets the collected amount and the
 * unspawned power-up count. It then tells the UI whether the gauge is shown. Only an enabled
 * companion gets its power-up type and an empty gauge sent to the UI; otherwise the engine hides
 * the companion.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Sets up the level's companion from its config, with an empty gauge; a level without one
	/// hides the companion and its gauge.
	/// </summary>
	public class SetupCompanionCommand : BaseCommand
	{
		[Inject] public CompanionModel _companionModel { private get; set; }
		[Inject] public ICompanionEngine _companionEngine { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

		public void Execute(LevelConfig levelConfig)
		{
			// A level without a companion config falls back to a new default config, so the reads
			// below never go through null.
			CompanionConfig config = levelConfig.companion ?? new CompanionConfig();
			// A companion switched on in the config but with PowerUpType.None still counts as
			// disabled.
			bool isEnabled = config.isEnabled && config.powerUpType != PowerUpType.None;
			_companionModel.isEnabled = isEnabled;
			_companionModel.powerUpType = config.powerUpType;
			_companionModel.fillUpSpeed = config.fillUpSpeed;
			_companionModel.neededForSpawn = config.neededForSpawn;
			// Reset on every setup, so nothing collected in an earlier run carries over.
			_companionModel.collected = 0f;
			_companionModel.unspawnedPowerUpsCount = 0;

			_gameplayUISignals.toUI.setCompanionGaugeEnabled.Dispatch(isEnabled);
			if (isEnabled)
			{
				_gameplayUISignals.toUI.setCompanionPowerUpType.Dispatch(config.powerUpType);
				_gameplayUISignals.toUI.setCompanionGaugeProgress.Dispatch(0f);
			}
			else
			{
				_companionEngine.HideCompanion();
			}
		}
	}
}
