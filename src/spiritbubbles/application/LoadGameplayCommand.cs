/*
 * Loads the Gameplay scene for a level. It logs a breadcrumb, resets the time scale, shows the
 * loading screen, loads the scene and awaits GameplayRoot setting up and loading the level from
 * the start parameters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	public class LoadGameplayCommand : BaseAsyncCommand
	{
		[Inject] public CommandFactory _commandFactory { private get; set; }

		public Coroutine ExecuteAsync(GameplayStartParameters data)
		{
			return StartCoroutine(Run(data));
		}

		IEnumerator Run(GameplayStartParameters data)
		{
			string loadingMessage = "Loading level: " + data.levelName;
			// The node path and tier join the breadcrumb only when the tier path is valid.
			if (data.tierPath.IsValid()) {
				loadingMessage += ", nodePath: " + data.tierPath.nodePath + ", tier: " + data.tierPath.tier;
			}
			SBDebug.AddBreadcrumb(loadingMessage);
			ApplicationController.SetTimeScaleToOne();
			yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();
			yield return SceneManager.LoadSceneAsync("Gameplay");
			yield return SceneRoot.GetInstance<GameplayRoot>().SetupAndLoadLevel(data);
		}
	}
}
