/*
 * Loads the World scene behind the loading screen and hides the screen once the scene load
 * completes. The time scale is reset to one before anything else.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.world;

namespace alsanor.spiritbubbles.application
{
	public class LoadWorldCommand : AsyncCommand
	{
		[Inject] public CommandFactory _commandFactory { private get; set; }

		protected override IEnumerator Run()
		{
			SBDebug.AddBreadcrumb("Load World");
			ApplicationController.SetTimeScaleToOne();
			yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();
			yield return SceneManager.LoadSceneAsync("World");
			_commandFactory.Get<HideLoadingScreenCommand>().Execute();
		}
	}
}
