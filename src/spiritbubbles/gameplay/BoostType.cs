/*
 * Boost kinds; None is 0 and therefore the default.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.gameplay
{
    public enum BoostType
    {
        None,
        RemoveHinge,
        Fireball,
        BombRush
    }
}
