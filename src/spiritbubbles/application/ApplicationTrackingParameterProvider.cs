/*
 * Fills a tracking parameter dictionary with a snapshot of the player's state: coins, lives, city
 * progress, the three city resource amounts and the current game language. A missing inventory
 * writes -1 for coins and lives. A missing progress object leaves the city and resource keys out.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using Alsanor.Tracking.Parameters;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	public class ApplicationTrackingParameterProvider : IParameterProvider
	{
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		public void AddParametersTo(Dictionary<string, object> data)
		{
			IUserInventoryReadonly inventory = _userDataModel.GetInventory();

			// -1 marks "no inventory", so it can be told apart from a real zero balance.
			int dataCoins = -1;
			int dataLives = -1;

			if( inventory != null )
			{
				dataCoins = inventory.GetCoins();
				dataLives = inventory.GetLives();
			}

			data["hac"] = dataCoins;
			data["lives"] = dataLives;

			UserProgress userProgress = _userDataModel.progress;

			// With null progress the c_c, max_c, max_l and r1 to r3 keys are not written at all,
			// so the dictionary only carries the currency, lives and language entries.
			if( userProgress != null )
			{
				int maxLevelOnMainBranch = userProgress.GetMaxLevelOnMainBranchOfCurrentCity();

				data["c_c"] = userProgress.currentCity;
				data["max_c"] = userProgress.citiesOpen;
				data["max_l"] = maxLevelOnMainBranch;

				CityProgress cityProgress = userProgress.GetCurrentCityProgress();
				ResourceCollection cityResources = cityProgress.GetResources();

                int dataCol = cityResources.GetAmountOfType( Resource.Type.Common );
                int dataRare = cityResources.GetAmountOfType( Resource.Type.Rare );
                int dataEpic = cityResources.GetAmountOfType( Resource.Type.Epic );

                data["r1"] = dataCol;
                data["r2"] = dataRare;
                data["r3"] = dataEpic;
			}

			data["game_lng"] = LocalizationService.GetCurrentLanguage().ToString();
		}
	}
}
