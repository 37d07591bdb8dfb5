/*
 * Building kinds; None is 0, so default(BuildingType) is None.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.city
{
    public enum BuildingType
    {
        None,
        Factory,
        Monument,
        Restaurant,
        Trader,
        Roadblock
    }
}
