/*
 * Looks up the description entry for a BuildingType.
 */
using UnityEngine;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public interface IBuilderDescriptionsConfig
    {
        BuilderDescriptionConfigEntry GetDescriptionForType(BuildingType type);
    }
}
