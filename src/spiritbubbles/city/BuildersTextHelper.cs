using System.Linq;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public static class BuildersTextHelper
    {
        /// <summary>
        /// Builds the text naming the lowest and highest tier index among the builder locations,
        /// for example tiers 4, 2 and 7 give the range 2 to 7.
        /// </summary>
        public static string GetBuildersLocationText(IBuildersDependentConfig buildingConfig)
        {
            var minTierIndex = int.MaxValue;
            var maxTierIndex = int.MinValue;
            // With no builders listed, the extremes stay at int.MaxValue and int.MinValue and are
            // formatted as they stand.
            foreach (var builderLocation in buildingConfig.GetBuilders())
            {
                if (builderLocation.tierPath.Index < minTierIndex)
                {
                    minTierIndex = builderLocation.tierPath.Index;
                }
                if (builderLocation.tierPath.Index > maxTierIndex)
                {
                    maxTierIndex = builderLocation.tierPath.Index;
                }
            }
            return L.Format(LocaKeys.CITY_collect_builders_from_to, minTierIndex, maxTierIndex);
        }
    }
}
