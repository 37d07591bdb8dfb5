using System.Linq;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public static class BuildersTextHelper
    {
        /// <summary>
        /// Builds the text naming the lowest and highest level among the builder locations,
        /// for example levels 4, 2 and 7 give the range 2 to 7.
        /// </summary>
        public static string GetBuildersLocationText(IBuildersDependentConfig buildingConfig)
        {
            var minLevel = int.MaxValue;
            var maxLevel = int.MinValue;
            // With no builders listed, the extremes stay at int.MaxValue and int.MinValue and are
            // formatted as they stand.
            foreach (var builderLocation in buildingConfig.GetBuilders())
            {
                if (builderLocation.tierPath.Index < minLevel)
                {
                    minLevel = builderLocation.tierPath.Index;
                }
                if (builderLocation.tierPath.Index > maxLevel)
                {
                    maxLevel = builderLocation.tierPath.Index;
                }
            }
            return L.Format(LocaKeys.CITY_collect_builders_from_to, minLevel, maxLevel);
        }
    }
}
