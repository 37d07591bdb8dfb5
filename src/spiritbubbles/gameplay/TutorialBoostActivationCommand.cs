/*
 * Walks the player through using a boost. It highlights that boost's button and waits for the
 * highlight command to finish, then plays a click sound and dispatches boostButtonPressed as if
 * the button had been pressed.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TutorialBoostActivationCommand : BaseAsyncCommand
	{
		#region Dependencies

		[Inject] public CommandFactory _commandFactory { private get; set; }

		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

		#endregion

		public Coroutine ExecuteAsync(BoostType boostType)
		{
			return _coroutineRunner.StartRoutine(Run(boostType));
		}

		private IEnumerator Run(BoostType boostType)
		{
			RectTransform screenRect = GetScreenRectForBoostType(boostType);
			yield return _commandFactory.Get<HighlightRectTransformCommand>().ExecuteAsync(screenRect, HighlightShape.Circle, 1.4f);
			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK, true);
			_gameplayUISignals.fromUI.boostButtonPressed.Dispatch(boostType);
		}

		private static RectTransform GetScreenRectForBoostType(BoostType boostType)
		{
			var gameplayUIRoot = SceneRoot.GetInstance<GameplayUIRoot>();
			if (gameplayUIRoot)
			{
				return gameplayUIRoot.GetBoostButtonRectangle(boostType);
			}

			// Without a loaded GameplayUIRoot there is no button to highlight, so the command
			// fails with a UnityException instead of returning null.
			throw new UnityException("A loaded GameplayUiRoot is required for this command.");
		}
	}
}
