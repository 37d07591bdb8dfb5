/*
 * Loads the City scene behind the loading screen after refreshing services. Run resets the time
 * scale, shows the loading screen, authenticates, fetches config, checks for a forced update,
 * starts payments and syncs user data. Each awaited step finishes before the next one starts.
 * LoadCityRoutine then loads the scene and awaits CityRoot setup with the gameplay results.
 */
using System.Collections;
using strange.extensions.command.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class LoadCityCommand : BaseAsyncCommand
	{
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public IPaymentService _paymentService { private get; set; }
		
		public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters)
		{
			return StartCoroutine(Run(gameplayResultsParameters));
		}

		IEnumerator Run(GameplayResultsParameters gameplayResultsParameters)
		{
			SBDebug.AddBreadcrumb("Load City");
			ApplicationController.SetTimeScaleToOne();
			yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();
			SbsService.AuthenticateSBS();
			yield return _commandFactory.Get<ConfigServiceSwitchAndFetchCommand>().ExecuteAsync();
			yield return _commandFactory.Get<CheckForForceUpdateCommand>().ExecuteAsync();
			_paymentService.TryInitialize();
			yield return _commandFactory.Get<SyncUserDataCommand>().ExecuteAsync();
			yield return StartCoroutine(LoadCityRoutine(gameplayResultsParameters));
		}

		IEnumerator LoadCityRoutine(GameplayResultsParameters gameplayResultsParameters)
		{
			yield return SceneManager.LoadSceneAsync("City");
			// GetInstance runs only after LoadSceneAsync completes, so the CityRoot set up is the
			// one from the new scene. The results, which are null when coming from launch, are
			// passed through unchanged.
			yield return SceneRoot.GetInstance<CityRoot>().Setup(gameplayResultsParameters);
		}
	}
}
