using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// Localised texts that depend on game data rather than on a fixed key.
	/// </summary>
	public static class LocalizationHelpers
	{
		/// <summary>
		/// A building's configured name is a localisation key; traders share one name.
		/// </summary>
		public static string GetBuildingName(CityModel cityModel, NodePath nodePath)
		{
			var cityConfig = cityModel.cityConfig;
			switch (cityModel.GetBuildingType(nodePath))
			{
				case BuildingType.Monument: return L.Format(cityConfig.GetMonumentNodeConfig(nodePath).name);
				case BuildingType.Restaurant: return L.Format(cityConfig.GetRestaurantNodeConfig(nodePath).name);
				case BuildingType.Roadblock: return L.Format(cityConfig.GetRoadblockNodeConfig(nodePath).name);
				case BuildingType.Factory: return L.Format(cityConfig.GetFactoryNodeConfig(nodePath).name);
				case BuildingType.Trader: return L.Format(LocaKeys.CITY_trader_name);
				default: return string.Empty;
			}
		}

		public static string GetAlreadyBuiltText(BuildingType buildingType)
		{
			switch (buildingType)
			{
				case BuildingType.Monument: return L.Format(LocaKeys.CITY_already_built_monument);
				case BuildingType.Restaurant: return L.Format(LocaKeys.CITY_already_built_restaurant);
				case BuildingType.Roadblock: return L.Format(LocaKeys.CITY_already_built_roadblock);
				case BuildingType.Trader: return L.Format(LocaKeys.CITY_already_built_trader);
				default: return string.Empty;
			}
		}

		/// <summary>
		/// What the player has to do, e.g. "Free the golden hinges:"; GetObjectiveGoal completes it.
		/// </summary>
		public static string GetObjectiveVerb(ObjectiveType objectiveType)
		{
			switch (objectiveType)
			{
				case ObjectiveType.GoldenHinges: return L.Format(LocaKeys.GAMEPLAY_objective_dialog_hinges_verb);
				case ObjectiveType.Balloon: return L.Format(LocaKeys.GAMEPLAY_objective_dialog_balloon_verb);
				case ObjectiveType.Collectibles: return L.Format(LocaKeys.GAMEPLAY_objective_dialog_collectibles_verb);
				case ObjectiveType.Fire: return L.Format(LocaKeys.GAMEPLAY_objective_dialog_fire_verb);
				case ObjectiveType.MineCart: return L.Format(LocaKeys.GAMEPLAY_objective_dialog_mine_cart_verb);
				default: return objectiveType.ToString();
			}
		}

		/// <summary>
		/// The goal count, but for the balloon, whose goal is a height, a phrase.
		/// </summary>
		public static string GetObjectiveGoal(ObjectiveType objectiveType, int goal)
		{
			if (objectiveType == ObjectiveType.Balloon)
			{
				return L.Format(LocaKeys.GAMEPLAY_objective_dialog_balloon_goal, goal);
			}
			return L.FormatNumber(goal);
		}
	}
}
