/*
 * Waits until no bubbles are falling. It finishes at once if the state is not dirty and nothing is
 * falling; otherwise each gameplay state change rechecks the falling list.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class WaitForFallingBubblesCommand : AsyncCommand
	{
		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject]
		public GameplaySignals _gameplaySignals { private get; set; }

		private bool _canContinue;

		protected override IEnumerator Run()
		{
			_gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);

			// A dirty state makes the command wait for the next state change even when nothing is
			// falling.
			if (!_gameplayStateModel.isDirty && _gameplayStateModel.fallingBubbles.Count == 0)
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
			if (_gameplayStateModel.fallingBubbles.Count == 0)
			{
				_canContinue = true;
			}
		}
	}
}
