/*
 * Routes application-level scene loads to commands and drives the launch sequence. After
 * construction it subscribes four signal handlers that each start the matching load command, and
 * it unsubscribes them on deconstruction. Launch runs a coroutine that shows the loading screen,
 * fetches config, checks for a forced update, prepares user data, tracking and payments, hides the
 * loading screen and then loads the city. The static Reset tears down tweens, services and
 * ApplicationRoot objects and restarts the application from its first scene.
 */
using strange.extensions.context.api;
using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using DG.Tweening;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.city;


namespace alsanor.spiritbubbles.application
{
	public class ApplicationController : BaseCommandController
	{
		[Inject] public ApplicationSignals _applicationSignals { private get; set; }

		[Inject] public CoroutineRunner _coroutineRunner { private get; set; }


		public ApplicationController ()
		{
		}
		
		protected override void OnPostConstruct()
		{
			_applicationSignals.loadGameplaySignal.AddListener(LoadGameplay);
			_applicationSignals.loadCitySignal.AddListener(LoadCity);
			_applicationSignals.loadWorldSignal.AddListener(LoadWorld);
			_applicationSignals.loadDebugListOfLevelsSignal.AddListener(LoadDebugListOfLevels);
        }

		protected override void OnDeconstruct()
		{
			_applicationSignals.loadGameplaySignal.RemoveListener(LoadGameplay);
			_applicationSignals.loadCitySignal.RemoveListener(LoadCity);
			_applicationSignals.loadWorldSignal.RemoveListener(LoadWorld);
			_applicationSignals.loadDebugListOfLevelsSignal.RemoveListener(LoadDebugListOfLevels);
		}
		
		public void Launch()
		{
			_coroutineRunner.StartRoutine(LaunchRoutine());
		}

		/// <summary>
		/// Each yielded step finishes before the next begins, so user data loads only after the
		/// config fetch and the force-update check. The synchronous Execute calls in between run
		/// back to back within one frame.
		/// </summary>
		IEnumerator LaunchRoutine()
		{
			yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();
			yield return _commandFactory.Get<ConfigServiceSwitchAndFetchCommand>().ExecuteAsync();
			yield return _commandFactory.Get<CheckForForceUpdateCommand>().ExecuteAsync();
			_commandFactory.Get<LoadUserDataCommand>().Execute();
			_commandFactory.Get<ApplicationReadyForTrackingCommand>().Execute();
			_commandFactory.Get<ApplicationReadyForPaymentsCommand>().Execute();
			_commandFactory.Get<HideLoadingScreenCommand>().Execute();
			// Passes null gameplay results to the city load, unlike LoadCity, which forwards the
			// results carried by loadCitySignal.
			yield return _commandFactory.Get<LoadCityCommand>().ExecuteAsync(null);
		}

		void LoadGameplay(GameplayStartParameters data)
		{
			_commandFactory.Get<LoadGameplayCommand>().ExecuteAsync(data);
		}

		void LoadCity(GameplayResultsParameters gameplayResultsParameters)
		{
			_commandFactory.Get<LoadCityCommand>().ExecuteAsync(gameplayResultsParameters);
		}

		void LoadWorld()
		{
			_commandFactory.Get<LoadWorldCommand>().ExecuteAsync();
		}

		void LoadDebugListOfLevels()
		{
			_coroutineRunner.StartCoroutine(LoadListOfLevelsRoutine());
        }

		IEnumerator LoadListOfLevelsRoutine()
		{
			// The loading screen is shown before the ListOfLevels scene loads and is hidden only
			// after that load completes.
			yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();
			yield return SceneManager.LoadSceneAsync("ListOfLevels");
			_commandFactory.Get<HideLoadingScreenCommand>().Execute();
		}

		static public void SetTimeScaleToOne()
		{
			Time.timeScale = 1.0f;
		}

		/// <summary>
		/// This method is static and is called from BeatLevelsCommand, ResetUserCommand and
		/// DebugOptionsABTestsRoot without an injected controller.
		/// </summary>
		public static void Reset()
		{
			SBDebug.AddBreadcrumb("ApplicationController::Reset");
			ConfigService.ResetSuccessfulFetchTime();
            
            // kill all tweens
            DOTween.KillAll();
			
			// cleanup application
			var servicesHolder = ApplicationServicesHolder.FindInstance();
            // Each service is reset only when both the holder and that service exist, so a holder
            // missing a service is passed over rather than dereferenced.
            if (servicesHolder != null) {
                var trackingService = servicesHolder.TrackingService;
                if (trackingService != null) trackingService.Reset();
                var purchaseService = servicesHolder.PaymentService;
                if (purchaseService != null) purchaseService.Reset();
            }
			LoadingRoot.ForceHide();
			// Every active ApplicationRoot is destroyed before the restart reloads the Application
			// scene.
			var applicationRoots = UnityEngine.Object.FindObjectsOfType<ApplicationRoot>();
			foreach (var appRoot in applicationRoots) {
				UnityEngine.Object.Destroy(appRoot.gameObject);
			}
			
			// restart
			strange.extensions.context.impl.Context.firstContext = null;
			// Strange's static first context is cleared beforehand, so the context created after
			// the reload can register as the first one again.
			RestartApplication.Restart();
		}
	}
}
