/*
 * Game features with None at 0; three are boosts whose names parallel BoostType's RemoveHinge,
 * Fireball and BombRush.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.application
{
    public enum GameFeatureType
    {
        None,
        CityMap,
        ResourceCollection,
        RemoveHingeBoost,
        ConstructionSites,
        MultipleTiers,
        Restaurants,
        Traders,
        Monuments,
        Factories,
        FireballBoost,
        BombRushBoost
    }
}
