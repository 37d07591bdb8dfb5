/*
 * Building element kinds; ConstructionSite is 0 and the default.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.city
{
    public enum BuildingElementType
    {
        ConstructionSite,
        BlockingConstructionSite,
        CrimeScene,
        HiddenBuildingIndicator,
        ResourceProgressBar
    }
}
