/*
 * Shared base for commands that change pause reasons: ApplyCurrentState turns the pause model's
 * current reason into update-engine and tween state. GameLogic, Player and Tutorial stop the
 * engine and pause every tween with the GAMEPLAY id. ChainReaction gives slow motion when
 * chainReactionSlomo is on; otherwise it stops the engine while tweens keep playing.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using DG.Tweening;

namespace alsanor.spiritbubbles.gameplay
{
	public abstract class UpdatePauseStateCommand : BaseNoAllocCommand
	{
		[Inject] public IUpdateEngine _updateEngine { private get; set; }
		[Inject] public PauseModel _pauseModel { protected get; set; }
		[Inject] public FeatureFlags _featureFlags { protected get; set; }
		[Inject] public IAudioEngine _audioEngine { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		protected void ApplyCurrentState()
		{
			PauseReason currentPauseReason = _pauseModel.CurrentPauseReason;

			// This flag is true when the engine should stop. It is negated when
			// passed to SetRunningState.
			bool shouldStopUpdateEngine = (currentPauseReason == PauseReason.GameLogic ||
				currentPauseReason == PauseReason.Player || currentPauseReason == PauseReason.Tutorial);
			bool shouldPauseTweening = shouldStopUpdateEngine;
			// With the flag off, slow motion is never changed here, so any slow-motion state set
			// earlier remains.
			if(_featureFlags.chainReactionSlomo)
			{
				bool isChainReactionSlowMo = currentPauseReason == PauseReason.ChainReaction;
				_updateEngine.SetSlowMoState(isChainReactionSlowMo);
			}
			else
			{
				shouldStopUpdateEngine = shouldStopUpdateEngine || currentPauseReason == PauseReason.ChainReaction;
			}
			_updateEngine.SetRunningState(!shouldStopUpdateEngine);
			
			// Tweens are resumed with Play whenever no stopping reason is current, which includes
			// None and ChainReaction.
			var tweens = DOTween.TweensById(TweenCategory.GAMEPLAY);
			if (tweens != null)
			{
				foreach (var tween in tweens)
				{
					if (shouldPauseTweening)
					{
						tween.Pause();
					}
					else
					{
						tween.Play();
					}
				}
			}
		}
	}
}
