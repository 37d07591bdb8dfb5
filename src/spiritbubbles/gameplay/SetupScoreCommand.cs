/*
 * Reads ScoringConfig from the config service and resets score, combo and chain to 0. It refills
 * the model's reward and multiplier lists and then sends the starting values to the UI.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Starts the level's score at 0 with the chain rewards and combo multipliers of the scoring
	/// config, and shows it.
	/// </summary>
	public class SetupScoreCommand : BaseCommand
	{
		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public ConfigService _configService { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

		public void Execute()
		{
			ScoringConfig scoringConfig = _configService.GetConfig<ScoringConfig>();
			_scoreModel.score = 0;
			_scoreModel.combo = 0;
			_scoreModel.chain = 0;
			// Cleared before refilling, so running setup again never appends a second copy; a null
			// list in the config leaves the model's list empty, which makes CurrentChainRewards
			// null and SpawnShardsCommand throw out no shards.
			_scoreModel.chainRewards.Clear();
			if (scoringConfig.chainRewards != null)
			{
				_scoreModel.chainRewards.AddRange(scoringConfig.chainRewards);
			}
			// An empty list makes CurrentComboMultiplier 1.
			_scoreModel.comboMultipliers.Clear();
			if (scoringConfig.comboMultipliers != null)
			{
				_scoreModel.comboMultipliers.AddRange(scoringConfig.comboMultipliers);
			}

			// With combo and chain both at 0, the UI gets score 0, the first multiplier (or 1) and
			// chain index 0.
			_gameplayUISignals.toUI.updateScore.Dispatch(_scoreModel.score);
			_gameplayUISignals.toUI.updateScoreCombo.Dispatch(_scoreModel.CurrentComboMultiplier);
			_gameplayUISignals.toUI.updateScoreChain.Dispatch(_scoreModel.ChainIndex);
		}
	}
}
