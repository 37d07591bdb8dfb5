/*
 * Plays the opening camera pan over the level. The camera is lifted by the scroll engine's allowed
 * distance and slides back down at a fixed speed until it reaches its start or the player taps or
 * drags. Meanwhile the skip dialog shows and the scroll state is held at
 * WaitingForOverviewToFinish. Any remaining distance is covered by a quick tween; the coroutine
 * then waits out a pause, snaps the camera back exactly and restores the earlier scroll state.
 */
using DG.Tweening;
using System.Collections;

using alsanor.spiritbubbles.foundation;

using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class ShowLevelOverviewCommand : AsyncCommand
	{
		private const float OVERVIEW_SPEED = 3f;
		private const float QUICK_OVERVIEW_COEFFICIENT = 12f;
		private const float MAX_WAIT_TIME = 3f;

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public LevelScrollModel _levelScrollModel { private get; set; }

		[Inject]
		public IGameplayInputEngine _gameplayInputEngine { private get; set; }

		[Inject]
		public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

		[Inject]
		public ILevelScrollEngine _levelScrollEngine { private get; set; }

		[Inject]
		public GameplayUISignals _gameplayUISignals { private get; set; }

		private bool _hasTappedOrDragged;

		protected override IEnumerator Run()
		{
			_hasTappedOrDragged = false;

			_gameplayInputEngine.TapSignal.AddListener(HandleTap);
			_gameplayInputEngine.DragSignal.AddListener(HandleDrag);

			GameplayScrollSkipDialogRoot skipDialogRoot = SceneRoot.GetInstance<GameplayScrollSkipDialogRoot>();
			skipDialogRoot.Show();

			LevelScrollState oldLevelScrollState = _levelScrollModel.state;
			_levelScrollModel.state = LevelScrollState.WaitingForOverviewToFinish;

			Transform cameraTransform = _gameplayCameraEngine.GetCamera().transform;

			Vector3 targetPosition = cameraTransform.position;
			cameraTransform.position += Vector3.up * _levelScrollEngine.DistanceAllowedToMove;

			// Time.deltaTime is zero while timeScale pauses the game, so the pan stalls instead of
			// jumping ahead.
			while (cameraTransform.position.y > targetPosition.y && !_hasTappedOrDragged)
			{
				cameraTransform.Translate(Vector3.down * OVERVIEW_SPEED * Time.deltaTime);
				yield return null;
			}

			_gameplayInputEngine.TapSignal.RemoveListener(HandleTap);
			_gameplayInputEngine.DragSignal.RemoveListener(HandleDrag);

			skipDialogRoot.Hide();

			if (cameraTransform.position.y > targetPosition.y)
			{
				// The leftover distance is covered 12 times faster than the pan: 18 units take 18
				// / 36 = 0.5 s, while 150 units would take about 4.2 s and are capped at 3 s.
				float quickLeftOverviewTime = (cameraTransform.position.y - targetPosition.y) / (OVERVIEW_SPEED * QUICK_OVERVIEW_COEFFICIENT);
				quickLeftOverviewTime = Mathf.Min(quickLeftOverviewTime, MAX_WAIT_TIME);

				yield return cameraTransform.DOMove(targetPosition, quickLeftOverviewTime).WaitForCompletion();
			}

			_gameplayUISignals.toUI.setPauseButtonEnabled.Dispatch(false);

			var sentWarning = false;
			while (Time.timeScale <= 0f)
			{
				if (!sentWarning)
				{
					SBDebug.LogWarning("Pause overview routine because of pause menu!");
					sentWarning = true;
				}

				yield return null;
			}

			// The stepwise pan can end slightly below the target, so the position is set exactly
			// here.
			cameraTransform.position = targetPosition;

			_levelScrollModel.state = oldLevelScrollState;
		}

		private void HandleTap(Vector2 position)
		{
			_hasTappedOrDragged = true;
		}

		private void HandleDrag(Vector2 position, GameplayInputEngine.DragInputState dragInputState)
		{
			_hasTappedOrDragged = true;
		}
	}
}
