/*
 * Feeds the city model its config from the current city content loader, the user's current city
 * progress and tutorial progress, and the general balancing config.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	/// <summary>
	/// Loads City config and sets up metagame (like buildings progress and resources).
	/// </summary>
	public class LoadCityConfigAndSetupMetagameCommand : BaseCommand {

		[Inject]
		public ContentService _contentService { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ConfigService _configService {private get; set; }

		public void Execute() {
			CityConfig cityConfig = _contentService.GetCurrentCityContentLoader().GetCityConfig();
			BalancingGeneralConfig generalConfig = _configService.GetConfig<BalancingGeneralConfig>();
			// Each call sets up the model from whatever city is current in the content service and
			// the user progress at that moment.
			_cityModel.Setup(cityConfig, _userDataModel.progress.GetCurrentCityProgress(), _userDataModel.progress.tutorialsProgress, generalConfig);
		}
	}
}
