/*
 * Loads the current city's background scene and hands its CityBackgroundRoot, together with the
 * resource description config, to the city engine.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {

	public class LoadCityBackgroundCommand : AsyncCommand {

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ContentService _contentService { private get; set; }

		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		[Inject]
		public IResourceDescriptionConfig _resourceDescriptionConfig { private get; set; }

		protected override IEnumerator Run ()
		{
			var contentLoader = _contentService.GetCurrentCityContentLoader();
			var cityContent = _contentService.GetCurrentCityContent();
			var backgroundId = cityContent.GetCityBackground();

			// The scene load is awaited first so SceneRoot can find the background root instance
			// afterwards.
			yield return contentLoader.LoadCityScene(backgroundId);
			
			_cityEngine.AddBackground(SceneRoot.GetInstance<CityBackgroundRoot>(), _resourceDescriptionConfig);
		}
	}
}
