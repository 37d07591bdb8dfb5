/*
 * Builds the start parameters for one level tier by combining the node's config, the city model's
 * reward state and any content overrides stored for that tier path.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CreateGameplayParametersCommand : BaseCommand
    {
        [Inject] public CityModel _cityModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }

        public GameplayStartParameters Execute(TierPath tierPath)
        {
            LevelNodeConfig nodeConfig = _cityModel.cityConfig.GetLevelNodeConfig(tierPath.nodePath);
            // Tiers are 1-based: tier 1 reads tiers[0]. A tier of 0 or past the count raises an
            // index exception.
            LevelTierConfig tierConfig = nodeConfig.tiers[tierPath.tier - 1];
            LevelTierOverrides levelOverrides = _configService.GetConfig<ContentOverridesConfig>().GetLevelTierOverridesAtPath(tierPath);

            GameplayStartParameters gameplayStartParameters = new GameplayStartParameters();
            gameplayStartParameters.levelName = tierConfig.levelDefinitionName;
            gameplayStartParameters.tierPath = tierPath;
            gameplayStartParameters.potentialOneTimeRewards = _cityModel.GetPotentialOneTimeRewards(tierPath.nodePath);
            gameplayStartParameters.resourceRewards = tierConfig.resourceRewards;
            // Comes from the model's record of builders not yet collected at this tier.
            gameplayStartParameters.builderReward = _cityModel.GetUncollectedBuilderAtTier(tierPath);
            gameplayStartParameters.backgroundId = nodeConfig.backgroundId;
            gameplayStartParameters.overrides = levelOverrides;
            
            return gameplayStartParameters;
        }
    }
}
