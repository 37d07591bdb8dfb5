using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.world
{
	/// <summary>
	/// Lists the cities of the world config that the player has opened, one button each; picking
	/// one makes it the current city, saves and loads the city.
	/// </summary>
	public class WorldRoot : SceneRoot
	{
#if SPIRIT_BUBBLES_CI
		const bool SHOW_CI_ONLY_CITIES = true;
#else
		const bool SHOW_CI_ONLY_CITIES = false;
#endif

		[Inject] public ConfigService _configService { private get; set; }
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public ApplicationSignals _applicationSignals { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }

		public Transform cityButtonsContainer;
		public WorldCityButton cityButtonPrefab;

		/// <summary>
		/// Cities are open up to the index progress.citiesOpen, in ascending index order; cities
		/// marked ciOnly show only in CI builds.
		/// </summary>
		public override void OnPostConstruct()
		{
			var worldConfig = _configService.GetConfig<WorldConfig>();
			foreach (int cityIndex in worldConfig.GetCityIndices())
			{
				var cityConfig = worldConfig.GetWorldCityConfigByIndex(cityIndex);
				if (cityIndex > _userDataModel.progress.citiesOpen || (cityConfig.ciOnly && !SHOW_CI_ONLY_CITIES))
				{
					continue;
				}

				WorldCityButton cityButton = Instantiate(cityButtonPrefab);
				cityButton.transform.SetParent(cityButtonsContainer, false);
				cityButton.gameObject.name = cityConfig.cityId;
				cityButton.nameLabel.text = cityConfig.cityName;
				cityButton.button.onClick.AddListener(() => HandleCityPicked(cityIndex));
			}
		}

		void HandleCityPicked(int cityIndex)
		{
			SBDebug.AddBreadcrumb("World: city " + cityIndex + " picked");
			_userDataModel.progress.currentCity = cityIndex;
			_commandFactory.Get<SaveUserDataCommand>().Execute();
			// Null: the city opens without gameplay results.
			_applicationSignals.loadCitySignal.Dispatch(null);
		}
	}
}
