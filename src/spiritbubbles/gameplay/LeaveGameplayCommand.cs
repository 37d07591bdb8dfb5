/*
 * Leaves gameplay either to the city, passing the full results, or by reloading gameplay with the
 * same start parameters. It records a breadcrumb and stops all coroutines on the shared runner
 * before dispatching the chosen load signal.
 */
using System;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class LeaveGameplayCommand : BaseCommand
	{
		public enum Action
		{
			GoToCity,
			Restart
		}

		[Inject] public ApplicationSignals _applicationSignals { private get; set; }
		[Inject] public CoroutineRunner _coroutineRunner { private get; set; }

		public void Execute(Action action, GameplayResultsParameters gameplayResultsParameters)
		{
			SBDebug.AddBreadcrumb("Leave Gameplay: " + action);

			// Done before the load signal is dispatched, so coroutines still running on the shared
			// runner are stopped before the scene change.
			_coroutineRunner.StopAllCoroutines();

			switch (action)
			{
				case Action.GoToCity:
					_applicationSignals.loadCitySignal.Dispatch(gameplayResultsParameters);
					break;
				case Action.Restart:
					// Restart uses only the start parameters from the results, so the new run
					// starts with the same parameters as the one being left.
					_applicationSignals.loadGameplaySignal.Dispatch(gameplayResultsParameters.startParameters);
					break;
				default:
					throw new UnityException("Unknown action: " + action);
			}
		}
	}
}
