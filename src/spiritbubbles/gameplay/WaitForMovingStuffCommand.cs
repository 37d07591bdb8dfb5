/*
 * Waits until the board stops moving, the player skips, gameplay state changes or 20 s pass.
 * Unscaled updates drive two timers: the moving-elements sensor is polled every half second, and
 * four polls that find nothing end the wait. All three listeners are added before the loop and
 * removed after it, and the out-of-shots root must already be loaded.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class WaitForMovingStuffCommand : AsyncCommand
	{
		private const float WAIT_TIME_BETWEEN_CHECKS = 0.5f;
		private const float MAXIMUM_WAIT_TIME = 20f;
		private const int MAXIMUM_CHECKS_WITHOUT_MOVEMENT = 4;

		[Inject]
		public GameplaySignals _gameplaySignals { private get; set; }
		[Inject]
		public IUpdateEngine _updateEngine { private get; set; }
		[Inject]
		public IMovingElementsSensorEngine _movingElementsSensorEngine { private get; set; }

		/// <summary>
		/// Lets the caller tell that the wait ended because gameplay state changed.
		/// </summary>
		public bool WasAbortedDueToGameplayChanges { get; private set; }

		private float _checkTimer;
		private float _totalWaitTime;
		private int _checksWithoutMovement;
        private bool _wasSkipButtonPressed;

		protected override IEnumerator Run()
		{
            var outOfShotsRoot = SceneRoot.GetInstance<GameplayOutOfShotsRoot>();

			_checksWithoutMovement = 0;
			_checkTimer = 0;
			_totalWaitTime = 0;
            _wasSkipButtonPressed = false;

			_updateEngine.UnscaledUpdateSignal.AddListener(HandleUnscaledUpdate);
			_gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
			outOfShotsRoot.skipButtonClickedSignal.AddListener(HandleSkipButtonClicked);

			while (IsWaiting)
			{
				yield return null;
			}

			_updateEngine.UnscaledUpdateSignal.RemoveListener(HandleUnscaledUpdate);
			_gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
			outOfShotsRoot.skipButtonClickedSignal.RemoveListener(HandleSkipButtonClicked);
		}

        private void HandleSkipButtonClicked()
        {
            _wasSkipButtonPressed = true;
        }

		private void HandleUnscaledUpdate(float dt)
		{
			_checkTimer += dt;
			_totalWaitTime += dt;

			// The test is strictly greater than, so a poll happens on the first update past 0.5 s;
			// the timer then restarts at zero and drops any overshoot.
			if (_checkTimer > WAIT_TIME_BETWEEN_CHECKS)
			{
				CheckForMovingStuff();
				_checkTimer = 0;
			}
		}
		private void HandleGameplayStateChanged()
		{
			WasAbortedDueToGameplayChanges = true;
		}

		private void CheckForMovingStuff()
		{
			// Polls that find movement do not reset the count, so the four still polls need not
			// come in a row.
			if (_movingElementsSensorEngine.HasMovingElements() == false)
			{
				_checksWithoutMovement++;
			}
		}

		private bool IsWaiting
		{
			get { return _wasSkipButtonPressed == false && WasAbortedDueToGameplayChanges == false && _totalWaitTime < MAXIMUM_WAIT_TIME && _checksWithoutMovement < MAXIMUM_CHECKS_WITHOUT_MOVEMENT; }
		}
	}
}
