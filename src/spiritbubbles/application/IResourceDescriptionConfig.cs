/*
 * Looks up the description entry for a Resource.Type.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public interface IResourceDescriptionConfig
    {
        ResourceDescriptionConfigEntry GetDescriptionForType(Resource.Type type);
    }
}
