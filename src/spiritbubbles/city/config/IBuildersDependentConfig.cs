/*
 * Builder-related config: its node path, builder locations and builder building type.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    public interface IBuildersDependentConfig
    {
        NodePath GetPath();
        List<BuilderLocation> GetBuilders();
        BuildingType GetBuilderType();
    }
}
