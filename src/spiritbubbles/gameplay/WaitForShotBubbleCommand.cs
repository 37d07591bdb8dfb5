/*
 * Waits until there is no active shot bubble, finishing at once if none exists; otherwise each
 * gameplay state change rechecks it.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class WaitForShotBubbleCommand : AsyncCommand
	{
		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject]
		public GameplaySignals _gameplaySignals { private get; set; }

		private bool _canContinue;

		protected override IEnumerator Run()
		{
			// The listener only sets _canContinue, and the loop below polls that flag once per
			// frame.
			_gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);

			if (_gameplayStateModel.activeShotBubble == null)
			{
				_canContinue = true;
			}
			while (!_canContinue)
			{
				yield return null;
			}

			_gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
		}

		private void HandleGameplayStateChanged()
		{
			if (_gameplayStateModel.activeShotBubble == null)
			{
				_canContinue = true;
			}
		}
	}
}
