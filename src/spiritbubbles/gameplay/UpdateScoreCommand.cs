using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Adds the score of exploded or dropped bubbles: the current chain step's reward per bubble,
	/// times the current combo multiplier. While the fireworks fly, each exploded bubble earns the
	/// firework score instead.
	/// </summary>
	public class UpdateScoreCommand : BaseNoAllocCommand
	{
		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public ConfigService _configService { private get; set; }
		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
		[Inject] public IScoreEffectsEngine _scoreEffectsEngine { private get; set; }

		public void Execute(ScoreEarningReason reason, int bubbleCount, Vector2 position)
		{
			if (bubbleCount <= 0)
			{
				return;
			}

			int earnedScore;
			FireworkRewards fireworkRewards = _configService.GetConfig<ScoringConfig>().fireworkRewards;
			if (reason == ScoreEarningReason.Explosion && _cannonModel.CurrentCannonRule is FireworkCannonRule && fireworkRewards != null)
			{
				earnedScore = bubbleCount * fireworkRewards.fireworkExplodedBubbleScore;
			}
			else
			{
				ChainRewards chainRewards = _scoreModel.CurrentChainRewards;
				if (chainRewards == null)
				{
					return;
				}
				int scorePerBubble = reason == ScoreEarningReason.Explosion ? chainRewards.bubbleExplodedScore : chainRewards.bubbleDroppedScore;
				earnedScore = Mathf.RoundToInt(bubbleCount * scorePerBubble * _scoreModel.CurrentComboMultiplier);
			}

			if (earnedScore <= 0)
			{
				return;
			}
			_scoreModel.score += earnedScore;
			_scoreEffectsEngine.ShowEarnedScore(new ScoreEffectsEngine.EarnedScoreVO(position, earnedScore));
			_gameplayUISignals.toUI.updateScore.Dispatch(_scoreModel.score);
		}
	}
}
